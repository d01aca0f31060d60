/*
 * Stores a send time per template Codigo in HorarioEnvioTemplate, using the shared provider from
 * ConexaoDao. Inserir checks for the Codigo with VerificaExistencia, then either inserts a row or
 * hands the entity to Atualizar, so it works as an upsert. Listar reads Horario back as text and
 * converts it with ConverterStringHorario. Exceptions go to the AcessoBanco handlers, after which
 * each method returns 0, false or the list built so far.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.OracleClient;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BrimeNo.GerenciadorRep.Da
{
    public class HorarioEnvioTemplateDAO : AcessoBanco
    {
        /// <summary>
        /// This instance is created on the first getInstance call and reused after that. The class
        /// still has the implicit public constructor, so other instances can also be made.
        /// </summary>
        private static HorarioEnvioTemplateDAO configuracao;
        public static HorarioEnvioTemplateDAO getInstance()
        {
            if (configuracao == null)
            {
                configuracao = new HorarioEnvioTemplateDAO();
            }
            return configuracao;
        }

        /// <summary>
        /// Changes only Horario for the row with the given Codigo. The affected row count is
        /// returned, and 0 means there is no such Codigo or an exception was handled.
        /// </summary>
        public int Atualizar(BrimeNo.GerenciadorRep.Bi.Entidade.HorarioEnvioTemplate horario)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("UPDATE HorarioEnvioTemplate ");
            sql.Append("SET Horario = @Horario ");
            sql.Append("WHERE Codigo = @Codigo ");

            int valor = 0;
            try
            {
                using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    // Horario is bound here as an object, but Inserir binds it as a string of size
                    // 20, so the value reaches the column through two different conversions.
                    cmd.Parameters.Add(ValidaObjeto("@Horario", horario.Horario));
                    cmd.Parameters.Add(ValidaInteiro("@Codigo", horario.Codigo));

                    valor = ExecuteNonQuery(cmd);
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

            return valor;
        }

        /// <summary>
        /// Returns true when at least one row has the Codigo. The return inside using still passes
        /// through finally, which closes the reader. A handled exception yields false.
        /// </summary>
        private bool VerificaExistencia(BrimeNo.GerenciadorRep.Bi.Entidade.HorarioEnvioTemplate horario)
        {
            System.Data.Common.DbDataReader dr = null;
            StringBuilder sql = new StringBuilder();
            sql.Append("Select Codigo FROM HorarioEnvioTemplate ");
            sql.Append("WHERE Codigo = @Codigo ");
            try
            {
                using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    cmd.Parameters.Add(ValidaInteiro("@Codigo", horario.Codigo));
                    dr = ExecuteDataReader(cmd);
                    if (dr.Read())
                    {
                        return true;
                    }


                    return false;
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
                if (dr != null) { dr.Close(); }
            }
            return false;
        }

        public int Remove(int codigo)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("Delete from HorarioEnvioTemplate ");
            sql.Append("where Codigo = @Codigo ");

            int valor = 0;
            try
            {
                using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    cmd.Parameters.Add(ValidaInteiro("@Codigo", codigo));

                    valor = ExecuteNonQuery(cmd);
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

            return valor;
        }

        /// <summary>
        /// Example: Codigo 5 with no row is inserted and returns 1. A second call with Codigo 5
        /// finds the row and returns the count from Atualizar instead. If VerificaExistencia
        /// handled an exception, it returns false, so an insert is tried.
        /// </summary>
        public int Inserir(BrimeNo.GerenciadorRep.Bi.Entidade.HorarioEnvioTemplate horario)
        {
            if (!VerificaExistencia(horario))
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("Insert into HorarioEnvioTemplate ");
                sql.Append("(Codigo, Horario) ");
                sql.Append("Values (@Codigo, @Horario)");

                int valor = 0;
                try
                {
                    using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                    {
                        cmd.Parameters.Add(ValidaInteiro("@Codigo", horario.Codigo));
                        // Horario.ToString() is stored as text of size 20, the form Listar reads
                        // back with GetString.
                        cmd.Parameters.Add(ValidaString("@Horario", horario.Horario.ToString(), 20));

                        valor = ExecuteNonQuery(cmd);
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

                return valor;
            }
            else
            {
                return Atualizar(horario);
            }
        }


        /// <summary>
        /// Columns are found by name with GetOrdinal, so the SELECT order does not matter. GetInt32
        /// and GetString run without a NULL check, so a NULL Codigo or Horario throws, reaches the
        /// handlers, and leaves only the rows read so far.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.HorarioEnvioTemplate> Listar()
        {
            List<BrimeNo.GerenciadorRep.Bi.Entidade.HorarioEnvioTemplate> horarios = new List<BrimeNo.GerenciadorRep.Bi.Entidade.HorarioEnvioTemplate>();
            StringBuilder sql = new StringBuilder();
            sql.Append("Select Codigo, Horario from HorarioEnvioTemplate ");
            System.Data.Common.DbDataReader dr = null;
            try
            {
                using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        horarios.Add(new BrimeNo.GerenciadorRep.Bi.Entidade.HorarioEnvioTemplate()
                        {
                            Codigo = dr.GetInt32(dr.GetOrdinal("Codigo")),
                            Horario = ConverterStringHorario(dr.GetString(dr.GetOrdinal("Horario")))
                        });
                    }
                }

                return horarios;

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
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return horarios;
        }


        /// <summary>
        /// Adds the errACONTECEU_ERRO_INESPERADO resource text to ex.Data under "mensagem" and
        /// passes the exception to the Enterprise Library policy "Politica Da". It returns that
        /// policy's rethrow flag. Exception.Data.Add throws ArgumentException if "mensagem" is
        /// already present.
        /// </summary>
        private bool TratarException(Exception ex)
        {
            string mensagem = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_INESPERADO;
            ex.Data.Add("mensagem", mensagem);
            bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

            return rethrow;
        }

        /// <summary>
        /// Takes the same steps as TratarException for an OleDbException, using the
        /// errACONTECEU_ERRO_DB resource text instead.
        /// </summary>
        private bool OledbException(OleDbException ex)
        {
            string mensagem = BrimeNo.GerenciadorRep.Da.Properties.Resources.errACONTECEU_ERRO_DB;
            ex.Data.Add("mensagem", mensagem);
            bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");

            return rethrow;
        }
    }
}
