/*
 * Manages the MultiGerenciador table, whose rows are keyed by machine name and carry four flags:
 * AtualizaArquivoAFD, AtualizaEmpregado, AtualizaEmpregador and AtualizaRep. VerificarExistencia
 * and PesquisarMultiGerenciador read a machine's row, InserirMultiGerenciador and
 * AlterarMultiGerenciador write one, and ExcluirMultiGerenciador removes it. AtualizarArquivoAFD,
 * AtualizaEmpregado, AtualizaEmpregador and AtualizaRep have no WHERE clause, so each sets its
 * flag to true in every row at once. Errors go to TratarOleExcepTion or TratarExceptionBase in
 * AcessoBanco. When those return without throwing, each method returns its default of false, null
 * or 0.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    public class MultiGerenciadorDAO : AcessoBanco
	{


        public MultiGerenciadorDAO()
            : base()
			{}

        /// <summary>
        /// Returns true when at least one row has the given name, so a count of 2 for a duplicated
        /// name also gives true.
        /// </summary>
        public bool VerificarExistencia(string NomeMaquina)
        {
            DbDataReader DbDataReader = null;
            bool ret = false;
            string query = "SELECT Count(NomeMaquina) " +
                               " FROM MultiGerenciador " +
                               " WHERE NomeMaquina=@NomeMaquina";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // The name is bound with a length of 255, as in the insert, alter and delete
                    // methods, but not in PesquisarMultiGerenciador.
                    SqlCommand.Parameters.Add(this.ValidaString("@NomeMaquina", NomeMaquina, 255));
                    DbDataReader = this.ExecuteDataReader(SqlCommand);

                    if (DbDataReader.Read())
                    {
                        int qtd = 0;
                        // COUNT always yields one row, so Read is true even for an unknown name,
                        // and qtd is then 0. The DBNull guard also falls back to 0.
                        qtd = DbDataReader[0] is DBNull ? 0 : DbDataReader.GetInt32(0);

                        if (qtd > 0)
                        {
                            ret = true;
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
                this.TratarExceptionBase(ex);
            }
            finally
            {
                // The using disposes only the command, so the reader is closed here. It stays null
                // when ExecuteDataReader threw.
                if (DbDataReader != null)
                {
                    DbDataReader.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first matching row as an entity, or null when no row matches or an error was
        /// handled.
        /// </summary>
        public MultiGerenciador PesquisarMultiGerenciador(String NomeMaquina)
        {
            DbDataReader DbDataReader = null;
            MultiGerenciador multiGerenciadorEnt = null;
            string query = "SELECT NomeMaquina," +
						   " AtualizaArquivoAFD," +
						   " AtualizaEmpregado," +
						   " AtualizaEmpregador," +
						   " AtualizaRep " +
						   " FROM MultiGerenciador " +
						   " WHERE NomeMaquina=@NomeMaquina";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    SqlCommand.Parameters.Add(this.ValidaString("@NomeMaquina", NomeMaquina));
                    DbDataReader = this.ExecuteDataReader(SqlCommand);

                    if (DbDataReader.Read())
                    {
                        multiGerenciadorEnt = new MultiGerenciador();

                        // The stored name comes back upper-cased and trimmed, so " pc01 " is
                        // returned as "PC01", while the lookup used the name exactly as passed.
                        multiGerenciadorEnt.NomeMaquina = DbDataReader[0] is DBNull ? "" : DbDataReader.GetString(0).ToUpper().Trim();
                        // A NULL flag reads as false. Convert.ToBoolean accepts a bit or numeric
                        // column value, and any nonzero number gives true.
                        multiGerenciadorEnt.AtualizaArquivoAFD = DbDataReader[1] is DBNull ? false : Convert.ToBoolean(DbDataReader.GetValue(1));
                        multiGerenciadorEnt.AtualizaEmpregado = DbDataReader[2] is DBNull ? false : Convert.ToBoolean(DbDataReader.GetValue(2));
                        multiGerenciadorEnt.AtualizaEmpregador = DbDataReader[3] is DBNull ? false : Convert.ToBoolean(DbDataReader.GetValue(3));
                        multiGerenciadorEnt.AtualizaRep = DbDataReader[4] is DBNull ? false : Convert.ToBoolean(DbDataReader.GetValue(4));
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
                if (DbDataReader != null)
                {
                    DbDataReader.Close();
                }
            }

            return multiGerenciadorEnt;
        }

        /// <summary>
        /// Inserts without checking for a row with the same name; VerificarExistencia is the check
        /// for that. Returns the affected row count: 1 on success, or 0 when an error was handled.
        /// </summary>
        public int InserirMultiGerenciador(MultiGerenciador multiGerenciadorEnt)
        {
            string sql = "";
            int ret = 0;

            sql = "INSERT INTO MultiGerenciador (NomeMaquina," +
						                     "AtualizaArquivoAFD," +
						                     "AtualizaEmpregado," +
						                     "AtualizaEmpregador," +
						                     "AtualizaRep) " +
					     " VALUES (@NomeMaquina," +
						          "@AtualizaArquivoAFD," +
						          "@AtualizaEmpregado," +
						          "@AtualizaEmpregador," +
						          "@AtualizaRep)";

            try
            {

                using (DbCommand com = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Parameters are added in the order their placeholders appear in the SQL. This
                    // keeps binding correct if the provider binds by position, as OleDb does.
                    com.Parameters.Add(this.ValidaString("@NomeMaquina", multiGerenciadorEnt.NomeMaquina, 255));
                    com.Parameters.Add(this.ValidaBIT("@AtualizaArquivoAFD", multiGerenciadorEnt.AtualizaArquivoAFD));
                    com.Parameters.Add(this.ValidaBIT("@AtualizaEmpregado", multiGerenciadorEnt.AtualizaEmpregado));
                    com.Parameters.Add(this.ValidaBIT("@AtualizaEmpregador", multiGerenciadorEnt.AtualizaEmpregador));
                    com.Parameters.Add(this.ValidaBIT("@AtualizaRep", multiGerenciadorEnt.AtualizaRep));                    

                    ret = ExecuteNonQuery(com);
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
            return ret;
        }

        /// <summary>
        /// NomeMaquina appears only in the WHERE clause, so this method cannot rename a machine. It
        /// returns the rows updated, which is 0 when no row has that name.
        /// </summary>
        public int AlterarMultiGerenciador(MultiGerenciador MultiGerenciadorEnt)
        {
            int ret = 0;
            string query = "UPDATE MultiGerenciador SET " +
                           " AtualizaArquivoAFD=@AtualizaArquivoAFD, " +
                           " AtualizaEmpregado=@AtualizaEmpregado, " +
                           " AtualizaEmpregador=@AtualizaEmpregador, " +
                           " AtualizaRep=@AtualizaRep " +
                           " WHERE NomeMaquina=@NomeMaquina";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaArquivoAFD", MultiGerenciadorEnt.AtualizaArquivoAFD));
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaEmpregado", MultiGerenciadorEnt.AtualizaEmpregado));
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaEmpregador", MultiGerenciadorEnt.AtualizaEmpregador));
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaRep", MultiGerenciadorEnt.AtualizaRep));
                    // The name is added last to match its placeholder's position after the four
                    // flags.
                    SqlCommand.Parameters.Add(this.ValidaString("@NomeMaquina", MultiGerenciadorEnt.NomeMaquina, 255));                    

                    ret = ExecuteNonQuery(SqlCommand);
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
            return ret;
        }

        /// <summary>
        /// Without a WHERE clause, this sets AtualizaArquivoAFD to true for every machine, and the
        /// return value is the number of rows changed, for example 3 with three machines
        /// registered. In this class, only AlterarMultiGerenciador can set the flag back to false.
        /// </summary>
        public int AtualizarArquivoAFD()
        {
            int ret = 0;
            string query = "UPDATE MultiGerenciador SET AtualizaArquivoAFD=@AtualizaArquivoAFD ";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaArquivoAFD", true));

                    ret = ExecuteNonQuery(SqlCommand);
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
            return ret;
        }

        /// <summary>
        /// Same all-rows update as AtualizarArquivoAFD, applied to AtualizaEmpregado.
        /// </summary>
        public int AtualizaEmpregado()
        {
            int ret = 0;
            string query = "UPDATE MultiGerenciador SET AtualizaEmpregado=@AtualizaEmpregado ";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaEmpregado", true));

                    ret = ExecuteNonQuery(SqlCommand);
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
            return ret;
        }

        /// <summary>
        /// Same all-rows update, applied to AtualizaEmpregador.
        /// </summary>
        public int AtualizaEmpregador()
        {
            int ret = 0;
            string query = "UPDATE MultiGerenciador SET AtualizaEmpregador=@AtualizaEmpregador ";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaEmpregador", true));

                    ret = ExecuteNonQuery(SqlCommand);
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
            return ret;
        }

        /// <summary>
        /// Same all-rows update, applied to AtualizaRep.
        /// </summary>
        public int AtualizaRep()
        {
            int ret = 0;
            string query = "UPDATE MultiGerenciador SET AtualizaRep=@AtualizaRep ";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    SqlCommand.Parameters.Add(this.ValidaBIT("@AtualizaRep", true));

                    ret = ExecuteNonQuery(SqlCommand);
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
            return ret;
        }

        /// <summary>
        /// Deletes every row with the given name and returns how many were removed, which is 0 when
        /// none matched or an error was handled.
        /// </summary>
        public int ExcluirMultiGerenciador(string NomeMaquina)
        {
            int ret = 0;
            string query = "DELETE FROM MultiGerenciador" +
                           " WHERE NomeMaquina=@NomeMaquina";

            try
            {
                using (DbCommand SqlCommand = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    SqlCommand.Parameters.Add(this.ValidaString("@NomeMaquina", NomeMaquina, 255));

                    ret = ExecuteNonQuery(SqlCommand);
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

            return ret;
        }

	}

}
