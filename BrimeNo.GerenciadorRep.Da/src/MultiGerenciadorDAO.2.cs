/*
 * Stores and reads rows of the MultiGerenciador table, keyed by machine name, where each row holds
 * four boolean update flags. Each method builds a command from the provider of the ConexaoDao
 * singleton, binds named parameters through the inherited ValidaString and ValidaBIT helpers, and
 * runs it with ExecuteDataReader or ExecuteNonQuery. Failures are not rethrown here:
 * OleDbException goes to TratarOleExcepTion and any other exception to TratarExceptionBase, and if
 * those handlers return, the method returns its default result (false, null or 0). The four
 * parameterless methods set one flag to true on every row, and AlterarMultiGerenciador rewrites
 * all four flags for one machine.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// No fields are declared here, so an instance keeps no state between calls; connection and
    /// parameter handling come from AcessoBanco and ConexaoDao.
    /// </summary>
    public class MultiGerenciadorDAO : AcessoBanco
    {
        /// <summary>
        /// Verifica se a maquina esta registrada
        /// </summary>
        public bool VerificarExistencia(string NomeMaquina)
        {
            // Declared outside the try so the finally block can close the reader even when Read or
            // GetInt32 throws; the using block disposes only the command.
            DbDataReader dr = null;
            bool ret = false;

            string strConsulta = @"SELECT Count(NomeMaquina)  FROM MultiGerenciador  WHERE NomeMaquina=@NomeMaquina";

            try
            {
                // The using block disposes the command on every path, including when the catch
                // blocks run.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strConsulta))
                {
                    // The name is bound with a maximum length of 255, as in the insert, update and
                    // delete methods.
                    cmd.Parameters.Add(this.ValidaString("@NomeMaquina", NomeMaquina, 255));
                    dr = this.ExecuteDataReader(cmd);

                    if (dr.Read())
                    {
                        int conta = 0;
                        // COUNT yields one row; a DBNull is treated as zero. GetInt32 expects the
                        // provider to return the count as a 32-bit integer. For example, a count
                        // of 2 from duplicate names still gives true.
                        conta = dr[0] is DBNull ? 0 : dr.GetInt32(0);

                        if (conta > 0)
                        {
                            ret = true;
                        }
                    }
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            // False means either no matching row or a handled exception, and the caller cannot
            // tell these apart.
            return ret;
        }



        /// <summary>
        /// Pasquisa um MultiGerenciador pelo NomeMaquina
        /// </summary>
        public MultiGerenciador PesquisarMultiGerenciador(string NomeMaquina)
        {
            DbDataReader dr = null;
            MultiGerenciador multiGerenciadorEnt = null;
            string strConsulta = @"SELECT NomeMaquina, AtualizaArquivoAFD, AtualizaEmpregado, AtualizaEmpregador, AtualizaRep  FROM MultiGerenciador  WHERE NomeMaquina=@NomeMaquina";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strConsulta))
                {
                    // Unlike the other methods, this call passes no length argument.
                    cmd.Parameters.Add(this.ValidaString("@NomeMaquina", NomeMaquina));
                    dr = this.ExecuteDataReader(cmd);

                    // Only the first row is read, so if several rows share the name, the rest are
                    // ignored; with no match the result stays null.
                    if (dr.Read())
                    {
                        multiGerenciadorEnt = new MultiGerenciador();
                        // The stored name is returned in upper case with surrounding blanks
                        // removed, so " pc01 " comes back as "PC01" and may not equal the text
                        // passed in.
                        multiGerenciadorEnt.NomeMaquina = dr[0] is DBNull ? "" : dr.GetString(0).ToUpper().Trim(); 
                        // Convert.ToBoolean takes the raw column value, so a boolean or a numeric
                        // column works, with any nonzero number giving true; a null column reads
                        // as false.
                        multiGerenciadorEnt.AtualizaArquivoAFD = dr[1] is DBNull ? false:Convert.ToBoolean(dr.GetValue(1));
                        multiGerenciadorEnt.AtualizaEmpregado  = dr[2] is DBNull ? false:Convert.ToBoolean(dr.GetValue(2));
                        multiGerenciadorEnt.AtualizaEmpregador = dr[3] is DBNull ? false:Convert.ToBoolean(dr.GetValue(3));
                        multiGerenciadorEnt.AtualizaRep        = dr[4] is DBNull ? false:Convert.ToBoolean(dr.GetValue(4));
                    }
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            // Null means not found or a handled exception, so callers must check before using the
            // result.
            return multiGerenciadorEnt;
        }



        /// <summary>
        /// Insere o MultiGerenciador
        /// </summary>
        public int InserirMultiGerenciador(MultiGerenciador multiGerenciadorEnt)
        {
            String strInsercao = "";
            int i = 0;
            // Parameters are added below in the same order as their placeholders in the VALUES
            // list, which keeps the binding correct if the provider matches parameters by position
            // rather than by name.
            strInsercao = @"INSERT INTO MultiGerenciador (NomeMaquina,AtualizaArquivoAFD,AtualizaEmpregado,AtualizaEmpregador,AtualizaRep) "
                        + " VALUES (@NomeMaquina,@AtualizaArquivoAFD,@AtualizaEmpregado,@AtualizaEmpregador,@AtualizaRep)";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strInsercao))
                {
                    cmd.Parameters.Add(this.ValidaString("@NomeMaquina", multiGerenciadorEnt.NomeMaquina, 255));
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaArquivoAFD", multiGerenciadorEnt.AtualizaArquivoAFD));
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaEmpregado", multiGerenciadorEnt.AtualizaEmpregado));
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaEmpregador", multiGerenciadorEnt.AtualizaEmpregador));
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaRep", multiGerenciadorEnt.AtualizaRep));
                    // Returns the number of rows inserted, normally 1.
                    i = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            // i stays 0 after a handled exception, so 0 signals failure.
            return i;
        }

        /// <summary>
        /// Atualiza os dados do multiGerenciador
        /// </summary>
        public int AlterarMultiGerenciador(MultiGerenciador MultiGerenciadorEnt)
        {
            int ret = 0;

            // NomeMaquina only selects the row and is never changed; an update that matches no row
            // returns 0 rather than inserting one.
            String strUpdate = @"UPDATE MultiGerenciador SET  AtualizaArquivoAFD=@AtualizaArquivoAFD,  AtualizaEmpregado=@AtualizaEmpregado,  AtualizaEmpregador=@AtualizaEmpregador,  AtualizaRep=@AtualizaRep  WHERE NomeMaquina=@NomeMaquina";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strUpdate))
                {
                    // Parameters follow the order of the SQL text, with the four flags first and
                    // NomeMaquina last, to match the placeholders if binding is positional; keep
                    // this order if the statement changes.
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaArquivoAFD", MultiGerenciadorEnt.AtualizaArquivoAFD));
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaEmpregado", MultiGerenciadorEnt.AtualizaEmpregado));
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaEmpregador", MultiGerenciadorEnt.AtualizaEmpregador));
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaRep", MultiGerenciadorEnt.AtualizaRep));
                    cmd.Parameters.Add(this.ValidaString("@NomeMaquina", MultiGerenciadorEnt.NomeMaquina, 255));
                    ret = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return ret;
        }

        /// <summary>
        /// Atualiza atulizaArquivoAFD
        /// </summary>
        public int AtualizarArquivoAFD()
        {
            int ret = 0;

            // There is no WHERE clause, so every row in the table gets the flag set to true, and
            // the return value is the number of rows changed. Of the methods here, only
            // AlterarMultiGerenciador can set a flag back to false.
            String strUpdate = @"UPDATE MultiGerenciador SET AtualizaArquivoAFD=@AtualizaArquivoAFD ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strUpdate))
                {
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaArquivoAFD", true));
                    ret = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return ret;
        }

        

        /// <summary>
        /// Atualiza AtualizaEmpregado
        /// </summary>
        public int AtualizaEmpregado()
        {
            int ret = 0;

            // Like AtualizarArquivoAFD, this sets AtualizaEmpregado to true on every row and
            // returns the count of rows changed.
            String strUpdate = @"UPDATE MultiGerenciador SET AtualizaEmpregado=@AtualizaEmpregado ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strUpdate))
                {
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaEmpregado", true));
                    ret = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return ret;
        }

        /// <summary>
        /// Atualiza AtualizaEmpregador
        /// </summary>
        public int AtualizaEmpregador()
        {
            int ret = 0;

            // Sets AtualizaEmpregador to true on every row with no filter, and returns the number
            // of rows affected.
            String strUpdate = @"UPDATE MultiGerenciador SET AtualizaEmpregador=@AtualizaEmpregador ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strUpdate))
                {
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaEmpregador", true));
                    ret = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return ret;
        }

        /// <summary>
        /// Atualiza AtualizaRep
        /// </summary>
        public int AtualizaRep()
        {
            int ret = 0;

            // Sets AtualizaRep to true on every row with no filter, and returns the number of rows
            // affected.
            String strUpdate = @"UPDATE MultiGerenciador SET AtualizaRep=@AtualizaRep ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strUpdate))
                {
                    cmd.Parameters.Add(this.ValidaBIT("@AtualizaRep", true));
                    ret = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return ret;
        }

        /// <summary>
        /// Exclui um MultiGerenciador
        /// </summary>
        public int ExcluirMultiGerenciador(string NomeMaquina)
        {
            int ret = 0;
            // Every row with this name is deleted. The return value is the number removed: 0 when
            // the name is absent or after a handled exception, and more than 1 if the name is
            // duplicated.
            String strDelete = @"DELETE FROM MultiGerenciador WHERE NomeMaquina=@NomeMaquina";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strDelete))
                {
                    cmd.Parameters.Add(this.ValidaString("@NomeMaquina", NomeMaquina, 255));
                    ret = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return ret;
        }
    }
}
