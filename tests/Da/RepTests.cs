/*
 * Exercises the REP data classes on a fresh database. A REP and its configuration rows are
 * inserted, edited and read back. Biometric adjustments, the bar-code company code, daylight
 * saving, card formats, paper status, automatic collection and the CFG file are then written
 * against the REP before it is deleted. A second test reads the terminal type with and without a
 * REP.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BrimeNo.GerenciadorRep.Da;
using Xunit;
using Ent = BrimeNo.GerenciadorRep.Bi.Entidade;

namespace Brimeno.Tests.Da
{
    public class RepTests : BancoTeste
    {
        [Fact]
        public void CadastraRepComConfiguracoes()
        {
            var dao = new RepBase();
            var rep = new Ent.RepBase { TerminalId = 13, Ip = "127.0.0.1", Desc = "Portaria", EmpregadorId = 1, Porta = 3000, Local = "Portaria", SenhaBio = "3", FormatoCartaoId = 7 };
            Assert.Equal(1, dao.InserirRep(rep));
            // Inserting the configuration reports two rows for the new REP.
            Assert.Equal(2, dao.InserirConfiguracoes(rep));
            rep = dao.PesquisarRepPorID(rep.RepId);
            // Location and description are stored in capitals.
            Assert.Equal("PORTARIA", rep.Local);
            rep.Desc = "Entrada";
            rep.intervaloConexao = 30;
            rep.intervaloNuvem = 15;
            Assert.Equal(1, dao.AtualizarRep(rep));
            Assert.Equal("ENTRADA", dao.PesquisarRepPorID(rep.RepId).Desc);
            // Both intervals survive the update and show up in the list query.
            Assert.Equal(30, dao.PesquisarReps()[0].intervaloConexao);
            Assert.Equal(15, dao.PesquisarReps()[0].intervaloNuvem);

            // Biometric adjustment 2 is tied to the REP's configuration and comes back by REP id.
            dao.InserirConfiguracoesBio(rep.ConfiguracaoId, 2, new Ent.AjusteBiometrico());
            Assert.Equal(2, new RepBio().RecuperaAjusteBiometricoPorRep(rep.RepId).AjusteBiometricoId);
            new RepBio().InserirListaAjusteBiometrico(new List<Ent.RepBio> { new Ent.RepBio { AjusteBiometricoId = 9, BioDescricao = "Importado", BioDedoDuplicado = true } });
            Assert.True(new RepBio().RecuperaListaAjusteBiometrico().Find(a => a.AjusteBiometricoId == 9).BioDedoDuplicado);

            // The company code of a barcode REP (its link rows are written by no data-layer method).
            Executar(Banco, "INSERT INTO ConfiguracaoBarras VALUES (1, 77); INSERT INTO RepConfiguracaoBarras VALUES (" + rep.RepId + ", 1)");
            var barras = new RepBarras();
            // The update replaces the 77 inserted above, so reading 88 shows the row was changed.
            barras.AtualizarCodigoEmpresa(new Ent.RepBarras { CodEmpresa = 88 }, CommandType.Text);
            Assert.Equal(88, barras.PesquisarCodigoEmpresa(CommandType.Text));

            var relogio = new Relogio();
            // A daylight-saving record exists for the new REP, so it can be edited and saved.
            var verao = relogio.PesquisarHorVerao(rep.RepId);
            verao.InicioHorVerao = new DateTime(2024, 10, 20);
            relogio.AtualizarHorVerao(verao);
            Assert.Equal(new DateTime(2024, 10, 20), relogio.PesquisarHorVerao(rep.RepId).InicioHorVerao);

            // Format 7, given at insert, is read back through the REP together with its mask
            // string.
            Assert.Equal("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16", new FormatoCartao().PesquisarFormatoCartaoByRepId(rep.RepId).formatoCartao);
            // Format 7 exists already: only the new one is inserted and counted.
            Assert.Equal(1, new FormatoCartao().InserirListaFormatosCartao(new List<Ent.FormatoCartao> { new Ent.FormatoCartao { formatoCartaoID = 7, descricaoFormato = "Repetido" }, new Ent.FormatoCartao { formatoCartaoID = 90, descricaoFormato = "Novo" } }));
            new ConfiguracaoBarras20().Gravar(new Ent.ConfiguracaoBarras20 { RepId = rep.RepId, tab1DigitosLidos = "01 02", tab1QtdDigitos = 2 });
            Assert.Equal("01 02", new ConfiguracaoBarras20().Pesquisar(rep.RepId).tab1DigitosLidos);

            var papel = new StatusPapelDAO();
            papel.InserirStatusPapel(new Ent.ResultadoStatusImpressora { RepID = rep.RepId, Rep_desc = "Entrada", HorarioVerificacao = "10:00", StatusImpressoraRepPlus1 = Ent.Constantes.STATUS_IMPRESSORA_REP_PLUS.SEM_PAPEL });
            Assert.Equal(Ent.Constantes.STATUS_IMPRESSORA_REP_PLUS.SEM_PAPEL, papel.PesquisarStatusPapelById(rep.RepId).StatusImpressoraRepPlus1);
            // A second REP with the LM terminal type checks that the list query returns its paper
            // status as well.
            var lm = new Ent.RepBase { TerminalId = StatusPapelDAO.Inner_Rep_Plus_LM, Ip = "127.0.0.2", Desc = "LM", EmpregadorId = 1, Porta = 3000, Local = "LM", FormatoCartaoId = 7 };
            dao.InserirRep(lm);
            dao.InserirConfiguracoes(lm);
            papel.InserirStatusPapel(new Ent.ResultadoStatusImpressora { RepID = lm.RepId, StatusImpressoraRepPlus1 = Ent.Constantes.STATUS_IMPRESSORA_REP_PLUS.COM_PAPEL });
            Assert.Equal(Ent.Constantes.STATUS_IMPRESSORA_REP_PLUS.COM_PAPEL, papel.PesquisarStatusPapel().Find(s => s.RepID == lm.RepId).StatusImpressoraRepPlus1);
            // The LM REP is deleted so that only the first REP remains.
            dao.ExcluirRepPorId(lm);

            var coleta = new ColetaAutomatica();
            coleta.InserirColetaAutomatica(new Ent.ColetaAutomatica { ColetaAutoHabilitada = true, ColetaProgHorario1 = "08:00", ColetaAutoUltimaColeta = DateTime.Today, GerarLog = true });
            Assert.True(coleta.PesquisarColetaAutomatica().ColetaAutoHabilitada);
            Assert.True(coleta.PesquisarColetaAutomaticaSenior().GerarLog);

            var cfg = new ArquivoCFGDA();
            cfg.InserirArquivoCFG(new Ent.ArquivoCFGEntity { RepId = rep.RepId, CFG = "a=b", NomeEmpresa = "Alfa" });
            Assert.Equal("a=b", cfg.PesquisarArquivoCFGPorRepID(rep.RepId).CFG);

            // Deleting the last REP leaves the list empty.
            dao.ExcluirRepPorId(rep);
            Assert.Empty(dao.PesquisarReps());
        }

        [Fact]
        public void LeTipoTerminalDeRepSemTerminal()
        {
            var tipo = new TipoTerminal();
            // With no REP, the query still returns an object, with RepId 0.
            Assert.Equal(0, tipo.PesquisarTipoTerminal().RepId);
            // A REP row inserted without a terminal id is still found.
            Executar(Banco, "INSERT INTO Rep (ip, porta, numero) VALUES ('127.0.0.1', 3000, 1)");
            Assert.Equal("127.0.0.1", tipo.PesquisarTipoTerminal().Ip);
        }
    }
}
