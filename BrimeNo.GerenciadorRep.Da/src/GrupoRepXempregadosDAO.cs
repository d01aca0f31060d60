/*
 * Reads and writes the GrupoRepXusuario table, which links REP groups to employees, and builds the
 * employee and template lists handed to terminals. Every database method follows one pattern: SQL
 * text, a DbCommand from ConexaoDao's provider, integer parameters, and a reader or non-query
 * inside try/catch that routes OleDbException and other exceptions to inherited handlers. The
 * employee queries pass each row through a ValidaParametros method that compares it with the rows
 * already accepted, shared through the listaEmpregadoAux field. Rejected rows are logged by
 * CreateLogFile to dated text files, and static helpers strip accents, check PIS digits and pick
 * sort columns.
 */
#region Arquivos de Usings
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Ferramentas;
using System.Data;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Properties;
using System.IO;
using System.Diagnostics;

using System.Text.RegularExpressions;

#endregion;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Armazena e recupera informações sobre acessos/alterações entre Rep e os lotes manipuláveis pelo servidor
    /// </summary>
    public class GrupoRepXempregadosDAO : AcessoBanco
    {
        /// <summary>
        /// Holds the employees already accepted by the query that is running. Each Pesquisar loop
        /// assigns its own result list here right before validating a row. Because it is the same
        /// list object, the duplicate and limit checks in the ValidaParametros methods see exactly
        /// the rows kept so far, and never the rejected ones. A ValidaParametros call made from
        /// outside a query checks against whatever list the last query left here, or this empty
        /// list if none has run, in which case nothing counts as a duplicate.
        /// </summary>
        List<Bi.Entidade.Empregado> listaEmpregadoAux = new List<Bi.Entidade.Empregado>();
        /// <summary>
        /// Lookup table for RemoverAcentos, indexed by character codes 0 to 255 and filled once by
        /// GetDiacritics when the class is first used. Being static readonly, it is shared by every
        /// instance and never rebuilt while the process runs.
        /// </summary>
        private static readonly char[] s_Diacritics = GetDiacritics();

        /// <summary>
        /// Sets nothing. Every method builds its commands through the ConexaoDao singleton, so a
        /// new instance is usable at once. Each instance does carry its own listaEmpregadoAux, so
        /// validations made on one instance do not see rows accepted by another.
        /// </summary>
        public GrupoRepXempregadosDAO()
        {
        }

        /// <summary>
        /// Inseri um associação de grupo, econtrando o tipo da entidade (repOuGrupo) fica responsável por
        /// saber se é um rep ou grupo na relação
        /// </summary>
        /// <param name="grupoRepEnt">Objeto que será salvo, deverá conter as informações necessárias para salvamento</param>
        /// <returns>Retorna o número de linhas afetadas</returns>
        public int InserirGrupoRepXempregados(GrupoRepXempregados grupoRepEnt)
        {
            // Stays 0 if the insert fails, because both catch blocks pass the exception to the
            // inherited handlers and then fall through to the return. If those handlers return
            // normally, a caller sees 0 for both a failure and an insert that changed nothing.
            int returnInt = 0;
            // The entity's grupoID and empregadoId go to the GrupoRepId and EmpregadoID columns of
            // GrupoRepXusuario. That is the table name every other statement in this class uses
            // for the same links.
            string sql = "INSERT INTO GrupoRepXusuario (GrupoRepId,EmpregadoID) " +
                " VALUES (@GrupoRepId,@EmpregadoID)";

            try
            {
                using (DbCommand command =
                        ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // ValidaInteiro turns each integer into a named parameter object added to the
                    // command. The SQL text itself stays constant, so the ids never become part of
                    // the statement string.
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepEnt.grupoID));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", grupoRepEnt.empregadoId));

                    // The inherited ExecuteNonQuery returns the number of affected rows, and that
                    // number is the method's result: 1 for one new link.
                    returnInt = this.ExecuteNonQuery(command);
                }
            }

            catch (OleDbException ex)
            {
                // Database errors and any other error go to separate inherited handlers. This
                // method adds no rethrow of its own.
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            return returnInt;
        }

        /// <summary>
        /// Inseri um ou varios objetos(GrupoRepXUsuario) no Banco de Dados
        /// </summary>
        /// <param name="LstAssociacoes">Lista de objetos que será salvo, deverá conter as informações necessárias para salvamento</param>
        /// <returns>Retorna o número de linhas afetadas</returns>
        public int InserirListaGrupoRepXempregados(SortableBindingList<GrupoRepXempregados> LstAssociacoes)
        {
            DbTransaction trans = null;
            int returnInt = 0;
            // Same statement as the single insert, but here it runs once per list entry, all
            // inside one transaction.
            string sql = "INSERT INTO GrupoRepXusuario (GrupoRepId,EmpregadoID) " +
                " VALUES (@GrupoRepId,@EmpregadoID)";

            try
            {
                // One transaction covers the whole list. Any failure other than a duplicate key
                // undoes every insert made by this call. ComitarTransacao after the loop is the
                // only commit.
                trans = IniciarTransacao();
                // An empty list runs no insert, commits the empty transaction and returns 0.
                foreach (GrupoRepXempregados grupoRepEnt in LstAssociacoes)
                {
                    try
                    {
                        using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                        {
                            command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepEnt.grupoID));
                            command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", grupoRepEnt.empregadoId));

                            // Adds each insert's affected-row count, so the result counts only
                            // links actually created. A duplicate skipped by the catch below adds
                            // nothing. Example: three entries with the second already present give
                            // 1 + 0 + 1 = 2.
                            returnInt = returnInt + this.ExecuteNonQuery(command);
                        }
                    }
                    catch (OleDbException ex)
                    {
                        // Only the error code that the existing comment names as duplicate key is
                        // swallowed, compared as decimal text. That entry is skipped and the loop
                        // continues in the same transaction. Any other OleDbException is rethrown
                        // to the outer catch, which rolls back the whole list. Exceptions of other
                        // types are not caught here at all and reach the outer catch directly.
                        if (ex.ErrorCode.ToString() != "-2147467259") //Codigo  do erro chave duplicada
                            throw ex;
                    }
                }

                // Reached only when every entry was either inserted or skipped as a duplicate.
                this.ComitarTransacao();
            }
            catch (OleDbException ex)
            {
                // Undoes every insert made so far by this call, then hands the database error to
                // the inherited handler.
                trans.Rollback();
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Non-database failures, such as one raised while building a command, also undo
                // the whole list before the base handler runs.
                trans.Rollback();
                this.TratarExceptionBase(ex);
            }
            return returnInt;
        }

        /// <summary>
        /// Pesquisa e retorna todos os grupos associados do Banco de Dados
        /// </summary>
        /// <returns>Lista de grupos associados ao empregado pesquisado '<see cref="GrupoRepXempregados">GrupoRepXempregados</see>' </returns>
        public SortableBindingList<GrupoRepXempregados> PesquisarGruposXempregados()
        {
            DbDataReader reader = null;
            SortableBindingList<GrupoRepXempregados> listaRetorno = new SortableBindingList<GrupoRepXempregados>();

            // Reads every link row with no filter, so the result grows with the whole table. There
            // is no ORDER BY, so rows come in whatever order the database returns.
            string sql = "SELECT GrupoRepId, EmpregadoID" +
                " FROM GrupoRepXusuario ";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The reader is held in a variable declared outside the using block. That lets
                    // the finally clause close it even when a failure happens halfway through
                    // reading.
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        GrupoRepXempregados grupoRepEnt = new GrupoRepXempregados();

                        // A NULL column becomes 0 instead of raising an error. A caller therefore
                        // cannot tell a NULL id from a real id of 0.
                        grupoRepEnt.grupoID = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        grupoRepEnt.empregadoId = (reader[1] is DBNull) ? 0 : reader.GetInt32(1);


                        listaRetorno.Add(grupoRepEnt);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                // Closing in finally frees the reader on every path. The null check covers a
                // failure inside ExecuteDataReader, before any reader existed.
                if (reader != null)
                    reader.Close();
            }
            // After a handled failure, the list holds the rows read before it, possibly none.
            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna os grupos associados a um empregado no Banco de Dados
        /// </summary>
        /// <returns>Lista de grupos associados ao empregado pesquisado '<see cref="GrupoRepXempregados">GrupoRepXempregados</see>' </returns>
        public SortableBindingList<GrupoRepXempregados> PesquisarGruposDoEmpregado(int empregadoId)
        {
            DbDataReader reader = null;
            SortableBindingList<GrupoRepXempregados> listaRetorno = new SortableBindingList<GrupoRepXempregados>();

            string sql = "SELECT GrupoRepId, EmpregadoID" +
                " FROM GrupoRepXusuario " +
                " WHERE EmpregadoID=@EmpregadoID";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The employee id is the only parameter, so it is the only value that has to
                    // match the @EmpregadoID placeholder.
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", empregadoId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        GrupoRepXempregados grupoRepEnt = new GrupoRepXempregados();

                        grupoRepEnt.grupoID = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        grupoRepEnt.empregadoId = (reader[1] is DBNull) ? 0 : reader.GetInt32(1);


                        listaRetorno.Add(grupoRepEnt);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados associados a um grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public List<Bi.Entidade.Empregado> PesquisarEmpregadosDoGrupo(int grupoRepId, int empregadorId, int repIdSenior)
        {
            string sql = "";
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            // Holds the validation result of the latest validated row and survives from one
            // iteration to the next. The general catch below reads it to decide whether to
            // rethrow.
            string message = "";

            // The first SELECT takes employees linked to the group, with no employer filter. The
            // second takes employees of the given employer who have no link to any group, so such
            // employees are returned for every group id asked for. The branches cannot overlap,
            // because one needs a link and the other needs none. The sort column Numero goes
            // through the provider's OrderByInUnion.
            sql = @" SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, 
                          Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, numero, numeroProx,Teclado, numeroBarras 
                       FROM  Empregado 
                       WHERE Empregado.empregadoId in 
                                           (SELECT empregadoId
                                           FROM GrupoRepXusuario 
                                           WHERE GrupoRepId=@GrupoRepId) 
                       UNION ALL 
                       SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, 
                          Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, numero, numeroProx,Teclado, numeroBarras 
                       FROM Empregado 
                       WHERE Empregado.empregadoId in 
                                           (SELECT EmpregadoID 
                                           FROM Empregado 
                                           WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID 
						                      FROM GrupoRepXusuario)
                                           AND EmpregadorId=@EmpregadorId) 
                       Order by "+ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "Numero");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Two values are bound, the group for the first branch and the employer for
                    // the second. No other parameter appears in the text.
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        // Column indexes follow the SELECT list above, so adding or moving a
                        // column there means shifting every index here. NULL text becomes an empty
                        // string and NULL numbers become 0.
                        empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        // Both names are upper-cased before validation, so the length checks and
                        // the stored result use the upper-case text.
                        empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1).ToUpper();
                        empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : reader.GetString(2).ToUpper();
                        empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        // verificaBIO is read as an object and passed to Convert.ToBoolean. Both a
                        // boolean column and a numeric 0 or 1 convert this way.
                        empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                        empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        // The card columns are read as decimal and converted to UInt64. Example: a
                        // stored numero of 12345 becomes Cartao 12345. A negative stored value
                        // makes Convert.ToUInt64 throw, and the general catch below handles it.
                        empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));

                        // While the COLETA_ARQUIVO_AFD setting is on, no validation runs and
                        // message keeps its earlier value. It starts empty, so in that mode every
                        // row is kept.
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            // Points the shared list at the result being built, right before
                            // validating. The duplicate checks then compare this row only with
                            // rows already accepted in this call.
                            this.listaEmpregadoAux = listaRetorno;
                            // This variant validates Cartao, taken from the numero column, as the
                            // card number. It does no character check on the names.
                            message = this.ValidaParametrosEmpregado
                                (empregadoRetorno.Nome,
                                empregadoRetorno.Pis,
                                empregadoRetorno.Cartao.ToString(),
                                empregadoRetorno.NomeExibicao,
                                false,
                                empregadoRetorno.Senha,
                                empregadoRetorno.VerificaBiometria);
                            // A non-empty message means the row is rejected. It is logged here and
                            // left out of the list below.
                            if (message != "")
                            {
                                //mensagem de log de erro para o empregado
                                if (message.Contains("duplicado"))
                                {
                                    // A message containing "duplicado", such as the PIS duplicate
                                    // message, also goes to the per-REP duplicate file named with
                                    // repIdSenior. Any other message, for example "Cartão
                                    // repetido", goes only to the general file.
                                    CreateLogFile(message, true, repIdSenior);
                                }

                                else
                                {
                                    CreateLogFile(message, false, 0);
                                }
                            }
                        }
                        // The row is kept only when the latest validation returned an empty
                        // message.
                        if (message == "")
                        {
                            listaRetorno.Add(empregadoRetorno);
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // If an exception comes after a row was rejected, message is still non-empty. The
                // exception is then rethrown with its full text stored in Data under "mensagem"
                // instead of going to the base handler. With no pending rejection it is handled
                // like in the other methods.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // The list keeps the query's order, minus the rejected rows.
            return listaRetorno;
        }


        /// <summary>
        /// Pesquisa e retorna todos os os empregados associados a um grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public List<Bi.Entidade.Empregado> PesquisarEmpregadosDoGrupoRepPlus(int grupoRepId, int empregadorId, int repIdSenior)
        {
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";

            // Both branches are wrapped in a derived table, so TOP 10000 and ORDER BY pis apply to
            // the combined result: the first 10000 rows by PIS across both branches. Unlike
            // PesquisarEmpregadosDoGrupo, the first branch is also limited to the employer. The
            // second branch finds ungrouped employees through a LEFT JOIN whose link side is NULL.
            // duplaVerificacao and Cpf are read at indexes 12 and 13.
            string sql = " SELECT  top 10000 * " +
                          " FROM  ( SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, " +
                          " Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, Empregado.numero, " +
                          " Empregado.numeroProx,Empregado.Teclado, Empregado.numeroBarras, Empregado.duplaVerificacao, Empregado.Cpf " +
                       " FROM  Empregado" +
                       " WHERE Empregado.empregadoId in " +
                                           " (SELECT empregadoId " +
                                           " FROM GrupoRepXusuario " +
                                           " WHERE GrupoRepId=@GrupoRepId)  and Empregado.empregadorId = @EmpregadorId" +
                       " UNION ALL " +
                       " SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, " +
                          " Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, Empregado.numero, " +
                          " Empregado.numeroProx,Empregado.Teclado, Empregado.numeroBarras, Empregado.duplaVerificacao, Empregado.Cpf " +
                       " FROM Empregado LEFT JOIN GrupoRepXusuario ON Empregado.empregadoId = GrupoRepXusuario.empregadoId" + 
                       " WHERE EmpregadorId=@EmpregadorId AND GrupoRepXusuario.empregadoId IS NULL " +
		                    ") a order by pis ";
                       


            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The group id feeds the first branch. The employer id is used in both
                    // branches here, so grouped employees of other employers are excluded too.
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1).ToUpper();
                        empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : reader.GetString(2).ToUpper();
                        empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                        empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));
                        // Read through Convert.ToBoolean like verificaBIO, so a NULL becomes false
                        // and a numeric 1 becomes true.
                        empregadoRetorno.DuplaVerificacao = ((reader[12] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(12)));
                        // The CPF is passed through the entity's somentenumeros before storing.
                        // The PIS is stored exactly as read.
                        empregadoRetorno.Cpf = (reader[13] is DBNull) ? "" : empregadoRetorno.somentenumeros(reader.GetString(13));

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            
                             // Rebinds the shared list to this call's result before each
                             // validation, exactly as in the other Pesquisar methods.
                             this.listaEmpregadoAux = listaRetorno;
                        // The RepPlus check receives the bar-code and proximity numbers instead of
                        // Cartao. It also checks every name character and the group size limit.
                        message = this.ValidaParametrosEmpregadoRepPlus
                            (empregadoRetorno.Nome,
                            empregadoRetorno.Pis,
                            empregadoRetorno.CartaoBarras.ToString(),
                            empregadoRetorno.CartaoProx.ToString(),
                            empregadoRetorno.NomeExibicao,
                            false,
                            empregadoRetorno.Senha,
                            empregadoRetorno.VerificaBiometria);
                        if (message != "")
                        {
                            //mensagem de log de erro para o empregado
                            if (message.Contains("duplicado"))
                            {
                                // Duplicate messages from the RepPlus check contain "duplicado"
                                // only for the PIS check. Repeated bar-code or proximity numbers
                                // say "repetido" and reach only the general file.
                                CreateLogFile(message, true, repIdSenior);
                            }

                            else
                            {
                                CreateLogFile(message, false, 0);
                            }
                        }
                        }
                        if (message == "")
                        {
                            listaRetorno.Add(empregadoRetorno);
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Same rethrow rule as in PesquisarEmpregadosDoGrupo. The exception is rethrown
                // only when the latest validated row had been rejected.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }


        public List<Bi.Entidade.Empregado> PesquisarEmpregadosDoGrupoRepPlusOrderCpf(int grupoRepId, int empregadorId, int repIdSenior)
        {
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";

            // Same query as PesquisarEmpregadosDoGrupoRepPlus, except in two ways. The first
            // branch has no employer filter, and the combined rows are sorted by Cpf, so TOP 10000
            // keeps the first 10000 by CPF.
            string sql = " SELECT  top 10000 * " +
                          " FROM  ( SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, " +
                          " Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, Empregado.numero, " +
                          " Empregado.numeroProx,Empregado.Teclado, Empregado.numeroBarras, Empregado.duplaVerificacao, Empregado.Cpf " +
                       " FROM  Empregado" +
                       " WHERE Empregado.empregadoId in " +
                                           " (SELECT empregadoId " +
                                           " FROM GrupoRepXusuario " +
                                           " WHERE GrupoRepId=@GrupoRepId) " +
                       " UNION ALL " +
                       " SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, " +
                          " Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, Empregado.numero, " +
                          " Empregado.numeroProx,Empregado.Teclado, Empregado.numeroBarras, Empregado.duplaVerificacao, Empregado.Cpf " +
                          " FROM Empregado LEFT JOIN GrupoRepXusuario ON Empregado.empregadoId = GrupoRepXusuario.empregadoId" +
                          " WHERE EmpregadorId=@EmpregadorId AND GrupoRepXusuario.empregadoId IS NULL " + 
		                    ") a order by Cpf ";
                       
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Same two bindings as the other union queries. The employer id here restricts
                    // only the ungrouped branch.
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                    empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                    empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1).ToUpper();
                    empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : reader.GetString(2).ToUpper();
                    empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                    empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                    empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                    empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                    empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                    empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                    empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                    empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                    empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));
                    empregadoRetorno.DuplaVerificacao = ((reader[12] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(12)));
                        // The CPF is stored exactly as read, without somentenumeros. The sort and
                        // later comparisons therefore use the stored text, punctuation included.
                        empregadoRetorno.Cpf = (reader[13] is DBNull) ? "" : reader.GetString(13);

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                    {
                        this.listaEmpregadoAux = listaRetorno;
                        // Validated with the RepPlus rules on the bar-code and proximity numbers.
                        // The CPF read above does not take part in these checks.
                        message = this.ValidaParametrosEmpregadoRepPlus
                            (empregadoRetorno.Nome,
                            empregadoRetorno.Pis,
                            empregadoRetorno.CartaoBarras.ToString(),
                            empregadoRetorno.CartaoProx.ToString(),
                            empregadoRetorno.NomeExibicao,
                            false,
                            empregadoRetorno.Senha,
                            empregadoRetorno.VerificaBiometria);
                        if (message != "")
                        {
                            //mensagem de log de erro para o empregado
                            if (message.Contains("duplicado"))
                            {
                                // Only messages from the PIS duplicate check contain "duplicado",
                                // so only they reach the per-REP duplicate file.
                                CreateLogFile(message, true, repIdSenior);
                            }

                            else
                            {
                                CreateLogFile(message, false, 0);
                            }
                        }
                    }
                        if (message == "")
                        {
                    listaRetorno.Add(empregadoRetorno);
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Same rethrow rule as the other employee queries, driven by the latest validation
                // message.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        public List<Bi.Entidade.Empregado> PesquisarEmpregadosDoGrupoRepPlusAT(int grupoRepId, int empregadorId, int repIdSenior)
        {
            string sql = "";
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";

            // Same shape as PesquisarEmpregadosDoGrupo, with table-qualified card columns and
            // sorting by PIS through OrderByInUnion. There is no TOP limit, so when validation
            // runs, the group size limit in the RepPlus check is what caps the list.
            sql = @" SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, 
                          Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, Empregado.numero, 
                          Empregado.numeroProx,Empregado.Teclado, Empregado.numeroBarras 
                       FROM  Empregado 
                       WHERE Empregado.empregadoId in 
                                           (SELECT empregadoId
                                           FROM GrupoRepXusuario 
                                           WHERE GrupoRepId=@GrupoRepId) 
                       UNION ALL 
                       SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, 
                          Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, Empregado.numero, 
                          Empregado.numeroProx,Empregado.Teclado, Empregado.numeroBarras 
                       FROM Empregado 
                       WHERE Empregado.empregadoId in 
                                           (SELECT EmpregadoID 
                                           FROM Empregado 
                                           WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID 
						                      FROM GrupoRepXusuario)
                                           AND EmpregadorId=@EmpregadorId) 
                       Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "PIS");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        // Names keep their stored case here, unlike most employee queries, and the
                        // character check sees them as stored. Plain lower-case letters are in its
                        // accepted ranges, but accented lower-case letters such as 'ã' (227) are
                        // not, so a name containing them is rejected.
                        empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1);
                        empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                        empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            this.listaEmpregadoAux = listaRetorno;
                            // RepPlus validation on bar-code and proximity numbers, the same as in
                            // PesquisarEmpregadosDoGrupoRepPlus.
                            message = this.ValidaParametrosEmpregadoRepPlus
                                (empregadoRetorno.Nome,
                                empregadoRetorno.Pis,
                                empregadoRetorno.CartaoBarras.ToString(),
                                empregadoRetorno.CartaoProx.ToString(),
                                empregadoRetorno.NomeExibicao,
                                false,
                                empregadoRetorno.Senha,
                                empregadoRetorno.VerificaBiometria);
                            if (message != "")
                            {
                                //mensagem de log de erro para o empregado
                                if (message.Contains("duplicado"))
                                {
                                    CreateLogFile(message, true, repIdSenior);
                                }

                                else
                                {
                                    CreateLogFile(message, false, 0);
                                }
                            }
                        }
                        if (message == "")
                        {
                            listaRetorno.Add(empregadoRetorno);
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Rethrows with the "mensagem" data only when the latest validated row had been
                // rejected.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        public List<Bi.Entidade.Empregado> PesquisarEmpregadosDoGrupoRepPlusSenior(int grupoRepId,
                                                                       int tecnologiaProx,
                                                                       int empregadorId,
                                                                       bool repDuplaVerificacao,
                                                                       string senhaEmpregado, int repIdSenior,
                                                                       bool ordenacpf)
        {
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";
            string sql = "";

            // Reads only employees linked to the group, at most 10000. They are sorted by CPF when
            // ordenacpf is true and by pis otherwise, and that column text comes from a fixed
            // choice, not from caller input. This method has no branch for ungrouped employees.
            sql = @" SELECT Top 10000 Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, 
                                  Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, Empregado.numero, 
                                  Empregado.numeroProx,Empregado.Teclado, Empregado.numeroBarras, Empregado.DuplaVerificacao, Empregado.cpf 
                             FROM Empregado 
                             WHERE Empregado.empregadoId in 
                                                 (SELECT empregadoId
                                                 FROM GrupoRepXusuario 
                                                 WHERE GrupoRepId=@GrupoRepId)  ORDER BY " + ((ordenacpf)?"CPF":"pis ");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Only the group id is bound, because the SQL above contains no other
                    // placeholder.
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        // Names are upper-cased, then cleaned by RemoverCaracteresEspeciais, which
                        // maps accented letters to plain ones and drops other symbols. Example:
                        // "AÇÃO-1" becomes "ACAO-1" after accent removal and "ACAO1" after the
                        // regex. This lets the character check in the Senior validator see only
                        // plain letters.
                        empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : RemoverCaracteresEspeciais(reader.GetString(1).ToUpper());
                        empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : RemoverCaracteresEspeciais(reader.GetString(2).ToUpper());
                        // A caller-given password of exactly four characters replaces the stored
                        // one for every row. Null or any other length keeps each employee's own
                        // password.
                        if (senhaEmpregado != null && senhaEmpregado.Length == 4)
                        {
                            empregadoRetorno.Senha = senhaEmpregado;
                        }
                        else
                        {
                            empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        }
                        empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        //alteracao do cpf ao analisar com isso conseguimos saber se o cpf está no dataset
                        empregadoRetorno.Cpf = (reader[reader.GetOrdinal("cpf")] is DBNull) ? "" : empregadoRetorno.somentenumeros(reader.GetString(reader.GetOrdinal("cpf")));
                        empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                        empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        // With proximity technology, the proximity card is taken from the numero
                        // column (Cartao) instead of numeroProx. With any other technology,
                        // numeroProx is used as read.
                        if (tecnologiaProx == (int)ConsultaRep.TecnologiaReader.Prox)
                        {
                            empregadoRetorno.CartaoProx = empregadoRetorno.Cartao;
                        }
                        else
                        {
                            empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        }
                        empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        // Next, TratarCartaoZerado fills a zero bar-code number from the PIS, or
                        // else a zero proximity number, before the filter below checks them.
                        // Example: numeroBarras NULL and Pis "10000000008" give CartaoBarras
                        // 10000000008.
                        empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));
                        //Caso o cartao esteja zerado, inclui o pis como cartão
                        TratarCartaoZerado(empregadoRetorno);

                        // When the employee requires biometrics and the REP supports double
                        // verification, the flags are swapped. DuplaVerificacao becomes true and
                        // VerificaBiometria false, so the validator and the returned entity carry
                        // the double-verification mode.
                        if (empregadoRetorno.VerificaBiometria == true)
                        {
                            if (repDuplaVerificacao == true)
                            {
                                empregadoRetorno.DuplaVerificacao = true;
                                empregadoRetorno.VerificaBiometria = false;
                            }
                        }

                        //Verifica se não existe nem cartao de barras e nem prox, então não manda os dados para ele
                        if (empregadoRetorno.CartaoProx != 0 || empregadoRetorno.CartaoBarras != 0)
                        {

                            // A row reaches this point only if it has a proximity or a bar-code
                            // number; rows with neither are dropped without validation or log.
                            // After TratarCartaoZerado, a row is dropped only if its bar-code was
                            // zero, its PIS was empty, not a number or zero, and its proximity
                            // number is also zero.
                            if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            this.listaEmpregadoAux = listaRetorno;
                            // The Senior check also compares the CPF and skips zero card numbers
                            // in its duplicate checks. Employees without a card are therefore
                            // never reported as repeated.
                            message = this.ValidaParametrosEmpregadoRepPlusSenior
                                (empregadoRetorno.Nome,
                                empregadoRetorno.Pis,
                                empregadoRetorno.Cpf,
                                empregadoRetorno.CartaoBarras.ToString(),
                                empregadoRetorno.CartaoProx.ToString(),
                                empregadoRetorno.NomeExibicao,
                                false,
                                empregadoRetorno.Senha,
                                empregadoRetorno.VerificaBiometria);
                            if (message != "")
                            {
                                //mensagem de log de erro para o empregado
                                if (message.Contains("duplicado"))
                                {
                                    // Both PIS and CPF duplicate messages from the Senior check
                                    // contain "duplicado", so both reach the per-REP duplicate
                                    // file as well as the general one.
                                    CreateLogFile(message, true, repIdSenior);
                                }

                                else
                                {
                                    CreateLogFile(message, false, 0);
                                }
                            }
                        }
                            if (message == "")
                            {
                                listaRetorno.Add(empregadoRetorno);
                            }
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Same rethrow rule as the other employee queries. A failure right after a
                // rejected row is rethrown with the "mensagem" data attached.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        /// <summary>
        /// Método para verificar se o cartão está zerado, caso esteja,
        /// passa o PIS como cartão. Temos que verificar o cartão de barras
        /// e o de prox porque estava tendo problemas em exportar o Template Magnetico
        /// tendo o cartão prox no Empregado pesquisado
        /// </summary>
        /// <param name="empregado">Empregado a ser verificado</param>
        private static void TratarCartaoZerado(Bi.Entidade.Empregado empregado)
        {
            // Fills at most one field per call: the bar-code number when it is zero, otherwise the
            // proximity number when that is zero. Example: CartaoBarras 700 and CartaoProx 0 with
            // Pis "10000000008" give CartaoProx 10000000008.
            try
            {
                if (empregado.CartaoBarras == 0)
                {
                    // An empty or non-numeric PIS makes Convert.ToUInt64 throw. The catch below
                    // logs it, and the card stays zero.
                    empregado.CartaoBarras = Convert.ToUInt64(empregado.Pis);
                }

                else if (empregado.CartaoProx == 0)
                {
                    empregado.CartaoProx = Convert.ToUInt64(empregado.Pis);
                }
            }
            catch (Exception ex)
            {
                // Message and stack trace are written as two separate general-log entries.
                // CpfPisDuplicado is false, so the duplicate file is not touched.
                CreateLogFile("Cartão Zerado erro : " + ex.Message, false, 0);
                CreateLogFile("Cartão Zerado erro : " + ex.StackTrace, false, 0);

            }
        }


        private string RemoverCaracteresEspeciais(string text)
        {
            // Removes accents first, then deletes every run of characters outside digits, plain
            // letters, the listed accented letters and whitespace. The lazy quantifier matches one
            // character at a time, but Regex.Replace still replaces every match. Example: "AÇÃO-1"
            // becomes "ACAO-1", then "ACAO1".
            return Regex.Replace(RemoverAcentos(text), "[^0-9a-zA-ZéúíóáÉÚÍÓÁèùìòàÈÙÌÒÀõãñÕÃÑêûîôâÊÛÎÔÂëÿüïöäËYÜÏÖÄçÇ\\s]+?", string.Empty);
        }

        private static string RemoverAcentos(string text)
        {
            // Null and empty input come back unchanged, so a null argument returns null instead of
            // throwing.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < text.Length; i++)
            {
                // Characters above 255 are outside the table and copied as they are. Any other
                // character is looked up, and the table returns the same character for codes
                // without a mapping. Example: 'Ç' gives 'C', 'x' stays 'x', and a CJK character
                // passes through untouched.
                if (text[i] > 255)
                {
                    sb.Append(text[i]);
                }
                else
                {
                    sb.Append(s_Diacritics[text[i]]);
                }
            }

            return sb.ToString();
        }

        private static char[] GetDiacritics()
        {
            // Starts as an identity map of all 256 codes, so any code not reassigned below
            // translates to itself.
            char[] chars = new char[256];

            int i;

            // Fills chars[i] = i for every index, the identity base that the letter mappings then
            // overwrite.
            for (i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)i;
            }

            // Letters with diacritics
            chars['á'] =
            chars['à'] =
            chars['ã'] =
            chars['â'] =
            chars['ä'] = 'a';

            // Each chained assignment gives several accented forms the same plain letter. Char
            // literals index the array by their code, and every one used here is below 256, within
            // the table.
            chars['Á'] =
            chars['À'] =
            chars['Ã'] =
            chars['Â'] =
            chars['Ä'] = 'A';

            chars['é'] =
            chars['è'] =
            chars['ê'] =
            chars['ë'] = 'e';

            chars['É'] =
            chars['È'] =
            chars['Ê'] =
            chars['Ë'] = 'E';

            chars['í'] =
            chars['ì'] =
            chars['î'] =
            chars['ï'] = 'i';

            chars['Í'] =
            chars['Ì'] =
            chars['Î'] =
            chars['Ï'] = 'I';

            chars['ó'] =
            chars['ò'] =
            chars['õ'] =
            chars['ô'] =
            chars['ö'] = 'o';

            chars['Ó'] =
            chars['Ò'] =
            chars['Õ'] =
            chars['Ô'] =
            chars['Ö'] = 'O';

            chars['ú'] =
            chars['ù'] =
            chars['û'] =
            chars['ü'] = 'u';

            chars['Ú'] =
            chars['Ù'] =
            chars['Û'] =
            chars['Ü'] = 'U';

            // The cedilla and the tilde-n map to their plain letters, keeping their case.
            chars['ç'] = 'c';
            chars['Ç'] = 'C';

            chars['ñ'] = 'n';
            chars['Ñ'] = 'N';

            // Only the lower-case ÿ and ý and the upper-case Ý are mapped. Any other accented Y
            // form passes through as itself.
            chars['ÿ'] =
            chars['ý'] = 'y';

            chars['Ý'] = 'Y';

            return chars;
        }


        /// <summary>
        /// Pesquisa e retorna todos os os empregados nos leitores por grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesPorEmpregadorDoGrupoRepPlus(int grupoRepId, int empregadorId)
        {
            DbDataReader reader = null;
            // A fresh Empregado entity is used only to call AssociarEmpregadoBio, which builds the
            // UsuarioBio for each row from the employee id and the employer.
            Empregado empregado = new Empregado();

            SortableBindingList<UsuarioBio> listaRetorno = new SortableBindingList<UsuarioBio>();
            // Joins employees with their template rows, skipping those with an empty PIS. The
            // emptiness test is written as LENGTH(...) > 0 when configBD.tipoConexao is 2 and as
            // <> '' otherwise. As in PesquisarEmpregadosDoGrupo, the first branch takes group
            // members and the second the employer's ungrouped employees. An employee with several
            // template rows appears once per row.
            string sql = @"SELECT Empregado.empregadoId,Empregado.Pis,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
                   " FROM Empregado" +
                   " INNER JOIN TemplatesNitgen ON Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId " +
                   " WHERE "+(configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''")+" AND Empregado.empregadoId in " +
                                               " (SELECT empregadoId " +
                                               " FROM GrupoRepXusuario " +
                                               " WHERE GrupoRepId=@GrupoRepId) " +
               " UNION ALL " +
               " SELECT Empregado.empregadoId,Empregado.Pis,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
               " FROM Empregado" +
               " INNER JOIN TemplatesNitgen ON Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId " +
               " WHERE " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''") + " AND Empregado.empregadoId in " +
                                              "(SELECT EmpregadoID " +
                                              "FROM Empregado " +
                                              "WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID " +
                                               "FROM GrupoRepXusuario) " +
                                               "AND EmpregadorId=@EmpregadorId) Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "PIS");


            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        // AssociarEmpregadoBio gets the id widened to UInt64. The fields set below
                        // overwrite what it filled, except the name, which is kept and replaced by
                        // the resource text only when empty.
                        UsuarioBio usuarioBioRetorno = empregado.AssociarEmpregadoBio(Convert.ToUInt64(reader.GetInt32(0)), empregadorId);

                        if (usuarioBioRetorno.Nome == "")
                        {
                            usuarioBioRetorno.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        // The employee id is read without a NULL check. It is the join key, so a
                        // matched row always carries one.
                        usuarioBioRetorno.EmpregadoId = reader.GetInt32(0);
                        // The PIS becomes the biometric id. The WHERE clause keeps only non-empty
                        // PIS values, but a non-digit character still makes Convert.ToUInt64
                        // throw. The read then ends, the base handler gets the exception, and the
                        // rows gathered so far are returned.
                        usuarioBioRetorno.IdBiometria = Convert.ToUInt64(reader.GetString(1));
                        usuarioBioRetorno.Senha = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        usuarioBioRetorno.Template1 = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        usuarioBioRetorno.Template2 = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        // Defaults for NULL columns: TipoTemplate becomes int.MinValue, and the
                        // two security levels become MAXIMO and basica from the UsuarioBio enums.
                        usuarioBioRetorno.TipoTemplate = (reader[5] is DBNull) ? int.MinValue : reader.GetInt32(5);
                        usuarioBioRetorno.InfoNivelSeguranca = (reader[6] is DBNull) ? (int)UsuarioBio.NivelSegurancaTemplateTerminal.MAXIMO : reader.GetInt32(6);
                        usuarioBioRetorno.NivelSeguranca = (reader[7] is DBNull) ? (int)UsuarioBio.NivelSegurancaTerminal.basica : reader.GetInt32(7);
                        // EmpregadorID comes from the argument, not from the row, so grouped and
                        // ungrouped employees alike are tagged with the requested employer.
                        usuarioBioRetorno.EmpregadorID = empregadorId;

                        listaRetorno.Add(usuarioBioRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados nos leitores por grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesPorEmpregadorDoGrupoPonto4(int grupoRepId, int empregadorId)
        {
            DbDataReader reader = null;
            Empregado empregado = new Empregado();

            SortableBindingList<UsuarioBio> listaRetorno = new SortableBindingList<UsuarioBio>();
            // Same as PesquisarTemplatesPorEmpregadorDoGrupoRepPlus with Cpf in place of Pis. The
            // filter requires a non-empty CPF, the rows are sorted by Cpf, and the CPF becomes
            // IdBiometria.
            string sql = @"SELECT Empregado.empregadoId,Empregado.Cpf,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
                   " FROM Empregado" +
                   " INNER JOIN TemplatesNitgen ON Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId " +
                   " WHERE " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''") + " AND Empregado.empregadoId in " +
                                               " (SELECT empregadoId " +
                                               " FROM GrupoRepXusuario " +
                                               " WHERE GrupoRepId=@GrupoRepId) " +
               " UNION ALL " +
               " SELECT Empregado.empregadoId,Empregado.Cpf,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
               " FROM Empregado" +
               " INNER JOIN TemplatesNitgen ON Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId " +
               " WHERE " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''") + " AND Empregado.empregadoId in " +
                                              "(SELECT EmpregadoID " +
                                              "FROM Empregado " +
                                              "WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID " +
                                               "FROM GrupoRepXusuario) " +
                                               "AND EmpregadorId=@EmpregadorId) Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "Cpf");


            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        // Builds the UsuarioBio from the employee id and employer. Only its name
                        // survives the assignments below, unless that name is empty.
                        UsuarioBio usuarioBioRetorno = empregado.AssociarEmpregadoBio(Convert.ToUInt64(reader.GetInt32(0)), empregadorId);

                        if (usuarioBioRetorno.Nome == "")
                        {
                            usuarioBioRetorno.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBioRetorno.EmpregadoId = reader.GetInt32(0);
                        // The CPF is converted exactly as stored, so it has to hold digits only. A
                        // value with dots or a dash would throw here and end the read.
                        usuarioBioRetorno.IdBiometria = Convert.ToUInt64(reader.GetString(1));
                        usuarioBioRetorno.Senha = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        usuarioBioRetorno.Template1 = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        usuarioBioRetorno.Template2 = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        // NULL columns get the same defaults as in the PIS-keyed template query.
                        usuarioBioRetorno.TipoTemplate = (reader[5] is DBNull) ? int.MinValue : reader.GetInt32(5);
                        usuarioBioRetorno.InfoNivelSeguranca = (reader[6] is DBNull) ? (int)UsuarioBio.NivelSegurancaTemplateTerminal.MAXIMO : reader.GetInt32(6);
                        usuarioBioRetorno.NivelSeguranca = (reader[7] is DBNull) ? (int)UsuarioBio.NivelSegurancaTerminal.basica : reader.GetInt32(7);
                        usuarioBioRetorno.EmpregadorID = empregadorId;

                        listaRetorno.Add(usuarioBioRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados nos leitores CAMA por grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesCAMAPorEmpregadorDoGrupoRepPlus(int grupoRepId, int empregadorId)
        {
            string sql = "";
            DbDataReader reader = null;

            Empregado empregado = new Empregado();

            SortableBindingList<UsuarioBio> listaRetorno = new SortableBindingList<UsuarioBio>();


            // Same union and filters as the first template query, but joining a different template
            // table. Only employees with rows in that table are returned.
            sql = @"SELECT Empregado.empregadoId,Empregado.Pis,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
                   " FROM Empregado" +
                   " INNER JOIN TemplatesCama ON Empregado.EmpregadoId = TemplatesCama.EmpregadoId " +
                   " WHERE "+(configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''")+" AND Empregado.empregadoId in " +
                                               " (SELECT empregadoId " +
                                               " FROM GrupoRepXusuario " +
                                               " WHERE GrupoRepId=@GrupoRepId) " +
               " UNION ALL " +
               " SELECT Empregado.empregadoId,Empregado.Pis,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
               " FROM Empregado" +
               " INNER JOIN TemplatesCama ON Empregado.EmpregadoId = TemplatesCama.EmpregadoId " +
               " WHERE "+ (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''") +" AND Empregado.empregadoId in " +
                                              "(SELECT EmpregadoID " +
                                              "FROM Empregado " +
                                              "WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID " +
                                               "FROM GrupoRepXusuario) " +
                                               "AND EmpregadorId=@EmpregadorId) Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "PIS");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        // Each row starts from AssociarEmpregadoBio, and its fields are then
                        // overwritten from the template row.
                        UsuarioBio usuarioBioRetorno = empregado.AssociarEmpregadoBio(Convert.ToUInt64(reader.GetInt32(0)), empregadorId);

                        if (usuarioBioRetorno.Nome == "")
                        {
                            usuarioBioRetorno.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBioRetorno.EmpregadoId = reader.GetInt32(0);
                        // The PIS is converted to the biometric id. Empty values were filtered out
                        // by the query, and non-digit text throws and ends the read.
                        usuarioBioRetorno.IdBiometria = Convert.ToUInt64(reader.GetString(1));
                        usuarioBioRetorno.Senha = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        usuarioBioRetorno.Template1 = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        usuarioBioRetorno.Template2 = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        usuarioBioRetorno.TipoTemplate = (reader[5] is DBNull) ? int.MinValue : reader.GetInt32(5);
                        usuarioBioRetorno.InfoNivelSeguranca = (reader[6] is DBNull) ? (int)UsuarioBio.NivelSegurancaTemplateTerminal.MAXIMO : reader.GetInt32(6);
                        usuarioBioRetorno.NivelSeguranca = (reader[7] is DBNull) ? (int)UsuarioBio.NivelSegurancaTerminal.basica : reader.GetInt32(7);
                        // The employer is taken from the argument for every row, whichever branch
                        // produced it.
                        usuarioBioRetorno.EmpregadorID = empregadorId;

                        listaRetorno.Add(usuarioBioRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados nos leitores CAMA por grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesCAMAPorEmpregadorDoGrupoPonto4(int grupoRepId, int empregadorId)
        {
            string sql = "";
            DbDataReader reader = null;

            Empregado empregado = new Empregado();

            SortableBindingList<UsuarioBio> listaRetorno = new SortableBindingList<UsuarioBio>();


            // CPF-keyed version of the previous query on the same template table. Both the
            // emptiness filter and the ordering use Cpf.
            sql = @"SELECT Empregado.empregadoId,Empregado.Cpf,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
                   " FROM Empregado" +
                   " INNER JOIN TemplatesCama ON Empregado.EmpregadoId = TemplatesCama.EmpregadoId " +
                   " WHERE " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''") + " AND Empregado.empregadoId in " +
                                               " (SELECT empregadoId " +
                                               " FROM GrupoRepXusuario " +
                                               " WHERE GrupoRepId=@GrupoRepId) " +
               " UNION ALL " +
               " SELECT Empregado.empregadoId,Empregado.Cpf,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
               " FROM Empregado" +
               " INNER JOIN TemplatesCama ON Empregado.EmpregadoId = TemplatesCama.EmpregadoId " +
               " WHERE " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''") + " AND Empregado.empregadoId in " +
                                              "(SELECT EmpregadoID " +
                                              "FROM Empregado " +
                                              "WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID " +
                                               "FROM GrupoRepXusuario) " +
                                               "AND EmpregadorId=@EmpregadorId) Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "Cpf");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        UsuarioBio usuarioBioRetorno = empregado.AssociarEmpregadoBio(Convert.ToUInt64(reader.GetInt32(0)), empregadorId);

                        if (usuarioBioRetorno.Nome == "")
                        {
                            usuarioBioRetorno.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBioRetorno.EmpregadoId = reader.GetInt32(0);
                        // The stored CPF must be plain digits for this conversion to succeed.
                        usuarioBioRetorno.IdBiometria = Convert.ToUInt64(reader.GetString(1));
                        usuarioBioRetorno.Senha = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        usuarioBioRetorno.Template1 = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        usuarioBioRetorno.Template2 = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        usuarioBioRetorno.TipoTemplate = (reader[5] is DBNull) ? int.MinValue : reader.GetInt32(5);
                        usuarioBioRetorno.InfoNivelSeguranca = (reader[6] is DBNull) ? (int)UsuarioBio.NivelSegurancaTemplateTerminal.MAXIMO : reader.GetInt32(6);
                        usuarioBioRetorno.NivelSeguranca = (reader[7] is DBNull) ? (int)UsuarioBio.NivelSegurancaTerminal.basica : reader.GetInt32(7);
                        // Employer tagging follows the argument, as in the other template reads.
                        usuarioBioRetorno.EmpregadorID = empregadorId;

                        listaRetorno.Add(usuarioBioRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados nos leitores Sagem por grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesSAGEMPorEmpregadorDoGrupoRepPlus(int grupoRepId, int empregadorId)
        {
            string sql = "";
            DbDataReader reader = null;

            Empregado empregado = new Empregado();

            SortableBindingList<UsuarioBio> listaRetorno = new SortableBindingList<UsuarioBio>();


            // Same union and filters as the first template query, over a third template table,
            // keyed by PIS.
            sql = @"SELECT Empregado.empregadoId,Empregado.Pis,TemplatesSagem.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
                   " FROM Empregado" +
                   " INNER JOIN TemplatesSagem ON Empregado.EmpregadoId = TemplatesSagem.EmpregadoId " +
                   " WHERE "+(configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''")+" AND Empregado.empregadoId in " +
                                               " (SELECT empregadoId " +
                                               " FROM GrupoRepXusuario " +
                                               " WHERE GrupoRepId=@GrupoRepId) " +
               " UNION ALL " +
               " SELECT Empregado.empregadoId,Empregado.Pis,TemplatesSagem.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
               " FROM Empregado" +
               " INNER JOIN TemplatesSagem ON Empregado.EmpregadoId = TemplatesSagem.EmpregadoId " +
               " WHERE "+(configBD.tipoConexao == 2? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''")+" AND Empregado.empregadoId in " +
                                              "(SELECT EmpregadoID " +
                                              "FROM Empregado " +
                                              "WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID " +
                                               "FROM GrupoRepXusuario) " +
                                               "AND EmpregadorId=@EmpregadorId) Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "PIS");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        UsuarioBio usuarioBioRetorno = empregado.AssociarEmpregadoBio(Convert.ToUInt64(reader.GetInt32(0)), empregadorId);

                        if (usuarioBioRetorno.Nome == "")
                        {
                            usuarioBioRetorno.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBioRetorno.EmpregadoId = reader.GetInt32(0);
                        // The PIS goes to IdBiometria through Convert.ToUInt64, so only digit-only
                        // values convert.
                        usuarioBioRetorno.IdBiometria = Convert.ToUInt64(reader.GetString(1));
                        usuarioBioRetorno.Senha = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        usuarioBioRetorno.Template1 = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        usuarioBioRetorno.Template2 = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        usuarioBioRetorno.TipoTemplate = (reader[5] is DBNull) ? int.MinValue : reader.GetInt32(5);
                        usuarioBioRetorno.InfoNivelSeguranca = (reader[6] is DBNull) ? (int)UsuarioBio.NivelSegurancaTemplateTerminal.MAXIMO : reader.GetInt32(6);
                        usuarioBioRetorno.NivelSeguranca = (reader[7] is DBNull) ? (int)UsuarioBio.NivelSegurancaTerminal.basica : reader.GetInt32(7);
                        // The employer comes from the argument, as in every template read here.
                        usuarioBioRetorno.EmpregadorID = empregadorId;

                        listaRetorno.Add(usuarioBioRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados nos leitores Sagem por grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesSAGEMPorEmpregadorDoGrupoPonto4(int grupoRepId, int empregadorId)
        {
            string sql = "";
            DbDataReader reader = null;

            Empregado empregado = new Empregado();

            SortableBindingList<UsuarioBio> listaRetorno = new SortableBindingList<UsuarioBio>();


            // CPF-keyed version on the same third template table: rows are filtered and sorted by
            // Cpf.
            sql = @"SELECT Empregado.empregadoId,Empregado.Cpf,TemplatesSagem.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
                   " FROM Empregado" +
                   " INNER JOIN TemplatesSagem ON Empregado.EmpregadoId = TemplatesSagem.EmpregadoId " +
                   " WHERE " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''") + " AND Empregado.empregadoId in " +
                                               " (SELECT empregadoId " +
                                               " FROM GrupoRepXusuario " +
                                               " WHERE GrupoRepId=@GrupoRepId) " +
               " UNION ALL " +
               " SELECT Empregado.empregadoId,Empregado.Cpf,TemplatesSagem.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca " +
               " FROM Empregado" +
               " INNER JOIN TemplatesSagem ON Empregado.EmpregadoId = TemplatesSagem.EmpregadoId " +
               " WHERE "+ (configBD.tipoConexao == 2? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''") +" AND Empregado.empregadoId in " +
                                              "(SELECT EmpregadoID " +
                                              "FROM Empregado " +
                                              "WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID " +
                                               "FROM GrupoRepXusuario) " +
                                               "AND EmpregadorId=@EmpregadorId) Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "Cpf");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        UsuarioBio usuarioBioRetorno = empregado.AssociarEmpregadoBio(Convert.ToUInt64(reader.GetInt32(0)), empregadorId);

                        if (usuarioBioRetorno.Nome == "")
                        {
                            usuarioBioRetorno.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBioRetorno.EmpregadoId = reader.GetInt32(0);
                        // The CPF becomes IdBiometria and has to contain digits only.
                        usuarioBioRetorno.IdBiometria = Convert.ToUInt64(reader.GetString(1));
                        usuarioBioRetorno.Senha = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        usuarioBioRetorno.Template1 = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        usuarioBioRetorno.Template2 = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        usuarioBioRetorno.TipoTemplate = (reader[5] is DBNull) ? int.MinValue : reader.GetInt32(5);
                        usuarioBioRetorno.InfoNivelSeguranca = (reader[6] is DBNull) ? (int)UsuarioBio.NivelSegurancaTemplateTerminal.MAXIMO : reader.GetInt32(6);
                        usuarioBioRetorno.NivelSeguranca = (reader[7] is DBNull) ? (int)UsuarioBio.NivelSegurancaTerminal.basica : reader.GetInt32(7);
                        // Same employer tagging from the argument.
                        usuarioBioRetorno.EmpregadorID = empregadorId;

                        listaRetorno.Add(usuarioBioRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }

            return listaRetorno;
        }

        /// <summary>
        /// VErifica na lista de empregados se o empregado pode ser
        /// enviado para o REP. Caso não possa, retorna uma mensagem a qual
        /// sera inserida no log do REP 
        /// </summary>
        /// <param name="nome">Campo Nome do Empregado</param>
        /// <param name="pis">Campo Pis do Empregado</param>
        /// <param name="cartao">Campo Cartão do Empregado</param>
        /// <param name="nomeExibicao">Campo Nome de Exibição do Empregado</param>
        /// <param name="podeMarcarPeloTeclado">Campo booleanp de pode marcar pelo teclado</param>
        /// <param name="senha">Campo Senha do Empregado</param>
        /// <param name="verificaBiometria">Campo bool de verifica biometria</param>
        /// <returns>Mensagem do que pode ter ocorrido de erro</returns>
        public string ValidaParametrosEmpregado(string nome, string pis, string cartao, string nomeExibicao, bool podeMarcarPeloTeclado,
            string senha, bool verificaBiometria)
        {
            // Checks run in a fixed order, and the first failure's message is returned. A row with
            // both a bad name and a duplicate PIS therefore reports only the name. An empty string
            // means accepted. Any exception, from a null argument or a card text that is not a
            // number, returns "Erro de conversão".
            int index = 0;
            int numSenha = 0;
            ulong cartaoConvertido = 0;
            bool conversaoTeste = false;
            try
            {
                string stringTeste;
                UInt64 intTeste;

                stringTeste = (nome.Trim());
                // The name is measured after Trim: 52 characters pass and 53 fail. A name that is
                // empty after trimming is rejected next.
                if (stringTeste.Length > 52) //Tamanho Maximo do campo Nome na tabela Empregado
                    return "Nome do empregado maior que o máximo permitido de 52 caracteres";

                if (stringTeste == string.Empty)
                    return "Nome do empregado não pode ser vazio";

                stringTeste = nomeExibicao.Trim();
                // The display name may have at most 16 characters after trimming. Unlike the name,
                // an empty display name is accepted.
                if (stringTeste.Length > 16) //Tamanho Maximo do campo NomeExibicao na tabela Empregado
                    return "Nome de exibição do empregado maior que o máximo permitido de 16 caracteres";

                // The PIS is left-padded with zeros to 12 characters. PadLeft never shortens, so a
                // 13-digit value stays 13 and fails the length check below. Example: "10000000008"
                // becomes "010000000008".
                stringTeste = pis.Trim().PadLeft(12, '0');
                conversaoTeste = UInt64.TryParse(stringTeste, out cartaoConvertido);

                //teste de validacao do pis
                if (RegistrySingleton.GetInstance().VALIDA_PIS)
                {
                    // With PIS validation on, characters 1 to 11 of the padded text, its last
                    // eleven when it has 12, go to ValidaPIS. A check-digit failure is rejected
                    // only when the numeric value has fewer than 12 digits, that is, when the
                    // padded text starts with zero. Example: "010000000008" checks "10000000008",
                    // which passes.
                    if (ValidaPIS(stringTeste.Substring(1, 11)) == false)
                    {
                        if(Convert.ToInt64(stringTeste).ToString().Length != 12)
                        {
                            return "Pis de empregado inválido";
                        }
                    }  

                    if (stringTeste.Length < 11)
                    {
                            return "Pis de empregado menor que 11 dígitos";
                    }
                }
                
                // Longer input survives padding unchanged, so 13 or more digits end here.
                if (stringTeste.Length > 12)
                    return "Pis de empregado maior que 12 dígitos";

                //verifica se o Pis a ser enviado no momento já foi enviado por outro empregado
                index = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Pis.Trim().PadLeft(12, '0') == stringTeste);
                if (index >= 0)
                    return "Pis de empregado duplicado";

                stringTeste = senha.Trim();
                // The password must be empty, or parse as Int32 and have exactly four characters.
                // "1234" passes, "12a4" fails as invalid, and "123" fails on length.
                conversaoTeste = Int32.TryParse(stringTeste, out numSenha);
                if (!conversaoTeste && stringTeste != String.Empty)
                    return "Senha de empregado inválida";

                if (stringTeste.Length != 4 && stringTeste != String.Empty)
                    return "Senha de empregado diferente que 4 dígitos";

                // The card text is parsed as Int64 and cast to UInt64, and more than 16 digits
                // fails. The card is then compared with the Cartao of every accepted row, zero
                // included. A second employee with card 0 is rejected as "Cartão repetido", which
                // reaches only the general log.
                intTeste = (UInt64)Convert.ToInt64(cartao.Trim());
                if (intTeste.ToString().Length > 16) //Tamanho Maximo do campo Cartão na tabela Empregado
                    return "Cartão com quantidade de dígitos inválidos";

                index = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Cartao == intTeste);
                if (index >= 0)
                    return "Cartão repetido";

                return "";
            }
            catch (Exception ex)
            {
                // Every exception becomes the same message. Callers log it and skip the row, and
                // the original error text is not kept.
                return "Erro de conversão";
            }
        }


        public static bool ValidaCaracteresInvalidos(string caracter, bool autenticacao)
        {
            // Only the first code point of the string is judged, and callers pass one-character
            // substrings. It returns true for codes 44 to 57, A–Z (65–90), a–z (97–122), 192–207,
            // 210–214, 241, 253, 255, space, backspace, 180 and 170, and also for 42 when
            // autenticacao is true. Example: 'A' (65) passes and '@' (64) fails. A lone surrogate
            // half makes ConvertToUtf32 throw, which the validators turn into "Erro de conversão".
            int valor = char.ConvertToUtf32(caracter, 0);

            if (((((((((((((((valor >= 44) && (valor <= 57)) || ((valor >= 65) && (valor <= 90)))
                || ((valor >= 97) && (valor <= 122)))||((valor >= 192) && (valor <= 207)))||((valor >= 210) && (valor <= 214)))||(241 == valor))||(253 == valor))||(255 == valor)) || (32 == valor)) || 
                ('\b' == valor)) || (180 == valor)) || (170 == valor)) //Nova tabela ASCII para nomes do empregado
                || ((valor == 42) && autenticacao)))
                return true;

            return false;
        }

        /// <summary>
        /// VErifica na lista de empregados se o empregado pode ser
        /// enviado para o REP. Caso não possa, retorna uma mensagem a qual
        /// sera inserida no log do REP 
        /// </summary>
        /// <returns>Mensagem do que pode ter ocorrido de erro</returns>
        public string ValidaParametrosEmpregadoRepPlus(string nome, string pis, string cartao, string cartaoProx, string nomeExibicao, bool podeMarcarPeloTeclado,
            string senha, bool verificaBiometria)
        {
            // Runs the same checks in the same order as ValidaParametrosEmpregado, plus character
            // checks on both names, separate bar-code and proximity checks, and the group size
            // limit last. An empty PIS is allowed: it skips padding and the digit check, but still
            // counts as a duplicate of any accepted row whose PIS is also empty.
            int index = 0;
            int numSenha = 0;
            ulong cartaoConvertido = 0;
            bool conversaoTeste = false;
            try
            {
                string stringTeste;
                UInt64 intTeste;

                stringTeste = (nome.Trim());
                if (stringTeste.Length > 52) //Tamanho Maximo do campo Nome na tabela Empregado
                    return "Nome do empregado maior que o máximo permitido de 52 caracteres";

                if (stringTeste == string.Empty)
                    return "Nome do empregado não pode ser vazio";

                //Verificação do Nome do Empregado
                for (int contadorNome = 0; contadorNome < stringTeste.Length; contadorNome++)
                {
                    // Every character of the trimmed name must pass ValidaCaracteresInvalidos with
                    // autenticacao false, so '*' is refused. The whole name goes into the message.
                    if (!ValidaCaracteresInvalidos(stringTeste.Substring(contadorNome, 1), false))
                        return "Caracter inválido no nome do empregado: " + stringTeste + "!";
                }
                //Fim Verificação do Nome do Empregado

                stringTeste = nomeExibicao.Trim();
                if (stringTeste.Length > 16) //Tamanho Maximo do campo NomeExibicao na tabela Empregado
                    return "Nome de exibição do empregado maior que o máximo permitido de 16 caracteres";

                //Verificação do Nome de Exibição do Empregado
                for (int contadorExibe = 0; contadorExibe < stringTeste.Length; contadorExibe++)
                {
                    // The display name gets the same per-character check once its length is within
                    // 16.
                    if (!ValidaCaracteresInvalidos(stringTeste.Substring(contadorExibe, 1), false))
                        return "Caracter inválido no nome " + stringTeste + " de exibição do empregado!";
                }
                //Fim Verificação do Nome de Exibição do Empregado

                stringTeste = pis.Equals("") ? "" : pis.Trim().PadLeft(12, '0');
                // An empty PIS stays empty here instead of becoming twelve zeros. That keeps it
                // out of the check-digit test.
                conversaoTeste = UInt64.TryParse(stringTeste, out cartaoConvertido);

                //teste de validacao do pis
                if (RegistrySingleton.GetInstance().VALIDA_PIS && !stringTeste.Equals(""))
                {
                    // Same check-digit rule as in ValidaParametrosEmpregado, applied only to a
                    // non-empty PIS.
                    if (ValidaPIS(stringTeste.Substring(1, 11)) == false)
                    {
                        if (Convert.ToInt64(stringTeste).ToString().Length != 12)
                        {
                            return "Pis de empregado inválido";
                        }
                    }

                    if (stringTeste.Length < 11)
                    {
                        return "Pis de empregado menor que 11 dígitos";
                    }
                }

                // Lengths above 12 are refused whether or not PIS validation is on.
                if (stringTeste.Length > 12)
                    return "Pis de empregado maior que 12 dígitos";

                // Empty PIS values compare equal, so with two employees without a PIS, the second
                // is a duplicate. The message includes the padded PIS and the word "duplicado".
                index = listaEmpregadoAux.FindIndex(empregadoRepetido => (empregadoRepetido.Pis.Equals("") ? "" : empregadoRepetido.Pis.Trim().PadLeft(12, '0')) == stringTeste);
                if (index >= 0)
                    return "Pis " + stringTeste + " duplicado";

                stringTeste = senha.Trim();
                conversaoTeste = Int32.TryParse(stringTeste, out numSenha);
                // The password rules match ValidaParametrosEmpregado: empty, or exactly four
                // characters that parse as Int32.
                if (!conversaoTeste && stringTeste != String.Empty)
                    return "Senha de empregado inválida";

                if (stringTeste.Length != 4 && stringTeste != String.Empty)
                    return "Senha de empregado diferente que 4 dígitos";

                //Verificação do cartão de barras
                intTeste = (UInt64)Convert.ToInt64(cartao.Trim());
                // The bar-code arrives as the text of a UInt64. It parses unless it exceeds
                // Int64.MaxValue, in which case the catch answers "Erro de conversão". Zero is
                // compared like any other value, so two rows with no bar-code make the second
                // "repetido".
                if (intTeste.ToString().Length > 16) //Tamanho Maximo do campo Cartão na tabela Empregado
                    return "Cartão Barras com quantidade de dígitos inválidos";

                index = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoBarras == intTeste);
                if (index >= 0)
                    return "Cartão Barras " + intTeste + " repetido";
                //Fim Verificação do cartão de barras


                //Verificação do cartão prox
                intTeste = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                // The proximity number follows the same rules as the bar-code: at most 16 digits,
                // and zero compared like any other value.
                if (intTeste.ToString().Length > 16) //Tamanho Maximo do campo Cartão na tabela Empregado
                    return "Cartão Prox com quantidade de dígitos inválidos";

                index = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoProx == intTeste);
                if (index >= 0)
                    return "Cartão Prox " + intTeste + " repetido";
                //Fim Verificação do cartão prox

                //Caso o equipamento tenha mais que 10000 empregados retornar mensagem de erro.
                if (listaEmpregadoAux.Count >= Limites.NUMERO_DE_EMPREGADOS_REP_PLUS)
                {
                    // Once the accepted list reaches Limites.NUMERO_DE_EMPREGADOS_REP_PLUS, every
                    // later row that passed the earlier checks is refused here. The message lacks
                    // "duplicado", so it goes only to the general log.
                    return "Limite máximo de empregados excedidos";
                }

                return "";
            }
            catch (Exception ex)
            {
                return "Erro de conversão";
            }
        }


        /// <summary>
        /// Static so that the static TratarCartaoZerado can call it. Duplicate messages are written
        /// twice, to a per-REP file and to the general file; any other message goes only to the
        /// general file. Every caller in this class ignores the returned value.
        /// </summary>
        public static bool CreateLogFile(string message, bool CpfPisDuplicado, int RepIdSenior)
        {

            string path;
            System.IO.FileStream fs;
            try
            {
                //Caso seja um Pis ou Cpf duplicado, criar um log específico, pois o usuário pode abrir alguma conta a partir da rotina de importação
                if (CpfPisDuplicado)
                {
                    // The path is a LOG folder under the current directory, a subfolder per day
                    // named yyyyMMdd, and a file named with day.month and RepIdSenior. Example:
                    // RepIdSenior 7 gives LOG\<yyyyMMdd>\LOG_<dd.MM>_CPF_PisDuplicado7.txt.
                    // Environment.CurrentDirectory depends on how the process was started.
                    path = Environment.CurrentDirectory + "\\LOG\\" + DateTime.Now.Date.ToString("yyyyMMdd") + "\\LOG_" + DateTime.Now.ToString("dd.MM") + "_CPF_PisDuplicado" + RepIdSenior + ".txt";
                    if (!System.IO.File.Exists(path))
                    {
                        // Opening with FileMode.Append creates an empty file if it does not exist;
                        // the folder is created first.
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                        // The stream is opened only to create the empty file, with a share mode
                        // that lets other readers and writers in. It is disposed as soon as the
                        // empty block ends.
                        using (fs = new System.IO.FileStream(path, System.IO.FileMode.Append, System.IO.FileAccess.Write, FileShare.ReadWrite)) { };
                        fs.Close();
                    }

                    Console.WriteLine(message);
                    // StreamWriter with append set to true adds the message and a newline at the
                    // end of the file. The message is also echoed to the console.
                    StreamWriter file = new StreamWriter(path, true);
                    file.Write(message + Environment.NewLine);
                    file.Close();
                    file = null;
                }

                //Criar Log geral da operação do TopDriver
                path = Environment.CurrentDirectory + "\\LOG\\" + DateTime.Now.Date.ToString("yyyyMMdd") + "\\LOG_" + DateTime.Now.Date.ToString("dd.MM") + "_TOPDRIVER_EXCEPTION.txt";
                // The general exception file sits in the same day folder and receives every
                // message, duplicates included.
                if (!System.IO.File.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                    using (fs = new System.IO.FileStream(path, System.IO.FileMode.Append, System.IO.FileAccess.Write, FileShare.ReadWrite)) { };
                    fs.Close();
                }

                // Duplicate messages reach the console twice, once for each file they are written
                // to.
                Console.WriteLine(message);
                StreamWriter file2 = new StreamWriter(path, true);
                file2.Write(message + Environment.NewLine);
                file2.Close();
                file2 = null;

                return true;
            }
            catch (Exception Ex)
            {
                // Any failure, such as a folder that cannot be created, is written to the Windows
                // event log and returned as false instead of being thrown.
                EventLog.WriteEntry("MIDocShare", "Error in CreateLogFile" + Ex.Message.ToString(), EventLogEntryType.Error, 6000);
                return false;

            }
        }

        /// <summary>
        /// Verifica na lista de empregados se o empregado pode ser
        /// enviado para o equipamento, incluindo a verificação de CPF duplicado.
        /// Caso não possa, retorna uma mensagem a qual sera inserida no log do REP
        /// </summary>
        /// <returns>Mensagem do que pode ter ocorrido de erro</returns>
        public string ValidaParametrosEmpregadoRepPlusSenior(string nome, string pis, string cpf, string cartao, string cartaoProx, string nomeExibicao, bool podeMarcarPeloTeclado,
            string senha, bool verificaBiometria)
        {
            // Same as ValidaParametrosEmpregadoRepPlus with three differences. It adds a CPF
            // duplicate check, leaves zero card numbers out of the card duplicate checks, and
            // names the employee in the duplicate messages with the formatted PIS or CPF.
            int index = 0;
            int numSenha = 0;
            ulong cartaoConvertido = 0;
            bool conversaoTeste = false;
            try
            {
                string stringTeste;
                UInt64 intTeste;

                stringTeste = (nome.Trim());
                if (stringTeste.Length > 52) //Tamanho Maximo do campo Nome na tabela Empregado
                    return "Nome do empregado maior que o máximo permitido de 52 caracteres";

                if (stringTeste == string.Empty)
                    return "Nome do empregado não pode ser vazio";

                //Verificação do Nome do Empregado
                for (int contadorNome = 0; contadorNome < stringTeste.Length; contadorNome++)
                {
                    // Same per-character rule as in the RepPlus check. Callers that clean names
                    // with RemoverCaracteresEspeciais first pass mostly plain letters here.
                    if (!ValidaCaracteresInvalidos(stringTeste.Substring(contadorNome, 1), false))
                        return "Caracter inválido no nome do empregado: " + stringTeste + "!";
                }

                stringTeste = nomeExibicao.Trim();
                if (stringTeste.Length > 16) //Tamanho Maximo do campo NomeExibicao na tabela Empregado
                    return "Nome de exibição do empregado maior que o máximo permitido de 16 caracteres";

                //Verificação do Nome de Exibição do Empregado
                for (int contadorExibe = 0; contadorExibe < stringTeste.Length; contadorExibe++)
                {
                    if (!ValidaCaracteresInvalidos(stringTeste.Substring(contadorExibe, 1), false))
                        return "Caracter inválido no nome " + stringTeste + " de exibição do empregado!";
                }

                stringTeste = pis.Equals("") ? "" : pis.Trim().PadLeft(12, '0');
                conversaoTeste = UInt64.TryParse(stringTeste, out cartaoConvertido);

                //teste de validacao do pis
                if (RegistrySingleton.GetInstance().VALIDA_PIS && !stringTeste.Equals(""))
                {
                    // Same check-digit rule as the other validators, skipped for an empty PIS.
                    if (ValidaPIS(stringTeste.Substring(1, 11)) == false)
                    {
                        if (Convert.ToInt64(stringTeste).ToString().Length != 12)
                        {
                            return "Pis de empregado inválido";
                        }
                    }

                    if (stringTeste.Length < 11)
                    {
                        return "Pis de empregado menor que 11 dígitos";
                    }
                }

                if (stringTeste.Length > 12)
                    return "Pis de empregado maior que 12 dígitos";

                index = listaEmpregadoAux.FindIndex(empregadoRepetido => (empregadoRepetido.Pis.Equals("") ? "" : empregadoRepetido.Pis.Trim().PadLeft(12, '0')) == stringTeste);
                // The PIS in the message is formatted from its numeric value with an 11-digit
                // mask, so the leading pad zero disappears. Example: "010000000008" shows as
                // 100.00000.00-8.
                if (index >= 0)
                    return "PIS - O empregado " + nome.Trim().ToUpper() + " está com o pis duplicado: " + Convert.ToUInt64(stringTeste).ToString("000\\.00000\\.00\\-0") + ", favor verificar";

                //Verificação do CPF, o valor 00000000000 representa CPF vazio
                if (cpf != "00000000000")
                {
                    // "00000000000" counts as no CPF and skips this check. An empty CPF never
                    // matches, because of the emptiness test below. A shorter CPF is zero-padded
                    // to 11 digits, but the accepted rows' Cpf values are compared as stored.
                    stringTeste = cpf.Equals("") ? "" : cpf.Trim().PadLeft(11, '0');
                    index = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Cpf == stringTeste);
                    // The CPF in the message uses an 11-digit mask. Example: 12345678901 shows as
                    // 123.456.789-01.
                    if (index >= 0 && stringTeste != null && !stringTeste.Equals(""))
                        return "CPF - O empregado " + nome.Trim().ToUpper() + " está com o cpf duplicado: " + Convert.ToUInt64(stringTeste).ToString("000\\.000\\.000\\-00") + ", favor verificar";
                }

                stringTeste = senha.Trim();
                conversaoTeste = Int32.TryParse(stringTeste, out numSenha);
                // The password rules are the same as in the other validators: empty, or four
                // characters that parse as Int32.
                if (!conversaoTeste && stringTeste != String.Empty)
                    return "Senha de empregado inválida";

                if (stringTeste.Length != 4 && stringTeste != String.Empty)
                    return "Senha de empregado diferente que 4 dígitos";

                //Verificação do cartão de barras
                intTeste = (UInt64)Convert.ToInt64(cartao.Trim());
                if (intTeste.ToString().Length > 16) //Tamanho Maximo do campo Cartão na tabela Empregado
                    return "Cartão Barras com quantidade de dígitos inválidos";

                // intTeste != 0 inside the predicate makes the search fail for zero, so employees
                // without a bar-code never count as repeated.
                index = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoBarras == intTeste && intTeste != 0);
                if (index >= 0)
                    return "Cartão Barras " + intTeste + " repetido";

                //Verificação do cartão prox
                intTeste = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                if (intTeste.ToString().Length > 16) //Tamanho Maximo do campo Cartão na tabela Empregado
                    return "Cartão Prox com quantidade de dígitos inválidos";

                // The same zero exclusion applies to proximity numbers.
                index = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoProx == intTeste && intTeste != 0);
                if (index >= 0)
                    return "Cartão Prox " + intTeste + " repetido";

                //Caso o equipamento tenha mais que 10000 empregados retornar mensagem de erro.
                if (listaEmpregadoAux.Count >= Limites.NUMERO_DE_EMPREGADOS_REP_PLUS)
                {
                    // The limit message does not contain "duplicado", so it goes only to the
                    // general log.
                    return "Limite máximo de empregados excedidos";
                }

                return "";
            }
            catch (Exception)
            {
                return "Erro de conversão";
            }
        }

        /// <summary>
        /// Valida o dígito verificador do PIS
        /// </summary>
        /// <param name="vrPIS">PIS com 11 dígitos, podendo conter pontos e traço</param>
        /// <returns>Verdadeiro caso o PIS seja válido</returns>
        public static bool ValidaPIS(string vrPIS)
        {
            // Dots, dashes and double slashes are removed, and exactly 11 characters must remain;
            // otherwise the result is false. A non-digit character left over makes int.Parse throw
            // to the caller.
            string pisLimpo = vrPIS.Replace(".", "").Replace("-", "").Replace("//", "");
            int[] digitos = new int[11];
            int[] pesos = new int[] { 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int soma = 0;
            int digitoVerificador = 0;
            long valorMinimo = 9999;

            if (pisLimpo.Length != 11)
                return false;

            for (int i = 0; i < 11; i++)
            {
                digitos[i] = int.Parse(pisLimpo[i].ToString());
            }

            // The first ten digits, read as a number, must be at least 9999. "00000000000" gives 0
            // and fails.
            long numeroBase = long.Parse(pisLimpo.Substring(0, 10));
            if (numeroBase < valorMinimo)
                return false;

            for (int i = 0; i < 10; i++)
            {
                // Each of the first ten digits is multiplied by its weight from the table above,
                // and the products are summed.
                soma += digitos[i] * pesos[i];
            }

            // The check digit is 11 minus the sum mod 11, and the results 10 and 11 become 0.
            // Example: "10000000008" sums to 1×3 = 3, and 11 − 3 = 8 matches the last digit, so it
            // is valid.
            digitoVerificador = 11 - soma % 11;
            if (digitoVerificador > 9)
                digitoVerificador = 0;

            return digitoVerificador == digitos[10];
        }

        /// <summary>
        /// Terminal type codes are gathered as constants so they can serve as case labels in the
        /// switch statements below, which need compile-time constants. Two constants with equal
        /// values used in one switch would not compile.
        /// </summary>
        public struct TipoTerminal
        {
            public const int REP_BIO = (int)ConsultaRep.TipoReader.Biometria;
            public const int REP_BARRAS = (int)ConsultaRep.TipoReader.Barras;
            public const int REP_PROX = (int)ConsultaRep.TipoReader.Proximidade;
            public const int REP_MAGNETICO = (int)ConsultaRep.TipoReader.Magnetico;
            public const int REP_NAO_SELECIONADO = (int)ConsultaRep.TipoReader.NaoSelecionado;

            public const int REP_BIO_BARRAS = (int)ConsultaRep.TipoReader.BiometriaBarras;
            public const int REP_BIO_PROX = (int)ConsultaRep.TipoReader.BiometriaProx;

            //Tipos de Relógio COLETOR
            public const int Inner_Ponto_BIO = (int)ConsultaRep.TipoReader.PontoBiometria;
            public const int Inner_Ponto_Barras = (int)ConsultaRep.TipoReader.PontoBarras;
            public const int Inner_Ponto_Prox = (int)ConsultaRep.TipoReader.PontoProximidade;
            public const int Inner_Ponto_BIO_Barras = (int)ConsultaRep.TipoReader.PontoBiometriaBarras;
            public const int Inner_Ponto_BIO_Prox = (int)ConsultaRep.TipoReader.PontoBiometriaProx;
            public const int Inner_Rep_Plus = (int)ConsultaRep.TipoReader.InnerRepPlus;
            /// <summary>
            /// The INDEX_ values are fixed literals, not enum casts, so they do not change when
            /// ConsultaRep.TipoReader changes.
            /// </summary>
            public const int INDEX_Inner_Rep_Plus = 11;
            public const int Inner_Rep_Plus_Bio_Prox = (int)ConsultaRep.TipoReader.InnerRepPlusBioProx;
            public const int Inner_Rep_Plus_Bio_Barras = (int)ConsultaRep.TipoReader.InnerRepPlusBioBarras;

            //Tipos de Relógio Index - USAR AS CONSTANTES COMO INPUT DO ENUM index do relógio
            public const int INDEX_Inner_Rep_Plus_Bio_Prox = 12;
            public const int INDEX_Inner_Rep_Plus_Bio_Barras = 13;
        }

        public SortableBindingList<GrupoRepXempregados> PesquisarSomenteEmpregadosDoGrupo(int grupoRepId)
        {
            DbDataReader reader = null;
            SortableBindingList<GrupoRepXempregados> listaRetorno = new SortableBindingList<GrupoRepXempregados>();

            // Returns only the link rows of one group, with no ungrouped employees and no employee
            // data. An unknown group gives an empty list.
            string sql = @"SELECT GrupoRepId, EmpregadoID " +
                " FROM GrupoRepXusuario " +
                " WHERE GrupoRepId=@GrupoRepId ";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        GrupoRepXempregados grupoRepEnt = new GrupoRepXempregados();

                        // The same NULL-to-0 mapping as the other link reads.
                        grupoRepEnt.grupoID = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        grupoRepEnt.empregadoId = (reader[1] is DBNull) ? 0 : reader.GetInt32(1);


                        listaRetorno.Add(grupoRepEnt);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        /// <summary>
        /// Exclui uma associação do Banco de Dados
        /// </summary>
        /// <param name="grupoRepEnt">Objeto a ser excluído, deverá conter as informações necessárias para exclusão</param>
        /// <returns>Retorna o número de linhas afetadas</returns>
        public int ExcluirEmpregadoDoGrupo(GrupoRepXempregados grupoRepEnt)
        {
            int returnInt = 0;
            // Deletes the one link matching both ids. If no such link exists, the result is 0,
            // which is not treated as an error.
            string sql = " DELETE FROM GrupoRepXusuario" +
                " WHERE GrupoRepId=@GrupoRepId AND EmpregadoID=@EmpregadoID";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepEnt.grupoID));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", grupoRepEnt.empregadoId));

                    returnInt = this.ExecuteNonQuery(command);
                }
            }

            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            return returnInt;
        }

        public int ExcluirEmpregadoDosGrupos(int empregadoId)
        {
            int returnInt = 0;
            // Removes every group link of the employee but leaves the Empregado row in place.
            string sql = " DELETE FROM GrupoRepXusuario" +
                " WHERE EmpregadoID=@EmpregadoID";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", empregadoId));

                    returnInt = this.ExecuteNonQuery(command);
                }
            }

            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            return returnInt;
        }

        public int ExcluirEmpregadoDeTodosGrupos(int empregadoId)
        {
            int returnInt = 0;
            // Runs the same DELETE as ExcluirEmpregadoDosGrupos, so either method gives the same
            // result.
            string sql = " DELETE FROM GrupoRepXusuario" +
                " WHERE EmpregadoID=@EmpregadoID";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", empregadoId));

                    returnInt = this.ExecuteNonQuery(command);
                }
            }

            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            return returnInt;
        }

        public int ExcluirTodosEmpregadosDoGrupo(int grupoRepId)
        {
            int returnInt = 0;
            // Removes every link of the group, but the employees themselves remain. Those left
            // with no other link then match the ungrouped branch of the union queries for their
            // employer.
            string sql = " DELETE FROM GrupoRepXusuario" +
                " WHERE GrupoRepId=@GrupoRepId";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    returnInt = this.ExecuteNonQuery(command);
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            return returnInt;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados associados a um REP que estão com pedidos de inclusão no log do REP no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public List<Bi.Entidade.Empregado> PesquisarEmpregadosComInstrucaoInclusaoDoGrupo(int RepId, int grupoRepId, 
            int empregadorId, int repIdSenior)
        {
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";

            Empregado empregado = new Empregado();

            // Same two branches as PesquisarEmpregadosDoGrupo, each joined to LogEmpregados and
            // REP, so only employees with an 'I' or 'A' log entry for the given REP are returned.
            // DISTINCT inside each branch folds several log entries for one employee into one row.
            // UNION ALL then joins branches that cannot overlap.
            string sql = @" SELECT DISTINCT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, 
                      Empregado.senha, Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, 
                      Empregado.personId, Empregado.numero, Empregado.numeroProx,Empregado.Teclado,
                      Empregado.numeroBarras, Empregado.duplaVerificacao, Empregado.Cpf 
                       FROM Empregado, LogEmpregados , REP
                       WHERE Empregado.empregadoId in 
                                           (SELECT empregadoId
                                           FROM GrupoRepXusuario 
                                           WHERE GrupoRepId=@GrupoRepId) 
                       AND Empregado.EmpregadoId = LogEmpregados.EmpregadoId 
                       AND REP.RepId = LogEmpregados.RepId 
                       AND REP.RepID = @RepID 
                       AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') 
                       UNION ALL 
                       SELECT DISTINCT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, 
                      Empregado.senha, Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, 
                      Empregado.personId, Empregado.numero , Empregado.numeroProx,Empregado.Teclado,
                      Empregado.numeroBarras, Empregado.duplaVerificacao, Empregado.Cpf  
                       FROM Empregado, LogEmpregados , REP
                       WHERE Empregado.empregadoId in 
                                           (SELECT EmpregadoID 
                                           FROM Empregado 
                                           WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID 
						                      FROM GrupoRepXusuario)
                                           AND EmpregadorId=@EmpregadorId)
                       AND Empregado.EmpregadoId = LogEmpregados.EmpregadoId 
                       AND REP.RepId = LogEmpregados.RepId 
                       AND REP.RepID = @RepID
                       AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') 
                       ORDER BY "+ ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "PIS");

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Three values are bound, for the group, REP and employer placeholders. The
                    // REP placeholder appears in both branches.
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@RepId", RepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1).ToUpper();
                        empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : reader.GetString(2).ToUpper();
                        empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                        empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));
                        empregadoRetorno.DuplaVerificacao = ((reader[12] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(12)));
                        // The CPF is stored as read, with no cleaning.
                        empregadoRetorno.Cpf = (reader[13] is DBNull) ? "" : reader.GetString(13);

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            this.listaEmpregadoAux = listaRetorno;
                            // RepPlus validation on the bar-code and proximity numbers, sharing
                            // this call's result list for duplicate checks.
                            message = this.ValidaParametrosEmpregadoRepPlus
                                (empregadoRetorno.Nome,
                                empregadoRetorno.Pis,
                                empregadoRetorno.CartaoBarras.ToString(),
                                empregadoRetorno.CartaoProx.ToString(),
                                empregadoRetorno.NomeExibicao,
                                false,
                                empregadoRetorno.Senha,
                                empregadoRetorno.VerificaBiometria);
                            if (message != "")
                            {
                                //mensagem de log de erro para o empregado
                                if (message.Contains("duplicado"))
                                {
                                    CreateLogFile(message, true, repIdSenior);
                                }

                                else
                                {
                                    CreateLogFile(message, false, 0);
                                }
                            }
                        }
                        if (message == "")
                        {
                            listaRetorno.Add(empregadoRetorno);
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Same rethrow rule driven by the latest validation message.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }


        /// <summary>
        /// Pesquisa e retorna todos os os empregados associados a um REP que estão com pedidos de inclusão no log do REP no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public List<Bi.Entidade.Empregado> PesquisarEmpregadosComInstrucaoInclusaoDoGrupoAT(int RepId, int grupoRepId, 
            int empregadorId, int repIdSenior)
        {
            string sql = "";
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";


            Empregado empregado = new Empregado();

            // Same query as PesquisarEmpregadosComInstrucaoInclusaoDoGrupo without
            // duplaVerificacao and Cpf, and sorted by Numero instead of PIS.
            sql = @" SELECT DISTINCT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, 
                      Empregado.senha, Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, 
                      Empregado.personId, Empregado.numero, Empregado.numeroProx,Empregado.Teclado,
                      Empregado.numeroBarras
                       FROM Empregado, LogEmpregados , REP
                       WHERE Empregado.empregadoId in 
                                           (SELECT empregadoId
                                           FROM GrupoRepXusuario 
                                           WHERE GrupoRepId=@GrupoRepId) 
                       AND Empregado.EmpregadoId = LogEmpregados.EmpregadoId 
                       AND REP.RepId = LogEmpregados.RepId 
                       AND REP.RepID = @RepID 
                       AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') 
                       UNION ALL 
                       SELECT DISTINCT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, 
                      Empregado.senha, Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, 
                      Empregado.personId, Empregado.numero , Empregado.numeroProx,Empregado.Teclado,
                      Empregado.numeroBarras  
                       FROM Empregado, LogEmpregados , REP
                       WHERE Empregado.empregadoId in 
                                           (SELECT EmpregadoID 
                                           FROM Empregado 
                                           WHERE EmpregadoID NOT IN (SELECT DISTINCT EmpregadoID 
						                      FROM GrupoRepXusuario)
                                           AND EmpregadorId=@EmpregadorId)
                       AND Empregado.EmpregadoId = LogEmpregados.EmpregadoId 
                       AND REP.RepId = LogEmpregados.RepId 
                       AND REP.RepID = @RepID AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') 
                       Order by "+ ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "Numero");

            //Nao modificar o order para Cpf pois isto impactara no coletor Brimeno

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    command.Parameters.Add(this.ValidaInteiro("@RepId", RepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        // Names keep their stored case here, so the RepPlus character check sees
                        // them unchanged.
                        empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1);
                        empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : reader.GetString(2);
                        empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                        empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));

                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            this.listaEmpregadoAux = listaRetorno;
                            // Validated with the RepPlus rules, like the non-AT variant.
                            message = this.ValidaParametrosEmpregadoRepPlus
                                (empregadoRetorno.Nome,
                                empregadoRetorno.Pis,
                                empregadoRetorno.CartaoBarras.ToString(),
                                empregadoRetorno.CartaoProx.ToString(),
                                empregadoRetorno.NomeExibicao,
                                false,
                                empregadoRetorno.Senha,
                                empregadoRetorno.VerificaBiometria);
                            if (message != "")
                            {
                                //mensagem de log de erro para o empregado
                                if (message.Contains("duplicado"))
                                {
                                    CreateLogFile(message, true, repIdSenior);
                                }

                                else
                                {
                                    CreateLogFile(message, false, 0);
                                }
                            }
                        }
                        if (message == "")
                        {
                            listaRetorno.Add(empregadoRetorno);
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Rethrows with the "mensagem" data only after a rejected row.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }



        /// <summary>
        /// Pesquisa e retorna todos os moficações(exclusão) pendentes de empregados associados a um REP no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public List<Bi.Entidade.Empregado> PesquisarEmpregadosComInstrucaoExclusaoDoGrupo(int RepId, int empregadorId)
        {
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";

            Empregado empregado = new Empregado();

            // Reads the PIS of every pending exclusion ('E') for the REP, and requires the REP to
            // belong to the employer. No group filter applies. An employee with several 'E'
            // entries appears once per entry.
            string sql = @" SELECT Pis FROM (LogEmpregados " +
            " INNER JOIN REP ON REP.RepId = LogEmpregados.RepId) " +
                      " WHERE REP.RepId = @RepId " +
                      " AND REP.EmpregadorId=@EmpregadorId " +
                      " AND TipoAtualizacao = 'E' " + 
                      " ORDER BY Pis ";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@RepId", RepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        // Each result is an Empregado with only Pis filled; every other field
                        // keeps its default.
                        empregadoRetorno.Pis = (reader[0] is DBNull) ? "" : reader.GetString(0);

                        listaRetorno.Add(empregadoRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // message is never assigned in this method, so this branch always calls
                // TratarExceptionBase.
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os moficações(exclusão) pendentes de empregados associados a um REP no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public List<Bi.Entidade.Empregado> PesquisarEmpregadosCpfComInstrucaoExclusaoDoGrupo(int RepId, int empregadorId)
        {
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";

            Empregado empregado = new Empregado();

            // Same as the PIS version, returning the Cpf of each pending exclusion, sorted by Cpf.
            string sql = @" SELECT Cpf FROM (LogEmpregados " +
            " INNER JOIN REP ON REP.RepId = LogEmpregados.RepId) " +
                      " WHERE REP.RepId = @RepId " +
                      " AND REP.EmpregadorId=@EmpregadorId " +
                      " AND TipoAtualizacao = 'E' " +
                      " ORDER BY Cpf ";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@RepId", RepId));
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadorId", empregadorId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        // Only Cpf is filled, taken as stored.
                        empregadoRetorno.Cpf = (reader[0] is DBNull) ? "" : reader.GetString(0);

                        listaRetorno.Add(empregadoRetorno);
                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        /// <summary>
        /// Pesquisa e retorna todos os os empregados no equipamento por grupo no Banco de Dados
        /// </summary>
        /// <returns>Lista de empregados associados ao grupo pesquisado '<see cref="Empregado">Empregado</see>' </returns>
        public List<Bi.Entidade.Empregado> PesquisarEmpregadosDoGrupoSenior(int grupoRepId, int empregadorId, int terminalId, string senhaEmpregado, int repIdSenior)
        {
            DbDataReader reader = null;
            List<Bi.Entidade.Empregado> listaRetorno = new List<Bi.Entidade.Empregado>();
            string message = "";

            // Reads group members only, sorted by the card column OrdernarCartao picks for the
            // terminal type. The ORDER BY comes from fixed strings.
            string sql = " SELECT Empregado.empregadoId, Empregado.nome, Empregado.nomeExibicao, Empregado.senha, " +
                "  Empregado.Pis, Empregado.empregadorId, Empregado.verificaBIO, Empregado.personId, numero, numeroProx,Teclado, numeroBarras, cpf " +
                              " FROM Empregado WHERE Empregado.empregadoId in " +
                              "  (SELECT empregadoId " +
                              " FROM GrupoRepXusuario " +
                              " WHERE GrupoRepId=@GrupoRepId) " + OrdernarCartao(terminalId);

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@GrupoRepId", grupoRepId));
                    reader = ExecuteDataReader(command);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoRetorno = new Bi.Entidade.Empregado();

                        empregadoRetorno.EmpregadoId = (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        empregadoRetorno.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1).ToUpper();
                        empregadoRetorno.NomeExibicao = (reader[2] is DBNull) ? "" : reader.GetString(2).ToUpper();
                        // A four-character caller password replaces every employee's stored one.
                        // Otherwise the stored value is kept.
                        if (senhaEmpregado != null && senhaEmpregado.Length==4)
                        {
                            empregadoRetorno.Senha = senhaEmpregado;
                        }
                        else
                        {
                            empregadoRetorno.Senha = (reader[3] is DBNull) ? "" : reader.GetString(3);
                        }
                        empregadoRetorno.Pis = (reader[4] is DBNull) ? "" : reader.GetString(4);
                        // The CPF is found by column name and stored without cleaning.
                        empregadoRetorno.Cpf = (reader[reader.GetOrdinal("cpf")] is DBNull) ? "" : reader.GetString(reader.GetOrdinal("cpf"));
                        empregadoRetorno.EmpregadorId = (reader[5] is DBNull) ? 0 : reader.GetInt32(5);
                        empregadoRetorno.VerificaBiometria = ((reader[6] is DBNull) ? false : Convert.ToBoolean(reader.GetValue(6)));
                        empregadoRetorno.PersonId = (reader[7] is DBNull) ? "" : reader.GetString(7);
                        empregadoRetorno.Cartao = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        empregadoRetorno.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        empregadoRetorno.Teclado = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        empregadoRetorno.CartaoBarras = Convert.ToUInt64((reader[11] is DBNull) ? 0 : reader.GetDecimal(11));

                        // Copies the card matching the terminal's reader into both Cartao and
                        // Teclado: the bar-code for biometric and bar-code types, the proximity
                        // card for proximity types. Other types, such as Inner_Rep_Plus, keep
                        // numero. Example: REP_PROX with numeroProx 555 gives Cartao 555 and
                        // Teclado 555.
                        switch (terminalId)
                        {
                            case TipoTerminal.REP_BIO:
                            case TipoTerminal.REP_BARRAS:
                            case TipoTerminal.REP_BIO_BARRAS:
                            case TipoTerminal.Inner_Ponto_BIO:
                            case TipoTerminal.Inner_Ponto_Barras:
                            case TipoTerminal.Inner_Ponto_BIO_Barras:
                                empregadoRetorno.Cartao = empregadoRetorno.CartaoBarras;
                                empregadoRetorno.Teclado = empregadoRetorno.CartaoBarras;
                                break;
                            case TipoTerminal.REP_PROX:
                            case TipoTerminal.REP_BIO_PROX:
                            case TipoTerminal.Inner_Ponto_Prox:
                            case TipoTerminal.Inner_Ponto_BIO_Prox:
                                empregadoRetorno.Cartao = empregadoRetorno.CartaoProx;
                                empregadoRetorno.Teclado = empregadoRetorno.CartaoProx;
                                break;
                        }

                        // Rows whose chosen card is 0 are dropped without validation or log.
                        if (empregadoRetorno.Cartao > 0)
                        {
                            if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            this.listaEmpregadoAux = listaRetorno;
                            // Uses ValidaParametrosEmpregado, the variant without character
                            // checks, on the chosen card. A duplicate card yields "Cartão
                            // repetido", which goes only to the general log.
                            message = this.ValidaParametrosEmpregado
                                (empregadoRetorno.Nome,
                                empregadoRetorno.Pis,
                                empregadoRetorno.Cartao.ToString(),
                                empregadoRetorno.NomeExibicao,
                                false,
                                empregadoRetorno.Senha,
                                empregadoRetorno.VerificaBiometria);
                            if (message != "")
                            {
                                //mensagem de log de erro para o empregado
                                if (message.Contains("duplicado"))
                                {
                                    CreateLogFile(message, true, repIdSenior);
                                }

                                else
                                {
                                    CreateLogFile(message, false, 0);
                                }
                            }
                        }
                            if (message == "")
                            {
                                listaRetorno.Add(empregadoRetorno);
                            }
                        }

                    }
                }
            }
            catch (OleDbException ex)
            {
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                if (message == "")
                {
                    this.TratarExceptionBase(ex);
                }

                else
                {
                    string str = ex.ToString();
                    ex.Data.Add("mensagem", str);
                    throw;
                }
            }

            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return listaRetorno;
        }

        private static string OrdernarCartao(int TerminalId)
        {
            // Returns an ORDER BY clause with a leading space, so it can be appended straight
            // after the WHERE clause. Its case groups match the switch in
            // PesquisarEmpregadosDoGrupoSenior, so the list is sorted by the same card that method
            // copies into Cartao. Unlisted types sort by numero.
            string OrderBy = " ";

            switch (TerminalId)
            {
                case TipoTerminal.REP_BIO:
                case TipoTerminal.REP_BARRAS:
                case TipoTerminal.REP_BIO_BARRAS:
                case TipoTerminal.Inner_Ponto_BIO:
                case TipoTerminal.Inner_Ponto_Barras:
                case TipoTerminal.Inner_Ponto_BIO_Barras:
                    OrderBy = " Order by NumeroBarras";
                    break;
                case TipoTerminal.REP_PROX:
                case TipoTerminal.REP_BIO_PROX:
                case TipoTerminal.Inner_Ponto_Prox:
                case TipoTerminal.Inner_Ponto_BIO_Prox:
                    OrderBy = " Order by NumeroProx";
                    break;
                default:
                    OrderBy = " Order by numero";
                    break;
            }

            return OrderBy;
        }

        /// <summary>
        /// Exclui um Empregado do Banco de Dados, caso ele nao esteja salvo em algum grupo
        /// </summary>
        /// <param name="empregadoId">ID do empregado</param>
        /// <returns>Retorna o número de linhas afetadas</returns>
        public int ExcluirEmpregadoSemGrupoSenior(int empregadoId)
        {
            int returnInt = 0;
            // Deletes the employee only when no link to any group exists, checked inside the same
            // statement. If a link exists, 0 rows are affected.
            string sql = "Delete from Empregado Where EmpregadoId = @EmpregadoID and " + 
                " (Select Count(*) FROM GrupoRepXusuario " +
                " Where EmpregadoID=@EmpregadoID) = 0 ";

            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", empregadoId));
                    returnInt = this.ExecuteNonQuery(command);
                }
            }
            catch 
            {
            }

            // Failures are swallowed by the empty catch, so 0 means either nothing deleted or an
            // error.
            return returnInt;
        }

        /// <summary>
        /// Exclui um Empregado do Banco de Dados, caso ele nao esteja salvo em algum grupo de REP ativo
        /// </summary>
        /// <param name="empregadoId">ID do empregado</param>
        /// <returns>Retorna o número de linhas afetadas</returns>
        public int ExcluirEmpregadoDoGrupoRepInativo(int empregadoId)
        {
            string sql = "";
            int returnInt = 0;

            try
            {
                // Deletes all links of the employee only if none of their groups is used by an
                // active REP (Ativo = 1). Example: with links to groups 3 and 5 and an active REP
                // on group 5, the count is 1 and nothing is deleted. If no REP of group 3 or 5 is
                // active, both links go.
                sql = "Delete from GrupoRepXUsuario " +
                " Where EmpregadoId = @EmpregadoID AND " + 
                " ( Select Count(*) from Rep " +
                "      Where GrupoRepId IN " +
                "           (Select GrupoRepId from GrupoRepXUsuario " +
                "            Where Empregadoid = @EmpregadoID) and Ativo = 1 " +
                "   ) = 0";

                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    command.Parameters.Add(this.ValidaInteiro("@EmpregadoID", empregadoId));
                    returnInt = this.ExecuteNonQuery(command);
                }

            }

            catch 
            {
            }

            // As in ExcluirEmpregadoSemGrupoSenior, the empty catch hides errors, and the result
            // is the affected-row count or 0.
            return returnInt;
        }
    }
}
