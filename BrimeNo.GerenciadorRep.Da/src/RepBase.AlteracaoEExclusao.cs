/*
 * Writes terminal records to the Rep table and their settings to ConfiguracaoGeral through one
 * insert, two deletes, two kinds of deactivation and several targeted updates. Each method builds
 * a SQL string and gets a DbCommand from ConexaoDao.getInstance().Provedor. It then adds
 * parameters through the inherited Valida* helpers, runs the command with ExecuteNonQuery and
 * returns that count. Failures are tagged with a resource text under the "mensagem" key and passed
 * to the Enterprise Library policy "Politica Da". The exception propagates only when that policy
 * asks for a rethrow; otherwise the method returns whatever resultado held, usually 0.
 * InserirRepSenior consults ExisteRepPorIDRepSenior before writing, and ExcluirRepPorId chains
 * ExcluirConfigGerais after its own delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.Data.OleDb;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class RepBase : AcessoBanco
    {
        /// <summary>
        /// Insere um terminal Rep no Banco de Dados
        /// </summary>
        /// <param name="RepBaseEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int InserirRepSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {

           

            // strSql stays empty and resultado stays 0 when the existence check finds a row, so
            // the method then returns 0 without issuing any command.
            String strSql = "";
            int resultado = 0;

           

            // The guard passes RepBaseEnt.RepId to ExisteRepPorIDRepSenior, and the INSERT is
            // built and run only when it returns false. The check sits outside the try, so an
            // exception thrown by it is not tagged or routed through the policy below and reaches
            // the caller directly.
            if (!ExisteRepPorIDRepSenior(RepBaseEnt.RepId))
            {
                // The 40 columns and 40 placeholders are listed in the same order. Several
                // placeholder names differ from their column names, such as @tecnologiaBio for
                // tecnologiaBiometrica and @DataAtual for DatainicioRep, so each value pairs with
                // its column by position in this text. Adding or removing a column means changing
                // both lists and the parameters below at the same position.
                strSql = @"INSERT INTO Rep (terminalId,ip,descricao,chaveComunicacao,empregadorId,porta,numero,formatoCartaoId,repIdSenior,repIdLeitoraSenior, sincronizado,repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID, rederemota,formatoCartaoProxId,TipoConexao,NomeHost,gmt,tecnologiaBiometrica,StatusOnline,StatusEnviado, inicioHorVerao, fimHorVerao, NsrInicial, Ativo, TecnologiaProx, DNS, TipoConexaoDNS, NomeRep, DuplaVerificacao, senhaEmpregado, DatainicioRep) VALUES (@terminalId,@ip,@descricao,@chaveComunicacao,@empregadorId,@porta,@numero,@formatoCartaoId,@repIdSenior,@repIdLeitoraSenior,@sincronizado,@repClient,@ipServidor,@mascaraRede,@Gateway,@portaServidor,@tempoEspera,@intervaloConexao,@portaVariavel,@nomeServidor,@GrupoRepID, @RedeRemota,@formatoCartaoProxId,@TipoConexao,@NomeHost,@gmt,@tecnologiaBio,@StatusOnline,@StatusEnviado,  @inicioHorVerao, @fimHorVerao, @NSRInicial, @Ativo, @TecnologiaProx, @DNS, @TipoConexaoDNS, @NomeRep, @DuplaVerificacao, @senhaEmpregado, @DataAtual)";

                try
                {

                    // The using block disposes the command even when ExecuteNonQuery throws,
                    // before control reaches the catch blocks.
                    using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                    {

                        // Parameters are added in the same order as the placeholders in the VALUES
                        // list, which keeps values aligned for providers that bind by position
                        // rather than by name. Where ValidaString gets a third argument it is a
                        // size, such as 16 for the address fields and 45 for the description.
                        cmdDeclaracao.Parameters.Add(ValidaInteiro("@terminalId", RepBaseEnt.TerminalId));
                        cmdDeclaracao.Parameters.Add(ValidaString("@ip", RepBaseEnt.Ip, 16));
                        cmdDeclaracao.Parameters.Add(ValidaString("@descricao", RepBaseEnt.Desc, 45));
                        cmdDeclaracao.Parameters.Add(ValidaString("@chaveComunicacao", RepBaseEnt.ChaveComunicacao, 16));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@empregadorId", RepBaseEnt.EmpregadorId));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@porta", RepBaseEnt.Porta));
                        // numero is not read from the entity: every row inserted here gets 1.
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@numero", 1));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@formatoCartaoId", RepBaseEnt.FormatoCartaoId));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@repIdSenior", RepBaseEnt.RepIdSenior));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@repIdLeitoraSenior", RepBaseEnt.RepIdLeitoraSenior));
                        cmdDeclaracao.Parameters.Add(ValidaBIT("@sincronizado", RepBaseEnt.Sincronizado));
                        cmdDeclaracao.Parameters.Add(ValidaBIT("@repClient", RepBaseEnt.repClient));
                        cmdDeclaracao.Parameters.Add(ValidaString("@ipServidor", RepBaseEnt.ipServidor, 16));
                        cmdDeclaracao.Parameters.Add(ValidaString("@mascaraRede", RepBaseEnt.mascaraRede, 16));
                        cmdDeclaracao.Parameters.Add(ValidaString("@Gateway", RepBaseEnt.Gateway, 16));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@portaServidor", RepBaseEnt.portaServidor));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@tempoEspera", RepBaseEnt.tempoEspera));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@intervaloConexao", RepBaseEnt.intervaloConexao));
                        cmdDeclaracao.Parameters.Add(ValidaBIT("@portaVariavel", RepBaseEnt.portaVariavel));
                        cmdDeclaracao.Parameters.Add(ValidaString("@nomeServidor", RepBaseEnt.nomeServidor, 150));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@GrupoRepID", RepBaseEnt.grupoId));
                        cmdDeclaracao.Parameters.Add(ValidaBIT("@RedeRemota", RepBaseEnt.redeRemota));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@formatoCartaoProxId", RepBaseEnt.FormatoCartaoProxId));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@TipoConexao", RepBaseEnt.TipoConexao));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@NomeHost", RepBaseEnt.Host));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@gmt", RepBaseEnt.Gmt));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@tecnologiaBio", RepBaseEnt.TecnologiaBiometrica));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@StatusOnline", RepBaseEnt.Online));
                        cmdDeclaracao.Parameters.Add(ValidaBIT("@StatusEnviado", RepBaseEnt.StatusEnviado));
                        cmdDeclaracao.Parameters.Add(ValidaData("@inicioHorVerao", RepBaseEnt.InicioHorarioVerao));
                        cmdDeclaracao.Parameters.Add(ValidaData("@fimHorVerao", RepBaseEnt.FimHorarioVerao));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@NSRInicial", RepBaseEnt.NsrInicial));
                        cmdDeclaracao.Parameters.Add(ValidaBIT("@Ativo", RepBaseEnt.Ativo));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@TecnologiaProx", RepBaseEnt.TecnologiaCartaoProx));
                        // DNS, NomeRep and senhaEmpregado are passed without a size here, while
                        // AtualizarRep gives DNS a size of 20 and NomeRep a size of 255.
                        cmdDeclaracao.Parameters.Add(ValidaString("@DNS", RepBaseEnt.DNS));
                        cmdDeclaracao.Parameters.Add(ValidaObjeto("@TipoConexaoDNS", RepBaseEnt.TipoConexaoDNS));
                        cmdDeclaracao.Parameters.Add(ValidaString("@NomeRep", RepBaseEnt.NomeRep));
                        cmdDeclaracao.Parameters.Add(ValidaBIT("@DuplaVerificacao", RepBaseEnt.DuplaVerificacao));
                        cmdDeclaracao.Parameters.Add(ValidaString("@senhaEmpregado", RepBaseEnt.SenhaEmpregado));
                        // DatainicioRep is stamped with the local clock at insert time
                        // (DateTime.Now, not UTC), so it records when the row was written and does
                        // not come from the entity.
                        cmdDeclaracao.Parameters.Add(ValidaData("@DataAtual", DateTime.Now));


                        // resultado changes only when the INSERT actually runs and does not throw.
                        resultado = ExecuteNonQuery(cmdDeclaracao);
                    }

                }
                catch (OleDbException exDb)
                {

                    // Both handlers attach a user-facing resource text before handing the
                    // exception to "Politica Da". This catch must come before the general one
                    // because OleDbException also derives from Exception and would otherwise be
                    // taken by the general handler with the wrong message.
                    string mensagem = Resources.errACONTECEU_ERRO_DB;
                    exDb.Data.Add("mensagem", mensagem);
                    bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                    if (rethrow)
                    {
                        // A bare throw keeps the original stack trace. When the policy returns
                        // false, the exception is swallowed and execution falls through to return
                        // resultado.
                        throw;
                    }

                }
                catch (Exception ex)
                {

                    // Failures that are not OleDbException, such as those raised while building
                    // parameters, land here with the unexpected-error message instead of the
                    // database one.
                    string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", mensagem);
                    bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow)
                    {
                        throw;
                    }

                }


            }


            // Returns 0 when the row already existed or an error was swallowed; otherwise it
            // returns the count reported by ExecuteNonQuery.
            return resultado;
        }

        /// <summary>
        /// Exclui um Terminal Rep no Banco de Dados pelo Id
        /// </summary>
        /// <param name="repEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int ExcluirRepPorId(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {


            int resultado = 0;
            // Matches Rep rows by the primary repId. The related ConfiguracaoGeral row is removed
            // by a separate command below, not by this statement.
            string strSql = "DELETE FROM Rep WHERE repId = @repId";


            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {

                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));
                    // The count from this delete is kept, and the configuration count is added to
                    // it afterwards.
                    resultado = ExecuteNonQuery(cmdDeclaracao);
                }
                // ExcluirConfigGerais runs only after the Rep delete returns without throwing,
                // keyed on repEnt.ConfiguracaoId rather than repId. It has its own catch blocks,
                // so if its policy swallows an error it contributes 0 and the Rep row stays
                // deleted.
                resultado += ExcluirConfigGerais(repEnt);
            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            // For example, one Rep row plus one ConfiguracaoGeral row returns 2. A result of 1 can
            // come from either table alone, so the number by itself does not say which delete hit.
            return resultado;
        }

        /// <summary>
        /// Desativa um Terminal Rep no Banco de Dados pelo Id Senior
        /// </summary>
        /// <param name="RepIdSenior">Id Senior da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int DesativarRepSenior(int RepIdSenior)
        {


            int resultado = 0;
            // Clears both ATIVO and REpAtualizado but keeps the row, unlike ExcluirRepPorId. Every
            // row sharing this repIdSenior is changed, so the count can exceed 1.
            string strSql = "UPDATE Rep SET ATIVO = 0, REpAtualizado = 0 WHERE repIdSenior = @repIdSenior";


            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {

                    // The whole method depends on this single parameter: no other field of a Rep
                    // row is read or written.
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repIdSenior", RepIdSenior));
                    resultado = ExecuteNonQuery(cmdDeclaracao);
                }
            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            // 0 means no row carried that repIdSenior or an error was swallowed by the policy.
            return resultado;
        }

        /// <summary>
        /// Desativa os Terminais Rep cujo Id Senior não está na lista recebida
        /// </summary>
        /// <param name="repsIdSeniorRecebidos">Ids Senior recebidos, separados por vírgula</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int DesativarRepsNaoRecebidosSenior(string repsIdSeniorRecebidos)
        {
            int resultado = 0;
            List<int> idsSenior = new List<int>();
            // A null argument is treated as an empty string. Split then yields one empty item that
            // fails to parse and is skipped.
            foreach (string item in (repsIdSeniorRecebidos ?? "").Split(','))
            {
                int idSenior;
                // Items are trimmed before parsing, so " 20" is accepted. Non-numeric or
                // out-of-range items such as "x" make TryParse return false and are dropped
                // silently instead of raising an error.
                if (int.TryParse(item.Trim(), out idSenior))
                {
                    idsSenior.Add(idSenior);
                }
            }
            // Each parsed id gets its own numbered placeholder, so the values never enter the SQL
            // text. Input "10, 20,x" gives ids [10, 20] and the names @repIdSenior0 and
            // @repIdSenior1.
            List<string> nomesParametros = new List<string>();
            for (int i = 0; i < idsSenior.Count; i++)
            {
                nomesParametros.Add("@repIdSenior" + i);
            }
            // For that example the clause reads repIdSenior not in (@repIdSenior0,@repIdSenior1),
            // so every other Rep row is deactivated. With no valid ids the parentheses are empty
            // and the text is sent as is. Rows whose repIdSenior is NULL are not matched, because
            // NOT IN against a NULL value does not evaluate to true in SQL. Duplicate ids only add
            // redundant placeholders.
            string strSql = "UPDATE Rep SET ATIVO = 0, REpAtualizado = 0 WHERE repIdSenior not in (" + string.Join(",", nomesParametros) + ")";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    for (int i = 0; i < idsSenior.Count; i++)
                    {
                        // Names and values share the index i, so each placeholder gets the id it
                        // was created for and the order matches the SQL text.
                        cmdDeclaracao.Parameters.Add(ValidaObjeto(nomesParametros[i], idsSenior[i]));
                    }
                    resultado = ExecuteNonQuery(cmdDeclaracao);
                }
            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            // The count covers every row outside the received list, so it can be much larger than
            // the number of ids passed in.
            return resultado;
        }

        /// <summary>
        /// Exclui todas as configurações de um Terminal Rep no Banco de Dados pelo ConfiguraçãoId
        /// </summary>
        /// <param name="repEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int ExcluirConfigGerais(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {


            int resultado = 0;
            // Removes every ConfiguracaoGeral row whose configuracaoId matches; the Rep table is
            // not touched here.
            string strSql = "DELETE FROM ConfiguracaoGeral WHERE configuracaoId = @configuracaoId";


            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {

                    // ConfiguracaoId must already be filled on the entity. ExcluirRepPorId passes
                    // the same entity it used for the Rep delete.
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@configuracaoId", repEnt.ConfiguracaoId));
                    resultado = ExecuteNonQuery(cmdDeclaracao);
                }

            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            // Returns the deleted-row count, or 0 when no row matched or the policy swallowed an
            // error.
            return resultado;
        }


        /// <summary>
        /// Atualiza um terminal Rep no Banco de Dados
        /// </summary>
        /// <param name="RepBaseEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int AtualizarRep(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {

            int resultado = 0;

            // Matches by repId and sets 32 columns. Columns not listed, such as empregadorId,
            // numero, gmt, Ativo, StatusOnline, NsrInicial and senhaEmpregado, keep their stored
            // values. portaNuvem, intervaloNuvem, habilitaNuvem, serial, GMTRepA and
            // VersaoFWCompleto are written here but are absent from the insert.
            String strSql = @"UPDATE Rep SET terminalId = @terminalId, ip = @ip, descricao=@descricao , formatoCartaoId = @formatoCartaoId, chaveComunicacao = @chaveComunicacao , porta = @porta ,  repIdSenior = @repIdSenior , repIdLeitoraSenior = @repIdLeitoraSenior, repClient = @repClient,  ipServidor = @ipServidor, mascaraRede = @mascaraRede, Gateway = @Gateway, portaServidor = @portaServidor, tempoEspera = @tempoEspera , intervaloConexao = @intervaloConexao, portaVariavel = @portaVariavel, sincronizado = @sincronizado,  nomeServidor = @nomeServidor, GrupoRepID = @GrupoRepID, Rederemota = @RedeRemota,formatoCartaoProxId = @formatoCartaoProxId,TipoConexao = @TipoConexao,NomeHost = @NomeHost,DNS = @DNS,TipoConexaoDNS = @TipoConexaoDNS,NomeRep = @NomeRep,  portaNuvem = @portaNuvem, intervaloNuvem = @intervaloNuvem, habilitaNuvem = @habilitaNuvem, serial = @serial, GMTRepA = @GMTRepA, VersaoFWCompleto = @VersaoFWCompleto  WHERE repId = @repId";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {                   
                    // The 33 parameters follow the SET list order, with @repId added last to match
                    // the WHERE placeholder at the end of the statement.
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@terminalId", RepBaseEnt.TerminalId));
                    cmdDeclaracao.Parameters.Add(ValidaString("@ip", RepBaseEnt.Ip, 16));
                    cmdDeclaracao.Parameters.Add(ValidaString("@descricao", RepBaseEnt.Desc, 45));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@formatoCartaoId", RepBaseEnt.FormatoCartaoId));
                    cmdDeclaracao.Parameters.Add(ValidaString("@chaveComunicacao", RepBaseEnt.ChaveComunicacao, 16));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@porta", RepBaseEnt.Porta));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repIdSenior", RepBaseEnt.RepIdSenior));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repIdLeitoraSenior", RepBaseEnt.RepIdLeitoraSenior));
                    cmdDeclaracao.Parameters.Add(ValidaBIT("@repClient", RepBaseEnt.repClient));
                    cmdDeclaracao.Parameters.Add(ValidaString("@ipServidor", RepBaseEnt.ipServidor, 16));
                    cmdDeclaracao.Parameters.Add(ValidaString("@mascaraRede", RepBaseEnt.mascaraRede, 16));
                    cmdDeclaracao.Parameters.Add(ValidaString("@Gateway", RepBaseEnt.Gateway, 16));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@portaServidor", RepBaseEnt.portaServidor));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@tempoEspera", RepBaseEnt.tempoEspera));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@intervaloConexao", RepBaseEnt.intervaloConexao));
                    cmdDeclaracao.Parameters.Add(ValidaBIT("@portaVariavel", RepBaseEnt.portaVariavel));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@sincronizado", RepBaseEnt.Sincronizado));
                    cmdDeclaracao.Parameters.Add(ValidaString("@nomeServidor", RepBaseEnt.nomeServidor, 150));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@GrupoRepID", RepBaseEnt.grupoId));
                    cmdDeclaracao.Parameters.Add(ValidaBIT("@RedeRemota", RepBaseEnt.redeRemota));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@formatoCartaoProxId", RepBaseEnt.FormatoCartaoProxId));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@TipoConexao", RepBaseEnt.TipoConexao));
                    // NomeHost, DNS and NomeRep get explicit sizes of 155, 20 and 255 on this
                    // path.
                    cmdDeclaracao.Parameters.Add(ValidaString("@NomeHost", RepBaseEnt.Host, 155));
                    cmdDeclaracao.Parameters.Add(ValidaString("@DNS", RepBaseEnt.DNS, 20));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@TipoConexaoDNS", RepBaseEnt.TipoConexaoDNS));
                    cmdDeclaracao.Parameters.Add(ValidaString("@NomeRep", RepBaseEnt.NomeRep, 255));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@portaNuvem", RepBaseEnt.portaNuvem));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@intervaloNuvem", RepBaseEnt.intervaloNuvem));
                    cmdDeclaracao.Parameters.Add(ValidaBIT("@habilitaNuvem", RepBaseEnt.habilitaNuvem));
                    cmdDeclaracao.Parameters.Add(ValidaString("@serial", RepBaseEnt.Serial));
                    cmdDeclaracao.Parameters.Add(ValidaString("@GMTRepA", RepBaseEnt.GMTRepA));
                    cmdDeclaracao.Parameters.Add(ValidaString("@VersaoFWCompleto", RepBaseEnt.VersaoFWCompleto));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));
                    // Writes each parameter name to standard output before execution; it does not
                    // change the command.
                    foreach (DbParameter param in cmdDeclaracao.Parameters)
                    {
                        System.Console.WriteLine("Parametros " + param.ParameterName);
                    }
                    // 0 means no row had this repId or, through the catch blocks, that an error
                    // was swallowed.
                    resultado = ExecuteNonQuery(cmdDeclaracao);

                }
                

            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            
                
            return resultado;
        }

        /// <summary>
        /// Atualiza a posição de memória e o último NSR de um terminal Rep no Banco de Dados
        /// </summary>
        /// <param name="RepBaseEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int AtualizarPosMemRep(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {

            int resultado = 0;

            // Only posMem and ultimoNsr change, and repId picks the row.
            String strSql = @"UPDATE Rep SET posMem = @posMem, ultimoNsr = @ultimoNsr  WHERE repId = @repId";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // PosMem is sent as a string with a size of 20, while UltimoNSR goes through
                    // ValidaObjeto as whatever type the entity holds.
                    cmdDeclaracao.Parameters.Add(ValidaString("@posMem", RepBaseEnt.PosMem, 20));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@ultimoNsr", RepBaseEnt.UltimoNSR));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));
                    resultado = ExecuteNonQuery(cmdDeclaracao);

                }


            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            // Returns the affected-row count, or 0 when nothing matched or an error was swallowed.
            return resultado;
        }

        /// <summary>
        /// Atualiza o IP de um terminal Rep no Banco de Dados
        /// </summary>
        /// <param name="RepBaseEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int AtualizarIP(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {

            int resultado = 0;

            // Unlike the other updates, this statement matches on t10000NetId rather than repId.
            // The caller supplies that key through the entity's RepId property.
            String strSql = @"UPDATE Rep SET ip = @ip WHERE t10000NetId = @t10000NetId";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The value written to the ip column comes from ipServidor, not from Ip, with
                    // a size of 20. A caller changing the address must place it in ipServidor.
                    cmdDeclaracao.Parameters.Add(ValidaString("@ip", RepBaseEnt.ipServidor, 20));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@t10000NetId", RepBaseEnt.RepId));
                    resultado = ExecuteNonQuery(cmdDeclaracao);

                }


            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            // 0 means no row carried that t10000NetId or the policy swallowed an error.
            return resultado;
        }

        /// <summary>
        /// Atualiza as configurações gerais de um terminal Rep no Banco de Dados
        /// </summary>
        /// <param name="RepBaseEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int AtualizarConfiguracoes(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {



            string strSql = "";
            int resultado = 0;



            // Square brackets quote the local column name. The row is chosen by configuracaoId, so
            // the entity needs ConfiguracaoId set, not only RepId.
            strSql = @"UPDATE ConfiguracaoGeral SET [local] = @local, senhaComunic=@senhaComunic, senhaRelogio=@senhaRelogio, senhaBio=@senhaBio, FormatoCartaoId=@formatoCartaoId, FormatoCartaoIdProx=@formatoCartaoIdProx WHERE configuracaoId = @configuracaoId";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {

                    cmdDeclaracao.Parameters.Add(ValidaString("@local", RepBaseEnt.Local, 100));
                    // The three password fields are each passed with a size of 6.
                    cmdDeclaracao.Parameters.Add(ValidaString("@senhaComunic", RepBaseEnt.SenhaComunic, 6));
                    cmdDeclaracao.Parameters.Add(ValidaString("@senhaRelogio", RepBaseEnt.SenhaRelogio, 6));
                    cmdDeclaracao.Parameters.Add(ValidaString("@senhaBio", RepBaseEnt.SenhaBio, 6));
                    // The card format ids are also stored in Rep by InserirRepSenior and
                    // AtualizarRep. This method updates only the ConfiguracaoGeral copy, so the
                    // two tables change independently. FormatoCartaoProxId feeds the parameter
                    // named @formatoCartaoIdProx.
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@formatoCartaoId", RepBaseEnt.FormatoCartaoId));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@formatoCartaoIdProx", RepBaseEnt.FormatoCartaoProxId));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@configuracaoId", RepBaseEnt.ConfiguracaoId));




                    resultado = ExecuteNonQuery(cmdDeclaracao);
                }


            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }

            // Returns the affected-row count from the ConfiguracaoGeral update, or 0 on a
            // swallowed error.
            return resultado;
        }

        /// <summary>
        /// Atualiza a configuração do leitor de CPF de um terminal Rep no Banco de Dados
        /// </summary>
        /// <param name="RepBaseEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int AtualizarConfiguracoesLeitorCPF(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {



            string strSql = "";
            int resultado = 0;



            // Stores the reader configuration and its timestamp. Unlike
            // ConfirmarConfiguracoesLeitorCPFSenior, this leaves RepPlusConfirmado unchanged.
            strSql = @"UPDATE Rep SET [ConfiguracaoLeitorCPF] = @ConfiguracaoLeitorCPF,  [ConfiguracaoLeitorDataHora] = @ConfiguracaoLeitorDataHora  WHERE repId = @repId";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {

                    cmdDeclaracao.Parameters.Add(ValidaString("@ConfiguracaoLeitorCPF", RepBaseEnt.ConfiguracaoLeitorCpf, 100));
                    // The timestamp comes from the entity's ConfiguracaoLeitorDataHora, not from
                    // the clock, so the caller decides what time is recorded.
                    cmdDeclaracao.Parameters.Add(ValidaData("@ConfiguracaoLeitorDataHora", RepBaseEnt.ConfiguracaoLeitorDataHora));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));


                    resultado = ExecuteNonQuery(cmdDeclaracao);
                }


            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }

            // Returns the affected-row count, or 0 when repId matched nothing or an error was
            // swallowed.
            return resultado;
        }


        /// <summary>
        /// Stores the entity's envioNSR in the Rep row matched by repId and returns the count from
        /// ExecuteNonQuery, or 0 when the policy swallows an error.
        /// </summary>
        public int AtualizarNSREnvio(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {

            int resultado = 0;

            String strSql = @"UPDATE Rep SET [envioNSR] = @envioNSR  WHERE repId = @repId";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@envioNSR", RepBaseEnt.envioNSR));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));
                    resultado = ExecuteNonQuery(cmdDeclaracao);

                }


            }
            catch (Exception ex)
            {

                // With only the general handler, an OleDbException here is tagged with the
                // unexpected-error message instead of the database-error one.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            return resultado;
        }


        /// <summary>
        /// Confirma a configuração do leitor de CPF de um terminal Rep no Banco de Dados
        /// </summary>
        /// <param name="RepBaseEnt">Parâmetro Entidade da Rep</param>
        /// <returns>Quantidade de linhas afetadas</returns>
        public int ConfirmarConfiguracoesLeitorCPFSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {

            int resultado = 0;

            // Sets the same two columns as AtualizarConfiguracoesLeitorCPF and also sets
            // RepPlusConfirmado to the constant 1 within the same statement. Storing the values
            // and marking them confirmed therefore succeed or fail together.
            String strSql = @"UPDATE Rep SET [ConfiguracaoLeitorCPF] = @ConfiguracaoLeitorCPF,  [ConfiguracaoLeitorDataHora] = @ConfiguracaoLeitorDataHora,  [RepPlusConfirmado] = 1  WHERE repId = @repId";

            try
            {

                using (DbCommand cmdDeclaracao = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    // The parameters mirror AtualizarConfiguracoesLeitorCPF exactly; the
                    // confirmation flag needs none because it is fixed in the SQL text.
                    cmdDeclaracao.Parameters.Add(ValidaString("@ConfiguracaoLeitorCPF", RepBaseEnt.ConfiguracaoLeitorCpf, 100));
                    cmdDeclaracao.Parameters.Add(ValidaData("@ConfiguracaoLeitorDataHora", RepBaseEnt.ConfiguracaoLeitorDataHora));
                    cmdDeclaracao.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));
                    resultado = ExecuteNonQuery(cmdDeclaracao);

                }


            }
            catch (OleDbException exDb)
            {

                string mensagem = Resources.errACONTECEU_ERRO_DB;
                exDb.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(exDb, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }
            catch (Exception ex)
            {

                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                {
                    throw;
                }

            }


            // 0 means no row had this repId or an error was swallowed, in which case the row is
            // not marked as confirmed.
            return resultado;
        }

    }

}
