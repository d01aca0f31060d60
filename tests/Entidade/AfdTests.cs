/*
 * Feeds fixed-width 1510-layout lines into the AFD record classes and checks the 671-layout line
 * that each one builds. Each record object is first filled with the context the converter would
 * supply. formarObjeto then parses the raw line, and formarAFD671 builds the output, so
 * formarObjeto has to run first. The missing-employee case is reported through the erro property
 * rather than thrown.
 */
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Bi.Entidade.AFD;
using Xunit;

namespace Brimeno.Tests.Entidade
{
    // Converts punch file lines of the Portaria 1510 layout to the Portaria 671 layout, doing the
    // converter's part (nsr, tipo, gmt, responsible CPF, employee list) as the classes expect.
    public class AfdTests
    {
        [Fact]
        public void RegistrosDeEmpregadoEAjusteDeRelogio()
        {
            var empregado = new AFDRegistroEmpregado { nsr = "000000005", tipo = 5, gmt = "-0300", cpfResponsavel = "11144477735", lstEmpregado = new List<Empregado>() };
            // The input is nsr, tipo, a ddMMyyyyHHmm timestamp, an operation letter, a 12-digit
            // PIS and a 52-character name.
            empregado.formarObjeto("000000005" + "5" + "150320240830" + "I" + "052998224725" + "JOSE DA SILVA".PadRight(52));
            // The expected line puts the timestamp in ISO form with the record's gmt offset and
            // drops the PIS's leading zero to leave 11 digits. It then appends padding, the
            // responsible CPF and a four-character tail.
            Assert.Equal("000000005" + "5" + "2024-03-15T08:30:00-0300" + "I" + "52998224725" + " " + "JOSE DA SILVA".PadRight(52) + "    " + "11144477735" + "B645",
                         empregado.formarAFD671());
            Assert.Null(empregado.erro);

            // A PIS that is not a CPF is looked up in the employee list; one not found is reported.
            var porPis = new AFDRegistroEmpregado { nsr = "000000006", tipo = 5, gmt = "-0300", cpfResponsavel = "11144477735",
                lstEmpregado = new List<Empregado> { new Empregado { Pis = "012.3456.7890-1", Cpf = "52998224725" } } };
            // The stored Pis carries dots and a dash yet still matches the bare 12 digits in the
            // line, so formatting characters must not block the lookup.
            porPis.formarObjeto("000000006" + "5" + "150320240830" + "A" + "012345678901" + "ANA".PadRight(52));
            Assert.Contains("A52998224725 ANA", porPis.formarAFD671());
            Assert.Null(porPis.erro);
            // With the list emptied, the same lookup fails and erro names the unmatched 12-digit
            // PIS.
            porPis.lstEmpregado.Clear();
            porPis.formarAFD671();
            Assert.Contains("012345678901", porPis.erro);

            var ajuste = new AFDReajusteRelogio { nsr = "000000007", tipo = 4, gmt = "-0300", cpfResponsavel = "11144477735" };
            // Tipo 4 carries two ddMMyyyyHHmm timestamps, and each one is rendered in ISO form
            // with the gmt offset.
            ajuste.formarObjeto("000000007" + "4" + "150320240830" + "150320240945");
            Assert.Equal("000000007" + "4" + "2024-03-15T08:30:00-0300" + "2024-03-15T09:45:00-0300" + "11144477735" + "8479", ajuste.formarAFD671());
        }

        [Fact]
        public void CabecalhoERodape()
        {
            var cabecalho = new AFDCabecalho { gmt = "-0300", convencaoColetiva = "" };
            // The input fields are nsr, tipo, id type, CNPJ, a 12-digit zero field, a
            // 150-character name, a 17-character field, two ddMMyyyy dates and a generation
            // timestamp.
            cabecalho.formarObjeto("000000000" + "1" + "1" + "72041049000101" + "000000000000" + "EMPRESA".PadRight(150)
                                   + "00004004330001234" + "01032024" + "31032024" + "010420241200");
            string linha = cabecalho.formarAFD671();
            // The 671 header must be 302 characters. The zero field becomes 14 spaces, the
            // 17-character field becomes blanks, and both dates turn into yyyy-MM-dd.
            Assert.Equal(302, linha.Length);
            Assert.StartsWith("000000000" + "1" + "1" + "72041049000101" + "".PadRight(14) + "EMPRESA".PadRight(150)
                              + "".PadRight(17) + "2024-03-01" + "2024-03-31", linha);

            var rodape = new AFDRodape { quandidadeTipo6 = "4", quandidadeTipo7 = "0" };
            rodape.formarObjeto("999999999" + "000000001" + "000000010" + "000000002" + "000000003");
            // Keeps the five 9-digit counts from the input, adds quandidadeTipo6 and
            // quandidadeTipo7 zero-padded to nine digits, and ends with a single 9.
            Assert.Equal("999999999" + "000000001" + "000000010" + "000000002" + "000000003" + "000000004" + "000000000" + "9", rodape.formarAFD671());
        }
    }
}
