/*
 * Reads REP terminal records from the database into Bi-layer RepBase entities in three ways: by
 * employer, by a fixed set of terminal ids, or by id. It also answers whether an employer has a
 * biometric-type terminal. Each method follows the same path: build the SQL text, get a command
 * from the ConexaoDao singleton's provider, bind any parameter, run it through ExecuteDataReader,
 * map each row by column position, and close the reader in finally. Errors are tagged with a
 * localized message under the "mensagem" key and passed to the Enterprise Library policy "Politica
 * Da". They propagate only when that policy asks for a rethrow; otherwise the method returns
 * whatever it had built so far. Because the mapping is positional, each SELECT list and the reader
 * indexes that follow it must be edited together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class RepBase : AcessoBanco 
    {
        /// <summary>
        /// Returns every REP of the given employer whose terminalId is 33, 34 or 35; an employer
        /// with no such terminals yields an empty list. A Rep appears only if it has a
        /// RepConfiguracaoGeral link and that link has a matching ConfiguracaoGeral row, because
        /// both joins are inner.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarPonto4PorEmpregador(int idEmpregador)
        {
            string            strSql     = "";
            // Declared outside the try so the finally block can close it whether or not reading
            // failed; it stays null if the failure happens before the command executes.
            DbDataReader      reader     = null;
            // Created up front so the method has a list to return even when the query fails and
            // the policy swallows the error.
            var z = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();            
            // The column order here fixes the ordinals read below: repId is 0, descricao 3, numero
            // 6, repClient 16, ConfiguracaoLeitorDataHora 31 and NomeRep 34. Inserting a column
            // means renumbering every later reader index.
            strSql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial, Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep  FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where empregadorId=@empregadorId and (terminalId = 33 or terminalId = 34 or terminalId = 35)";
            try
            {
                // The using block disposes the command as soon as reading ends, which is before
                // the finally block closes the reader.
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The employer id is bound as a parameter rather than concatenated into the
                    // SQL text.
                    command.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    reader = ExecuteDataReader(command);
                    // Each row becomes a new entity with no de-duplication, so a Rep linked to
                    // several configurations appears once per link.
                    while (reader.Read())
                    {
                        // NULL columns map to defaults: 0 for numbers, an empty string for text,
                        // false for most flags but true for repClient, and DateTime.MinValue for
                        // ConfiguracaoLeitorDataHora. Desc and Local are upper-cased with the
                        // current culture. Numero is read as int and cast to ushort, so in an
                        // unchecked context 70000 becomes 4464. ConfiguracaoLeitorDataHora is
                        // found by name through GetOrdinal rather than by position 31.
                        var repBase = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase
                             {
                                  RepId               = reader[0] is DBNull ? 0 : reader.GetInt32(0),
                                  ConfiguracaoId      = reader[1] is DBNull ? 0 : reader.GetInt32(1),
                                  TerminalId          = reader[2] is DBNull ? 0 : reader.GetInt32(2),
                                  Desc                = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper(),
                                  Ip                  = reader[4] is DBNull ? "" : reader.GetString(4),
                                  Porta               = reader[5] is DBNull ? 0 : reader.GetInt32(5),
                                  Numero              = (ushort)(reader[6] is DBNull ? 0 : reader.GetInt32(6)),
                                  ChaveComunicacao    = reader[7] is DBNull ? "" : reader.GetString(7),
                                  Local               = reader[8] is DBNull ? "" : reader.GetString(8).ToUpper(),
                                  SenhaComunic        = reader[9] is DBNull ? "" : reader.GetString(9),
                                  SenhaRelogio        = reader[10] is DBNull ? "" : reader.GetString(10),
                                  SenhaBio            = reader[11] is DBNull ? "" : reader.GetString(11),
                                  Serial              = reader[12] is DBNull ? "" : reader.GetString(12),
                                  FormatoCartaoId     = reader[13] is DBNull ? 0 : reader.GetInt32(13), 
                                  RepIdSenior         = reader[14] is DBNull ? 0 : reader.GetInt32(14),
                                  RepIdLeitoraSenior  = reader[15] is DBNull ? 0 : reader.GetInt32(15),
                                  repClient           = reader[16] is DBNull ? true : Convert.ToBoolean(reader.GetValue(16)),
                                  ipServidor          = reader[17] is DBNull ? "" : reader.GetString(17),
                                  mascaraRede         = reader[18] is DBNull ? "" : reader.GetString(18),
                                  Gateway             = reader[19] is DBNull ? "" : reader.GetString(19),
                                  portaServidor       = reader[20] is DBNull ? 0 : reader.GetInt32(20),
                                  tempoEspera         = reader[21] is DBNull ? 0 : reader.GetInt32(21),
                                  intervaloConexao    = reader[22] is DBNull ? 0 : reader.GetInt32(22),
                                  portaVariavel       = reader[23] is DBNull ? false : Convert.ToBoolean(reader.GetValue(23)),
                                  nomeServidor        = reader[24] is DBNull ? "" : reader.GetString(24),
                                  grupoId             = reader[25] is DBNull ? 0 : reader.GetInt32(25),
                                  redeRemota          = reader[26] is DBNull ? false : Convert.ToBoolean(reader.GetValue(26)),
                                  FormatoCartaoProxId = reader[27] is DBNull ? 0 : reader.GetInt32(27),
                                  TipoConexao         = reader[28] is DBNull ? 0 : reader.GetInt32(28),
                                  Host                = reader[29] is DBNull ? "" : reader.GetString(29),
                                  ConfiguracaoLeitorCpf     = reader[30] is DBNull ? "" : reader.GetString(30),
                                  ConfiguracaoLeitorDataHora = reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora")),
                                  DNS                 = reader[32] is DBNull ? "" : reader.GetString(32),
                                  TipoConexaoDNS      = reader[33] is DBNull ? 0 : reader.GetInt32(33),
                                  NomeRep             = reader[34] is DBNull ? "" : reader.GetString(34)
                             };

                        z.Add(repBase);
                    }
                }
            }
            catch (OleDbException odbcException)
            {
                // OLE DB failures get the database-error message, and the Data key "mensagem"
                // carries it to whatever handler the policy runs.
                var msgException = Resources.errACONTECEU_ERRO_DB;
                odbcException.Data.Add("mensagem", msgException);
                // HandleException returns true when the policy asks for a rethrow, and the bare
                // throw keeps the original stack trace. When it returns false the exception is
                // swallowed and the rows read before the failure are returned.
                if (ExceptionPolicy.HandleException(odbcException, "Politica Da")) throw;
            }
            catch (Exception ex)
            {
                // Any other exception gets the unexpected-error message instead, for example a
                // cast failure when a column's stored type does not match the GetInt32 or
                // GetString call used for it.
                var msgException = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msgException);
                if (ExceptionPolicy.HandleException(ex, "Politica Da")) throw;
            }
            finally
            {
                // Closing here also covers the exception path and the case where the loop ended
                // normally.
                if (reader != null) reader.Close();
            }

            // The list is non-null on every path, even after a swallowed exception.
            return z;
        }

        /// <summary>
        /// Returns REPs of all employers whose terminalId is one of 13–21, 24, 25 or 28–35, using
        /// the same joins, column list and row mapping as PesquisarPonto4PorEmpregador but
        /// returning a plain List. Ids 22, 23, 26 and 27 are not in this filter.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepPlus()
        {
            string            strSql     = "";
            DbDataReader      reader     = null;
            var z = new List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();            
            // No parameters are bound because the filter uses only literal terminal ids. The
            // select list matches the previous method's column for column, so both mappings must
            // change together.
            strSql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep  FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where (terminalId = 13 or terminalId = 14 or terminalId = 15 or terminalId = 16 or terminalId = 17 or terminalId = 18 or terminalId = 19 or terminalId = 20 or terminalId = 21 or terminalId = 24 or terminalId = 25 or terminalId = 28 or terminalId = 29 or terminalId = 30 or terminalId = 31 or terminalId = 32 or terminalId = 33 or terminalId = 34 or terminalId = 35)";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // With no matching rows the loop below is skipped and an empty list is
                    // returned.
                    reader = ExecuteDataReader(command);
                    while (reader.Read())
                    {
                        // The defaults are the same as above: repClient is true when NULL, Numero
                        // is narrowed to ushort, and ConfiguracaoLeitorDataHora is located by
                        // name.
                        var repBase = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase
                             {
                                  RepId               = reader[0] is DBNull ? 0 : reader.GetInt32(0),
                                  ConfiguracaoId      = reader[1] is DBNull ? 0 : reader.GetInt32(1),
                                  TerminalId          = reader[2] is DBNull ? 0 : reader.GetInt32(2),
                                  Desc                = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper(),
                                  Ip                  = reader[4] is DBNull ? "" : reader.GetString(4),
                                  Porta               = reader[5] is DBNull ? 0 : reader.GetInt32(5),
                                  Numero              = (ushort)(reader[6] is DBNull ? 0 : reader.GetInt32(6)),
                                  ChaveComunicacao    = reader[7] is DBNull ? "" : reader.GetString(7),
                                  Local               = reader[8] is DBNull ? "" : reader.GetString(8).ToUpper(),
                                  SenhaComunic        = reader[9] is DBNull ? "" : reader.GetString(9),
                                  SenhaRelogio        = reader[10] is DBNull ? "" : reader.GetString(10),
                                  SenhaBio            = reader[11] is DBNull ? "" : reader.GetString(11),
                                  Serial              = reader[12] is DBNull ? "" : reader.GetString(12),
                                  FormatoCartaoId     = reader[13] is DBNull ? 0 : reader.GetInt32(13), 
                                  RepIdSenior         = reader[14] is DBNull ? 0 : reader.GetInt32(14),
                                  RepIdLeitoraSenior  = reader[15] is DBNull ? 0 : reader.GetInt32(15),
                                  repClient           = reader[16] is DBNull ? true : Convert.ToBoolean(reader.GetValue(16)),
                                  ipServidor          = reader[17] is DBNull ? "" : reader.GetString(17),
                                  mascaraRede         = reader[18] is DBNull ? "" : reader.GetString(18),
                                  Gateway             = reader[19] is DBNull ? "" : reader.GetString(19),
                                  portaServidor       = reader[20] is DBNull ? 0 : reader.GetInt32(20),
                                  tempoEspera         = reader[21] is DBNull ? 0 : reader.GetInt32(21),
                                  intervaloConexao    = reader[22] is DBNull ? 0 : reader.GetInt32(22),
                                  portaVariavel       = reader[23] is DBNull ? false : Convert.ToBoolean(reader.GetValue(23)),
                                  nomeServidor        = reader[24] is DBNull ? "" : reader.GetString(24),
                                  grupoId             = reader[25] is DBNull ? 0 : reader.GetInt32(25),
                                  redeRemota          = reader[26] is DBNull ? false : Convert.ToBoolean(reader.GetValue(26)),
                                  FormatoCartaoProxId = reader[27] is DBNull ? 0 : reader.GetInt32(27),
                                  TipoConexao         = reader[28] is DBNull ? 0 : reader.GetInt32(28),
                                  Host                = reader[29] is DBNull ? "" : reader.GetString(29),
                                  ConfiguracaoLeitorCpf     = reader[30] is DBNull ? "" : reader.GetString(30),
                                  ConfiguracaoLeitorDataHora = reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora")),
                                  DNS                 = reader[32] is DBNull ? "" : reader.GetString(32),
                                  TipoConexaoDNS      = reader[33] is DBNull ? 0 : reader.GetInt32(33),
                                  NomeRep             = reader[34] is DBNull ? "" : reader.GetString(34)
                             };

                        z.Add(repBase);
                    }
                }
            }
            catch (OleDbException odbcException)
            {
                var msgException = Resources.errACONTECEU_ERRO_DB;
                odbcException.Data.Add("mensagem", msgException);
                // A false result from the policy swallows the error, and the method returns the
                // partial list.
                if (ExceptionPolicy.HandleException(odbcException, "Politica Da")) throw;
            }
            catch (Exception ex)
            {
                var msgException = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msgException);
                if (ExceptionPolicy.HandleException(ex, "Politica Da")) throw;
            }
            finally
            {
                // The reader is released on both the normal and the exception path.
                if (reader != null) reader.Close();
            }

            return z;
        }

        /// <summary>
        /// Answers whether the employer owns at least one Rep whose terminalId appears in
        /// TipoTerminalMetaDado on a row that either has "Bio" in its descricao or has one of the
        /// ids 13–35 other than 22 and 23. Because the OR sits inside the subquery, an id from the
        /// literal list counts only if TipoTerminalMetaDado has a row for it.
        /// </summary>
        public bool EmpregadorPossuiRepBIO(int idEmpregador)
        {
            DbDataReader      reader     = null;
            // Stays false if the query fails and the policy swallows the error, so a database
            // error reads the same as "no biometric REP".
            var result = false;            
            // Only repId is selected because the method needs existence alone, not the row
            // contents, and no join to the configuration tables is made here.
            string strSql = "SELECT Rep.repId FROM Rep  where terminalId in (SELECT terminalID  FROM TipoTerminalMetaDado  WHERE (TipoTerminalMetaDado.descricao) Like '%Bio%' or (terminalId = 13 or terminalId = 14 or terminalId = 15  or terminalId = 16 or terminalId = 17   or terminalId = 18  or terminalId = 19  or terminalId = 20 or terminalId = 21 or terminalId = 24 or terminalId = 25 or terminalId = 26 or terminalId = 27 or terminalId = 28 or terminalId = 29 or terminalId = 30 or terminalId = 31 or terminalId = 32 or terminalId = 33 or terminalId = 34 or terminalId = 35)) AND empregadorId=@empregadorId";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // Binds the parameter through ValidaInteiro, whereas the other queries here
                    // use ValidaObjeto.
                    command.Parameters.Add(ValidaInteiro("@empregadorId", idEmpregador));
                    reader = ExecuteDataReader(command);
                    // A single Read is enough: true means at least one matching row exists and
                    // false means none. Later rows are never read.
                    result = reader.Read();
                }
            }
            catch (OleDbException odbcException)
            {
                var msgException = Resources.errACONTECEU_ERRO_DB;
                odbcException.Data.Add("mensagem", msgException);
                if (ExceptionPolicy.HandleException(odbcException, "Politica Da")) throw;
            }
            catch (Exception ex)
            {
                var msgException = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msgException);
                if (ExceptionPolicy.HandleException(ex, "Politica Da")) throw;
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return result;
        }

        /// <summary>
        /// Loads one Rep and its configuration link by repId. If no row matches, the result is a
        /// fresh RepBase with default property values rather than null. The method is virtual, so a
        /// subclass can override the lookup.
        /// </summary>
        public virtual BrimeNo.GerenciadorRep.Bi.Entidade.RepBase PesquisarRepPorID(int idRep)
        {
            // Created before the query so there is always an object to return, even when no row is
            // read or an error is swallowed.
            var repBase = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();;
            string            strSql     = "";            
            DbDataReader      reader     = null;            
            // This select list differs from the list queries. empregadorId sits at 16 and
            // Sincronizado at 31, shifting later fields by one or two places. envioNSR and the
            // cloud fields portaNuvem to VersaoFWCompleto occupy 37–42. That is why the ordinals
            // below do not match the other methods.
            strSql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, empregadorId,  repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,  formatoCartaoProxId,TipoConexao,NomeHost,Sincronizado,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep,envioNSR,  Rep.portaNuvem, Rep.intervaloNuvem, Rep.habilitaNuvem, Rep.GMTRepA, Rep.VersaoFWCompleto  FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where Rep.repID=@repId";
            try
            {
                    // Serializes calls to this method on the same instance so two threads sharing
                    // the object do not run this query at once. It does not coordinate with the
                    // other methods here, which take no lock.
                    lock (this)
                    {
                        using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strSql))
                        {
                            // repId is bound as a parameter; because the joins are inner, a Rep
                            // with no configuration link is not found and the default object comes
                            // back.
                            command.Parameters.Add(ValidaObjeto("@repId", idRep));
                            reader = ExecuteDataReader(command);
                            // If the joins produce several rows for one repId, each row overwrites
                            // the same object, so the last row read wins.
                            while (reader.Read())
                            {
                                // Uses the same NULL defaults as the list methods: 0, an empty
                                // string, false, or DateTime.MinValue.
                                repBase.RepId                  = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                                repBase.ConfiguracaoId         = reader[1] is DBNull ? 0 : reader.GetInt32(1);
                                repBase.TerminalId             = reader[2] is DBNull ? 0 : reader.GetInt32(2);
                                repBase.Desc                   = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper();
                                repBase.Ip                     = reader[4] is DBNull ? "" : reader.GetString(4);
                                repBase.Porta                  = reader[5] is DBNull ? 0 : reader.GetInt32(5);
                                // The int is narrowed to ushort exactly as in the list methods.
                                repBase.Numero                 = (ushort)(reader[6] is DBNull ? 0 : reader.GetInt32(6));
                                repBase.ChaveComunicacao       = reader[7] is DBNull ? "" : reader.GetString(7);
                                repBase.Local                  = reader[8] is DBNull ? "" : reader.GetString(8).ToUpper();
                                repBase.SenhaComunic           = reader[9] is DBNull ? "" : reader.GetString(9);
                                repBase.SenhaRelogio           = reader[10] is DBNull ? "" : reader.GetString(10);
                                repBase.SenhaBio               = reader[11] is DBNull ? "" : reader.GetString(11);
                                repBase.Serial                 = reader[12] is DBNull ? "" : reader.GetString(12);
                                repBase.FormatoCartaoId        = reader[13] is DBNull ? 0 : reader.GetInt32(13);               
                                repBase.RepIdSenior            = reader[14] is DBNull ? 0 : reader.GetInt32(14);
                                repBase.RepIdLeitoraSenior     = reader[15] is DBNull ? 0 : reader.GetInt32(15);
                                // EmpregadorId is filled only by this method; the list queries do
                                // not select it, so their entities keep its default.
                                repBase.EmpregadorId           = reader[16] is DBNull ? 0 : reader.GetInt32(16);
                                // repClient is true when NULL, unlike the other flags, which
                                // default to false.
                                repBase.repClient              = reader[17] is DBNull ? true : Convert.ToBoolean(reader.GetValue(17));
                                repBase.ipServidor             = reader[18] is DBNull ? "" : reader.GetString(18);
                                repBase.mascaraRede            = reader[19] is DBNull ? "" : reader.GetString(19);
                                repBase.Gateway                = reader[20] is DBNull ? "" : reader.GetString(20);
                                repBase.portaServidor          = reader[21] is DBNull ? 0 : reader.GetInt32(21);
                                repBase.tempoEspera            = reader[22] is DBNull ? 0 : reader.GetInt32(22);
                                repBase.intervaloConexao       = reader[23] is DBNull ? 0 : reader.GetInt32(23);
                                repBase.portaVariavel          = reader[24] is DBNull ? false : Convert.ToBoolean(reader.GetValue(24));
                                repBase.nomeServidor           = reader[25] is DBNull ? "" : reader.GetString(25);
                                repBase.grupoId                = reader[26] is DBNull ? 0 : reader.GetInt32(26);
                                repBase.redeRemota             = reader[27] is DBNull ? false : Convert.ToBoolean(reader.GetValue(27));
                                repBase.FormatoCartaoProxId    = reader[28] is DBNull ? 0 : reader.GetInt32(28);
                                repBase.TipoConexao            = reader[29] is DBNull ? 0 : reader.GetInt32(29);
                                repBase.Host                   = reader[30] is DBNull ? "" : reader.GetString(30);                        
                                // Sincronizado is read only here and falls back to false when
                                // NULL; Convert.ToBoolean accepts a bool or a numeric value stored
                                // in the column.
                                repBase.Sincronizado           = reader[31] is DBNull ? false : Convert.ToBoolean(reader.GetValue(31));
                                repBase.ConfiguracaoLeitorCpf      = reader[32] is DBNull ? "" : reader.GetString(32);
                                // Resolved by name, which in this select list is ordinal 33.
                                repBase.ConfiguracaoLeitorDataHora  = reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                                repBase.DNS                    = reader[34] is DBNull ? "" : reader.GetString(34);
                                repBase.TipoConexaoDNS         = reader[35] is DBNull ? 0 : reader.GetInt32(35);
                                repBase.NomeRep                = reader[36] is DBNull ? "" : reader.GetString(36);
                                // envioNSR and the cloud fields from here on exist only in this
                                // query, so entities from the list methods leave them at their
                                // defaults.
                                repBase.envioNSR               = reader[37] is DBNull ? 0 : reader.GetInt32(37);
                                repBase.portaNuvem             = reader[38] is DBNull ? 0 : reader.GetInt32(38);
                                repBase.intervaloNuvem         = reader[39] is DBNull ? 0 : reader.GetInt32(39);
                                repBase.habilitaNuvem          = reader[40] is DBNull ? false : Convert.ToBoolean(reader.GetValue(40));
                                repBase.GMTRepA                = reader[41] is DBNull ? "" : reader.GetString(41);
                                repBase.VersaoFWCompleto       = reader[42] is DBNull ? "" : reader.GetString(42);
                            } 
                        }
                    }
                }
            catch (OleDbException odbcException)
            {
                var msgException = Resources.errACONTECEU_ERRO_DB;
                odbcException.Data.Add("mensagem", msgException);
                // When the policy swallows the error, the caller gets the object as filled up to
                // the failure, possibly with only some fields set.
                if (ExceptionPolicy.HandleException(odbcException, "Politica Da")) throw;
            }
            catch (Exception ex)
            {
                var msgException = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msgException);
                if (ExceptionPolicy.HandleException(ex, "Politica Da")) throw;
            }
            finally
            {
                // The reader is closed here on every path, after the lock has already been
                // released.
                if (reader != null) reader.Close();
            }
            // The result is never null; a default RepBase with RepId 0 means nothing was found or
            // the read was cut short.
            return repBase;
        }        
    }
}
