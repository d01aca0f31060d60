/*
 * Reads rep records and related settings from the database through the shared ConexaoDao provider,
 * and turns each row into entity objects or a count. Every method builds a SQL string and wraps it
 * in a DbCommand from ConexaoDao.getInstance().Provedor.Comando inside a using block. It then runs
 * the command through the base class helpers ExecuteDataReader or RetornarPrimeiroCampo. The list
 * readers map columns by fixed position, so each SELECT list and its mapping code must change
 * together. Except for PesquisarRepsSENIOR, each method routes failures through the Enterprise
 * Library policy "Politica Da" and returns its default or partly filled result when the policy
 * does not ask for a rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Data.OleDb;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da {
    public partial class RepBase:AcessoBanco {
        //Verifica se existe pelo menos um rep PLUS
        public int VerificarPelosMenosUmRepPlusCadastradoPorEmpregador(int idEmpregador) {
            string sql = "";
            // Starts at zero, so a caller gets 0 when the exception policy swallows an error,
            // which reads the same as having no matching rep.
            int QtdeRep = 0;
            // The terminalId values are grouped in parentheses so the AND on empregadorId applies
            // to the whole OR chain; without them, the later OR terms would match reps of any
            // employer. The listed values run from 13 to 35 but leave out 22 and 23, and a new
            // value has to be appended to this chain by hand.
            sql = @"SELECT COUNT (repId) AS Qtde FROM Rep where empregadorId=@empregadorId and (terminalId = 13 or terminalId = 14 or terminalId = 15 or terminalId = 16 or terminalId = 17 or terminalId = 18 "
            + " or terminalId = 19 or terminalId = 20 or terminalId = 21 or terminalId = 24 or terminalId = 25 or terminalId = 26 or terminalId = 27 or terminalId = 28 or terminalId = 29 or terminalId = 30 or terminalId = 31 or terminalId = 32 or terminalId = 33 or terminalId = 34 or terminalId = 35)";
            try {
                // ConexaoDao.getInstance() supplies the shared provider; the using block disposes
                // the command on every path, including when RetornarPrimeiroCampo throws.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql)) {
                    // The employer id is passed as the @empregadorId parameter built by
                    // ValidaObjeto rather than spliced into the SQL text, and the name must match
                    // the placeholder in the query.
                    cmd.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    // COUNT returns exactly one row, so the first field is the count; for example,
                    // three matching reps give 3 and none gives 0.
                    QtdeRep = RetornarPrimeiroCampo(cmd);
                }
            } catch (OleDbException dbe) {
                // Database-specific errors are caught before the general Exception clause because
                // C# requires the more specific catch first; they are tagged with the database
                // error message under the "mensagem" key for the policy's handlers.
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                dbe.Data.Add("mensagem", mensagem);
                // HandleException applies the configured "Politica Da" policy and reports whether
                // to rethrow; the bare throw keeps the original stack trace, while false falls
                // through to return the current count.
                bool rethrow = ExceptionPolicy.HandleException(dbe, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } catch (Exception e) {
                // Any other failure, such as an invalid cast, is tagged with the unexpected-error
                // message under the same key before the same policy decides whether it propagates.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow) {
                    throw;
                }
            }
            // Reached on success, or after a swallowed error, in which case the value is still 0.
            return QtdeRep;
        }

        //Verifica se existe pelo menos um rep biometrico
        public int VerificarPelosMenosUmRepBioCadastrado() {
            // Counts reps with terminalId 1 across every employer; there is no employer filter and
            // no parameter, because the value is written straight into the SQL text.
            int QtdeRep = 0;
            string sql = "SELECT COUNT(repId) AS Qtde FROM Rep where terminalId=1";
            try {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql)) {
                    // Same single-row COUNT as above: zero matching reps returns 0, not an error.
                    QtdeRep = RetornarPrimeiroCampo(cmd);
                }
            } catch (OleDbException dbe) {
                // Same tag-then-policy handling as the employer-filtered count; a swallowed error
                // returns 0.
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                dbe.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(dbe, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } catch (Exception e) {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow) {
                    throw;
                }
            }
            return QtdeRep;
        }

        /// <summary>
        /// Loads every row of AjusteBiometrico with no filter or ordering, so list order is
        /// whatever the database returns; an empty table gives an empty list, never null.
        /// </summary>
        public List<AjusteBiometrico> PesquisarAjustesBiometricos() {
            // Declared outside the try so the finally block can close it; the reader is not in a
            // using block, so that finally is the only place it is released.
            DbDataReader reader = null;
            List<AjusteBiometrico> ajustesBiometricos = new List<AjusteBiometrico>();
            // The column order in this SELECT fixes the ordinals 0 to 4 read below.
            string sql = "SELECT captura,filtro,ident,verif,descricao from AjusteBiometrico";

            try {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql)) {
                    // ExecuteDataReader comes from the AcessoBanco base class; Read advances one
                    // row per pass and returns false after the last, so an empty table skips the
                    // loop.
                    reader = base.ExecuteDataReader(cmd);
                    while (reader.Read()) {
                        AjusteBiometrico ajusteBiometrico = new AjusteBiometrico();
                        // Null integer columns become 0 and a null description becomes an empty
                        // string, so an all-null row still yields an object holding 0, 0, 0, 0 and
                        // empty text.
                        ajusteBiometrico.BioCaptura = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        ajusteBiometrico.BioFiltro = (reader[1] is DBNull) ? 0 : reader.GetInt32(1);
                        ajusteBiometrico.BioIdent = (reader[2] is DBNull) ? 0 : reader.GetInt32(2);
                        ajusteBiometrico.BioVerif = (reader[3] is DBNull) ? 0 : reader.GetInt32(3);
                        ajusteBiometrico.BioDescricao = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        ajustesBiometricos.Add(ajusteBiometrico);
                    }
                }
            } catch (OleDbException dbe) {
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                dbe.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(dbe, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } catch (Exception e) {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } finally {
                // The null check covers failures that happen before ExecuteDataReader returns,
                // when no reader exists yet.
                if (reader != null) {
                    reader.Close();
                }
            }

            // If the policy swallowed an error partway through, this list holds only the rows
            // mapped before the failure.
            return ajustesBiometricos;
        }

        /// <summary>
        /// Virtual so a derived type can replace it. Both joins are inner joins, so a rep is
        /// returned only if it has a RepConfiguracaoGeral row whose configuracaoId exists in
        /// ConfiguracaoGeral; reps missing either link are left out.
        /// </summary>
        public virtual List<Bi.Entidade.RepBase> PesquisarReps() {
            DbDataReader reader = null;
            List<Bi.Entidade.RepBase> reps = new List<Bi.Entidade.RepBase>();
            // The 46 selected columns are read back by position 0 to 45, so inserting a column
            // anywhere but at the end shifts every later ordinal. sincronizado is selected twice,
            // qualified by Rep at position 16 and unqualified at 35.
            string sql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,"+
                "[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, "+
                "Rep.sincronizado,Rep.repClient, Rep.empregadorId, Rep.ipServidor,Rep.mascaraRede, Rep.Gateway,Rep.portaServidor,"+
                "Rep.tempoEspera,Rep.intervaloConexao,Rep.portaVariavel,Rep.nomeServidor, Rep.GrupoRepID,Rep.rederemota,Rep.posMem,Rep.ultimoNSR,"+
                "formatoCartaoProxId,Rep.TipoConexao,Rep.NomeHost, ConfiguracaoLeitorCPF,sincronizado,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep,"+
                "portaNuvem, intervaloNuvem,habilitaNuvem, envioNSR, Rep.GMTRepA, Rep.VersaoFWCompleto " +
                " FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId";

            try {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql)) {
                    reader = base.ExecuteDataReader(cmd);
                    while (reader.Read()) {
                        Bi.Entidade.RepBase rep = new Bi.Entidade.RepBase();
                        rep.RepId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        rep.ConfiguracaoId = (reader[1] is DBNull) ? 0 : reader.GetInt32(1);
                        rep.TerminalId = (reader[2] is DBNull) ? 0 : reader.GetInt32(2);
                        // Description here and local below are upper-cased with the current
                        // culture when read, so callers never see the stored casing.
                        rep.Desc = (reader[3] is DBNull) ? "" : reader.GetString(3).ToUpper();
                        rep.Ip = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        rep.Porta = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        // The integer is narrowed to ushort with a plain cast; in an unchecked
                        // context only the low 16 bits survive, for example 70000 becomes 4464 and
                        // -1 becomes 65535.
                        rep.Numero = (reader[6] is DBNull) ? (ushort)0 : (ushort)reader.GetInt32(6);
                        rep.ChaveComunicacao = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        rep.Local = (reader[8] is DBNull) ? "" : reader.GetString(8).ToUpper();
                        rep.SenhaComunic = (reader[9] is DBNull) ? "" : reader.GetString(9);
                        rep.SenhaRelogio = (reader[10] is DBNull) ? "" : reader.GetString(10);
                        rep.SenhaBio = (reader[11] is DBNull) ? "" : reader.GetString(11);
                        rep.Serial = (reader[12] is DBNull) ? "" : reader.GetString(12);
                        rep.FormatoCartaoId = (reader[13] is DBNull) ? 0 : reader.GetInt32(13);
                        rep.RepIdSenior = (reader[14] is DBNull) ? 0 : reader.GetInt32(14);
                        rep.RepIdLeitoraSenior = (reader[15] is DBNull) ? 0 : reader.GetInt32(15);
                        // Flags are read with GetValue and Convert.ToBoolean, so numeric or
                        // boolean storage both work: 0 gives false and any other number gives
                        // true.
                        rep.Sincronizado = (reader[16] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(16));
                        // Unlike the other flags, a null repClient becomes true, because the ||
                        // short-circuits on DBNull; only a stored false-like value gives false.
                        rep.repClient = (reader[17] is DBNull) || Convert.ToBoolean(reader.GetValue(17)); 
                        rep.EmpregadorId = (reader[18] is DBNull) ? 0 : reader.GetInt32(18);
                        rep.ipServidor = (reader[19] is DBNull) ? "" : reader.GetString(19);
                        rep.mascaraRede = (reader[20] is DBNull) ? "" : reader.GetString(20);
                        rep.Gateway = (reader[21] is DBNull) ? "" : reader.GetString(21);
                        rep.portaServidor = (reader[22] is DBNull) ? 0 : reader.GetInt32(22);
                        rep.tempoEspera = (reader[23] is DBNull) ? 0 : reader.GetInt32(23);
                        rep.intervaloConexao = (reader[24] is DBNull) ? 0 : reader.GetInt32(24);
                        rep.portaVariavel = (reader[25] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(25));
                        rep.nomeServidor = (reader[26] is DBNull) ? "" : reader.GetString(26);
                        // The GrupoRepID column lands in grupoId; a rep with no group gets 0.
                        rep.grupoId = (reader[27] is DBNull) ? 0 : reader.GetInt32(27);
                        rep.redeRemota = (reader[28] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(28));

                        rep.PosMem = (reader[29] is DBNull) ? "" : reader.GetString(29);
                        rep.UltimoNSR = (reader[30] is DBNull) ? 0 : reader.GetInt32(30);
                        rep.FormatoCartaoProxId = (reader[31] is DBNull) ? 0 : reader.GetInt32(31);
                        rep.TipoConexao = (reader[32] is DBNull) ? 0 : reader.GetInt32(32);
                        rep.Host = (reader[33] is DBNull) ? "" : reader.GetString(33);

                        rep.ConfiguracaoLeitorCpf = (reader[34] is DBNull) ? "" : reader.GetString(34);
                        // Sincronizado is assigned a second time from column 35, so this value
                        // replaces the one read from column 16 earlier in the same loop.
                        rep.Sincronizado = (reader[35] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(35));
                        // Located by name through GetOrdinal rather than by position; a null maps
                        // to DateTime.MinValue.
                        rep.ConfiguracaoLeitorDataHora = (reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull) ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));

                        // NUVEM 37
                        rep.DNS = (reader[37] is DBNull) ? "" : reader.GetString(37);
                        rep.TipoConexaoDNS = (reader[38] is DBNull) ? 0 : reader.GetInt32(38);
                        rep.NomeRep = (reader[39] is DBNull) ? "" : reader.GetString(39);
                        rep.portaNuvem = (reader[40] is DBNull) ? 0 : reader.GetInt32(40);
                        rep.intervaloNuvem = (reader[41] is DBNull) ? 0 : reader.GetInt32(41);
                        // The null check yields the int 0 or the raw value before converting, so
                        // null and 0 both give false and any other number gives true.
                        rep.habilitaNuvem = Convert.ToBoolean((reader[42] is DBNull) ? 0 : reader.GetValue(42));
                        rep.envioNSR = (reader[43] is DBNull) ? 0 : reader.GetInt32(43);
                        rep.GMTRepA = (reader[44] is DBNull) ? "" : reader.GetString(44);
                        rep.VersaoFWCompleto = (reader[45] is DBNull) ? "" : reader.GetString(45);
                        // A rep is added only after all 46 fields are mapped, so a cast error in
                        // any column leaves that row out and ends the loop.
                        reps.Add(rep);
                    }
                }
            } catch (OleDbException dbe) {
                // Same tag-then-policy handling as the count methods; a swallowed error returns
                // the reps mapped so far.
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                dbe.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(dbe, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } catch (Exception e) {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } finally {
                // The reader is closed whether the loop finished, threw, or the policy rethrew.
                if (reader != null) {
                    reader.Close();
                }
            }

            // An empty list means either no joined rows or an error the policy chose not to
            // rethrow.
            return reps;
        }

        /// <summary>
        /// Maps the same first 37 columns as PesquisarReps. It adds GMT, status, daylight-saving,
        /// activity, proximity, cloud and start-date fields, and returns only reps whose Ativo
        /// value matches the argument.
        /// </summary>
        public List<Bi.Entidade.RepBase> PesquisarRepsSENIOR(bool ativo) {
            String sql = "";
            DbDataReader reader = null;
            List<Bi.Entidade.RepBase> reps = new List<Bi.Entidade.RepBase>();
            // The bool becomes the literal 1 or 0 at the end of the WHERE clause; for example,
            // ativo = false yields Where Ativo = 0. The 56 columns are read by position 0 to 55,
            // except the two looked up by name.
            sql = @"SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, " +
            @"chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,  serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior,  " +
            @"Rep.sincronizado,Rep.repClient, Rep.empregadorId, Rep.ipServidor,Rep.mascaraRede,Rep.Gateway,Rep.portaServidor, " +
            @"Rep.tempoEspera,Rep.intervaloConexao,Rep.portaVariavel,Rep.nomeServidor,  " +
            @"Rep.GrupoRepID,Rep.rederemota,Rep.posMem,Rep.ultimoNSR,formatoCartaoProxId,  " +
            @"Rep.TipoConexao,Rep.NomeHost,ConfiguracaoLeitorCPF,sincronizado,  " +
            @"ConfiguracaoLeitorDataHora,GMT,RepAtualizado,tecnologiaBiometrica,  " +
            @"StatusOnline, StatusEnviado, EstadoEnvioTemplate, inicioHorVerao, fimHorVerao, Rep.nsrInicial, Rep.Ativo, Rep.TecnologiaProx,   " +
            "DNS,TipoConexaoDNS,NomeRep, ModeloBio, duplaVerificacao, senhaEmpregado, VersaoFWCompleto,DataInicioRep" +
            @"   FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral  " +
            @"ON Rep.repId = RepConfiguracaoGeral.repId)  " +
            @"ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId Where Ativo = " + (ativo ? "1" : "0");

            try {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql)) {
                    reader = base.ExecuteDataReader(cmd);
                    while (reader.Read()) {
                        Bi.Entidade.RepBase rep = new Bi.Entidade.RepBase();
                        rep.RepId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        rep.ConfiguracaoId = (reader[1] is DBNull) ? 0 : reader.GetInt32(1);
                        rep.TerminalId = (reader[2] is DBNull) ? 0 : reader.GetInt32(2);
                        rep.Desc = (reader[3] is DBNull) ? "" : reader.GetString(3).ToUpper();
                        rep.Ip = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        rep.Porta = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        rep.Numero = (reader[6] is DBNull) ? (ushort)0 : (ushort)reader.GetInt32(6);
                        rep.ChaveComunicacao = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        rep.Local = (reader[8] is DBNull) ? "" : reader.GetString(8).ToUpper();
                        rep.SenhaComunic = (reader[9] is DBNull) ? "" : reader.GetString(9);
                        rep.SenhaRelogio = (reader[10] is DBNull) ? "" : reader.GetString(10);
                        // A null biometric password falls back to a fixed default string here,
                        // whereas the other rep queries use an empty string.
                        rep.SenhaBio = (reader[11] is DBNull) ? "123456" : reader.GetString(11);
                        rep.Serial = (reader[12] is DBNull) ? "" : reader.GetString(12);
                        rep.FormatoCartaoId = (reader[13] is DBNull) ? 0 : reader.GetInt32(13);
                        rep.RepIdSenior = (reader[14] is DBNull) ? 0 : reader.GetInt32(14);
                        rep.RepIdLeitoraSenior = (reader[15] is DBNull) ? 0 : reader.GetInt32(15);
                        rep.Sincronizado = Convert.ToBoolean(reader.GetValue(16));
                        rep.repClient = (reader[17] is DBNull) || (Convert.ToBoolean(reader.GetValue(17))); 
                        rep.EmpregadorId = (reader[18] is DBNull) ? 0 : reader.GetInt32(18);
                        rep.ipServidor = (reader[19] is DBNull) ? "" : reader.GetString(19);
                        rep.mascaraRede = (reader[20] is DBNull) ? "" : reader.GetString(20);
                        rep.Gateway = (reader[21] is DBNull) ? "" : reader.GetString(21);
                        rep.portaServidor = (reader[22] is DBNull) ? 0 : reader.GetInt32(22);
                        rep.tempoEspera = (reader[23] is DBNull) ? 0 : reader.GetInt32(23);
                        rep.intervaloConexao = (reader[24] is DBNull) ? 0 : reader.GetInt32(24);
                        rep.portaVariavel = (reader[25] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(25));
                        rep.nomeServidor = (reader[26] is DBNull) ? "" : reader.GetString(26);
                        rep.grupoId = (reader[27] is DBNull) ? 0 : reader.GetInt32(27);
                        rep.redeRemota = (reader[28] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(28));

                        rep.PosMem = (reader[29] is DBNull) ? "" : reader.GetString(29);
                        rep.UltimoNSR = (reader[30] is DBNull) ? 0 : reader.GetInt32(30);
                        rep.FormatoCartaoProxId = (reader[31] is DBNull) ? 0 : reader.GetInt32(31);
                        rep.TipoConexao = (reader[32] is DBNull) ? 0 : reader.GetInt32(32);
                        rep.Host = (reader[33] is DBNull) ? "" : reader.GetString(33);

                        rep.ConfiguracaoLeitorCpf = (reader[34] is DBNull) ? "" : reader.GetString(34);
                        rep.Sincronizado = (reader[35] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(35));
                        rep.ConfiguracaoLeitorDataHora = (reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull) ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));

                        // GMT is read as an int and narrowed to short, and tecnologiaBiometrica
                        // below is narrowed to byte with a plain cast; in an unchecked context
                        // out-of-range values wrap, for example 300 becomes 44 as a byte.
                        rep.Gmt = (reader[37] is DBNull) ? 0 : (short)reader.GetInt32(37);
                        rep.RepAtualizado = (reader[38] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(38));
                        rep.TecnologiaBiometrica = (reader[39] is DBNull) ? 0 : (byte)reader.GetInt32(39);
                        // Convert.ToByte, unlike a cast, throws OverflowException for values
                        // outside 0 to 255, and that exception leaves this method because it has
                        // no catch.
                        rep.Online = (reader[40] is DBNull) ? 2 : Convert.ToByte(reader.GetInt32(40));//Por default status offline
                        rep.StatusEnviado = (reader[41] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(41));
                        // A null template-send state defaults to 1 rather than 0.
                        rep.EstadoEnvioTemplate = (reader[42] is DBNull) ? 1 : reader.GetInt32(42);
                        // Missing daylight-saving start and end dates both map to
                        // DateTime.MinValue.
                        rep.InicioHorarioVerao = (reader[43] is DBNull) ? DateTime.MinValue : reader.GetDateTime(43);
                        rep.FimHorarioVerao = (reader[44] is DBNull) ? DateTime.MinValue : reader.GetDateTime(44);
                        rep.NsrInicial = (reader[45] is DBNull) ? 0 : reader.GetInt32(45);
                        rep.Ativo = (reader[46] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(46));

                        rep.TecnologiaCartaoProx = (reader[47] is DBNull) ? 0 : reader.GetInt32(47);

                        // NUVEM 48
                        rep.DNS = (reader[48] is DBNull) ? "" : reader.GetString(48);
                        rep.TipoConexaoDNS = (reader[49] is DBNull) ? 0 : reader.GetInt32(49);
                        rep.NomeRep = (reader[50] is DBNull) ? "" : reader.GetString(50);
                        // The ModeloBio column is stored in ModeloFim.
                        rep.ModeloFim = (reader[51] is DBNull) ? 0 : reader.GetInt32(51);
                        rep.DuplaVerificacao = (reader[52] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(52));
                        rep.SenhaEmpregado = (reader[53] is DBNull) ? "" : reader.GetString(53);
                        rep.VersaoFWCompleto = (reader[54] is DBNull) ? "" : reader.GetString(54);
                        // Looked up by name; a null DataInicioRep falls back to a fixed calendar
                        // date built with new DateTime, not to DateTime.MinValue as the other
                        // dates here do.
                        rep.DataInicioRep = (reader[reader.GetOrdinal("DataInicioRep")] is DBNull) ? new DateTime(2025, 07, 14) : reader.GetDateTime(reader.GetOrdinal("DataInicioRep"));
                        reps.Add(rep);
                    }
                }
            } finally {
                // This method has only try/finally, so any database or conversion exception
                // reaches the caller directly after the reader closes, without the "mensagem" tag
                // or the exception policy.
                if (reader != null) {
                    reader.Close();
                }
            }

            // There is no partial-result path: either every active or inactive rep is mapped or an
            // exception is thrown.
            return reps;
        }

        /// <summary>
        /// Reads the same joined rep rows as PesquisarReps but selects only the first 37 columns,
        /// so the cloud, firmware and GMT fields are not set here.
        /// </summary>
        public List<Bi.Entidade.RepBase> PesquisarRepsComTransacaoAtualizacao() {
            string sql = "";
            DbDataReader reader = null;
            List<Bi.Entidade.RepBase> reps = new List<Bi.Entidade.RepBase>();
            // Columns 0 to 36 match PesquisarReps and PesquisarRepsSENIOR position for position,
            // so a change to that shared prefix must be made in all three queries and their
            // mapping code.
            sql = @"SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, " +
            @"chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, " +
            @"Rep.sincronizado,Rep.repClient, Rep.empregadorId, Rep.ipServidor,Rep.mascaraRede,Rep.Gateway,Rep.portaServidor," +
            @"Rep.tempoEspera,Rep.intervaloConexao,Rep.portaVariavel,Rep.nomeServidor,Rep.GrupoRepID,Rep.rederemota,Rep.posMem,Rep.ultimoNSR," +
            @"formatoCartaoProxId,Rep.TipoConexao,Rep.NomeHost,ConfiguracaoLeitorCPF,sincronizado,ConfiguracaoLeitorDataHora  " +
            @"FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) " +
            @"ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId";

            try {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql)) {
                    reader = base.ExecuteDataReader(cmd);
                    while (reader.Read()) {
                        Bi.Entidade.RepBase rep = new Bi.Entidade.RepBase();
                        rep.RepId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        rep.ConfiguracaoId = (reader[1] is DBNull) ? 0 : reader.GetInt32(1);
                        rep.TerminalId = (reader[2] is DBNull) ? 0 : reader.GetInt32(2);
                        rep.Desc = (reader[3] is DBNull) ? "" : reader.GetString(3).ToUpper();
                        rep.Ip = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        rep.Porta = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        rep.Numero = (reader[6] is DBNull) ? (ushort)0 : (ushort)reader.GetInt32(6);
                        rep.ChaveComunicacao = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        rep.Local = (reader[8] is DBNull) ? "" : reader.GetString(8).ToUpper();
                        rep.SenhaComunic = (reader[9] is DBNull) ? "" : reader.GetString(9);
                        rep.SenhaRelogio = (reader[10] is DBNull) ? "" : reader.GetString(10);
                        rep.SenhaBio = (reader[11] is DBNull) ? "" : reader.GetString(11);
                        rep.Serial = (reader[12] is DBNull) ? "" : reader.GetString(12);
                        rep.FormatoCartaoId = (reader[13] is DBNull) ? 0 : reader.GetInt32(13);
                        rep.RepIdSenior = (reader[14] is DBNull) ? 0 : reader.GetInt32(14);
                        rep.RepIdLeitoraSenior = (reader[15] is DBNull) ? 0 : reader.GetInt32(15);
                        // Sincronizado is set from column 16 here and again from column 35 further
                        // down, so the later value is the one the entity keeps.
                        rep.Sincronizado = Convert.ToBoolean(reader.GetValue(16));
                        rep.repClient = (reader[17] is DBNull) || Convert.ToBoolean(reader.GetValue(17)); 
                        rep.EmpregadorId = (reader[18] is DBNull) ? 0 : reader.GetInt32(18);
                        rep.ipServidor = (reader[19] is DBNull) ? "" : reader.GetString(19);
                        rep.mascaraRede = (reader[20] is DBNull) ? "" : reader.GetString(20);
                        rep.Gateway = (reader[21] is DBNull) ? "" : reader.GetString(21);
                        rep.portaServidor = (reader[22] is DBNull) ? 0 : reader.GetInt32(22);
                        rep.tempoEspera = (reader[23] is DBNull) ? 0 : reader.GetInt32(23);
                        rep.intervaloConexao = (reader[24] is DBNull) ? 0 : reader.GetInt32(24);
                        rep.portaVariavel = (reader[25] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(25));
                        rep.nomeServidor = (reader[26] is DBNull) ? "" : reader.GetString(26);
                        rep.grupoId = (reader[27] is DBNull) ? 0 : reader.GetInt32(27);
                        rep.redeRemota = (reader[28] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(28));

                        rep.PosMem = (reader[29] is DBNull) ? "" : reader.GetString(29);
                        rep.UltimoNSR = (reader[30] is DBNull) ? 0 : reader.GetInt32(30);
                        rep.FormatoCartaoProxId = (reader[31] is DBNull) ? 0 : reader.GetInt32(31);
                        rep.TipoConexao = (reader[32] is DBNull) ? 0 : reader.GetInt32(32);
                        rep.Host = (reader[33] is DBNull) ? "" : reader.GetString(33);

                        rep.ConfiguracaoLeitorCpf = (reader[34] is DBNull) ? "" : reader.GetString(34);
                        rep.Sincronizado = (reader[35] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(35));
                        // ConfiguracaoLeitorDataHora is the last selected column and is looked up
                        // by name; a null gives DateTime.MinValue.
                        rep.ConfiguracaoLeitorDataHora = (reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull) ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));

                        reps.Add(rep);
                    }
                }
            } catch (OleDbException dbe) {
                // Database errors are tagged and passed to "Politica Da"; if it does not ask for a
                // rethrow, the method returns the reps mapped so far.
                String mensagem = Resources.errACONTECEU_ERRO_DB;
                dbe.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(dbe, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } catch (Exception e) {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(e, "Politica Da");
                if (rethrow) {
                    throw;
                }
            } finally {
                if (reader != null) {
                    reader.Close();
                }
            }

            // Returns every joined rep, or only the rows mapped before a failure that the policy
            // swallowed.
            return reps;
        }
    }
}
