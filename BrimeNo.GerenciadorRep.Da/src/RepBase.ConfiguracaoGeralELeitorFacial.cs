/*
 * Reads and writes REP general configuration rows and facial reader records through the provider
 * held by the ConexaoDao singleton. Each method builds SQL text, creates a command with
 * Provedor.Comando, adds parameters through ValidaString or ValidaObjeto, and runs it with
 * ExecuteDataReader, ExecuteNonQuery or RetornarPrimeiroCampo. Errors get a "mensagem" entry and
 * go to the "Politica Da" exception policy, which decides whether to rethrow. If it does not
 * rethrow, the method returns what it had built so far: a partial or empty list, zero or false.
 * CriarLeitorFacial chains the string overload of VerificarSeExisteConfiguracaoBio, an insert into
 * LeitorFacial and inserirIdLeitor to link the reader to its REP.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text; 
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data;
using System.Data.OleDb;
using System.Linq; 
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class RepBase : AcessoBanco
    {
        /// <summary>
        /// Realiza a pesquisa de Configurações Gerais do REP
        /// </summary>
        /// <returns>Lista de Entidade de ConfiguracaoGeralEnt</returns>
        public List<ConfiguracaoGeral> PesquisarConfiguracaoGeral()
        {
            // The reader is declared outside the try so the finally block can close it even when
            // mapping a row throws partway through the loop.
            DbDataReader reader = null;
            List<ConfiguracaoGeral> lstConfigGeralEnt = new List<ConfiguracaoGeral>();

            StringBuilder sb = new StringBuilder();
            // The column order in this SELECT fixes the ordinals 0 to 9 used below, so adding or
            // reordering a column means updating every reader index that follows it.
            sb.Append("SELECT configuracaoId,[local],senhaComunic,senhaRelogio,senhaBio,numDigitosFixos,FormatoCartaoPadraoLivre," +
                "FormatoCartaoPadraoAbatrack,FormatoCartaoId,FormatoCartaoIdProx "); 

            // There is no WHERE clause, so every row in the table is returned. An empty table
            // gives an empty list rather than null.
            sb.Append("FROM ConfiguracaoGeral ");

            string strSqlSelect = sb.ToString();

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSqlSelect))
                {
                    reader = ExecuteDataReader(cmd);

                    // Each row becomes one entity. A NULL column becomes 0 or an empty string, so
                    // callers never see null in these fields.
                    while (reader.Read())
                    {
                        ConfiguracaoGeral configGeral = new ConfiguracaoGeral();
                        // GetInt32 needs the column to come back as a 32-bit integer. Any other
                        // provider type throws InvalidCastException, and the generic handler
                        // catches it.
                        configGeral.ConfiguracaoId = reader[0] is System.DBNull ? 0 : reader.GetInt32(0);
                        configGeral.Local = reader[1] is System.DBNull ? "" : reader.GetString(1);
                        configGeral.SenhaComunic = reader[2] is System.DBNull ? "" : reader.GetString(2);
                        configGeral.SenhaRelogio = reader[3] is System.DBNull ? "" : reader.GetString(3);
                        configGeral.SenhaBio = reader[4] is System.DBNull ? "" : reader.GetString(4);
                        configGeral.DigitosFixos = reader[5] is System.DBNull ? 0 : reader.GetInt32(5);
                        configGeral.FormatoCartaoPadraoLivre = reader[6] is System.DBNull ? "" : reader.GetString(6);
                        configGeral.FormatoCartaoPadraoAbatrack = reader[7] is System.DBNull ? "" : reader.GetString(7);
                        configGeral.FormatoCartaoId = reader[8] is System.DBNull ? 0 : reader.GetInt32(8);
                        configGeral.FormatoCartaoIdProx = reader[9] is System.DBNull ? 0 : reader.GetInt32(9);

                        lstConfigGeralEnt.Add(configGeral);
                        
                    }
                }
            }
            catch (OleDbException ole)
            {
                string mensaDB = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", mensaDB);
                // HandleException returns true when the policy asks for a rethrow. The bare throw
                // keeps the original stack trace. When it returns false, the exception is
                // swallowed and the rows mapped before the failure are returned.
                bool relancar = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            finally
            {
                // The using block disposes only the command, so the reader is closed here on both
                // the success path and the failure path.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return lstConfigGeralEnt;
        }

        /// <summary>
        /// Realiza Insert de Configuracao Geral do REP
        /// </summary>
        /// <param name="lstConfigGeralEnt">Lista de Entidades de ConfiguracaoGeral</param>
        /// <returns>Numero de linhas inseridas</returns>
        public int InserirConfiguracaoGeral(List<ConfiguracaoGeral> lstConfigGeralEnt)
        {
            // For each entity, the method opens a transaction, switches off autonumbering, inserts
            // the row with its explicit id, switches autonumbering back on and commits. After the
            // loop it reads MAX(configuracaoId) and reseeds the identity to that value. The return
            // value is the number of loop iterations.
            string sqlInsert = "";

            string strInsert = "";

            string strEditar = "";

            string strEditarFim = "";

            string sqlSelectMax = "";

            string sqlSelectSeed = "";

            int registroAfetado = 0;

            int cont = 0;

            DbDataReader reader = null;

            // The IDENTITY_INSERT ON/OFF pair lets the INSERT supply configuracaoId explicitly.
            // The table is qualified by the database name taken from configBD.NomeBD. This is SQL
            // Server syntax.
            strEditar = "SET IDENTITY_INSERT [" + this.configBD.NomeBD + "].[dbo].[ConfiguracaoGeral] ON ";
            strEditarFim = " SET IDENTITY_INSERT [" + this.configBD.NomeBD + "].[dbo].[ConfiguracaoGeral] OFF ";

            sqlInsert = "INSERT INTO ConfiguracaoGeral(" +
            "configuracaoId" +
            ",[local]" +
            ",senhaComunic" +
            ",senhaRelogio" +
            ",senhaBio" +
            ",numDigitosFixos" +
            ",FormatoCartaoPadraoLivre" +
            ",FormatoCartaoPadraoAbatrack" +
            ",formatoCartaoId" +
            ",formatoCartaoIdProx" +
            ") VALUES (" +
            "@configuracaoId" +
            ",@local" +
            ",@senhaComunic" +
            ",@senhaRelogio" +
            ",@senhaBio" +
            ",@numDigitosFixos" +
            ",@FormatoCartaoPadraoLivre" +
            ",@FormatoCartaoPadraoAbatrack" +
            ",@formatoCartaoId" +
            ",@formatoCartaoIdProx" +
            ")";

            // ON, INSERT and OFF are joined into one command text so all three run as one batch on
            // the same session. Outside that session the IDENTITY_INSERT setting would not apply
            // to the insert.
            strInsert = strEditar + sqlInsert + strEditarFim;

            sqlSelectMax = "SELECT MAX(configuracaoId) FROM ConfiguracaoGeral";

            // This prefix is finished after the loop with the maximum id and a closing
            // parenthesis. For example, a maximum of 7 gives "DBCC CHECKIDENT (ConfiguracaoGeral,
            // RESEED, 7)".
            sqlSelectSeed = "DBCC CHECKIDENT (ConfiguracaoGeral, RESEED, ";

            foreach (ConfiguracaoGeral configGeral in lstConfigGeralEnt)
            {
                // Each entity gets its own transaction, so a failure rolls back only that entity.
                // Rows committed in earlier iterations stay.
                this.IniciarTransacao();
                this.DesabilitarAutonumeracao("ConfiguracaoGeral");

                try
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strInsert))
                    {
                        // configuracaoId comes from the entity rather than being generated, so ids
                        // are kept exactly as supplied. Two entities with the same id would
                        // collide on the second insert.
                        cmd.Parameters.Add(ValidaObjeto("@configuracaoId", configGeral.ConfiguracaoId));
                        // The numeric third argument given to ValidaString is 100 for local and 6
                        // for each password field. The two card-format strings are passed without
                        // one.
                        cmd.Parameters.Add(ValidaString("@local", configGeral.Local, 100));
                        cmd.Parameters.Add(ValidaString("@senhaComunic", configGeral.SenhaComunic, 6));
                        cmd.Parameters.Add(ValidaString("@senhaRelogio", configGeral.SenhaRelogio, 6));
                        cmd.Parameters.Add(ValidaString("@senhaBio", configGeral.SenhaBio, 6));
                        cmd.Parameters.Add(ValidaObjeto("@numDigitosFixos", configGeral.DigitosFixos));
                        cmd.Parameters.Add(ValidaString("@FormatoCartaoPadraoLivre", configGeral.FormatoCartaoPadraoLivre));
                        cmd.Parameters.Add(ValidaString("@FormatoCartaoPadraoAbatrack", configGeral.FormatoCartaoPadraoAbatrack));
                        cmd.Parameters.Add(ValidaObjeto("@FormatoCartaoId", configGeral.FormatoCartaoId));
                        cmd.Parameters.Add(ValidaObjeto("@FormatoCartaoIdProx", configGeral.FormatoCartaoIdProx));


                        ExecuteNonQuery(cmd);
                        // Autonumbering is switched back on before the commit. The catch blocks
                        // below keep the same order, switching it on before cancelling the
                        // transaction.
                        this.HabilitarAutonumeracao("ConfiguracaoGeral");
                        this.ComitarTransacao();
                    }

                }
                catch (OleDbException ole)
                {
                    // Autonumbering is restored before the rollback, mirroring the success path.
                    // If the policy then swallows the exception, the loop continues with the next
                    // entity.
                    this.HabilitarAutonumeracao("ConfiguracaoGeral");
                    this.CancelarTransacao();
                    string mensaDB = Resources.errACONTECEU_ERRO_DB;
                    ole.Data.Add("mensagem", mensaDB);
                    bool relancar = ExceptionPolicy.HandleException(ole, "Politica Da");

                    if (relancar)
                    {
                        throw;
                    }
                }
                catch (Exception e)
                {
                    this.HabilitarAutonumeracao("ConfiguracaoGeral");
                    this.CancelarTransacao();
                    string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", mensagem);

                    bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                    if (relancar)
                    {
                        throw;
                    }
                }

                // cont is incremented after the try, so it also counts an entity whose failure the
                // policy swallowed. It counts entities processed, not rows confirmed as inserted.
                cont++;

            }
            // This block runs even for an empty list, in which case the reseed is based on
            // whatever maximum id the table already holds.
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlSelectMax))
                {
                    // registroAfetado is reused here to hold the maximum id, which the reseed
                    // command below then needs.
                    registroAfetado = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ole)
            {
                string mensaDB = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", mensaDB);
                bool relancar = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            finally 
            {
                // Nothing in this method assigns reader, so this check finds it null.
                if(reader != null)
                {
                    reader.Close();
                }
            }

            // The maximum id is appended as text. For example, 12 produces "DBCC CHECKIDENT
            // (ConfiguracaoGeral, RESEED, 12)".
            sqlSelectSeed = sqlSelectSeed + registroAfetado.ToString() + ")";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlSelectSeed))
                {
                    // The first field of the DBCC result overwrites registroAfetado. Neither this
                    // value nor the maximum id is returned; the method returns cont.
                    registroAfetado = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ole)
            {
                string mensaDB = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", mensaDB);
                bool relancar = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }

            return cont;
        }

        /// <summary>
        /// Returns REPs joined to their general configuration that also have an ArquivoAFD row with
        /// tipoArquivo 3. Because these are inner joins, a REP with several such ArquivoAFD rows
        /// appears once per row, and a REP without one is left out.
        /// </summary>
        public virtual List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepComunicaNuvem()
        {
            DbDataReader reader = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> lstRepBase = new List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();

            string sqlSelect;
            // The column order here defines the ordinals 0 to 37 read below. Ordinal 31 is
            // ConfiguracaoLeitorDataHora, which is looked up by name instead.
            sqlSelect = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId," +
                "repIdSenior,repIdLeitoraSenior, " +
                " repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF, "+
                   "ConfiguracaoLeitorDataHora, UltimoNSR,DNS,TipoConexaoDNS,NomeRep, Rep.sincronizado, Rep.empregadorId " +
                "FROM ConfiguracaoGeral INNER JOIN ((Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) INNER JOIN ArquivoAFD ON ArquivoAFD.repId = Rep.repId )   "+
                 "ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId " +
                   "     where ArquivoAFD.tipoArquivo = 3";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                {
                    reader = ExecuteDataReader(cmd);

                    while (reader.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repBase = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();
                        repBase.RepId = reader[0] is System.DBNull ? 0 : reader.GetInt32(0);
                        repBase.ConfiguracaoId = reader[1] is System.DBNull ? 0 : reader.GetInt32(1);
                        repBase.TerminalId = reader[2] is System.DBNull ? 0 : reader.GetInt32(2);
                        // Desc and Local are upper-cased on read. The other text fields keep the
                        // case stored in the database.
                        repBase.Desc = reader[3] is System.DBNull ? "" : reader.GetString(3).ToUpper();
                        repBase.Ip = reader[4] is System.DBNull ? "" : reader.GetString(4);
                        repBase.Porta = reader[5] is System.DBNull ? 0 : reader.GetInt32(5);
                        // Numero is read as Int32 and cast to ushort. In the default unchecked
                        // context, a value above 65535 wraps; for example, 65536 becomes 0.
                        repBase.Numero = (ushort)(reader[6] is System.DBNull ? 0 : reader.GetInt32(6));
                        repBase.ChaveComunicacao = reader[7] is System.DBNull ? "" : reader.GetString(7);
                        repBase.Local = reader[8] is System.DBNull ? "" : reader.GetString(8).ToUpper();
                        repBase.SenhaComunic = reader[9] is System.DBNull ? "" : reader.GetString(9);
                        repBase.SenhaRelogio = reader[10] is System.DBNull ? "" : reader.GetString(10);
                        repBase.SenhaBio = reader[11] is System.DBNull ? "" : reader.GetString(11);
                        repBase.Serial = reader[12] is System.DBNull ? "" : reader.GetString(12);
                        repBase.FormatoCartaoId = reader[13] is System.DBNull ? 0 : reader.GetInt32(13);
                        repBase.RepIdSenior = reader[14] is System.DBNull ? 0 : reader.GetInt32(14);
                        repBase.RepIdLeitoraSenior = reader[15] is System.DBNull ? 0 : reader.GetInt32(15);
                        // A NULL repClient counts as true, which is the opposite default from
                        // portaVariavel and redeRemota, where NULL gives false. Otherwise the
                        // stored value goes through Convert.ToBoolean, so 0 or 1 work as well as a
                        // real boolean.
                        repBase.repClient = (reader[16] is System.DBNull) || Convert.ToBoolean(reader.GetValue(16));
                        repBase.ipServidor = reader[17] is System.DBNull ? "" : reader.GetString(17);
                        repBase.mascaraRede = reader[18] is System.DBNull ? "" : reader.GetString(18);
                        repBase.Gateway = reader[19] is System.DBNull ? "" : reader.GetString(19);
                        repBase.portaServidor = reader[20] is System.DBNull ? 0 : reader.GetInt32(20);
                        repBase.tempoEspera = reader[21] is System.DBNull ? 0 : reader.GetInt32(21);
                        repBase.intervaloConexao = reader[22] is System.DBNull ? 0 : reader.GetInt32(22);
                        // The && short-circuits, so Convert.ToBoolean is only called when the
                        // column is not NULL.
                        repBase.portaVariavel = !(reader[23] is System.DBNull) && Convert.ToBoolean(reader.GetValue(23));
                        repBase.nomeServidor = reader[24] is System.DBNull ? "" : reader.GetString(24);
                        repBase.grupoId = reader[25] is System.DBNull ? 0 : reader.GetInt32(25);
                        repBase.redeRemota = !(reader[26] is System.DBNull) && Convert.ToBoolean(reader.GetValue(26));
                        repBase.FormatoCartaoProxId = reader[27] is System.DBNull ? 0 : reader.GetInt32(27);
                        repBase.TipoConexao = reader[28] is System.DBNull ? 0 : reader.GetInt32(28);
                        repBase.Host = reader[29] is System.DBNull ? "" : reader.GetString(29);
                        repBase.ConfiguracaoLeitorCpf = reader[30] is System.DBNull ? "" : reader.GetString(30);
                        // This column is found by name through GetOrdinal rather than by index. A
                        // NULL value maps to DateTime.MinValue.
                        repBase.ConfiguracaoLeitorDataHora = (reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is System.DBNull) ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                        repBase.UltimoNSR = reader[32] is System.DBNull ? 0 : reader.GetInt32(32);
                        repBase.DNS = reader[33] is System.DBNull ? "" : reader.GetString(33);
                        repBase.TipoConexaoDNS = reader[34] is System.DBNull ? 0 : reader.GetInt32(34);
                        repBase.NomeRep = reader[35] is System.DBNull ? "" : reader.GetString(35);
                        // Sincronizado has no NULL check. A NULL value makes Convert.ToBoolean
                        // throw, and the generic handler below receives that exception.
                        repBase.Sincronizado = Convert.ToBoolean(reader.GetValue(36));
                        repBase.EmpregadorId = reader[37] is System.DBNull ? 0 : reader.GetInt32(37);

                        lstRepBase.Add(repBase);
                    }
                }
            }
            catch (OleDbException ole)
            {
                string mensaDB = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", mensaDB);
                bool relancar = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            finally
            {
                // Closing the reader here covers the success path and the failure path, because
                // the using block disposes only the command.
                if (reader != null)
                {
                    reader.Close();
                } 
            }
            return lstRepBase;
        }

        /// <summary>
        /// Verifica se existe ConfiguracaoBio do REP no Banco de Dados
        /// </summary>
        /// <param name="ConfigBioId">Id da ConfiguracaoBio do REP</param>
        /// <returns>Quantidade de registros encontrados</returns>
        public int VerificarSeExisteConfiguracaoBio(int ConfigBioId)
        {
            // Counts ConfiguracaoBio rows whose configuracaoBioId matches and returns that count.
            // It returns 0 when nothing matches and also when the policy swallows an error.
            int qtde = 0;

            string sqlSelectConfigBio = "SELECT COUNT (ajusteBiometricoId) AS Qtde FROM ConfiguracaoBio " +
                                        "WHERE configuracaoBioId = @ConfigBioId ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlSelectConfigBio))
                {
                    cmd.Parameters.Add(ValidaObjeto("@ConfigBioId", ConfigBioId));

                    // RetornarPrimeiroCampo turns the first column of the COUNT result into an
                    // int.
                    qtde = RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException ole)
            {
                string mensaDB = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", mensaDB);
                bool relancar = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }

            return qtde;
        }

        /// <summary>
        /// Insere o leitor facial na tabela LeitorFacial
        /// </summary>
        /// <param name="repBaseEnt">Entidade de Rep</param>
        /// <returns>Void</returns>
        public void CriarLeitorFacial(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repBaseEnt)
        {
            // Calls the string overload with the facial reader's serial number. If no LeitorFacial
            // row has that serial, the reader is inserted and then linked to the REP. If one
            // exists and idLeitorFacialSenior is 0, only the link is made. If one exists and the
            // id is set, nothing happens.
            if(!VerificarSeExisteConfiguracaoBio(repBaseEnt.numeroSerieFacial))
            {
                string sqlInsertLeitor = "Insert into LeitorFacial (numeroserial, descricao) values (@numeroserial, @descricao)";

                try
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlInsertLeitor))
                    {
                        cmd.Parameters.Add(ValidaString("@numeroserial", repBaseEnt.numeroSerieFacial));
                        // The serial number is also stored as the description. Here it goes
                        // through ValidaObjeto, while the serial column above uses ValidaString.
                        cmd.Parameters.Add(ValidaObjeto("@descricao", repBaseEnt.numeroSerieFacial));
                        // The REP is linked only when the insert reports at least one affected
                        // row. Otherwise the LeitorFacial lookup in inserirIdLeitor would have
                        // nothing to find.
                        if (ExecuteNonQuery(cmd) > 0)
                            inserirIdLeitor(repBaseEnt);
                    }
                }
                catch (Exception e)
                {
                    string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                    e.Data.Add("mensagem", mensagem);

                    bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                    if (relancar)
                    {
                        throw;
                    }
                }
            }
            else if (repBaseEnt.idLeitorFacialSenior == 0)
            {
                inserirIdLeitor(repBaseEnt);
            }
        }
        /// <summary>
        /// Metodo para atualizar o leitor facial
        /// </summary>
        /// <param name="RepBaseEnt">Entidade de REP</param>
        /// <returns>Numero de linhas atualizadas</returns>
        public int atualizarLeitorFacial(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            // Rewrites the serial number and description of the LeitorFacial row whose id is
            // idLeitorFacialSenior. It returns the number of rows updated, which is 0 when that id
            // matches no row.
            int retorno = 0;
            string sqlUpdate = "Update LeitorFacial set numeroserial = @numeroserial, descricao = @descricao where idLeitorFacial = @idLeitorFacial";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlUpdate))
                {
                    cmd.Parameters.Add(ValidaString("@numeroserial", RepBaseEnt.numeroSerieFacial));
                    // The description is set to the serial number, the same as on insert, so the
                    // two columns stay equal.
                    cmd.Parameters.Add(ValidaString("@descricao", RepBaseEnt.numeroSerieFacial));
                    cmd.Parameters.Add(ValidaObjeto("@idLeitorFacial", RepBaseEnt.idLeitorFacialSenior));
                    retorno = ExecuteNonQuery(cmd);
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Método para inserir id do leitor facial no REP, através do número de série passado por parametro
        /// </summary>
        /// <param name="RepBaseEnt">Entidade de REP</param>
        /// <returns>Numero de linhas atualizadas</returns>
        public int inserirIdLeitor(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            // Sets REP.idLeitorFacial to the id of a LeitorFacial row with the given serial, for
            // the REP identified by RepId. It returns the number of REP rows updated.
            int retorno = 0;
            string sqlInsertLeitor = "";
            // The provider type picks the SQL dialect: Oracle limits the subquery with ROWNUM = 1,
            // and the other branch uses TOP 1. Both pick a single reader when several share the
            // same serial.
            if (ConexaoDao.getInstance().Provedor is Oracle)
            {
                sqlInsertLeitor = "UPDATE REP SET IDLEITORFACIAL = (SELECT " +
                                " IDLEITORFACIAL FROM LEITORFACIAL WHERE NUMEROSERIAL = @numeroserial AND ROWNUM = 1) WHERE REPID = @idRep ";
            }
            else
            {
                // If no LeitorFacial row has the serial, the scalar subquery yields NULL, so the
                // REP's idLeitorFacial is set to NULL rather than left unchanged.
                sqlInsertLeitor = "Update rep set idLeitorFacial = (select top 1 idleitorfacial from leitorfacial where numeroserial = @numeroserial) where repid = @idRep";
            }

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlInsertLeitor))
                {
                    cmd.Parameters.Add(ValidaString("@numeroserial", RepBaseEnt.numeroSerieFacial));
                    cmd.Parameters.Add(ValidaObjeto("@idRep", RepBaseEnt.RepId));
                    // The result is 0 when no REP has the given repid.
                    retorno = ExecuteNonQuery(cmd);
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Verifica se existe leitor facial através do número de série passado por parametro.
        /// </summary>
        /// <param name="numeroSerie">número de série da pesquisa</param>
        /// <returns>True para Verdadeiro e False para Falso</returns>
        public bool VerificarSeExisteConfiguracaoBio(string numeroSerie)
        {
            // COUNT(*) always returns one row, so RetornarPrimeiroCampo gets a number even when no
            // serial matches.
            string sqlSelectConfigBio = "SELECT COUNT (*) AS Qtde FROM LeitorFacial " +
                                        "WHERE numeroserial = @numeroSerie ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlSelectConfigBio))
                {
                    cmd.Parameters.Add(ValidaString("@numeroSerie", numeroSerie));

                    // Any count above zero means the serial is present. Duplicate serials still
                    // give true.
                    return RetornarPrimeiroCampo(cmd) > 0;
                }
            }
            catch (OleDbException ole)
            {
                string mensaDB = Resources.errACONTECEU_ERRO_DB;
                ole.Data.Add("mensagem", mensaDB);
                bool relancar = ExceptionPolicy.HandleException(ole, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }

            // This is reached only when the policy swallows an exception, so a failed query looks
            // the same as "serial not found". In CriarLeitorFacial, that leads to an insert
            // attempt.
            return false;
        }
        /// <summary>
        /// Writes VersaoFWCompleto for the REP whose repId matches. It returns the number of rows
        /// updated, which is 0 when the id is not found.
        /// </summary>
        public int AtualizarVesaoFW(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            int retorno = 0;
            string sqlUpdate = "UPDATE Rep SET [VersaoFWCompleto] = @VersaoFWCompleto " +
                                " WHERE repId = @repId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlUpdate))
                {
                    // The firmware version is passed through ValidaObjeto rather than
                    // ValidaString, so no length argument is given for it.
                    cmd.Parameters.Add(ValidaObjeto("@VersaoFWCompleto", RepBaseEnt.VersaoFWCompleto));
                    cmd.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));
                    retorno = ExecuteNonQuery(cmd);
                }
            }
            catch (Exception e)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                e.Data.Add("mensagem", mensagem);

                bool relancar = ExceptionPolicy.HandleException(e, "Politica Da");

                if (relancar)
                {
                    throw;
                }
            }
            return retorno;
        }
         
    }
}
