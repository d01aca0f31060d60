/*
 * Checks the byte layout of framed REP messages for both products. A clock message is framed, its
 * 8-byte body is scrambled and the trailer is added, then the frame is read back by hand: the body
 * is descrambled with a seed-driven keystream, and the trailer is checked as an HMAC-SHA1 for
 * product 2 or as a 16-bit sum otherwise. The test then checks where single fields land in the
 * general-settings body and in both employee-record bodies.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using Xunit;

namespace Brimeno.Tests.Comunicacao
{
    public class EnvelopeTests
    {
        // Frames a clock message as ClienteAssincrono.Enviar does, then reads it back as the
        // receiving side does: marker, seed, descrambled body and trailer.
        [Theory]
        [InlineData(1, 29972, 63703)]
        [InlineData(2, 24826, 43283)]
        public void EmpacotaEDesempacotaMensagem(byte produto, int gerador, int primo)
        {
            var msg = new MsgTcpAplicacaoRelogio { Dia = 14, Mes = 12, Ano = 26, Hora = 10, Minuto = 30, Segundo = 5 };
            var env = new Envelope(0, 0, 0, 1, 0, produto) { MsgAplicacao = msg };
            // Product 2 uses the other frame form throughout, with its own start marker and an
            // HMAC trailer in place of the sum.
            bool plus = produto == 2;

            byte[] dados = env.GetArrayBytes(plus);
            // The body starts at byte 13 and is 8 bytes long, the same length the frame carries in
            // byte 12.
            byte[] corpo = new byte[8];
            Array.Copy(dados, 13, corpo, 0, corpo.Length);
            // embaralha_buffer reads the process-wide product, and each case's generator and
            // modulus differ by product, so the product is set before scrambling.
            ServicoEnvelope.Produto = produto;
            byte[] embaralhado = ServicoEnvelope.embaralha_buffer(corpo, env.SeqCripto);
            Array.Copy(embaralhado, 0, dados, 13, embaralhado.Length);
            dados = env.GetArrayBytesComCheckSum(dados, embaralhado, plus);

            Assert.Equal(plus ? new byte[] { 0x37, 0x59, 0x90, 0xE9 } : new byte[] { 0x90, 0xA9, 0xC4, 0xE1 }, dados.Take(4));
            Assert.Equal(new byte[] { 0, 1, 0, 8 }, new[] { dados[4], dados[5], dados[11], dados[12] });

            // The seed is the big-endian pair in bytes 9 and 10. Each body byte is XORed with both
            // halves of the current seed, and the seed then steps to seed * generator mod prime.
            int semente = dados[9] << 8 | dados[10];
            byte[] lido = new byte[8];
            for (int i = 0; i < lido.Length; i++)
            {
                lido[i] = (byte)(dados[13 + i] ^ (semente >> 8) ^ (semente & 0xFF));
                semente = semente * gerador % primo;
            }
            Assert.Equal(new byte[] { 3, 2, 14, 12, 26, 10, 30, 5 }, lido);
            // Scrambling is a plain XOR with that keystream, so the same call undoes it. The seed
            // goes in low byte first, the reverse of its order in the frame.
            Assert.Equal(lido, ServicoEnvelope.embaralha_buffer(dados.Skip(13).Take(8).ToArray(), new[] { dados[10], dados[9] }));

            if (plus)
            {
                byte[] hmac = new HMACSHA1(new byte[32]).ComputeHash(dados, 0, 21);
                Assert.Equal(hmac, dados.Skip(21));
            }
            else
            {
                // The sum trailer is the byte sum of the 21 bytes before it, mod 65536, high byte
                // first: a sum of 0x1234 gives 12 34.
                int soma = dados.Take(21).Sum(b => b) % 65536;
                Assert.Equal(new[] { (byte)(soma >> 8), (byte)soma }, dados.Skip(21));
            }

            // REP Plus general settings: 56 bytes, the card masks 16 each, as the 15/101 reply
            // gives them back; the bar-code card type follows the two masks.
            var geral = new MsgTCPAplicacaoConfigGeralREPRepPlus(new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), "123456", "",
                "654321", "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16", "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16", 0, 7, 0);
            byte[] quadro = new Envelope(0, 0, 0, 1, 0, produto) { MsgAplicacao = geral }.GetArrayBytes(plus);
            // Body offset 54 holds the 7 passed as the constructor's ninth argument.
            Assert.Equal(7, quadro[13 + 54]);

            // Employee records: a password of fewer than four digits goes out zero-padded on the left.
            var empregados = new MsgTCPAplicacaoRegistroEmpregados();
            empregados.AddEmpregado(new MsgTCPAplicacaoRegistroEmpregados.ConfigEmpregado("1", "1", "Ana", "Ana", "12", false));
            quadro = new Envelope(0, 0, 0, 1, 0, produto) { MsgAplicacao = empregados }.GetArrayBytes(plus);
            // Two decimal digits share each byte, so "12", padded to "0012", reads 00 12 at body
            // offset 90.
            Assert.Equal(new byte[] { 0x00, 0x12 }, quadro.Skip(13 + 90).Take(2));
            var empregadosPlus = new MsgTCPAplicacaoRegistroEmpregadosRepPlus();
            empregadosPlus.AddEmpregado(new MsgTCPAplicacaoRegistroEmpregadosRepPlus.ConfigEmpregado("1", "1", "0", "Ana", "Ana", "12", false, false, "0", 0));
            quadro = new Envelope(0, 0, 0, 1, 0, produto) { MsgAplicacao = empregadosPlus }.GetArrayBytes(plus);
            Assert.Equal(new byte[] { 0x00, 0x12 }, quadro.Skip(13 + 10 + 6 + 52).Take(2));
        }
    }
}
