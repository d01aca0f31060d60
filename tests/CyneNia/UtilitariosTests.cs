/*
 * Checks pure helper conversions and validations, and the expected strings assume the culture
 * described below. It covers hour and money formatting, CPF and CNPJ check digits, keyed
 * encryption round trips, date arithmetic, an MD5 text digest, the list of Brazilian states and IP
 * address validation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CyneNia;
using Xunit;

namespace Brimeno.Tests.CyneNia
{
    // Run under LANG=pt_BR.ISO-8859-1 (pt-BR culture, Windows-1252 Encoding.Default).
    public class UtilitariosTests
    {
        [Fact]
        public void FormataEConverteHora()
        {
            // Hours use an h.mm form: the fraction is written as minute digits, so 8.5 becomes
            // "08:50", not 08:30. Hours above 99 keep all their digits, as in "123:05".
            Assert.Equal("08:50", Hora.FormatarHora(8.5, 2));
            Assert.Equal("123:05", Hora.FormatarHora(123.05, 2));
            // The inverse reads the minutes as decimal digits: "08:30" gives 8.3, not 8.5.
            Assert.Equal(8.3, Hora.HoraFormatadaParaDouble("08:30"));
        }

        [Fact]
        public void FormataEDesmascaraValor()
        {
            // The value is rounded to two places, and with pt-BR separators 1234567.891 becomes
            // "1.234.567,89".
            Assert.Equal("1.234.567,89", Valor.FormatarValor(1234567.891m));
            // Surrounding spaces and thousand dots are dropped and the comma is read as the
            // decimal point.
            Assert.Equal(1234567.89, Valor.EliminarMascaraValor(" 1.234.567,89 "));
        }

        [Fact]
        public void ValidaCpfECnpj()
        {
            Assert.True(Cpf.ValidarCpf("529.982.247-25"));
            // Changing only the last check digit fails. So do a 10-digit input, repeated identical
            // digits and a letter in place of a digit.
            Assert.False(Cpf.ValidarCpf("529.982.247-24"));
            Assert.False(Cpf.ValidarCpf("5299822472"));
            Assert.False(Cpf.ValidarCpf("111.111.111-11"));
            Assert.False(Cpf.ValidarCpf("529.982.247-2X"));
            Assert.True(Cnpj.ValidarCnpj("11.222.333/0001-81"));
            Assert.False(Cnpj.ValidarCnpj("11.222.333/0001-80"));
            Assert.False(Cnpj.ValidarCnpj("11.222.333/0001-8X"));
        }

        [Fact]
        public void CriptografaEDescriptografa()
        {
            string cifrado = Criptografia.Criptografar("senha do banco", "chave");
            Assert.NotEqual("senha do banco", cifrado);
            Assert.Equal("senha do banco", Criptografia.Descriptografar(cifrado, "chave"));
            // A wrong key yields an error text beginning "Dados Incorretos" instead of an
            // exception.
            Assert.StartsWith("Dados Incorretos", Criptografia.Descriptografar(cifrado, "outra"));
            // Accented characters survive the round trip.
            Assert.Equal("ação", Criptografia.Descriptografar(Criptografia.Criptografar("ação", "chave"), "chave"));
        }

        [Fact]
        public void ConverteDatasECalculaDiferencas()
        {
            DateTime data = new DateTime(2010, 12, 29, 8, 5, 3);
            Assert.Equal("29/12/2010", Data.FormatarDataNumerico(20101229));
            Assert.Equal(new DateTime(2010, 12, 29), Data.ConverterNumericoParaDate(20101229));
            Assert.Equal(20101229, Data.ConverterDateParaNumerico(data));
            Assert.Equal("29/12/2010", Data.RetornarDataDoDateTime(data));
            Assert.Equal("08:05:03", Data.RetornarHorMinSegDoDateTime(data));
            Assert.Equal("08:05", Data.RetornarHorMinDoDateTime(data));
            Assert.Equal(data, Data.ConverterDataHoraParaDateTime("29/12/2010", "08:05:03"));
            Assert.Equal(new DateTime(2012, 2, 1), Data.RetornarPrimeiroDiaDateTime(new DateTime(2012, 2, 10)));
            // A leap-year February ends on the 29th.
            Assert.Equal(new DateTime(2012, 2, 29), Data.RetornarUltimoDiaDateTime(new DateTime(2012, 2, 10)));
            Assert.Equal(3, Data.RetornarDiferencaDias(data, data.AddDays(3)));
            // Differences use the same h.mm form: 125 minutes give 2.05, and a day plus 125
            // minutes gives 26.05, without wrapping at 24.
            Assert.Equal(2.05, Data.RetornarDiferencaHoras(data, data.AddMinutes(125)));
            Assert.Equal(26.05, Data.RetornarDiferencaHoras(data, data.AddMinutes(24 * 60 + 125)));
        }

        [Fact]
        public void CodificaTextoEmMd5()
        {
            // The digest is 16 bytes shown as upper-case hex pairs joined by hyphens; the input
            // has accented characters, so the result depends on how the text is turned into bytes.
            Assert.Equal("AE-4A-78-03-20-26-41-A8-34-92-1D-AD-2D-15-BB-2C", EncodeString.Encode("ação"));
        }

        [Fact]
        public void ListaEstadosPorSiglaENome()
        {
            // read by property name, as a list bound with ValueMember "Sigla" and DisplayMember "Estado"
            var estados = EstadosBrasil.RetornarEstados().ToDictionary(e => TypeDescriptor.GetProperties(e)["Sigla"].GetValue(e),
                                                                       e => TypeDescriptor.GetProperties(e)["Estado"].GetValue(e));
            // 27 entries, keyed by the two-letter abbreviation.
            Assert.Equal(27, estados.Count);
            Assert.Equal("Tocantins", estados["TO"]);
        }

        [Fact]
        public void ValidaNumeroIp()
        {
            Assert.True(NumeroIP.ValidarNumeroIp("127.0.0.1"));
            // A host name is accepted here alongside dotted addresses.
            Assert.True(NumeroIP.ValidarNumeroIp("LocalHost"));
            // A first octet of 0 and an octet above 255 are both rejected, as is an empty string.
            Assert.False(NumeroIP.ValidarNumeroIp("0.1.2.3"));
            Assert.False(NumeroIP.ValidarNumeroIp("10.0.0.256"));
            Assert.False(NumeroIP.ValidarNumeroIp(""));
        }
    }
}
