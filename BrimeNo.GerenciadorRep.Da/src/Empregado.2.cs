/*
 * Reads and writes employee rows in the Empregado table, and card numbers in the GrupoRepXusuario
 * link table, for single employees, imported lists and the group screens. Every method builds a
 * parameterized SQL command through ConexaoDao.getInstance().Provedor.Comando and binds values
 * with the inherited Valida* helpers. It then runs the command with ExecuteNonQuery,
 * ExecuteDataReader or RetornarPrimeiroCampo. Most methods route failures to TratarOleExcepTion or
 * TratarExceptionBase and then return whatever count or id they have reached. The list methods
 * raise OnNotificarProgressBar with a running count. Several methods call IniciarTransacao,
 * ComitarTransacao or CancelarTransacao, so they share the transaction state kept by the
 * AcessoBanco base; only InserirListaEmpregadosComID opens its own transaction.
 */
#region NameSpace
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;

using BrimeNo.Framework.Core.EventArgsCustomizados;
using BrimeNo.GerenciadorRep.Ferramentas;

#endregion

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Raised by the list methods with the number of employees handled so far; each raise
        /// passes the event delegate itself as the sender, not this instance.
        /// </summary>
        public event EventHandler<NotificarProgressBarEventArgs> OnNotificarProgressBar;

        public List<Bi.Entidade.Empregado> listaEmpregadoAux = new List<Bi.Entidade.Empregado>();

        #region InserirEmpregadoPorEmpregador
        /// <summary>
        /// Método utilizado para inserir o empregado para o empregador informado
        /// </summary>
        public int InserirEmpregadoPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            // Rows affected by the insert; it stays 0 when the insert throws and the handler
            // returns instead of rethrowing.
            int reg = 0;
            string sql = "";

            // Matricula and cpf are bound below without a size, unlike nome (100), nomeExibicao
            // (16), Pis (12) and PersonId (23).
            sql = "INSERT INTO Empregado (nome, nomeExibicao, Pis,empregadorId,verificaBIO,PersonId,Teclado, Matricula, duplaVerificacao, cpf) VALUES( @nome, @nomeexibicao,@pis,@empregadorid,@verificabio,@personid,@teclado, @Matricula, @duplaVerificacao,@cpf)";

            using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {
                    // Each parameter comes from a Valida* helper picked by column kind: strings
                    // with a maximum size, integers, BIT flags and decimals.
                    cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregadoEnt.EmpregadorId));
                    cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    cmd.Parameters.Add(ValidaString("@Matricula", empregadoEnt.Matricula));                    
                    cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));
                    // ExecuteNonQuery returns the affected row count, so a successful single-row
                    // insert gives 1.
                    reg = ExecuteNonQuery(cmd);

                    if (reg > 0)
                    {
                        // The INSERT does not return the new key, so it is looked up afterwards by
                        // Pis and EmpregadorId and written back into the caller's entity; on a
                        // failed insert EmpregadoId is left as it was.
                        empregadoEnt.EmpregadoId = PesquisarUltimoIdEmpregado(empregadoEnt.Pis, empregadoEnt.EmpregadorId);
                    }


                }
                catch (OleDbException ex)
                {
                    // OLE DB errors and all other errors go to separate handlers; whether the
                    // caller sees an exception or a 0 result depends on those handlers.
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                }

            }

            return reg;

        }
        #endregion

        #region Métodos Utilizados no Importador


        #region InserirListaEmpregados
        /// <summary>
        /// Método que insere lista de empregados
        /// </summary>
        public int InserirListaEmpregados(List<Bi.Entidade.Empregado> listaEmpregados)
        {

            // progressBar counts employees attempted, including failed ones; intFlagBar counts
            // rows since the last batched notification; reg is overwritten on each row.
            int reg = 0;
            int totalInseridos = 0;
            int progressBar = 0;
            int intFlagBar = 0;

            // Same column list as the single insert, but Cpf is limited to 11 characters and
            // matricula is bound as a decimal.
            string sql = "INSERT INTO Empregado (nome, nomeExibicao, Pis,empregadorId,verificaBIO,personId,Teclado,matricula, duplaVerificacao, Cpf) VALUES( @nome, @nomeexibicao,@pis,@empregadorid,@verificabio,@personid,@teclado,@matricula, @duplaVerificacao, @Cpf)";
            try
            {
                // A failure on one employee is caught inside the loop, so the remaining employees
                // are still processed.
                foreach (Bi.Entidade.Empregado empregadoEnt in listaEmpregados)
                {
                    progressBar++;

                    try
                    {
                        // A new command per employee keeps parameters from accumulating, and the
                        // using block disposes it each time.
                        using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                        {

                            cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                            cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                            cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                            cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregadoEnt.EmpregadorId));
                            cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                            cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                            cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                            cmd.Parameters.Add(ValidaDecimal("@matricula", empregadoEnt.Matricula));
                            cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                            cmd.Parameters.Add(ValidaString("@Cpf", empregadoEnt.Cpf, 11));


                            reg = ExecuteNonQuery(cmd);

                            // Only rows the database actually inserted are counted; a rejected row
                            // is handled by the inner catch and leaves totalInseridos unchanged.
                            if (reg > 0)
                            {
                                totalInseridos++;
                                empregadoEnt.EmpregadoId = PesquisarUltimoIdEmpregado(empregadoEnt.Pis, empregadoEnt.EmpregadorId);
                            }

                            #region Progress Bar

                            // intFlagBar climbs from 0 and fires when it equals 1000, then resets.
                            // Worked example: with no failures, the first batched event carries
                            // progressBar 1001 and the next carries 2002. The check runs only when
                            // ExecuteNonQuery did not throw.
                            if (intFlagBar == 1000)
                            {
                                if (OnNotificarProgressBar != null)
                                {
                                    NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                                    OnNotificarProgressBar(OnNotificarProgressBar, args);
                                }

                                intFlagBar = 0;
                            }
                            else
                            {
                                intFlagBar++;
                            }

                            #endregion
                        }
                    }
                    catch (OleDbException ex)
                    {
                        TratarOleExcepTion(ex);
                    }
                    catch (Exception ex)
                    {
                        TratarExceptionBase(ex);
                    }



                    #region Progress Bar

                    // Sits outside the inner try, so it fires after every employee whether or not
                    // the insert succeeded. A subscriber sees 1, 2, 3 and so on, and on a batched
                    // row it sees the same count twice.
                    if (OnNotificarProgressBar != null)
                    {
                        NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                        OnNotificarProgressBar(OnNotificarProgressBar, args);
                    }

                    #endregion
                }
            }
            catch (Exception)
            {
                // Reached only by an exception that escapes the per-row handlers; the transaction
                // is cancelled and the exception rethrown.
                CancelarTransacao();
                throw;
            }
            finally
            {
                // Runs on every exit, including after the cancellation above.
                ComitarTransacao();
            }
            // Returns the number inserted, not the number attempted; an empty list returns 0 after
            // the commit.
            return totalInseridos;
        }
        #endregion

        #region AlterarListaEmpregados
        /// <summary>
        /// Updates each listed employee matched by its Pis and EmpregadorId, with per-row error
        /// handling and progress events in the same pattern as InserirListaEmpregados. Matricula is
        /// not in the SET list, so it keeps its stored value.
        /// </summary>
        public int AlterarListaEmpregados(List<Bi.Entidade.Empregado> listaEmpregados)
        {
            int reg = 0;
            int totalAlterados = 0;
            int progressBar = 0;
            int intFlagBar = 0;

            string sql = "";

            // The same entity supplies both the SET values and the WHERE values. Pis and
            // empregadorId are therefore rewritten with the values the row was matched on.
            sql = "UPDATE Empregado SET nome = @nome, nomeExibicao = @nomeexibicao , Pis = @pis ,empregadorId = @empregadorid,verificaBIO = @verificabio,personId = @personid,Teclado = @teclado, duplaVerificacao = @duplaVerificacao, Cpf = @Cpf" +
                   "  WHERE Pis = @pisWhere and EmpregadorId = @empregadoridWhere";
            try
            {

                foreach (Bi.Entidade.Empregado empregadoEnt in listaEmpregados)
                {
                    progressBar++;
                    try
                    {
                        using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                        {
                            cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                            cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                            cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                            cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregadoEnt.EmpregadorId));
                            cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                            cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                            cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                            cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                            cmd.Parameters.Add(ValidaString("@Cpf", empregadoEnt.Cpf, 11));
                            cmd.Parameters.Add(ValidaString("@pisWhere", empregadoEnt.Pis, 20));
                            cmd.Parameters.Add(ValidaObjeto("@empregadoridWhere", empregadoEnt.EmpregadorId));
                            // The id is looked up by Pis before the update runs and stored in the
                            // entity, because UPDATE returns no key. This happens even when the
                            // update then matches no row.
                            empregadoEnt.EmpregadoId = PesquisarIdEmpregadoPorPis(empregadoEnt.Pis, empregadoEnt.EmpregadorId);
                            reg = ExecuteNonQuery(cmd);

                            if (reg > 0)
                            {
                                // Counts employees whose update touched at least one row; a row
                                // matched twice by the same pair still adds only 1.
                                totalAlterados++;

                            }

                            #region Progress Bar

                            if (intFlagBar == 1000)
                            {
                                if (OnNotificarProgressBar != null)
                                {
                                    NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                                    OnNotificarProgressBar(OnNotificarProgressBar, args);
                                }

                                intFlagBar = 0;
                            }
                            else
                            {
                                intFlagBar++;
                            }

                            #endregion
                        }
                    }
                    catch (OleDbException ex)
                    {
                        TratarOleExcepTion(ex);
                    }
                    catch (Exception ex)
                    {
                        TratarExceptionBase(ex);
                    }




                    #region Progress Bar

                    if (OnNotificarProgressBar != null)
                    {
                        NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                        OnNotificarProgressBar(OnNotificarProgressBar, args);
                    }

                    #endregion
                }
            }
            catch
            {
                // Rethrows without cancelling the transaction; the finally below commits in every
                // case.
                throw;
            }
            finally
            {
                ComitarTransacao();
            }

            return totalAlterados;
        }
        #endregion

        #region ExcluirListaEmpregados
        /// <summary>
        /// Método que deleta uma lista de empregados
        /// Aviso: Não apaga o EmpregadoGrupo de acordo com os parametros informados pelo usuario
        /// </summary>
        public int ExcluirListaEmpregados(List<Bi.Entidade.Empregado> listaEmpregados)
        {
            // Unlike the insert and update lists, this method neither commits nor cancels a
            // transaction.
            int reg = 0;
            int totalExcluidos = 0;
            int progressBar = 0;
            int intFlagBar = 0;

            // Every row with the given Pis and EmpregadorId is removed. If two rows share the
            // pair, both go and totalExcluidos still rises by 1.
            string sql = "DELETE FROM Empregado WHERE PIS = @pis and EmpregadorId = @empregadorid";
            try
            {
                foreach (Bi.Entidade.Empregado empregadoEnt in listaEmpregados)
                {
                    progressBar++;

                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        // Parameters are built outside the inner try, so an exception here reaches
                        // the outer catch, which rethrows and stops the loop.
                        cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 20));
                        cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                        try
                        {
                            reg = ExecuteNonQuery(cmd);

                            if (reg > 0)
                            {
                                totalExcluidos++;
                            }

                            #region Progress Bar

                            if (intFlagBar == 1000)
                            {
                                if (OnNotificarProgressBar != null)
                                {
                                    NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                                    OnNotificarProgressBar(OnNotificarProgressBar, args);
                                }

                                intFlagBar = 0;
                            }
                            else
                            {
                                intFlagBar++;
                            }

                            #endregion
                        }
                        catch (OleDbException ex)
                        {
                            TratarOleExcepTion(ex);
                        }
                        catch (Exception ex)
                        {
                            TratarExceptionBase(ex);
                        }



                        #region Progress Bar

                        // Fires after each employee, as in the other list methods, whether or not
                        // the delete succeeded.
                        if (OnNotificarProgressBar != null)
                        {
                            NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                            OnNotificarProgressBar(OnNotificarProgressBar, args);
                        }

                        #endregion
                    }

                }
            }
            catch (Exception)
            {

                // Plain rethrow, with no transaction call in this method.
                throw;
            }
            return totalExcluidos;
        }
        #endregion

        #region InserirListaEmpregadosComID
        /// <summary>
        /// Insere lista de empregados com o ID do Empregado
        /// </summary>
        public int InserirListaEmpregadosComID(List<Bi.Entidade.Empregado> listaEmpregados)
        {
            // Imports employees with the ids they already carry, then reseeds the identity so
            // automatic numbering continues after the largest id. The insert loop runs inside a
            // transaction it opens itself; the MAX query and the reseed run after that transaction
            // has been committed.
            int reg = 0;
            int totalInseridos = 0;
            int progressBar = 0;
            DbDataReader reader = null;
            int intFlagBar = 0;

            string strSql = "";
            string strSql1 = "";
            string strSqlOff = "";
            string sqlReader = "";
            string sqlReseedIdentity = "";
            int codEmpregado = 0;



            // Opened before any insert; the finally after the loop commits it.
            IniciarTransacao();


            strSql1 = "SET IDENTITY_INSERT [GerenciadorInnerRep].[dbo].[Empregado] ON ";



            // Unlike the other inserts, empregadoId is supplied explicitly, and Matricula is not
            // in the column list.
            strSql = "INSERT INTO Empregado (nome, nomeExibicao, Pis,empregadorId,verificaBIO,personId,empregadoId,Teclado,duplaVerificacao, Cpf) VALUES( @nome, @nomeexibicao,@pis,@empregadorid,@verificabio,@personid,@empregadoid,@teclado,@duplaVerificacao, @Cpf)";



            strSqlOff = " SET IDENTITY_INSERT [GerenciadorInnerRep].[dbo].[Empregado] OFF ";

            string sqlCon = strSql1 + strSql + strSqlOff;



            // Reads the largest id after the import; the reseed below is based on it.
            sqlReader = "SELECT MAX(empregadoId) FROM Empregado";

            // Completed with the id once the MAX query has run.
            sqlReseedIdentity = "DBCC CHECKIDENT (Empregado, RESEED, ";

            try
            {
                // Lets explicit empregadoId values be written. It must come before the first
                // insert, and the matching HabilitarAutonumeracao is reached only if the loop
                // finishes without an escaping exception.
                DesabilitarAutonumeracao("Empregado");

                foreach (Bi.Entidade.Empregado empregadoEnt in listaEmpregados)
                {
                    progressBar++;

                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                    {
                        cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                        cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                        cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                        cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregadoEnt.EmpregadorId));
                        cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                        cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                        // The entity's own id is written as the key, so the caller must fill
                        // EmpregadoId before the call.
                        cmd.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));
                        cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                        cmd.Parameters.Add(ValidaDecimal("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                        // Cpf is allowed 14 characters here, against 11 in the other list methods.
                        cmd.Parameters.Add(ValidaString("@Cpf", empregadoEnt.Cpf,14));

                        try
                        {
                            reg = ExecuteNonQuery(cmd);

                            if (reg > 0)
                            {
                                totalInseridos++;
                            }
                            #region Progress Bar

                            // Batched event after 1000 rows since the last one, only when the
                            // insert did not throw; the event below fires for every employee.
                            if (intFlagBar == 1000)
                            {
                                if (OnNotificarProgressBar != null)
                                {
                                    NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                                    OnNotificarProgressBar(OnNotificarProgressBar, args);
                                }

                                intFlagBar = 0;
                            }
                            else
                            {
                                intFlagBar++;
                            }

                            #endregion
                        }
                        catch (OleDbException ex)
                        {
                            TratarOleExcepTion(ex);
                        }
                        catch (Exception ex)
                        {
                            TratarExceptionBase(ex);
                        }

                        #region Progress Bar

                        if (OnNotificarProgressBar != null)
                        {
                            NotificarProgressBarEventArgs args = new NotificarProgressBarEventArgs(progressBar);

                            OnNotificarProgressBar(OnNotificarProgressBar, args);
                        }

                        #endregion

                    }
                }
                HabilitarAutonumeracao("Empregado");
            }
            catch (Exception)
            {
                // An exception escaping the loop skips HabilitarAutonumeracao, cancels the
                // transaction and is rethrown; the finally still runs the commit.
                CancelarTransacao();
                throw;
            }
            finally
            {
                ComitarTransacao();
            }

            // This runs only when the insert phase did not throw, and it runs outside the
            // committed transaction.
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlReader))
                {
                    reader = ExecuteDataReader(cmd);

                    // MAX yields a single row, so the loop sets codEmpregado once. If the read
                    // fails and the handlers return, codEmpregado stays 0.
                    while (reader.Read())
                    {
                        codEmpregado = reader.GetInt32(0);

                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                // The using block disposes only the command, so the reader is closed here on every
                // path.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // Worked example: a largest id of 250 gives "DBCC CHECKIDENT (Empregado, RESEED,
            // 250)". Under SQL Server reseed rules with an increment of 1, the next automatic id
            // is then 251.
            sqlReseedIdentity = sqlReseedIdentity + codEmpregado.ToString() + ")";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlReseedIdentity))
                {
                    ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }


            // Reports inserted rows only; a failed reseed does not change the result.
            return totalInseridos;

        }
        #endregion


        #endregion

        #region Métodos Utilizados no CadastroUsuarioSeniorWEM

        #region InserirEmpregadoPorEmpregadorSenior

        /// <summary>
        /// Single insert used by the Senior registration. Matricula is not inserted, and the method
        /// commits its own pending transaction after success.
        /// </summary>
        public int InserirEmpregadoPorEmpregadorSenior(Bi.Entidade.Empregado empregadoEnt)
        {
            int reg = 0;
            string sql = "";

            sql = @"INSERT INTO Empregado (nome,
                                                 nomeExibicao, Pis,empregadorId,verificaBIO,
                                                 PersonId,Teclado,
                                                 duplaverificacao,cpf) 
                                           VALUES(@nome,@nomeexibicao,@pis,@empregadorid,@verificabio,
                                                 @personid,@teclado,
                                                 @duplaverificacao, @cpf)";

            using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
            {
                try
                {



                    cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    cmd.Parameters.Add(ValidaInteiro("@empregadorid", empregadoEnt.EmpregadorId));
                    cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));

                    cmd.Parameters.Add(ValidaBIT("@duplaverificacao", empregadoEnt.DuplaVerificacao));

                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));


                    reg = ExecuteNonQuery(cmd);

                    // The new id comes from the highest empregadoId for this employer and Pis.
                    if (reg > 0)
                        empregadoEnt.EmpregadoId = PesquisarUltimoIdEmpregadoSenior(empregadoEnt);

                    // Committed only after a successful insert and id lookup. On an exception
                    // neither a commit nor a cancel is made here.
                    ComitarTransacao();
                }
                catch (OleDbException ex)
                {
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    TratarExceptionBase(ex);
                }

            }

            return reg;
        }

        #endregion

        #region PesquisarUltimoIdEmpregadoSenior
        /// <summary>
        /// Returns the highest empregadoId among rows with this EmpregadorId and Pis, or 0 when no
        /// value comes back or the query fails and the handlers return.
        /// </summary>
        public int PesquisarUltimoIdEmpregadoSenior(Bi.Entidade.Empregado empregadoEnt)
        {
            int operacao = 0;
            object temp = null;
            string sql = "";

            sql = "SELECT Max(empregadoId) FROM Empregado  Where EmpregadorId = @empregadorid  AND Pis = @pis";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis,12));



                    // RetornarPrimeiroCampo supplies the first column of the first row: here, the
                    // MAX value.
                    temp = RetornarPrimeiroCampo(cmd);

                    if (temp != null)
                    {
                        // A direct cast, so the returned value must be a boxed int.
                        operacao = (int)temp;
                    }
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            return operacao;
        }
        #endregion

        #region AtualizarEmpregadoSenior
        /// <summary>
        /// Updates an employee located by empregadoId alone. empregadorId is not in the SET list,
        /// so the employer link never changes here.
        /// </summary>
        public int AtualizarEmpregadoSenior(Bi.Entidade.Empregado empregadoEnt)
        {
            int reg = 0;
            string sql = "";

            sql = @"UPDATE Empregado SET 
                          nome = @nome,
                          nomeExibicao = @nomeexibicao,
                          pis = @pis,
                          verificaBIO = @verificabio,
                          personId = @personid,
                          Teclado = @teclado,
                          Matricula = @Matricula,
                         duplaVerificacao = @duplaVerificacao,
                         cpf = @cpf
                         WHERE empregadoId = @empregadoid ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@nome", empregadoEnt.Nome, 100));
                    cmd.Parameters.Add(ValidaString("@nomeexibicao", empregadoEnt.NomeExibicao, 16));
                    cmd.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 12));
                    cmd.Parameters.Add(ValidaBIT("@verificabio", empregadoEnt.VerificaBiometria));
                    cmd.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId, 23));
                    cmd.Parameters.Add(ValidaDecimal("@teclado", empregadoEnt.Teclado));
                    cmd.Parameters.Add(ValidaString("@Matricula", empregadoEnt.Matricula));
                    cmd.Parameters.Add(ValidaBIT("@duplaVerificacao", empregadoEnt.DuplaVerificacao));
                    cmd.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf));

                // The key must already be in the entity, for example from
                // InserirEmpregadoPorEmpregadorSenior; with an id that matches nothing, the method
                // returns 0.
                cmd.Parameters.Add(ValidaInteiro("@empregadoid", empregadoEnt.EmpregadoId));
                    reg = ExecuteNonQuery(cmd);
                }
                }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            return reg;
        }
        #endregion

        #region RemoverCartaoBarrasSenior
        /// <summary>
        /// Clears the bar-code card number in GrupoRepXusuario for one group. A row changes only
        /// when its stored number equals the entity's CartaoBarras and its employee has the
        /// entity's PersonId.
        /// </summary>
        public int RemoverCartaoBarrasEmpSenior(Bi.Entidade.Empregado empregadoEnt, int grupoRepId)
        {
            int reg = 0;
            string sql = "";

            // Other groups and other card types are left alone. The result is 0 when the stored
            // number already differs, for example after an earlier call.
            sql = @"Update GrupoRepXusuario
                            set numeroBarras = 0 
                          Where 
                            GrupoRepId = @grupoRepId AND
                            numeroBarras = @numeroBarras
                            And EmpregadoID in 
                                    (Select EmpregadoID from Empregado Where personId = @personId)";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaInteiro("@grupoRepId", grupoRepId));
                    cmd.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));
                    cmd.Parameters.Add(ValidaDecimal("@numeroBarras", empregadoEnt.CartaoBarras));

                    reg = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return reg;

        }
        #endregion

        #region RemoverCartaoProximidadeSenior
        /// <summary>
        /// Same rule as RemoverCartaoBarrasEmpSenior, applied to the proximity number: the link row
        /// for the group is zeroed only when numeroProx equals the entity's CartaoProx.
        /// </summary>
        public int RemoverCartaoProxEmpSenior(Bi.Entidade.Empregado empregadoEnt, int grupoRepId)
        {
            int reg = 0;
            string sql = "";

            sql = @"Update GrupoRepXusuario
                            set numeroProx = 0 
                            Where 
                            GrupoRepId = @grupoRepId AND
                            numeroProx = @numeroProx
                            And EmpregadoID in (Select EmpregadoID from Empregado Where personId = @personId)";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    cmd.Parameters.Add(ValidaInteiro("@grupoRepId", grupoRepId));
                    cmd.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));
                    cmd.Parameters.Add(ValidaDecimal("@numeroProx", empregadoEnt.CartaoProx));
                    reg = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return reg;
        }
        #endregion

        #region RemoverCartaoSmartSenior
        /// <summary>
        /// Same rule applied to the smart-card column numero, matched against the entity's Cartao
        /// for one group and PersonId.
        /// </summary>
        public int RemoverCartaoSmartEmpSenior(Bi.Entidade.Empregado empregadoEnt, int grupoRepId)
        {
            int reg = 0;
            string sql = "";

            sql = @"UPDATE GrupoRepXusuario
                         SET numero = 0
                       WHERE GrupoRepId = @grupoRepId
                         AND numero = @numero
                         AND EmpregadoID IN
                             (SELECT EmpregadoID
                                FROM Empregado
                               WHERE personId = @personId)";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaInteiro("@grupoRepId", grupoRepId));
                    cmd.Parameters.Add(ValidaDecimal("@numero", empregadoEnt.Cartao));
                    cmd.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));

                    reg = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return reg;
        }

        #endregion     
        #region PesquisarEmpregadosPorEmpregadorSenior
        /// <summary>
        /// Returns the employees linked to one rep group. Card numbers and the password come from
        /// the link row, and everything else comes from Empregado. An employee with no link row for
        /// that group is not returned.
        /// </summary>
        public virtual SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorSenior(int grupoRepId)
        {
            DbDataReader reader = null;
            SortableBindingList<Bi.Entidade.Empregado> lista = new SortableBindingList<Bi.Entidade.Empregado>();

            // The reads below go by column position, so this select order and the ordinals must
            // change together.
            string sql = @"SELECT  E.empregadoId,
                                      E.nome,
                                      E.Pis,
                                      E.nomeExibicao,
                                      G.numero,
                                      G.senha,
                                      E.verificaBIO,
                                      E.PersonId,
                                      E.Teclado,
                                      G.NumeroProx,
                                      G.NumeroBarras,
                                      E.empregadorId,
                                      E.duplaVerificacao,
                                      E.CPF
                              FROM Empregado E Inner Join GrupoRepxUsuario G
                              ON E.empregadoId = G.empregadoId
                              WHERE GrupoRepId = @GrupoRepId";
            try
            {



                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {

                    cmd.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoRepId));

                    reader = ExecuteDataReader(cmd);

                    while (reader.Read())
                    {
                        Bi.Entidade.Empregado empregadoEnt = new Bi.Entidade.Empregado();
                        empregadoEnt.EmpregadoId = reader.GetInt32(0);
                        // Null text columns become empty strings; names are upper-cased before
                        // they are stored.
                        empregadoEnt.Nome = (reader[1] is DBNull) ? "" : reader.GetString(1).ToUpper();
                        // The raw Pis is passed through FormatarPis, and a null becomes an empty
                        // string first.
                        empregadoEnt.Pis = FormatarPis((reader[2] is DBNull) ? "" : reader.GetString(2));
                        empregadoEnt.NomeExibicao = (reader[3] is DBNull) ? "" : reader.GetString(3).ToUpper();
                        // Decimal card numbers become UInt64, and a null becomes 0.
                        empregadoEnt.Cartao = Convert.ToUInt64((reader[4] is DBNull) ? 0 : reader.GetDecimal(4));
                        empregadoEnt.Senha = (reader[5] is DBNull) ? "" : reader.GetString(5);
                        // A null BIT flag reads as false; any other value goes through
                        // Convert.ToBoolean.
                        empregadoEnt.VerificaBiometria = !(reader[6] is DBNull) && (Convert.ToBoolean(reader.GetValue(6)));
                        empregadoEnt.PersonId = ((reader[7] is DBNull) ? "" : reader.GetString(7));
                        empregadoEnt.Teclado = Convert.ToUInt64((reader[8] is DBNull) ? 0 : reader.GetDecimal(8));
                        empregadoEnt.CartaoProx = Convert.ToUInt64((reader[9] is DBNull) ? 0 : reader.GetDecimal(9));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64((reader[10] is DBNull) ? 0 : reader.GetDecimal(10));
                        // Read without a null check, like EmpregadoId in the first column.
                        empregadoEnt.EmpregadorId = reader.GetInt32(11);
                        empregadoEnt.DuplaVerificacao = !(reader[12] is DBNull) && (Convert.ToBoolean(reader.GetValue(12)));
                        // The CPF is reduced to digits, as in the other queries.
                        empregadoEnt.Cpf = (reader[13] is DBNull) ? "" : empregadoEnt.somentenumeros(reader.GetString(13));



                        lista.Add(empregadoEnt);


                    }
                }
            }
            catch (OleDbException ex)
            {
                // The error is tagged with a message from Resources under the key "mensagem" and
                // passed to the Enterprise Library exception policy "Politica Da". The policy's
                // answer decides whether it is rethrown or the partial list is returned.
                string msg = Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Same handling for non-OLE DB errors, with the unexpected-error message.
                string msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // Closes the reader on every path, including after a handled error.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // Holds every row read before any failure, or is empty when the group has no linked
            // employees.
            return lista;
        }
        #endregion

        #endregion


    }
}
