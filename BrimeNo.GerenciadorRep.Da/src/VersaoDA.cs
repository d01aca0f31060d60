/*
 * Reads, rewrites and inserts the VersaoDB and VersaoEXE values of the Versao table. Each method
 * builds its SQL, gets a command from the provider of the shared ConexaoDao instance and runs it
 * through the AcessoBanco execution helpers. The methods handle errors in different ways: reads
 * pass exceptions to the base handlers and still return an entity, updates swallow them and report
 * false, and inserts rethrow them.
 */
using System;
using System.Data;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da
{
    public class VersaoDA : AcessoBanco
    {
        public VersaoDA()
        {
        }

        /// <summary>
        /// Método que pesquisa por versão.
        /// </summary>
        /// <returns>Retorna objeto contendo as informações da versão.</returns>
        public Versao PesquisarVersao()
        {
            String strSql = "";

            DbDataReader drReader = null;
            // This object is returned unchanged when no row is read or when an exception is
            // handled.
            Versao versaoEnt = new Versao();

            CommandType cmdType = CommandType.Text;

            // Only the Text branch assigns SQL, and cmdType is fixed to Text here, so the other
            // branches never run.
            switch (cmdType)
            {
                case CommandType.Text:
                    
                    strSql =
                        @" SELECT VersaoDB, VersaoEXE FROM Versao";

                    break;
                case CommandType.StoredProcedure:
                    break;
                default:
                    break;
            }

            try
            {
                // The using block disposes the command. The reader is declared outside it, so the
                // finally block closes it.
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    drReader = base.ExecuteDataReader(dbCommand);

                    // Only the first row is read, and any further rows are ignored.
                    if (drReader.Read())
                    {
                        // Database NULLs become empty strings instead of being read with
                        // GetString.
                        versaoEnt.VersaoDB = drReader[0] is DBNull ? "" : drReader.GetString(0);
                        versaoEnt.VersaoEXE = drReader[1] is DBNull ? "" : drReader.GetString(1);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                // Execution continues to the return of the entity unless this handler throws.
                TratarOleExcepTion(e);
            }
            catch (Exception e)
            {
                TratarExceptionBase(e);
            }
            finally
            {
                // The reader stays null if the command or the execution failed, so it is closed
                // only when it was opened.
                if (drReader != null)
                    drReader.Close();
            }

            return versaoEnt;
        }

        /// <summary>
        /// Método que atualiza uma versão
        /// </summary>
        /// <param name="versaoEnt">Objeto com as informações da versão.</param>
        /// <returns>Retorna true se ok e false se falha</returns>
        public Boolean AlterarVersao(Versao versaoEnt)
        {
            Int32 rows = 0;
            String strSql = "";

            CommandType cmdType = CommandType.Text;
            // Because rows starts at 0, any failure ends in false.
            Boolean sucesso = false;

            switch (cmdType)
            {
                case CommandType.Text:

                    // The statement has no WHERE clause, so it sets both columns on every row of
                    // Versao.
                    strSql =
                        @"UPDATE Versao SET " +
                        " VersaoDB = @VersaoDB, VersaoEXE = @VersaoEXE";

                    break;
                case CommandType.StoredProcedure:
                    break;
                default:
                    break;
            }

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    dbCommand.Parameters.Add(ValidaString("@VersaoDB", versaoEnt.VersaoDB, 50));
                    dbCommand.Parameters.Add(ValidaString("@VersaoEXE", versaoEnt.VersaoEXE, 50));

                    rows = base.ExecuteNonQuery(dbCommand);
                }
            }
            catch
            {
                // The exception is discarded. Rows stays 0, so the caller sees only false.
                sucesso = false;
            }

            // The result is true when at least one row changed. An empty Versao table gives false.
            if (rows > 0) sucesso = true;
            return sucesso;
        }

        /// <summary>
        /// Método que insere uma versão
        /// </summary>
        /// <param name="versaoEnt">Objeto com as informações da Versão.</param>
        public Int32 InserirVersao(Versao versaoEnt, CommandType cmdType)
        {
            String strSql = "";
            Int32 rows = 0;

            // Only CommandType.Text produces SQL. Any other value leaves strSql empty before the
            // command is built.
            switch (cmdType)
            {
                case CommandType.Text:
                    strSql = "INSERT INTO Versao (VersaoDB, VersaoEXE) " +
                              "VALUES(@VersaoDB, @VersaoEXE)";
                    break;
                case CommandType.StoredProcedure:
                    break;
                default:
                    break;
            }

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    dbCommand.Parameters.Add(ValidaString("@VersaoDB", versaoEnt.VersaoDB, 50));
                    dbCommand.Parameters.Add(ValidaString("@VersaoEXE", versaoEnt.VersaoEXE, 50));

                    rows = ExecuteNonQuery(dbCommand);
                }
            }
            catch
            {
                // The rethrow keeps the stack trace and lets callers handle the error, unlike in
                // AlterarVersao.
                throw;
            }

            // This is the count of affected rows from ExecuteNonQuery.
            return rows;
        }
    }
}
