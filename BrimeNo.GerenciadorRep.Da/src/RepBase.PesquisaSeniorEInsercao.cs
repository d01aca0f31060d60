/*
 * Stores and reads the rows that describe each Rep device. Two lookups join Rep with its general
 * configuration and copy one result row, column by column, into a Bi.Entidade.RepBase entity; a
 * third query only checks whether a joined row exists. Two single-column UPDATEs and a guarded
 * INSERT write to the Rep table, and InserirRep calls PesquisarRepPorIDSenior first to decide
 * whether to insert at all. Every method builds its command from the ConexaoDao singleton's
 * provider, binds parameters through ValidaObjeto, ValidaString or ValidaBIT, and shares one error
 * pattern. That pattern tags the exception and passes it to the "Politica Da" policy, which
 * decides whether to rethrow or let the method return its default result.
 */
using System;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.Common;
using System.Data.OleDb;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class RepBase : AcessoBanco
    {

        /// <summary>
        /// Loads one Rep by its primary key Rep.repID, despite the Senior-style name, and returns
        /// the entity filled from the joined row. When no row matches, the freshly constructed
        /// entity comes back with none of the assignments below applied. When the policy swallows
        /// an error, the entity is returned with whatever fields were set before the failure.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.RepBase PesquisarRepPorIDRepSenior(int idRep)
        {

            // Declared outside the try so the finally block can close it even when
            // ExecuteDataReader or Read throws.
            DbDataReader dr = null;
            Bi.Entidade.RepBase RepBaseEnt = new Bi.Entidade.RepBase();

            // The RIGHT JOIN around the inner LEFT JOIN keeps every Rep row even when it has no
            // RepConfiguracaoGeral link or that link has no ConfiguracaoGeral row. In that case
            // the configuration columns come back as DBNull and fall to the defaults below. The
            // column order here fixes the ordinals read in the loop, so inserting a column
            // anywhere but the end shifts every later index.
            string sql = "SELECT "
                       + "Rep.repId"
                       + ",RepConfiguracaoGeral.configuracaoId"
                       + ", terminalId"
                       + ",Rep.descricao"
                       + ", ip"
                       + ", porta"
                       + ", numero"
                       + ", chaveComunicacao"
                       + ",[local]"
                       + ",senhaComunic"
                       + ",senhaRelogio"
                       + ",senhaBio"
                       + ",serial"
                       + ",rep.formatoCartaoId"
                       + ",repIdSenior"
                       + ",repIdLeitoraSenior"
                       + ", repClient"
                       + ",ipServidor"
                       + ",mascaraRede"
                       + ",Gateway"
                       + ",portaServidor"
                       + ",tempoEspera"
                       + ", intervaloConexao"
                       + ",portaVariavel"
                       + ",nomeServidor"
                       + ",GrupoRepID"
                       + ",rederemota"
                       + ",formatoCartaoProxId"
                       + ",TipoConexao"
                       + ",NomeHost"
                       + ",ConfiguracaoLeitorCPF"
                       + ",ConfiguracaoLeitorDataHora"
                       + ",empregadorId"
                       + ",gmt"
                       + ",tecnologiaBiometrica"
                       + ",StatusOnline"
                       + ",StatusEnviado"
                       + ",  inicioHorVerao"
                       + ", fimHorVerao"
                       + ", ultimoNSR"
                       + ", NSRInicial"
                       + ",DNS"
                       + ",TipoConexaoDNS"
                       + ",NomeRep"
                       + ", Ativo"
                       + ", TecnologiaProx"
                       + ", DuplaVerificacao"
                       + ", senhaEmpregado"
                       + " FROM ConfiguracaoGeral RIGHT JOIN (Rep LEFT JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId "
                        +"where Rep.repID=@repId";


            try
            {
                // The using disposes the command once reading ends; the reader itself is closed
                // separately in finally.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    // Only one parameter is bound, so providers that bind by position rather than
                    // by name still match it correctly.
                    cmd.Parameters.Add(ValidaObjeto("@repId", idRep));
                    dr = ExecuteDataReader(cmd);
                    // A Rep linked to several configuration rows yields several rows here; each
                    // pass overwrites the same entity, so the last row read wins.
                    while (dr.Read())
                    {
                        // Every column follows the same rule: DBNull maps to a type default (0,
                        // empty string, false or a fixed value) and anything else is read with the
                        // typed getter matching the column's storage type.
                        RepBaseEnt.RepId = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                        RepBaseEnt.ConfiguracaoId = dr[1] is DBNull ? 0 : dr.GetInt32(1);
                        RepBaseEnt.TerminalId = dr[2] is DBNull ? 0 : dr.GetInt32(2);
                        // Description and location are upper-cased on read, so callers never see
                        // the stored casing.
                        RepBaseEnt.Desc = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        RepBaseEnt.Ip = dr[4] is DBNull ? "" : dr.GetString(4);
                        RepBaseEnt.Porta = dr[5] is DBNull ? 0 : dr.GetInt32(5);
                        // The int is narrowed with an unchecked cast, so values outside 0..65535
                        // wrap rather than fail; for example 70000 becomes 4464.
                        RepBaseEnt.Numero = (ushort)(dr[6] is DBNull ? 0 : dr.GetInt32(6));
                        RepBaseEnt.ChaveComunicacao = dr[7] is DBNull ? "" : dr.GetString(7);
                        RepBaseEnt.Local = dr[8] is DBNull ? "" : dr.GetString(8).ToUpper();
                        RepBaseEnt.SenhaComunic = dr[9] is DBNull ? "" : dr.GetString(9);
                        RepBaseEnt.SenhaRelogio = dr[10] is DBNull ? "" : dr.GetString(10);
                        // A null biometric password is replaced by a fixed default string rather
                        // than left empty, unlike the other password columns.
                        RepBaseEnt.SenhaBio = dr[11] is DBNull ? "123456" : dr.GetString(11);
                        RepBaseEnt.Serial = dr[12] is DBNull ? "" : dr.GetString(12);
                        RepBaseEnt.FormatoCartaoId = dr[13] is DBNull ? 0 : dr.GetInt32(13);
                        RepBaseEnt.RepIdSenior = dr[14] is DBNull ? 0 : dr.GetInt32(14);
                        RepBaseEnt.RepIdLeitoraSenior = dr[15] is DBNull ? 0 : dr.GetInt32(15);
                        // repClient defaults to true when null, the only boolean here whose null
                        // case is true. Convert.ToBoolean on GetValue accepts both bit/boolean
                        // columns and numeric ones, where any nonzero number maps to true.
                        RepBaseEnt.repClient = dr[16] is DBNull ? true : Convert.ToBoolean(dr.GetValue(16));
                        RepBaseEnt.ipServidor = dr[17] is DBNull ? "" : dr.GetString(17);
                        RepBaseEnt.mascaraRede = dr[18] is DBNull ? "" : dr.GetString(18);
                        RepBaseEnt.Gateway = dr[19] is DBNull ? "" : dr.GetString(19);
                        RepBaseEnt.portaServidor = dr[20] is DBNull ? 0 : dr.GetInt32(20);
                        RepBaseEnt.tempoEspera = dr[21] is DBNull ? 0 : dr.GetInt32(21);
                        RepBaseEnt.intervaloConexao = dr[22] is DBNull ? 0 : dr.GetInt32(22);
                        // Same null-to-false rule and tolerant conversion as the other flag
                        // columns below.
                        RepBaseEnt.portaVariavel = dr[23] is DBNull ? false : Convert.ToBoolean(dr.GetValue(23));
                        RepBaseEnt.nomeServidor = dr[24] is DBNull ? "" : dr.GetString(24);
                        RepBaseEnt.grupoId = dr[25] is DBNull ? 0 : dr.GetInt32(25);
                        RepBaseEnt.redeRemota = dr[26] is DBNull ? false : Convert.ToBoolean(dr.GetValue(26));
                        RepBaseEnt.FormatoCartaoProxId = dr[27] is DBNull ? 0 : dr.GetInt32(27);
                        RepBaseEnt.TipoConexao = dr[28] is DBNull ? 0 : dr.GetInt32(28);
                        RepBaseEnt.Host = dr[29] is DBNull ? "" : dr.GetString(29);
                   
                        RepBaseEnt.ConfiguracaoLeitorCpf = dr[30] is DBNull ? String.Empty : dr.GetString(30);
                        // Ordinal 31 is resolved by column name rather than by index, so this one
                        // field stays correct even if the columns before it move. DBNull maps to
                        // DateTime.MinValue here, while the daylight-saving dates below use new
                        // DateTime(), which is the same value.
                        RepBaseEnt.ConfiguracaoLeitorDataHora = dr[dr.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : dr.GetDateTime(dr.GetOrdinal("ConfiguracaoLeitorDataHora"));
                     
                        RepBaseEnt.EmpregadorId = dr[32] is DBNull ? 0 : dr.GetInt32(32);
                        // Unchecked narrowing to short: values outside -32768..32767 wrap
                        // silently.
                        RepBaseEnt.Gmt = (short)(dr[33] is DBNull ? 0 : dr.GetInt32(33));
                        // Unchecked narrowing to byte keeps only the low eight bits; for example
                        // 300 becomes 44.
                        RepBaseEnt.TecnologiaBiometrica = (byte)(dr[34] is DBNull ? 0 : dr.GetInt32(34));
                        // Unlike the casts above, Convert.ToByte is checked: a stored value
                        // outside 0..255 throws OverflowException, which lands in the generic
                        // catch. A null status maps to 2, not 0.
                        RepBaseEnt.Online = Convert.ToByte(dr[35] is DBNull ? 2 : dr.GetInt32(35));
                        RepBaseEnt.StatusEnviado = dr[36] is DBNull ? false : Convert.ToBoolean(dr.GetValue(36));

                        RepBaseEnt.InicioHorarioVerao = dr[37] is DBNull ? new DateTime() : dr.GetDateTime(37);
                        RepBaseEnt.FimHorarioVerao = dr[38] is DBNull ? new DateTime() : dr.GetDateTime(38);
                        RepBaseEnt.UltimoNSR = dr[39] is DBNull ? 0 : dr.GetInt32(39);
                        RepBaseEnt.NsrInicial = dr[40] is DBNull ? 0 : dr.GetInt32(40);
                        RepBaseEnt.DNS = dr[41] is DBNull ? "" : dr.GetString(41);
                        RepBaseEnt.TipoConexaoDNS = dr[42] is DBNull ? 0 : dr.GetInt32(42);                     
                        RepBaseEnt.NomeRep = dr[43] is DBNull ? "" : dr.GetString(43);
                        RepBaseEnt.Ativo = dr[44] is DBNull ? false : Convert.ToBoolean(dr.GetValue(44));
                        
                        RepBaseEnt.TecnologiaCartaoProx = dr[45] is DBNull ? 0 : dr.GetInt32(45);
                        RepBaseEnt.DuplaVerificacao = dr[46] is DBNull ? false : Convert.ToBoolean(dr.GetValue(46));
                        RepBaseEnt.SenhaEmpregado = dr[47] is DBNull ? "" : dr.GetString(47);
                    }
                }


            }
            catch (OleDbException odbex)
            {
                // OLE DB failures are tagged with the database-error resource text under the
                // "mensagem" key before the policy sees them.
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                odbex.Data.Add("mensagem", mensagem);
                // HandleException returning true means the policy asks for a rethrow, and the bare
                // throw keeps the original stack trace. When it returns false, execution falls
                // through to the return below.
                if (ExceptionPolicy.HandleException(odbex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            finally
            {
                // The null check covers failures that happen before ExecuteDataReader returns a
                // reader.
                if (dr != null)
                {
                    dr.Close();
                }
            }
            // Reached after a normal read and after a swallowed exception alike, so the caller
            // cannot tell an empty result from a suppressed failure.
            return RepBaseEnt;
        }

        //Metodo verifica existencia de um rep na tabela
        public bool ExisteRepPorIDRepSenior(int idRep)
        {
            string sql = "";
            DbDataReader dr = null;
            Bi.Entidade.RepBase RepBaseEnt = new Bi.Entidade.RepBase();

            // Both joins are INNER, so this is stricter than the full lookup. It returns true only
            // when the Rep has at least one RepConfiguracaoGeral link whose ConfiguracaoGeral row
            // exists, even though the full lookup would still find a Rep that lacks such a link.
            sql = "SELECT "
                + "Rep.repId "
                + " FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId "
                        + "where Rep.repID=@repId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    cmd.Parameters.Add(ValidaObjeto("@repId", idRep));
                    dr = ExecuteDataReader(cmd);
                    // Read's result is captured as the return value before finally closes the
                    // reader, so closing does not change the answer.
                    return dr.Read();

                }


            }
            catch (OleDbException odbex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                odbex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(odbex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
            // Reached only when the policy swallows an exception, so a suppressed failure reports
            // the Rep as absent.
            return false;
        }



        /// <summary>
        /// Same mapping as the lookup by repID, but it filters on repIdSenior and also reads
        /// idLeitorFacial as ordinal 48. InserirRep relies on this method to detect an existing
        /// repIdSenior before inserting.
        /// </summary>
        public Bi.Entidade.RepBase PesquisarRepPorIDSenior(int repIdSenior)
        {
            string sql = "";
            DbDataReader dr = null;
            Bi.Entidade.RepBase RepBaseEnt = new Bi.Entidade.RepBase();

            // idLeitorFacial is appended last, so ordinals 0 through 47 line up with the other
            // lookup and the shared mapping stays valid.
            sql = "SELECT "
                       + "Rep.repId"
                       + ",RepConfiguracaoGeral.configuracaoId"
                       + ", terminalId"
                       + ",Rep.descricao"
                       + ", ip"
                       + ", porta"
                       + ", numero"
                       + ", chaveComunicacao"
                       + ",[local]"
                       + ",senhaComunic"
                       + ",senhaRelogio"
                       + ",senhaBio"
                       + ",serial"
                       + ",rep.formatoCartaoId"
                       + ",repIdSenior"
                       + ",repIdLeitoraSenior"
                       + ", repClient"
                       + ",ipServidor"
                       + ",mascaraRede"
                       + ",Gateway"
                       + ",portaServidor"
                       + ",tempoEspera"
                       + ", intervaloConexao"
                       + ",portaVariavel"
                       + ",nomeServidor"
                       + ",GrupoRepID"
                       + ",rederemota"
                       + ",formatoCartaoProxId"
                       + ",TipoConexao"
                       + ",NomeHost"
                       + ",ConfiguracaoLeitorCPF"
                       + ",ConfiguracaoLeitorDataHora"
                       + ",empregadorId"
                       + ",gmt"
                       + ",tecnologiaBiometrica"
                       + ",StatusOnline"
                       + ",StatusEnviado"
                       + ",  inicioHorVerao"
                       + ", fimHorVerao"
                       + ", ultimoNSR"
                       + ", NSRInicial"
                       + ",DNS"
                       + ",TipoConexaoDNS"
                       + ",NomeRep"
                       + ", Ativo"
                       + ", TecnologiaProx"
                       + ", duplaVerificacao"
                       + ", senhaEmpregado"
                       + " ,idLeitorFacial " 
                       + " FROM ConfiguracaoGeral RIGHT JOIN (Rep LEFT JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId "
                        + "where Rep.repIdSenior=@repIdSenior";


            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    // repIdSenior is not the primary key, so more than one Rep can match; the loop
                    // below keeps the last matching row.
                    cmd.Parameters.Add(ValidaObjeto("@repIdSenior", repIdSenior));
                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        RepBaseEnt.RepId = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                        RepBaseEnt.ConfiguracaoId = dr[1] is DBNull ? 0 : dr.GetInt32(1);
                        RepBaseEnt.TerminalId = dr[2] is DBNull ? 0 : dr.GetInt32(2);
                        RepBaseEnt.Desc = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        RepBaseEnt.Ip = dr[4] is DBNull ? "" : dr.GetString(4);
                        RepBaseEnt.Porta = dr[5] is DBNull ? 0 : dr.GetInt32(5);
                        RepBaseEnt.Numero = (ushort)(dr[6] is DBNull ? 0 : dr.GetInt32(6));
                        RepBaseEnt.ChaveComunicacao = dr[7] is DBNull ? "" : dr.GetString(7);
                        RepBaseEnt.Local = dr[8] is DBNull ? "" : dr.GetString(8).ToUpper();
                        RepBaseEnt.SenhaComunic = dr[9] is DBNull ? "" : dr.GetString(9);
                        RepBaseEnt.SenhaRelogio = dr[10] is DBNull ? "" : dr.GetString(10);
                        RepBaseEnt.SenhaBio = dr[11] is DBNull ? "123456" : dr.GetString(11);
                        RepBaseEnt.Serial = dr[12] is DBNull ? "" : dr.GetString(12);
                        RepBaseEnt.FormatoCartaoId = dr[13] is DBNull ? 0 : dr.GetInt32(13);
                        RepBaseEnt.RepIdSenior = dr[14] is DBNull ? 0 : dr.GetInt32(14);
                        RepBaseEnt.RepIdLeitoraSenior = dr[15] is DBNull ? 0 : dr.GetInt32(15);
                        RepBaseEnt.repClient = dr[16] is DBNull ? true : Convert.ToBoolean(dr.GetValue(16));
                        RepBaseEnt.ipServidor = dr[17] is DBNull ? "" : dr.GetString(17);
                        RepBaseEnt.mascaraRede = dr[18] is DBNull ? "" : dr.GetString(18);
                        RepBaseEnt.Gateway = dr[19] is DBNull ? "" : dr.GetString(19);
                        RepBaseEnt.portaServidor = dr[20] is DBNull ? 0 : dr.GetInt32(20);
                        RepBaseEnt.tempoEspera = dr[21] is DBNull ? 0 : dr.GetInt32(21);
                        RepBaseEnt.intervaloConexao = dr[22] is DBNull ? 0 : dr.GetInt32(22);
                        RepBaseEnt.portaVariavel = dr[23] is DBNull ? false : Convert.ToBoolean(dr.GetValue(23));
                        RepBaseEnt.nomeServidor = dr[24] is DBNull ? "" : dr.GetString(24);
                        RepBaseEnt.grupoId = dr[25] is DBNull ? 0 : dr.GetInt32(25);
                        RepBaseEnt.redeRemota = dr[26] is DBNull ? false : Convert.ToBoolean(dr.GetValue(26));
                        RepBaseEnt.FormatoCartaoProxId = dr[27] is DBNull ? 0 : dr.GetInt32(27);
                        RepBaseEnt.TipoConexao = dr[28] is DBNull ? 0 : dr.GetInt32(28);
                        RepBaseEnt.Host = dr[29] is DBNull ? "" : dr.GetString(29);
                        RepBaseEnt.ConfiguracaoLeitorCpf = dr[30] is DBNull ? String.Empty : dr.GetString(30);
                        
                        // Same name-based lookup for ordinal 31 as in the other reader, with
                        // DateTime.MinValue standing in for null.
                        RepBaseEnt.ConfiguracaoLeitorDataHora = dr[dr.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : dr.GetDateTime(dr.GetOrdinal("ConfiguracaoLeitorDataHora"));
                     
                        RepBaseEnt.EmpregadorId = dr[32] is DBNull ? 0 : dr.GetInt32(32);
                        RepBaseEnt.Gmt = (short)(dr[33] is DBNull ? 0 : dr.GetInt32(33));
                        RepBaseEnt.TecnologiaBiometrica = (byte)(dr[34] is DBNull ? 0 : dr.GetInt32(34));
                        // Checked conversion: a stored status outside 0..255 throws and is handled
                        // by the generic catch; null maps to 2.
                        RepBaseEnt.Online = Convert.ToByte(dr[35] is DBNull ? 2 : dr.GetInt32(35));

                        RepBaseEnt.StatusEnviado = dr[36] is DBNull ? false : Convert.ToBoolean(dr.GetValue(36));

                        RepBaseEnt.InicioHorarioVerao = dr[37] is DBNull ? new DateTime() : dr.GetDateTime(37);
                        RepBaseEnt.FimHorarioVerao = dr[38] is DBNull ? new DateTime() : dr.GetDateTime(38);
                        RepBaseEnt.UltimoNSR = dr[39] is DBNull ? 0 : dr.GetInt32(39);
                        RepBaseEnt.NsrInicial = dr[40] is DBNull ? 0 : dr.GetInt32(40);
                        RepBaseEnt.DNS = dr[41] is DBNull ? "" : dr.GetString(41);
                        RepBaseEnt.TipoConexaoDNS = dr[42] is DBNull ? 0 : dr.GetInt32(42);
                        RepBaseEnt.NomeRep = dr[43] is DBNull ? "" : dr.GetString(43);
                        RepBaseEnt.Ativo = dr[44] is DBNull ? false : Convert.ToBoolean(dr.GetValue(44));

                        RepBaseEnt.TecnologiaCartaoProx = dr[45] is DBNull ? 0 : dr.GetInt32(45);
                        RepBaseEnt.DuplaVerificacao = dr[46] is DBNull ? false : Convert.ToBoolean(dr.GetValue(46));
                        RepBaseEnt.SenhaEmpregado = dr[47] is DBNull ? "" : dr.GetString(47);
                        // Read only by this lookup; the entity from PesquisarRepPorIDRepSenior
                        // leaves this field untouched.
                        RepBaseEnt.idLeitorFacialSenior = dr[48] is DBNull ? 0 : dr.GetInt32(48);
                    }
                }


            }
            catch (OleDbException odbex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                odbex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(odbex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
            // A swallowed error or an empty result both return the freshly constructed entity, and
            // InserirRep treats either one as "not found".
            return RepBaseEnt;
        }


        /// <summary>
        /// Updates the communication key of the row whose t10000NetId equals the entity's RepId,
        /// and returns the affected-row count from ExecuteNonQuery. That count is 0 when nothing
        /// matched or when the policy swallowed an error.
        /// </summary>
        public int AtualizarChaveComunicacao(Bi.Entidade.RepBase RepBaseEnt)
        {
            int result = 0;

            String sql = "UPDATE Rep SET chaveComunicacao = @chaveComunicacao WHERE t10000NetId = @t10000NetId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Parameters are added in the order their placeholders appear in the SQL,
                    // which keeps the binding correct on providers that match by position, as OLE
                    // DB does.
                    cmd.Parameters.Add(ValidaObjeto("@chaveComunicacao", RepBaseEnt.ChaveComunicacao));
                    cmd.Parameters.Add(ValidaObjeto("@t10000NetId", RepBaseEnt.RepId));
                    result = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException odbex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                odbex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(odbex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }

            // 0 here means either no matching row or a suppressed failure; the two are
            // indistinguishable to the caller.
            return result;
        }

        /// <summary>
        /// Sets modeloBio for the Rep identified by its primary key and returns the number of rows
        /// changed, normally 1, or 0 when the id does not exist or an error was swallowed.
        /// </summary>
        public int AtualizarModeloBio(int RepID, int modelo)
        {
            int result = 0;

            String sql = "UPDATE Rep SET modeloBio = @modeloBio WHERE Repid = @repId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The model value comes first because @modeloBio precedes @repId in the
                    // statement; swapping these two lines would swap the bound values on a
                    // positional provider.
                    cmd.Parameters.Add(ValidaObjeto("@modeloBio",modelo));
                    cmd.Parameters.Add(ValidaObjeto("@repId", RepID));
                    result = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException odbex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                odbex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(odbex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }

            // Returns the initial 0 when the policy swallows the exception.
            return result;
        }
        /// <summary>
        /// Inserts a new Rep row. The insert runs only when RepIdSenior is 0 or no Rep row with
        /// that repIdSenior is found by PesquisarRepPorIDSenior. Otherwise
        /// nothing is written and 0 is returned. The existence check goes through its own error
        /// policy, so a swallowed failure there counts as "absent" and the insert proceeds.
        /// </summary>
        public int InserirRep(Bi.Entidade.RepBase RepBaseEnt)
        {
            string sql = "";
            int result = 0;
            // A RepIdSenior of 0 skips the lookup entirely, so any number of Reps without a Senior
            // id can be inserted. For a nonzero id, say 15, the lookup returns an entity whose
            // RepIdSenior is 15 only if a row with that value exists, and in that case the insert
            // is skipped.
            if (RepBaseEnt.RepIdSenior == 0 || PesquisarRepPorIDSenior(RepBaseEnt.RepIdSenior).RepIdSenior != RepBaseEnt.RepIdSenior)
            {

            // The column list and the VALUES list must stay aligned one to one, and so must the
            // parameter additions below when the provider binds by position. Columns such as
            // sincronizado and the Nuvem fields are written here but not read back by either
            // lookup in this class.
            sql = "INSERT INTO Rep (terminalId" +
                ",ip"+
                ",descricao" +
                ",chaveComunicacao" +
                ",empregadorId" +
                ",porta"+
                ",numero" +
                ",formatoCartaoId" +
                ",repIdSenior" +
                ",repIdLeitoraSenior," +
                "sincronizado,"+
                "repClient," +
                "ipServidor," +
                "mascaraRede,"+
                "Gateway," +
                "portaServidor," +
                "tempoEspera," +
                "intervaloConexao," +
                "portaVariavel," +
                "nomeServidor,"+
                "GrupoRepID,"+
                "rederemota,"+
                "formatoCartaoProxId,"+
                "TipoConexao," +
                "NomeHost,"+
                "DNS,"+
                "TipoConexaoDNS," +
                "NomeRep,"+


                "portaNuvem,"+
                "intervaloNuvem,"+
                "habilitaNuvem,"+

                "serial,"+
                "GMTRepA, " +
                "VersaoFWCompleto" +

                ") VALUES (" +
                "@terminalId " +
                ",@ip "+
                ",@descricao "+
                ",@chaveComunicacao"+
                ",@empregadorId"+
                ",@porta "+
                ",@numero"+
                ",@formatoCartaoId"+
                ",@repIdSenior"+
                ",@repIdLeitoraSenior," +
                "@sincronizado,"+
                "@repClient," +
                "@ipServidor," +
                "@mascaraRede,"+
                "@Gateway," +
                "@portaServidor," +
                "@tempoEspera," +
                "@intervaloConexao," +
                "@portaVariavel," +
                "@nomeServidor,"+
                "@GrupoRepID,"+
                "@RedeRemota,"+
                "@formatoCartaoProxId," +
                "@TipoConexao ," +
                "@NomeHost,"+
                "@DNS," +
                "@TipoConexaoDNS," +
                "@NomeRep," +

                "@portaNuvem,"+
                "@intervaloNuvem,"+
                "@habilitaNuvem,"+

                "@serial,"+
                "@GMTRepA," +
                 "@VersaoFWCompleto" +

             ")";

            try
            {
                // If the guard above is false this whole block is skipped and result stays 0, the
                // same value a swallowed error produces.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Parameters are added in exactly the order of the VALUES placeholders;
                    // inserting a new column means adding its parameter at the same relative
                    // position.
                    cmd.Parameters.Add(ValidaObjeto("@terminalId",RepBaseEnt.TerminalId));
                    // ValidaString receives an explicit length for the address, description, key
                    // and server-name fields. Serial, GMTRepA and VersaoFWCompleto below use the
                    // overload without a length.
                    cmd.Parameters.Add(ValidaString("@ip",RepBaseEnt.Ip,16));
                    cmd.Parameters.Add(ValidaString("@descricao",RepBaseEnt.Desc,45));
                    cmd.Parameters.Add(ValidaString("@chaveComunicacao",RepBaseEnt.ChaveComunicacao,16));
                    cmd.Parameters.Add(ValidaObjeto("@empregadorId",RepBaseEnt.EmpregadorId));
                    cmd.Parameters.Add(ValidaObjeto("@porta",RepBaseEnt.Porta));
                    // The number column is always inserted as 1; the entity's Numero is ignored on
                    // insert.
                    cmd.Parameters.Add(ValidaObjeto("@numero",1));
                    cmd.Parameters.Add(ValidaObjeto("@formatoCartaoId",RepBaseEnt.FormatoCartaoId));
                    cmd.Parameters.Add(ValidaObjeto("@repIdSenior",RepBaseEnt.RepIdSenior));
                    cmd.Parameters.Add(ValidaObjeto("@repIdLeitoraSenior",RepBaseEnt.RepIdLeitoraSenior));
                    cmd.Parameters.Add(ValidaObjeto("@sincronizado",RepBaseEnt.Sincronizado));

                    cmd.Parameters.Add(ValidaObjeto("@repClient",RepBaseEnt.repClient));
                    cmd.Parameters.Add(ValidaString("@ipServidor",RepBaseEnt.ipServidor,16));
                    cmd.Parameters.Add(ValidaString("@mascaraRede",RepBaseEnt.mascaraRede,16));
                    cmd.Parameters.Add(ValidaString("@Gateway",RepBaseEnt.Gateway,16));
                    cmd.Parameters.Add(ValidaObjeto("@portaServidor",RepBaseEnt.portaServidor));
                    cmd.Parameters.Add(ValidaObjeto("@tempoEspera",RepBaseEnt.tempoEspera));

                    cmd.Parameters.Add(ValidaObjeto("@intervaloConexao",RepBaseEnt.intervaloConexao));
                    // The three flag fields are bound through ValidaBIT instead of ValidaObjeto,
                    // unlike sincronizado and repClient above.
                    cmd.Parameters.Add(ValidaBIT("@portaVariavel",RepBaseEnt.portaVariavel));
                    cmd.Parameters.Add(ValidaString("@nomeServidor",RepBaseEnt.nomeServidor,150));
                    cmd.Parameters.Add(ValidaObjeto("@GrupoRepID",RepBaseEnt.grupoId));
                    cmd.Parameters.Add(ValidaBIT("@RedeRemota",RepBaseEnt.redeRemota));
                    cmd.Parameters.Add(ValidaObjeto("@formatoCartaoProxId",RepBaseEnt.FormatoCartaoProxId));
                    cmd.Parameters.Add(ValidaObjeto("@TipoConexao",RepBaseEnt.TipoConexao));
                    // Host, DNS and NomeRep are strings but are bound through ValidaObjeto, so
                    // they receive no length argument.
                    cmd.Parameters.Add(ValidaObjeto("@NomeHost",RepBaseEnt.Host));
                    cmd.Parameters.Add(ValidaObjeto("@DNS",RepBaseEnt.DNS));
                    cmd.Parameters.Add(ValidaObjeto("@TipoConexaoDNS",RepBaseEnt.TipoConexaoDNS));
                    cmd.Parameters.Add(ValidaObjeto("@NomeRep",RepBaseEnt.NomeRep));

                    cmd.Parameters.Add(ValidaObjeto("@portaNuvem",RepBaseEnt.portaNuvem));
                    cmd.Parameters.Add(ValidaObjeto("@intervaloNuvem",RepBaseEnt.intervaloNuvem));
                    cmd.Parameters.Add(ValidaBIT("@habilitaNuvem",RepBaseEnt.habilitaNuvem));

                    cmd.Parameters.Add(ValidaString("@serial",RepBaseEnt.Serial));
                    cmd.Parameters.Add(ValidaString("@GMTRepA",RepBaseEnt.GMTRepA));
                    cmd.Parameters.Add(ValidaString("@VersaoFWCompleto", RepBaseEnt.VersaoFWCompleto));



                    // ExecuteNonQuery returns the affected-row count, normally 1 for this
                    // single-row insert.
                    result = ExecuteNonQuery(cmd);
                }


            }
            catch (OleDbException odbex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                odbex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(odbex, "Politica Da"))
                    throw;

            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    throw;

            }
            }
            // 0 covers three cases: the duplicate guard skipped the insert, nothing was inserted,
            // or the policy suppressed an exception.
            return result;
        }
    }
}
