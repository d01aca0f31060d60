/*
 * Writes clock punches, AFD table records, AFD export settings and an export entry into a fresh
 * database, then reads each one back. A punch is matched to its employee through the PIS, so the
 * employee must be inserted first to get the card number.
 */
using System;
using System.Data;
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class MarcacaoTests : BancoTeste
    {
        [Fact]
        public void GravaBilhetesTabelaAfdEArquivosDeExportacao()
        {
            new Empregado().InserirEmpregadoPorEmpregador(new Ent.Empregado { Nome = "Ana", Pis = "012345678901", Cartao = 1001, EmpregadorId = 1 });
            var bilhete = new Bilhete();
            bilhete.InserirBilheteRep(new Ent.Bilhete { Nsr = 10, RepId = 1, Data = new DateTime(2024, 5, 6), Hora = new DateTime(2024, 5, 6, 8, 1, 0), Pis = "012345678901", Carimbo = 123456 }, CommandType.Text);
            // The punch is linked to the employee by PIS, which is how the card 1001 is filled in.
            var lido = Assert.Single(bilhete.PesquisarBilhetesRep());
            Assert.Equal(1001UL, lido.Cartao);
            // The last NSR is taken per rep, here rep 1 with NSR 10.
            Assert.Equal(10U, bilhete.PesquisarUltimoNsrBilheteDeUmRep(1));
            bilhete.AtualizarBilhetesRepProcessados(CommandType.Text);
            // Once marked processed, punches no longer appear in the pending list.
            Assert.Empty(bilhete.PesquisarBilhetesRep());

            var rep = new Ent.RepBase { TerminalId = 13, Desc = "Portaria", EmpregadorId = 1, Local = "Portaria" };
            new RepBase().InserirRep(rep);
            new RepBase().InserirConfiguracoes(rep);
            var afd = new RepAFD();
            var tabela = new Ent.RepAFD { repID = 1, nomeTabela = "AFD_0001" };
            afd.InserirRegistroRepAFD(tabela);
            // Registering the table name does not create the table; it exists only after
            // ApagaECriaTabelaREPAFD.
            Assert.False(afd.ExisteTabelaREPAFD(tabela));
            afd.ApagaECriaTabelaREPAFD(tabela);
            Assert.True(afd.ExisteTabelaREPAFD(tabela));
            Assert.Equal("AFD_0001", afd.RecuperarRepAFD(1).nomeTabela);

            var arquivos = new ArquivoBilhete();
            var arquivo = new Ent.ArquivoBilhete { EmpregadorId = 1, LocalBilhete = "/tmp/afd", repID = 1, Formato = "AFD", diasPeriodo = 5 };
            arquivos.InserirArquivoBilheteAFDPorEmpregador(arquivo);
            // Rep 1 is linked to the export setting, and the lookup below expects exactly that one
            // row.
            arquivos.InserirRepsDoArquivo(arquivo, 1);
            arquivo = Assert.Single(arquivos.PesquisarArquivosAFDPorEmpregador(1));
            Assert.Equal(5, arquivo.diasPeriodo);
            Assert.Equal(1, arquivos.PesquisarRepsDoArquivo(arquivo).Rows.Count);

            var exportacao = new ExportacaoArquivosDAO();
            exportacao.InserirExportacaoArquivos(new Ent.ExportacaoArquivos { empregadorId = 1, localArquivo = "/tmp/x", periodo = true, dataDe = "01/05/2024", dataAte = "31/05/2024" });
            Assert.Equal("/tmp/x", exportacao.PesquisarExportacaoArquivos().localArquivo);
        }
    }
}
