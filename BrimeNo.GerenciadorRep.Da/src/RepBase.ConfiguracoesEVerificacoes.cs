/*
 * Holds the RepBase data-access operations for REP configuration records and duplicate checks.
 * Each method opens a DbCommand from the shared ConexaoDao instance's Provedor, binds its values
 * as parameters and runs it through the base-class ExecuteNonQuery or RetornarPrimeiroCampo. The
 * insert path writes a ConfiguracaoGeral row, reads back the newest Rep and configuration ids with
 * MAX queries, stores them on the entity and then links them in RepConfiguracaoGeral, so the Rep
 * row is expected to exist already. The delete path removes the configuration found through the
 * link before removing the link itself. Every method uses the same two catch blocks, tags the
 * exception with a resource message and lets the "Politica Da" exception policy decide whether to
 * rethrow.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using BrimeNo.GerenciadorRep.Bi.Entidade;
    using Conexao;
    using Properties;

    /// <summary>
    /// Componente de acesso a dados do Rep base
    /// </summary>
    public partial class RepBase : AcessoBanco
    {
        /// <summary>
        /// Insere o registro de configurações do REP na tabela de configurações gerais
        /// </summary>
        /// <param name="RepBaseEnt">Entidade RepBase que contém os dados do REP base a ser cadastrado</param>
        /// <returns>Retorna 1 em caso de sucesso, .0. caso contrário</returns>
        public int InserirConfiguracoes(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            // Starts at 0, which is what the caller receives if the exception policy swallows an
            // error before the insert has run.
            int RetornoSucesso = 0;

            #region "Comando Insert do Config Geral"
            // The brackets around local make the engine read it as a column name. The
            // configuration id is not listed, so the table is expected to generate it; it is read
            // back afterwards with a MAX query.
            const string SqlConfiguracoes =
                "INSERT INTO ConfiguracaoGeral([local],senhaComunic,senhaRelogio,senhaBio,formatoCartaoId,formatoCartaoIdProx) VALUES (@local,@senhaComunic,@senhaRelogio,@senhaBio,@formatoCartaoId,@formatoCartaoIdProx)";
            #endregion

            // The insert, the two id lookups and the link insert share one try block. Each runs as
            // its own command, so a failure in a later step leaves the rows written by earlier
            // steps in place.
            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(SqlConfiguracoes))
                {
                    // OLE DB commands bind parameters by position rather than by name. With that
                    // provider, the Add calls must stay in the same order as the placeholders in
                    // the VALUES list.
                    objComando.Parameters.Add(ValidaString("@local", RepBaseEnt.Local, 100));
                    // The three password fields go through ValidaString with the same numeric
                    // argument, while the card-format ids below go through ValidaObjeto, because
                    // they are not strings.
                    objComando.Parameters.Add(ValidaString("@senhaComunic", RepBaseEnt.SenhaComunic, 6));
                    objComando.Parameters.Add(ValidaString("@senhaRelogio", RepBaseEnt.SenhaRelogio, 6));
                    objComando.Parameters.Add(ValidaString("@senhaBio", RepBaseEnt.SenhaBio, 6));
                    objComando.Parameters.Add(ValidaObjeto("@formatoCartaoId", RepBaseEnt.FormatoCartaoId));
                    objComando.Parameters.Add(ValidaObjeto("@formatoCartaoIdProx", RepBaseEnt.FormatoCartaoProxId));

                    /// Executar o comando insert
                    RetornoSucesso = ExecuteNonQuery(objComando);
                }

                //Irá fazer a pesquisa para ver qual o id da nova rep cadastrada;
                RepBaseEnt.RepId = this.PesquisarUltimoIdRep();

                //Irá fazer a pesquisa para ver qual o id da nova configuracao geral;
                RepBaseEnt.ConfiguracaoId = this.PesquisarUltimoIdConfiguracaoGeral();

                // Before this line, RepId is set to the highest repId in Rep, so the link targets
                // the most recently inserted Rep whoever inserted it. ConfiguracaoId is set to the
                // highest configuracaoId overall. The link insert's count is then added to the
                // first insert's count. When each reports one row the method returns 2, and a link
                // insert that affects nothing leaves 1.
                RetornoSucesso += this.InserirRepConfiguracalGeral(RepBaseEnt);

            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                // The message is stored in the exception's Data under the key "mensagem", so that
                // handlers configured for the policy can read it alongside the original exception.
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                // HandleException applies the "Politica Da" policy and returns true when that
                // policy asks for the exception to be rethrown. When it returns false, execution
                // falls out of the catch and the method returns RetornoSucesso as it stood at the
                // failure point.
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    // A bare throw rethrows the same exception object and keeps its original stack
                    // trace.
                    throw;
                }
            }
            catch (Exception excao)
            {
                // This block catches everything other than OleDbException and attaches the
                // unexpected-error message instead. It has to come after the more specific catch,
                // or the OleDbException block could never be reached.
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            // Possible results: 0 if the first insert failed and was swallowed, 1 if only the
            // first insert counted, 2 when both inserts each report one row.
            return RetornoSucesso;
        }



      
        /// <summary>
        /// Insere o registro de configurações do REP na tabela de configurações gerais
        /// </summary>
        /// <param name="RepBaseEnt">Entidade RepBase que contém os dados do REP base a ser cadastrado</param>
        /// <returns>Retorna 1 em caso de sucesso, .0. caso contrário</returns>
        public int InserirConfiguracoesSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            // Same flow and return rule as InserirConfiguracoes, except that the configuration id
            // is chosen by PesquisarUltimoIdConfiguracaoGeralSenior.
            int RetornoSucesso = 0;

            #region "Comando Insert do Config Geral"
            // Identical text to the insert in InserirConfiguracoes, so a change to the
            // ConfiguracaoGeral columns has to be made in both places.
            const string SqlConfiguracoes =
                "INSERT INTO ConfiguracaoGeral([local],senhaComunic,senhaRelogio,senhaBio,formatoCartaoId,formatoCartaoIdProx) VALUES (@local,@senhaComunic,@senhaRelogio,@senhaBio,@formatoCartaoId,@formatoCartaoIdProx)";
            #endregion

            // The id picked after the insert is the highest configuracaoId not yet present in
            // RepConfiguracaoGeral, rather than the plain maximum. This means an older unlinked
            // configuration can be chosen if a newer one is already linked.
            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(SqlConfiguracoes))
                {
                    // Parameter order must match the placeholder order in SqlConfiguracoes, as in
                    // InserirConfiguracoes.
                    objComando.Parameters.Add(ValidaString("@local", RepBaseEnt.Local, 100));
                    objComando.Parameters.Add(ValidaString("@senhaComunic", RepBaseEnt.SenhaComunic, 6));
                    objComando.Parameters.Add(ValidaString("@senhaRelogio", RepBaseEnt.SenhaRelogio, 6));
                    objComando.Parameters.Add(ValidaString("@senhaBio", RepBaseEnt.SenhaBio, 6));
                    objComando.Parameters.Add(ValidaObjeto("@formatoCartaoId", RepBaseEnt.FormatoCartaoId));
                    objComando.Parameters.Add(ValidaObjeto("@formatoCartaoIdProx", RepBaseEnt.FormatoCartaoProxId));

                    /// Executar o comando insert
                    RetornoSucesso = ExecuteNonQuery(objComando);
                }

                //Irá fazer a pesquisa para ver qual o id da nova rep cadastrada;
                RepBaseEnt.RepId = this.PesquisarUltimoIdRep();

                //Irá fazer a pesquisa para ver qual o id da nova configuracao geral;
                RepBaseEnt.ConfiguracaoId = this.PesquisarUltimoIdConfiguracaoGeralSenior();

                //Insere o registro na tabela de RepConfiguracaoGeral.
                RetornoSucesso += this.InserirRepConfiguracalGeral(RepBaseEnt);

            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                // Same handling as the other catch blocks. If the policy swallows the error,
                // RetornoSucesso keeps whatever count had been reached.
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            // Returns 2 when both the configuration insert and the link insert each report one
            // affected row.
            return RetornoSucesso;
        }



        /// <summary>
        /// Pesquisa pelo último rep inserido no banco
        /// </summary>
        /// <returns>Retorna o id do último Rep inserido no banco de dados</returns>
        public int PesquisarUltimoIdRep()
        {
            // Stays 0 when the policy swallows an exception. A caller such as InserirConfiguracoes
            // would then store 0 as the RepId.
            int ultimoId = 0;

            #region "Comando Select"
            // MAX looks at the whole Rep table, not only rows written on this connection. On an
            // empty table SQL MAX yields NULL, and the result depends on how RetornarPrimeiroCampo
            // converts it.
            const string Sql = "SELECT MAX(repId) FROM Rep";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    /// Executar o comando Select
                    ultimoId = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Example: with Rep rows 3, 7 and 12, this returns 12.
            return ultimoId;
        }

        /// <summary>
        /// Pesquisa pela última configuração geral inserida no banco
        /// </summary>
        /// <returns>Retorna o id da última configuração geral inserida no banco de dados</returns>
        public int PesquisarUltimoIdConfiguracaoGeral()
        {
            // Stays 0 if the policy swallows an exception during the query.
            int ultimoId = 0;

            #region "Comando Select"
            // Takes the highest configuracaoId in the table, linked or not. Example: ids 1, 2 and
            // 5 give 5.
            const string Sql = "SELECT MAX(configuracaoId) FROM ConfiguracaoGeral";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    /// Executar o comando Select
                    ultimoId = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            return ultimoId;
        }

        /// <summary>
        /// Pesquisa se Rep possui uma configuração geral setada
        /// </summary>
        /// <returns>Retorna o COunt</returns>
        public int PesquisarRepConfigIdSenior(int repID)
        {
            // Despite its name, rowid holds a row count, not an id.
            int rowid = 0;

            #region "Comando Select"
            // Counts the link rows for one rep. 0 means the rep has no configuration linked, and a
            // value above 1 means it has several links.
            string Sql = "Select Count(*) from RepConfiguracaoGeral where repId = @repId"; 
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // repID is bound as a parameter rather than concatenated into the SQL text.
                    objComando.Parameters.Add(ValidaObjeto("@repId", repID));

                    /// Executar o comando Select
                    rowid = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns the count of links, or 0 if an error was swallowed by the policy.
            return rowid;
        }


        /// <summary>
        /// Remove a relação do Rep com a configuração geral
        /// </summary>
        /// <returns>Retorna o primeiro campo retornado pelo comando</returns>
        public int RemoverRepConfigIdSenior(int repID)
        {
            // Retorno receives the value RetornarPrimeiroCampo gives for the delete command, or
            // stays 0 on a swallowed error.
            int Retorno = 0;

            #region "Comando Delete"
            // Removes every link row of the rep but leaves the ConfiguracaoGeral rows themselves
            // in place. To remove a rep's configuration too, ExcluirConfiguracalGeral must run
            // first, while the link still exists.
            string Sql = "Delete from RepConfiguracaoGeral where repId = @repId";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // Takes a plain int instead of the entity that ExcluirRepConfiguracalGeral
                    // uses, but deletes with the same condition.
                    objComando.Parameters.Add(ValidaObjeto("@repId", repID));

                    /// Executar o comando Delete
                    Retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            return Retorno;
        }



        /// <summary>
        /// Pesquisa pela última configuração geral inserida no banco
        /// </summary>
        /// <returns>Retorna o id da última configuração geral inserida no banco de dados</returns>
        public int PesquisarUltimoIdConfiguracaoGeralSenior()
        {
            // Stays 0 if the policy swallows an exception.
            int ultimoId = 0;

            #region "Comando Select"
            // Picks the highest configuracaoId that no RepConfiguracaoGeral row points to.
            // Example: configurations 1 to 5 with links to 1, 2 and 5 give 4. When every
            // configuration is already linked, MAX has no rows to read and yields NULL.
            const string Sql = "SELECT MAX(configuracaoId) FROM ConfiguracaoGeral Where not configuracaoId in (select Configuracaoid from RepConfiguracaoGeral)";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    /// Executar o comando Select
                    ultimoId = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            return ultimoId;
        }


        /// <summary>
        /// Insere o registro na tabela de RepConfigGeral. relacionando a rep com as configurações gerais
        /// </summary>
        /// <param name="RepBaseEnt">Entidade RepBase com rep id e configuracao geral Id</param>
        /// <returns>Retorna 1 em caso de sucesso, .0. caso contrário</returns>
        public int InserirRepConfiguracalGeral(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            // Holds the affected-row count, usually 1 after a successful insert. It stays 0 if the
            // error is swallowed.
            int RetornoSucesso = 0;

            #region "Comando Insert do Config Geral"
            // Both ids must already be set on the entity, as InserirConfiguracoes and
            // InserirConfiguracoesSenior do just before calling this.
            const string SqlConfiguracoes = "INSERT INTO RepConfiguracaoGeral (repId, configuracaoId) VALUES (@repId, @configuracaoId)";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(SqlConfiguracoes))
                {
                    // The RepId and ConfiguracaoId values are taken from the entity unchanged. If
                    // one is still 0, a link to id 0 is attempted.
                    objComando.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));
                    // The order of these two Add calls matches the column order repId,
                    // configuracaoId in the INSERT.
                    objComando.Parameters.Add(ValidaObjeto("@configuracaoId", RepBaseEnt.ConfiguracaoId));

                    /// Executar o comando insert
                    RetornoSucesso = ExecuteNonQuery(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Callers add this value to their own insert count.
            return RetornoSucesso;
        }


        /// <summary>
        /// Exclui o registro da tabela de ConfiguracaoGeral relacionado à rep
        /// </summary>
        /// <param name="RepBaseEnt">Entidade RepBase com rep id</param>
        /// <returns>Retorna 1 em caso de sucesso, .0. caso contrário</returns>
        public int ExcluirConfiguracalGeral(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            // Receives the number of ConfiguracaoGeral rows deleted.
            int RetornoSucesso = 0;

            #region "Comando Delete do Config Geral"
            // Finds the configuration through the rep's link row, so it has to run before
            // ExcluirRepConfiguracalGeral. Once the link is gone, the subquery returns nothing and
            // no configuration row matches. The subquery is compared with =, so it expects at most
            // one link per rep.
            const string SqlConfiguracoes = " Delete from ConfiguracaoGeral " +
                                            "  Where ConfiguracaoID = " +
                                            "(Select ConfiguracaoID " +
                                            " From RepConfiguracaoGeral " +
                                            "Where Repid = @repId) ";

            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(SqlConfiguracoes))
                {
                    // Only RepId is read from the entity. ConfiguracaoId is not used here.
                    objComando.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));

                    /// Executar o comando delete
                    RetornoSucesso = ExecuteNonQuery(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns 0 when the rep had no link row, because no configuration matched the
            // subquery.
            return RetornoSucesso;
        }


        /// <summary>
        /// Exclui o registro na tabela de RepConfigGeral. relacionando a rep com as configurações gerais
        /// </summary>
        /// <param name="RepBaseEnt">Entidade RepBase com rep id e configuracao geral Id</param>
        /// <returns>Retorna 1 em caso de sucesso, .0. caso contrário</returns>
        public int ExcluirRepConfiguracalGeral(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase RepBaseEnt)
        {
            // Receives the number of link rows deleted, which can exceed 1 if the rep was linked
            // more than once.
            int RetornoSucesso = 0;

            #region "Comando Delete do Rep Config Geral"
            // Deletes every RepConfiguracaoGeral row for the rep, regardless of configuracaoId.
            const string SqlConfiguracoes = " Delete from RepConfiguracaoGeral " +
                                            " Where Repid = @repId ";

            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(SqlConfiguracoes))
                {
                    // Same filter as RemoverRepConfigIdSenior, with the id taken from the entity.
                    objComando.Parameters.Add(ValidaObjeto("@repId", RepBaseEnt.RepId));

                    /// Executar o comando delete
                    RetornoSucesso = ExecuteNonQuery(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns 0 when the rep had no link rows or when the policy swallowed an error.
            return RetornoSucesso;
        }


        /// <summary>
        /// Pesquisa descrição nos reps por empregador
        /// </summary>
        /// <param name="repEnt">Entidade do Rep</param>
        /// <returns>Retorna um valor maior que 0 se for encontrado a descrição do Rep na tabela Rep por Empregador</returns>
        public int VerificarSeExisteDescricaoPorEmpregador(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {
            // Stays 0 both when no duplicate exists and when an error is swallowed by the policy.
            int retorno = 0;

            #region "Comando Select"
            // Counts other reps of the same employer with the same description. The repId <>
            // @repId filter keeps the rep being edited from counting itself. Example: reps 4 and 9
            // of employer 2 are both described "Portaria". Checking rep 4 gives 1, while checking
            // rep 9 with a new description gives 0.
            const string Sql = "SELECT COUNT (descricao) AS Qtde " +
                               "FROM Rep " +
                               "WHERE descricao = @descricao " +
                               "AND repId <> @repId " +
                                "AND empregadorId = @empregadorId ";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // The description goes through ValidaObjeto with an extra numeric argument,
                    // unlike the IP check, which uses ValidaString.
                    objComando.Parameters.Add(ValidaObjeto("@descricao", repEnt.Desc, 45));
                    // When RepId matches no row, every rep with the same description and employer
                    // is counted.
                    objComando.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));
                    objComando.Parameters.Add(ValidaObjeto("@empregadorId", repEnt.EmpregadorId));

                    // RetornarPrimeiroCampo reads the single COUNT value produced by the query.
                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns the count, so any value above 0 means the description is already in use for
            // that employer.
            return retorno;
        }
        /// <summary>
        /// Pesquisa descrição nos reps por empregador
        /// </summary>
        /// <param name="repEnt">Entidade do Rep</param>
        /// <returns>Retorna um valor maior que 0 se for encontrado a descrição do Rep na tabela Rep por Empregador</returns>
        public int VerificarSeExisteDescricaoPorEmpregadorSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {
            // Same as VerificarSeExisteDescricaoPorEmpregador, but inactive reps are ignored.
            int retorno = 0;

            #region "Comando Select"
            // The extra Ativo = 1 condition means a description used only by inactive reps does
            // not count as a duplicate.
            const string Sql = "SELECT COUNT (descricao) AS Qtde " +
                               "FROM Rep " +
                               "WHERE descricao = @descricao " +
                               "AND repId <> @repId " +
                                "AND empregadorId = @empregadorId " +
                                "AND Ativo = 1 ";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // Parameter order matches the placeholder order in Sql: description, rep id,
                    // employer id.
                    objComando.Parameters.Add(ValidaObjeto("@descricao", repEnt.Desc, 45));
                    objComando.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));
                    objComando.Parameters.Add(ValidaObjeto("@empregadorId", repEnt.EmpregadorId));

                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns 0 when the only matches are inactive reps.
            return retorno;
        }

        /// <summary>
        /// Pesquisa Ip nos reps
        /// </summary>
        /// <param name="repEnt">Entidade do Rep</param>
        /// <returns>Retorna um valor maior que 0 se for encontrado o IP do Rep na tabela Rep</returns>
        public int VerificarSeExisteIp(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {
            // Stays 0 when no other rep has this IP or when an error is swallowed.
            int retorno = 0;

            #region "Comando Select"
            // Checks the IP across all reps of every employer, excluding the rep being edited.
            // Example: reps 1 and 5 share an IP, so checking rep 1 returns 1.
            const string Sql = "SELECT COUNT (ip) AS Qtde " +
                               "FROM Rep " +
                               "WHERE ip = @ip " +
                               "AND repId <> @repId ";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // The IP is passed through ValidaString with a numeric argument before
                    // binding.
                    objComando.Parameters.Add(ValidaString("@ip", repEnt.Ip, 16));
                    objComando.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));

                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Any value above 0 means another rep already uses this IP.
            return retorno;
        }
        /// <summary>
        /// Pesquisa Ip nos reps
        /// </summary>
        /// <param name="repEnt">Entidade do Rep</param>
        /// <returns>Retorna um valor maior que 0 se for encontrado o IP do Rep na tabela Rep</returns>
        public int VerificarSeExisteIpSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {
            // Same as VerificarSeExisteIp, restricted to active reps.
            int retorno = 0;

            #region "Comando Select"
            // Ativo = 1 lets an IP still stored on an inactive rep be reused without being
            // reported.
            const string Sql = "SELECT COUNT (ip) AS Qtde " +
                               "FROM Rep " +
                               "WHERE ip = @ip " +
                               "AND repId <> @repId " +
                               "AND Ativo = 1";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // Parameter order matches the placeholders: ip first, then repId.
                    objComando.Parameters.Add(ValidaString("@ip", repEnt.Ip, 16));
                    objComando.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));

                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns the number of other active reps with this IP.
            return retorno;
        }

        /// <summary>
        /// Pesquisa Porta do servidor nos REPs cliente
        /// </summary>
        /// <param name="repEnt">Entidade do Rep</param>
        /// <returns>Retorna um valor maior que 0 se já existir algum REP cliente com a mesma Porta de Servidor informada</returns>
        public int VerificarSePortaServidorDuplicada(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {
            // Sql is assigned immediately below, so the empty starting value is never used.
            string Sql = ""; //variavel para pegar o comando Select
            int retorno = 0;

            #region "Comando Select"
            // Only reps flagged repClient = 1 are compared. A server port held by a rep without
            // that flag is not reported here, which is the difference from
            // VerificarSeExistePortaServidor.
            Sql = "SELECT COUNT (portaServidor) AS Qtde " +
                               "FROM Rep " +
                               "WHERE portaServidor = @portaServidor " +
                               "AND repId <> @repId " +
                               "AND repClient = 1";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // The port is read from the entity's portaServidor member and bound without
                    // conversion.
                    objComando.Parameters.Add(ValidaObjeto("@portaServidor", repEnt.portaServidor));
                    objComando.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));

                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Any value above 0 means another client rep already uses this server port.
            return retorno;
        }
        /// <summary>
        /// Pesquisa Porta do servidor nos REPs cliente
        /// </summary>
        /// <param name="repEnt">Entidade do Rep</param>
        /// <returns>Retorna um valor maior que 0 se já existir algum REP cliente com a mesma Porta de Servidor informada</returns>
        public int VerificarSePortaServidorDuplicadaSenior(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {
            // Overwritten below before use, as in VerificarSePortaServidorDuplicada.
            string Sql = ""; //variavel para pegar o comando Select
            int retorno = 0;

            #region "Comando Select"
            // Requires both repClient = 1 and Ativo = 1, so only active client reps block the
            // port.
            Sql = "SELECT COUNT (portaServidor) AS Qtde " +
                               "FROM Rep " +
                               "WHERE portaServidor = @portaServidor " +
                               "AND repId <> @repId " +
                               "AND repClient = 1 AND Ativo = 1";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // Parameter order matches the placeholders: portaServidor, then repId.
                    objComando.Parameters.Add(ValidaObjeto("@portaServidor", repEnt.portaServidor));
                    objComando.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));

                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns 0 when the only other reps using the port are inactive or are not clients.
            return retorno;
        }



        /// <summary>
        /// Pesquisa Porta do servidor nos REPs
        /// </summary>
        /// <param name="repEnt">Entidade do Rep</param>
        /// <returns>Retorna um valor maior que 0 se já existir Porta de Servidor informada em algum outro REP</returns>
        public int VerificarSeExistePortaServidor(BrimeNo.GerenciadorRep.Bi.Entidade.RepBase repEnt)
        {
            // Stays 0 when no match is found or when the policy swallows an error.
            int retorno = 0;

            #region "Comando Select"
            // Compares the server port against every other rep, with no client or active filter.
            const string Sql = "SELECT COUNT (ip) AS Qtde " +
                               "FROM Rep " +
                               "WHERE portaServidor = @portaServidor " +
                               "AND repId <> @repId ";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // Parameter order matches the placeholders, as in the other port checks.
                    objComando.Parameters.Add(ValidaObjeto("@portaServidor", repEnt.portaServidor));
                    objComando.Parameters.Add(ValidaObjeto("@repId", repEnt.RepId));

                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Any value above 0 means the port is already stored on some other rep.
            return retorno;
        }


        /// <summary>
        /// Pesquisa se já existe pelo menos 1 REP cadastrado
        /// </summary>
        /// <returns>Retorna um valor maior que 0 se já existir pelo menos 1 REP cadastrado, 0 caso contrário</returns>
        public int VerificarPelosMenosUmRepCadastrado()
        {
            // Stays 0 if the policy swallows an exception, which reads the same as an empty table.
            int retorno = 0;

            #region "Comando Select"
            // Counts every Rep row with a non-null repId, with no employer or active filter.
            // Example: three reps give 3.
            const string Sql = "SELECT COUNT(repId) AS Qtde FROM Rep";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // No parameters are bound, because the query has no placeholders.
                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Callers can treat any value above 0 as "at least one rep exists".
            return retorno;
        }



        /// <summary>
        /// Pesquisa se já existe pelo menos 1 REP cadastrado para o empregador
        /// </summary>
        /// <param name="idEmpregador">Id do empregador</param>
        /// <returns>Retorna um valor maior que 0 se já existir pelo menos 1 REP cadastrado para o empregador, 0 caso contrário</returns>
        public int VerificarPelosMenosUmRepCadastradoPorEmpregador(int idEmpregador)
        {

            // Sql is replaced below before the command is created.
            string Sql = ""; //variavel para pegar o comando Select

            int retorno = 0;

            #region "Comando Select"
            // Counts all reps of one employer, active or not. Example: employer 2 with reps 4 and
            // 9 gives 2.
            Sql = "SELECT COUNT (repId) AS Qtde FROM Rep where empregadorId=@empregadorId";
            #endregion

            try
            {
                /// Provedor = IProvedorComandos
                using (System.Data.Common.DbCommand objComando = ConexaoDao.getInstance().Provedor.Comando(Sql))
                {
                    // idEmpregador is bound as a parameter, so it is never concatenated into the
                    // SQL text.
                    objComando.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    retorno = this.RetornarPrimeiroCampo(objComando);
                }
            }
            catch (System.Data.OleDb.OleDbException excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_DB;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }
            catch (Exception excao)
            {
                var mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                excao.Data.Add("mensagem", mensagem);
                bool RethrowErro = ExceptionPolicy.HandleException(excao, "Politica Da");
                if (RethrowErro)
                {
                    throw;
                }
            }

            // Returns 0 when the employer has no reps or when an error was swallowed by the
            // policy.
            return retorno;
        }
    }
}
