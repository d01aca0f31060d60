/*
 * Reads and writes the Rep table and its links to general and biometric configuration, using
 * commands from the provider that ConexaoDao.getInstance returns. The list insert and the
 * biometric insert each open a transaction, call DesabilitarAutonumeracao before the command and
 * HabilitarAutonumeracao after it, and then commit or cancel. Once its loop ends, the list insert
 * also reseeds Rep's identity to the largest repId. The queries map reader columns, mostly by
 * position, onto RepBase entities and replace DBNull with defaults. Every method sends failures
 * through the Enterprise Library policy "Politica Da" and rethrows only when the policy asks;
 * otherwise it returns whatever it had built so far.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Text;
    using System.Data;
    using System.Data.OleDb;

    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

    using BrimeNo.GerenciadorRep.Da.Conexao;
    using BrimeNo.GerenciadorRep.Bi.Entidade;
    using BrimeNo.GerenciadorRep.Ferramentas;


    public partial class RepBase : AcessoBanco
    {

        /// Insere uma lista de leitores na Base de Dados.
        public int InserirListaRepID(List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> ListaRepBase)
        {

          


              // The method works in three phases. First, each entity is inserted in its own
              // transaction, so a failure rolls back only that entity, and the loop moves on when
              // the policy does not rethrow. Next, the largest repId is read. Last, the identity
              // seed is moved to that value. The return value counts loop passes, not the row
              // counts from ExecuteNonQuery, which are discarded.
              string sqlInsert = "";
              string sqlCommandIdentityInsertOn = "";
              string sqlCommandIdentityInsertOff = "";
              string sqlCommand = "";
              string sqlSelectIdentity = "";
              string sqlSelectReseed = "";
              int Linhas = 0;
              int Identity = 0;
              DbDataReader resultados = null;


            

              // IDENTITY_INSERT is switched on before the INSERT and off after it because the
              // statement writes repId explicitly. SQL Server rejects explicit values for an
              // identity column unless this setting is ON for that table in the session. The
              // database name from configBD qualifies the table.
              sqlCommandIdentityInsertOn = "SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[Rep] ON ";
              sqlCommandIdentityInsertOff = " SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[Rep] OFF ";
              // Every column in this list has a matching named parameter added below. Adding a
              // column means changing both lists and adding one Parameters.Add call.
              sqlInsert = "INSERT INTO Rep (terminalId,ip,descricao,chaveComunicacao,empregadorId,porta,numero,formatoCartaoId,repIdSenior,repIdLeitoraSenior, repId, sincronizado,repClient, serial,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,posMem,ultimoNSR,TipoConexao,NomeHost,formatoCartaoProxId,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep,portaNuvem,intervaloNuvem,habilitaNuvem, envioNSR, GMTRepA ,VersaoFWCompleto) VALUES (@terminalId,@ip,@descricao,@chaveComunicacao,@empregadorId,@porta,@numero,@formatoCartaoId,@repIdSenior,@repIdLeitoraSenior, @repId, @sincronizado,@repClient, @serial,@ipServidor,@mascaraRede,@Gateway,@portaServidor,@tempoEspera,@intervaloConexao,@portaVariavel,@nomeServidor,@GrupoRepID,@posMem,@ultimoNSR,@TipoConexao,@NomeHost,@formatoCartaoProxId,@ConfiguracaoLeitorCPF,@ConfiguracaoLeitorDataHora,@DNS,@TipoConexaoDNS,@NomeRep,@portaNuvem,@intervaloNuvem,@habilitaNuvem, @envioNSR, @GMTRepA, @VersaoFWCompleto)";

              // Concatenation gives a single command text in the order ON, INSERT, OFF, so all
              // three statements run as one batch on one command.
              sqlCommand = sqlCommandIdentityInsertOn + sqlInsert + sqlCommandIdentityInsertOff;
              // MAX(repId) is taken after all inserts, so it covers both the explicitly inserted
              // ids and any rows that were already in the table.
              sqlSelectIdentity = "SELECT MAX(repId) FROM Rep";
              // This text is left open on purpose; the closing value and parenthesis are appended
              // once the maximum is known.
              sqlSelectReseed = "DBCC CHECKIDENT (Rep, RESEED, ";


              // A null list throws here, before any try block, so that error escapes without going
              // through the policy. An empty list goes straight to the identity read and the
              // reseed.
              foreach (BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repbase in ListaRepBase)
              {
                  try
                  {
                      // The transaction is opened before autonumbering is switched off, and
                      // HabilitarAutonumeracao runs before the commit. Both calls therefore fall
                      // inside the same transaction as the insert.
                      this.IniciarTransacao();
                      this.DesabilitarAutonumeracao("Rep");
                      // The using block disposes the command after its single execution, whether
                      // or not it throws.
                      using (DbCommand commandoRep = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
                      {
                          // Parameters are built by the base-class Valida helpers. ValidaString
                          // gets a length for the address, description, key and server-name
                          // fields, ValidaBIT handles flags, ValidaData the date, ValidaInteiro
                          // the cloud settings, and ValidaObjeto everything else.
                          commandoRep.Parameters.Add(ValidaObjeto("@terminalId", repbase.TerminalId));
                          commandoRep.Parameters.Add(ValidaString("@ip", repbase.Ip, 16));
                          commandoRep.Parameters.Add(ValidaString("@descricao", repbase.Desc, 45));
                          commandoRep.Parameters.Add(ValidaString("@chaveComunicacao", repbase.ChaveComunicacao, 16));
                          commandoRep.Parameters.Add(ValidaObjeto("@empregadorId", repbase.EmpregadorId));
                          commandoRep.Parameters.Add(ValidaObjeto("@porta", repbase.Porta));
                          // numero is written as the constant 1 for every inserted rep, whatever
                          // value the entity holds.
                          commandoRep.Parameters.Add(ValidaObjeto("@numero", 1));
                          commandoRep.Parameters.Add(ValidaObjeto("@formatoCartaoId", repbase.FormatoCartaoId));
                          commandoRep.Parameters.Add(ValidaObjeto("@repIdSenior", repbase.RepIdSenior));
                          commandoRep.Parameters.Add(ValidaObjeto("@repIdLeitoraSenior", repbase.RepIdLeitoraSenior));
                          // repId is the entity's own value rather than a generated one, which is
                          // what the IDENTITY_INSERT wrapper permits.
                          commandoRep.Parameters.Add(ValidaObjeto("@repId", repbase.RepId));
                          commandoRep.Parameters.Add(ValidaObjeto("@sincronizado", repbase.Sincronizado));
                          commandoRep.Parameters.Add(ValidaObjeto("@repClient", repbase.repClient));
                          commandoRep.Parameters.Add(ValidaObjeto("@serial", repbase.Serial));
                          commandoRep.Parameters.Add(ValidaString("@ipServidor", repbase.ipServidor, 16));
                          commandoRep.Parameters.Add(ValidaString("@mascaraRede", repbase.mascaraRede, 16));
                          commandoRep.Parameters.Add(ValidaString("@Gateway", repbase.Gateway, 16));
                          commandoRep.Parameters.Add(ValidaObjeto("@portaServidor", repbase.portaServidor));
                          commandoRep.Parameters.Add(ValidaObjeto("@tempoEspera", repbase.tempoEspera));
                          commandoRep.Parameters.Add(ValidaObjeto("@intervaloConexao", repbase.intervaloConexao));
                          commandoRep.Parameters.Add(ValidaBIT("@portaVariavel", repbase.portaVariavel));
                          commandoRep.Parameters.Add(ValidaString("@nomeServidor", repbase.nomeServidor, 150));
                          commandoRep.Parameters.Add(ValidaObjeto("@GrupoRepID", repbase.grupoId));
                          commandoRep.Parameters.Add(ValidaObjeto("@posMem", repbase.PosMem));
                          commandoRep.Parameters.Add(ValidaObjeto("@ultimoNSR", repbase.UltimoNSR));
                          commandoRep.Parameters.Add(ValidaObjeto("@TipoConexao", repbase.TipoConexao));
                          commandoRep.Parameters.Add(ValidaObjeto("@NomeHost", repbase.Host));
                          commandoRep.Parameters.Add(ValidaObjeto("@formatoCartaoProxId", repbase.FormatoCartaoProxId));
                          commandoRep.Parameters.Add(ValidaObjeto("@ConfiguracaoLeitorCPF", repbase.ConfiguracaoLeitorCpf));
                          commandoRep.Parameters.Add(ValidaData("@ConfiguracaoLeitorDataHora", repbase.ConfiguracaoLeitorDataHora));
                          commandoRep.Parameters.Add(ValidaObjeto("@DNS", repbase.DNS));
                          commandoRep.Parameters.Add(ValidaObjeto("@TipoConexaoDNS", repbase.TipoConexaoDNS));
                          commandoRep.Parameters.Add(ValidaObjeto("@NomeRep", repbase.NomeRep));
                          commandoRep.Parameters.Add(ValidaInteiro("@portaNuvem", repbase.portaNuvem));
                          commandoRep.Parameters.Add(ValidaInteiro("@intervaloNuvem", repbase.intervaloNuvem));
                          commandoRep.Parameters.Add(ValidaBIT("@habilitaNuvem", repbase.habilitaNuvem));
                          commandoRep.Parameters.Add(ValidaInteiro("@envioNSR", repbase.envioNSR));
                          // GMTRepA and VersaoFWCompleto use the ValidaString overload that takes
                          // no length.
                          commandoRep.Parameters.Add(ValidaString("@GMTRepA", repbase.GMTRepA));
                          commandoRep.Parameters.Add(ValidaString("@VersaoFWCompleto", repbase.VersaoFWCompleto));
                          // The row count returned here is ignored; progress is tracked through
                          // Linhas instead.
                          this.ExecuteNonQuery(commandoRep);

                      }
                      // If the insert throws, this line and the commit are skipped, and only
                      // CancelarTransacao runs in the handler.
                      this.HabilitarAutonumeracao("Rep");
                      this.ComitarTransacao();
                  }
                  catch (OleDbException ex)
                  {
                      // The transaction is cancelled first. The database error text is then
                      // attached under the key "mensagem" before the policy sees the exception. If
                      // HandleException returns false, the exception is swallowed and the loop
                      // continues with the next entity.
                      this.CancelarTransacao();
                      string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                      ex.Data.Add("mensagem", mensagemOle);
                      bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                      if (rethrow)
                      {
                          // A throw with no argument keeps the original stack trace.
                          throw;
                      }
                  }
                  catch (Exception ex)
                  {
                      // Any other exception follows the same path with the unexpected-error text.
                      // This includes a null entity in the list, because its first property read
                      // fails inside the try, after the transaction has been opened.
                      this.CancelarTransacao();
                      string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                      ex.Data.Add("mensagem", mensagem);
                      bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                      if (rethrow)
                      {
                          throw;
                      }
                  }

                  // This line is reached after a commit and also after a swallowed failure.
                  // Example: with three entities where the second fails and the policy does not
                  // rethrow, Linhas ends at 3.
                  Linhas++;

              }//fim do foreach



              // This read runs after the loop and outside any transaction opened by this method.
              try
              {
                



                  using (DbCommand comandoSelectIdentity = ConexaoDao.getInstance().Provedor.Comando(sqlSelectIdentity))
                  {

                      // RetornarPrimeiroCampo yields the first field as an int. If the largest
                      // repId is 17, Identity becomes 17.
                      Identity = RetornarPrimeiroCampo(comandoSelectIdentity);
                  }

              }
              catch (OleDbException ex)
              {
                  string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                  ex.Data.Add("mensagem", mensagemOle);
                  bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                  if (rethrow)
                  {
                      throw;
                  }
              }
              catch (Exception ex)
              {
                  string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                  ex.Data.Add("mensagem", mensagem);
                  bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                  if (rethrow)
                  {
                      throw;
                  }
              }
              finally
              {
                  if (resultados != null)
                      resultados.Close();
              }

              // Example: with Identity at 17 the text becomes "DBCC CHECKIDENT (Rep, RESEED, 17)",
              // after which SQL Server generates 18 for the next repId. If the read above failed
              // and was swallowed, Identity is still 0 and the seed is set to 0.
              sqlSelectReseed = sqlSelectReseed + Identity.ToString() + ")";


              try
              {
                



                  // The reseed must run after the MAX read because its command text depends on
                  // that result. It goes through the same first-field helper as the read.
                  using (DbCommand comandoSelectReseed = ConexaoDao.getInstance().Provedor.Comando(sqlSelectReseed))
                  {

                      Identity = RetornarPrimeiroCampo(comandoSelectReseed);
                  }

              }
              catch (OleDbException ex)
              {
                  string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                  ex.Data.Add("mensagem", mensagemOle);
                  bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                  if (rethrow)
                  {
                      throw;
                  }
              }
              catch (Exception ex)
              {
                  string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                  ex.Data.Add("mensagem", mensagem);
                  bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                  if (rethrow)
                  {
                      throw;
                  }
              }

              // This return is reached only when no handler rethrew.
              return Linhas;
  
        }


        /// <summary>
        /// Returns the reps of one group plus every rep whose GrupoRepID is 0, each joined to its
        /// general configuration, as a sortable binding list.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepPorGrupo(int grupoID)
        {
            string sqlSelect = "";
            DbDataReader resultados = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> ListaRepBase = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();

           // The inner joins keep only reps that have a RepConfiguracaoGeral row whose
           // configuracaoId exists in ConfiguracaoGeral. A rep linked to two configurations comes
           // back twice, once per configuration. Example: grupoID 5 returns group 5 plus every
           // group-0 rep, while grupoID 0 returns only group 0. The column order here fixes the
           // indexes used in the mapping below, so inserting a column shifts every later index.
           sqlSelect = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, empregadorId,  repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep   FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where Rep.GrupoRepID=@GrupoRepID OR Rep.GrupoRepID=0";

         
              try
              {
                  using (DbCommand commandoRep = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                  {

                      // Only one parameter is bound. The group-0 match is a literal in the
                      // statement text.
                      commandoRep.Parameters.Add(ValidaObjeto("@GrupoRepID", grupoID));

                      // The reader is kept in the outer variable so the finally block can close it
                      // even when the mapping throws.
                      resultados = this.ExecuteDataReader(commandoRep);

                      while (resultados.Read())
                      {
                          BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repBase = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();


                          // Each column is checked for DBNull before its typed getter, which
                          // cannot read a null. Numbers fall back to 0 and strings to an empty
                          // string.
                          repBase.RepId = (resultados[0] is DBNull) ? 0 : resultados.GetInt32(0);
                          repBase.ConfiguracaoId = (resultados[1] is DBNull) ? 0 : resultados.GetInt32(1);
                          repBase.TerminalId = (resultados[2] is DBNull) ? 0 : resultados.GetInt32(2);
                          // descricao and local are upper-cased on read, so the returned list
                          // holds them in upper case whatever the stored casing.
                          repBase.Desc = (resultados[3] is DBNull) ? "" : resultados.GetString(3).ToUpper();
                          repBase.Ip = (resultados[4] is DBNull) ? "" : resultados.GetString(4);
                          repBase.Porta = (resultados[5] is DBNull) ? 0 : resultados.GetInt32(5);
                          // The int is cast to ushort in C#'s default unchecked context, so values
                          // above 65535 wrap; for example, 65537 becomes 1.
                          repBase.Numero = (resultados[6] is DBNull) ? (ushort)0 : (ushort)resultados.GetInt32(6);
                          repBase.ChaveComunicacao = (resultados[7] is DBNull) ? "" : resultados.GetString(7);
                          repBase.Local = (resultados[8] is DBNull) ? "" : resultados.GetString(8).ToUpper();
                          repBase.SenhaComunic = (resultados[9] is DBNull) ? "" : resultados.GetString(9);
                          repBase.SenhaRelogio = (resultados[10] is DBNull) ? "" : resultados.GetString(10);
                          repBase.SenhaBio = (resultados[11] is DBNull) ? "" : resultados.GetString(11);
                          repBase.Serial = (resultados[12] is DBNull) ? "" : resultados.GetString(12);
                          repBase.FormatoCartaoId = (resultados[13] is DBNull) ? 0 : resultados.GetInt32(13);
                          repBase.RepIdSenior = (resultados[14] is DBNull) ? 0 : resultados.GetInt32(14);
                          repBase.RepIdLeitoraSenior = (resultados[15] is DBNull) ? 0 : resultados.GetInt32(15);
                          repBase.EmpregadorId = (resultados[16] is DBNull) ? 0 : resultados.GetInt32(16);
                          // On DBNull, repClient defaults to true, while portaVariavel and
                          // redeRemota default to false. These flags go through Convert.ToBoolean
                          // on the raw value, so a bit column and a numeric column both map, with
                          // any nonzero number giving true.
                          repBase.repClient = (resultados[17] is DBNull) ? true : Convert.ToBoolean(resultados.GetValue(17));
                          repBase.ipServidor = (resultados[18] is DBNull) ? "" : resultados.GetString(18);
                          repBase.mascaraRede = (resultados[19] is DBNull) ? "" : resultados.GetString(19);
                          repBase.Gateway = (resultados[20] is DBNull) ? "" : resultados.GetString(20);
                          repBase.portaServidor = (resultados[21] is DBNull) ? 0 : resultados.GetInt32(21);
                          repBase.tempoEspera = (resultados[22] is DBNull) ? 0 : resultados.GetInt32(22);
                          repBase.intervaloConexao = (resultados[23] is DBNull) ? 0 : resultados.GetInt32(23);
                          repBase.portaVariavel = (resultados[24] is DBNull) ? false : Convert.ToBoolean(resultados.GetValue(24));
                          repBase.nomeServidor = (resultados[25] is DBNull) ? "" : resultados.GetString(25);
                          repBase.grupoId = (resultados[26] is DBNull) ? 0 : resultados.GetInt32(26);
                          repBase.redeRemota = (resultados[27] is DBNull) ? false : Convert.ToBoolean(resultados.GetValue(27));
                          repBase.FormatoCartaoProxId = (resultados[28] is DBNull) ? 0 : resultados.GetInt32(28);
                          repBase.TipoConexao = (resultados[29] is DBNull) ? 0 : resultados.GetInt32(29);
                          repBase.Host = (resultados[30] is DBNull) ? "" : resultados.GetString(30);
                          repBase.ConfiguracaoLeitorCpf = (resultados[31] is DBNull) ? "" : resultados.GetString(31);
                          // This column is found by name with GetOrdinal instead of by a fixed
                          // index. DBNull becomes DateTime.MinValue.
                          repBase.ConfiguracaoLeitorDataHora = (resultados[resultados.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull) ? DateTime.MinValue : resultados.GetDateTime(resultados.GetOrdinal("ConfiguracaoLeitorDataHora"));
                          repBase.DNS = (resultados[33] is DBNull) ? "" : resultados.GetString(33);
                          repBase.TipoConexaoDNS = (resultados[34] is DBNull) ? 0 : resultados.GetInt32(34);
                          repBase.NomeRep = (resultados[35] is DBNull) ? "" : resultados.GetString(35);




                          // Entities are added in reader order; the query has no ORDER BY.
                          ListaRepBase.Add(repBase);

                      }



                  }




              }
              catch (OleDbException ex)
              {
                  // If the policy swallows the error, the returned list holds only the rows mapped
                  // before the failure, possibly none.
                  string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                  ex.Data.Add("mensagem", mensagemOle);
                  bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                  if (rethrow)
                  {
                      throw;
                  }
              }
              catch (Exception ex)
              {
                  string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                  ex.Data.Add("mensagem", mensagem);
                  bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                  if (rethrow)
                  {
                      throw;
                  }
              }
              finally
              {
                  // The reader is closed on every path, including after a swallowed exception.
                  if (resultados != null)
                      resultados.Close();
              }

              return ListaRepBase;
        }

  
      
        /// <summary>
        /// Stores one biometric adjustment row whose key is the given configuration id, written
        /// explicitly while autonumbering is disabled. Returns the count from ExecuteNonQuery, or 0
        /// when an error was swallowed.
        /// </summary>
        public int InserirConfiguracoesBio(int configuracao, int ajusteBio, BrimeNo.GerenciadorRep.Bi.Entidade.AjusteBiometrico dedoVivo)
        {
            string sqlInsert = "";
            int Linhas = 0;

            sqlInsert = "INSERT INTO ConfiguracaoBio(configuracaoBioId,ajusteBiometricoId,LFD,FFD) VALUES (@configuracaoBioId,@ajusteBiometricoId,@LFD,@FFD)";


            try
            {
                this.IniciarTransacao();
                // The steps follow the same sequence as the Rep insert: open the transaction, turn
                // autonumbering off for ConfiguracaoBio, insert, turn autonumbering back on, then
                // commit.
                this.DesabilitarAutonumeracao("ConfiguracaoBio");
                using (DbCommand commandoRep = ConexaoDao.getInstance().Provedor.Comando(sqlInsert))
                {

                    commandoRep.Parameters.Add(ValidaInteiro("@configuracaoBioId", configuracao));
                    commandoRep.Parameters.Add(ValidaInteiro("@ajusteBiometricoId", ajusteBio));
                    // LFD comes from the BioLFD property and FFD from FFD. A null dedoVivo fails
                    // here, inside the open transaction, and the generic catch cancels that
                    // transaction.
                    commandoRep.Parameters.Add(ValidaInteiro("@LFD", dedoVivo.BioLFD));
                    commandoRep.Parameters.Add(ValidaInteiro("@FFD", dedoVivo.FFD));

                    Linhas = this.ExecuteNonQuery(commandoRep);

                }

                this.HabilitarAutonumeracao("ConfiguracaoBio");
                this.ComitarTransacao();
            }
            catch (OleDbException ex)
            {
                // The open transaction is cancelled before the error text is attached and the
                // exception is passed to the policy.
                this.CancelarTransacao();
                string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemOle);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                this.CancelarTransacao();
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }

            // Linhas stays 0 when the command never completed.
            return Linhas;
        }



        /// <summary>
        /// Overwrites the configurable fields of the one Rep row whose repId matches. The method
        /// opens no transaction of its own. It returns the rows affected, which is 0 when no row
        /// has that repId or when an error was swallowed.
        /// </summary>
        public int AtualizarRepSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            string sqlUpdate = "";
            int Linhas = 0;



            // estadoEnvioTemplate is set to the literal 1 on every update rather than taken from
            // the entity. Columns not named here, such as numero, serial, posMem, ultimoNSR and
            // sincronizado, keep their stored values.
            sqlUpdate = "UPDATE Rep SET terminalId = @terminalId, ip = @ip, descricao=@descricao , formatoCartaoId = @formatoCartaoId, " +
                            "chaveComunicacao = @chaveComunicacao , porta = @porta ,  repIdSenior = @repIdSenior , repIdLeitoraSenior = @repIdLeitoraSenior, " +
                            "repClient = @repClient,  ipServidor = @ipServidor, mascaraRede = @mascaraRede, Gateway = @Gateway, portaServidor = @portaServidor, tempoEspera = @tempoEspera , " +
                            "intervaloConexao = @intervaloConexao, portaVariavel = @portaVariavel, nomeServidor = @nomeServidor, GrupoRepID = @GrupoRepID, Rederemota = @RedeRemota,  formatoCartaoProxId = @formatoCartaoProxId,"+
                            "TipoConexao = @TipoConexao,NomeHost = @NomeHost,  empregadorId = @empregadorId,gmt = @gmt,tecnologiaBiometrica = @tecnologiaBiometrica,StatusOnline = @StatusOnline, StatusEnviado = @StatusEnviado,   " +
                            "inicioHorVerao = @inicioHorVerao, fimHorVerao = @fimHorVerao, ConfiguracaoLeitorCPF = @ConfiguracaoLeitorCPF,  NSRInicial = @NSRInicial, Ativo = @Ativo, estadoEnvioTemplate = 1, TecnologiaProx = @TecnologiaProx,  DNS = @DNS, TipoConexaoDNS = @TipoConexaoDNS, NomeRep = @NomeRep, DuplaVerificacao = @DuplaVerificacao, SenhaEmpregado = @SenhaEmpregado, VersaoFWCompleto = @VersaoFWCompleto  WHERE repId = @repId";


            try
            {
                using (DbCommand comandoRep = ConexaoDao.getInstance().Provedor.Comando(sqlUpdate))
                {

                    // Flags such as portaVariavel, RedeRemota and DuplaVerificacao go through
                    // ValidaBIT, and the daylight-saving start and end go through ValidaData.
                    comandoRep.Parameters.Add(ValidaObjeto("@terminalId", RepBaseEnt.TerminalId));
                    comandoRep.Parameters.Add(ValidaString("@ip", RepBaseEnt.Ip, 16));
                    comandoRep.Parameters.Add(ValidaString("@descricao", RepBaseEnt.Desc, 45));
                    comandoRep.Parameters.Add(ValidaObjeto("@formatoCartaoId", RepBaseEnt.FormatoCartaoId));
                    comandoRep.Parameters.Add(ValidaString("@chaveComunicacao", RepBaseEnt.ChaveComunicacao, 16));
                    comandoRep.Parameters.Add(ValidaObjeto("@porta", RepBaseEnt.Porta));
                    comandoRep.Parameters.Add(ValidaObjeto("@repIdSenior", RepBaseEnt.RepIdSenior));
                    comandoRep.Parameters.Add(ValidaObjeto("@repIdLeitoraSenior", RepBaseEnt.RepIdLeitoraSenior));
                    comandoRep.Parameters.Add(ValidaObjeto("@repClient", RepBaseEnt.repClient));
                    comandoRep.Parameters.Add(ValidaString("@ipServidor", RepBaseEnt.ipServidor, 16));
                    comandoRep.Parameters.Add(ValidaString("@mascaraRede", RepBaseEnt.mascaraRede, 16));
                    comandoRep.Parameters.Add(ValidaString("@Gateway", RepBaseEnt.Gateway, 16));
                    comandoRep.Parameters.Add(ValidaObjeto("@portaServidor", RepBaseEnt.portaServidor));
                    comandoRep.Parameters.Add(ValidaObjeto("@tempoEspera", RepBaseEnt.tempoEspera));
                    comandoRep.Parameters.Add(ValidaObjeto("@intervaloConexao", RepBaseEnt.intervaloConexao));
                    comandoRep.Parameters.Add(ValidaBIT("@portaVariavel", RepBaseEnt.portaVariavel));
                    comandoRep.Parameters.Add(ValidaString("@nomeServidor", RepBaseEnt.nomeServidor, 150));
                    comandoRep.Parameters.Add(ValidaObjeto("@GrupoRepID", RepBaseEnt.grupoId));
                    comandoRep.Parameters.Add(ValidaBIT("@RedeRemota", RepBaseEnt.redeRemota));
                    comandoRep.Parameters.Add(ValidaObjeto("@formatoCartaoProxId", RepBaseEnt.FormatoCartaoProxId));
                    comandoRep.Parameters.Add(ValidaObjeto("@TipoConexao", RepBaseEnt.TipoConexao));
                    comandoRep.Parameters.Add(ValidaObjeto("@NomeHost", RepBaseEnt.Host));
                    comandoRep.Parameters.Add(ValidaObjeto("@empregadorId", RepBaseEnt.EmpregadorId));
                    // gmt, tecnologiaBiometrica and the daylight-saving dates are not part of the
                    // insert above, so a rep created by InserirListaRepID receives them only
                    // through this update.
                    comandoRep.Parameters.Add(ValidaObjeto("@gmt", RepBaseEnt.Gmt));
                    comandoRep.Parameters.Add(ValidaObjeto("@tecnologiaBiometrica", RepBaseEnt.TecnologiaBiometrica));
                    comandoRep.Parameters.Add(ValidaObjeto("@StatusOnline", RepBaseEnt.Online));
                    comandoRep.Parameters.Add(ValidaObjeto("@StatusEnviado", RepBaseEnt.StatusEnviado));
                    comandoRep.Parameters.Add(ValidaData("@inicioHorVerao", RepBaseEnt.InicioHorarioVerao));
                    comandoRep.Parameters.Add(ValidaData("@fimHorVerao", RepBaseEnt.FimHorarioVerao));
                    comandoRep.Parameters.Add(ValidaObjeto("@ConfiguracaoLeitorCPF", RepBaseEnt.ConfiguracaoLeitorCpf));
                    comandoRep.Parameters.Add(ValidaObjeto("@NSRInicial", RepBaseEnt.NsrInicial));
                    comandoRep.Parameters.Add(ValidaObjeto("@Ativo", RepBaseEnt.Ativo));
                    comandoRep.Parameters.Add(ValidaObjeto("@TecnologiaProx", RepBaseEnt.TecnologiaCartaoProx));
                    comandoRep.Parameters.Add(ValidaObjeto("@DNS", RepBaseEnt.DNS));
                    comandoRep.Parameters.Add(ValidaObjeto("@TipoConexaoDNS", RepBaseEnt.TipoConexaoDNS));
                    comandoRep.Parameters.Add(ValidaObjeto("@NomeRep", RepBaseEnt.NomeRep));
                    comandoRep.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));
                    comandoRep.Parameters.Add(ValidaBIT("@DuplaVerificacao", RepBaseEnt.DuplaVerificacao));
                    comandoRep.Parameters.Add(ValidaString("@SenhaEmpregado", RepBaseEnt.SenhaEmpregado));
                    comandoRep.Parameters.Add(ValidaString("@VersaoFWCompleto", RepBaseEnt.VersaoFWCompleto));
                    
                    
                    // The row count from this single statement is the method's result.
                    Linhas = this.ExecuteNonQuery(comandoRep);
                }

            }
            catch (OleDbException ex)
            {
                // With no transaction to cancel, the handlers only attach the message text and
                // defer to the policy.
                string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemOle);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }

            return Linhas;
        }


        /// <summary>
        /// Writes 3 into StatusOnline for every Rep row, because the statement has no WHERE clause.
        /// Returns the number of rows changed, or 0 when an error was swallowed.
        /// </summary>
        public int DesconectarRepsSenior()
        {
            int Linhas = 0;
            // StatusOnline is the same column that AtualizarRepSenior fills from the entity's
            // Online property, so a later update overwrites this value for that rep.
            string sqlUpdate = "Update Rep Set StatusOnline = 3";

            try
            {
                using (DbCommand comandoRep = ConexaoDao.getInstance().Provedor.Comando(sqlUpdate))
                {

                    // The command runs on its own, outside any transaction opened in this method.
                    Linhas = this.ExecuteNonQuery(comandoRep);
                }

            }
            catch (OleDbException ex)
            {
                string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemOle);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }

            return Linhas;
        }

        /// <summary>
        /// Lists every rep-to-configuration link as a RepBase with only RepId and ConfiguracaoId
        /// set. All other properties keep the values a new RepBase starts with.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarConfiguracoesGeraisReps()
        {
            DbDataReader resultados = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> listaConfigGerais = new List<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();

            // The query has no join or filter. A rep with several configurations yields one entry
            // per link, and reps with no link do not appear.
            string sqlSelect = "SELECT repId,configuracaoId FROM RepConfiguracaoGeral ";


            try
            {
                using (DbCommand commandoRep = ConexaoDao.getInstance().Provedor.Comando(sqlSelect))
                {

                    
                    // The reader stays in the outer variable so the finally block can close it.
                    resultados = this.ExecuteDataReader(commandoRep);

                    while (resultados.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repBase = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();
                        // DBNull in either column becomes 0, so an entry may carry a 0 id.
                        repBase.RepId = (resultados[0] is DBNull) ? 0 : resultados.GetInt32(0);
                        repBase.ConfiguracaoId = (resultados[1] is DBNull) ? 0 : resultados.GetInt32(1);

                        listaConfigGerais.Add(repBase);

                    }



                }




            }
            catch (OleDbException ex)
            {
                string mensagemOle = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", mensagemOle);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // The reader is closed on every path, including after a swallowed exception.
                if (resultados != null)
                    resultados.Close();
            }

            // If an error was swallowed, the list holds only the links read before the failure.
            return listaConfigGerais;
        }

    }//fim do Repobase
}//fim do Namespace
