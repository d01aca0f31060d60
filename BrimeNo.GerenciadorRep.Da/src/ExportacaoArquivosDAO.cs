/*
 * Reads, inserts and updates rows of the ExportacaoArquivos table, mapping them to and from an
 * ExportacaoArquivos entity. Each method builds its command through the shared ConexaoDao
 * instance's provider and runs it with query helpers inherited from AcessoBanco. Insert and update
 * share MontarParametrosCadastro, so both statements bind the same eight values. Errors go to the
 * inherited handlers instead of propagating from here, so callers receive null or 0 whenever a
 * handler returns normally.
 */
using System;
using System.Data.OleDb;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da
{
    public class ExportacaoArquivosDAO : AcessoBanco
    {

        public ExportacaoArquivosDAO()
        { }

        /// <summary>
        /// Returns only the first row the query yields, or null when the table has no rows; any
        /// further rows are ignored. Indexes 0 to 8 follow the SELECT column order, so reordering
        /// that list would shift every field.
        /// </summary>
        public ExportacaoArquivos PesquisarExportacaoArquivos()
        {
            // Declared outside the try so the finally block can still close it when reading fails
            // partway.
            DbDataReader rdr = null;
            ExportacaoArquivos exportArqEnt = null;

            string strSql = "SELECT exportacaoId,empregadorId,repId,localArquivo,periodo,dataDe,dataAte,tipoExportacao,formato  FROM ExportacaoArquivos ";
            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                      rdr = ExecuteDataReader(cmdConsulta);
                      if (rdr.Read())
                      {
                                    exportArqEnt = new ExportacaoArquivos();
                                    // Null columns fall back to defaults: 0 for integers, an empty
                                    // string for text, false for periodo.
                                    exportArqEnt.exportacaoId = rdr[0] is DBNull ? 0 : rdr.GetInt32(0);
                                    exportArqEnt.empregadorId = rdr[1] is DBNull ? 0 : rdr.GetInt32(1);
                                    exportArqEnt.repId = rdr[2] is DBNull ? 0 : rdr.GetInt32(2);
                                    exportArqEnt.localArquivo = rdr[3] is DBNull ? "" : rdr.GetString(3);
                                    // Convert.ToBoolean takes the raw value, so a boolean or a
                                    // numeric column both work, for example 0 gives false and 1
                                    // gives true.
                                    exportArqEnt.periodo = rdr[4] is DBNull ? false : Convert.ToBoolean(rdr.GetValue(4));
                                    exportArqEnt.dataDe = rdr[5] is DBNull ? "" : rdr.GetString(5);
                                    exportArqEnt.dataAte = rdr[6] is DBNull ? "" : rdr.GetString(6);
                                    exportArqEnt.tipoExportacao = rdr[7] is DBNull ? 0 : rdr.GetInt32(7);
                                    exportArqEnt.formato = rdr[8] is DBNull ? "" : rdr.GetString(8);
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
                // The using block disposes only the command, so the reader is closed here,
                // including after a handled exception.
                if (rdr != null) rdr.Close();
            }
            return exportArqEnt;
        }//Fim PesquisarExportacaoArquivos

        /// <summary>
        /// exportacaoId is not in the column list, so this statement leaves it unset. Returns the
        /// affected-row count from ExecuteNonQuery, normally 1, or 0 if an exception was caught and
        /// handled.
        /// </summary>
        public int InserirExportacaoArquivos(ExportacaoArquivos exportArqEnt)
        {
            int Retorno = 0;
            string strSql = "INSERT INTO ExportacaoArquivos (empregadorId,repId,localArquivo,periodo,dataDe,dataAte,tipoExportacao,formato)  VALUES (@empregadorId,@repId,@localArquivo,@periodo,@dataDe,@dataAte,@tipoExportacao,@formato)";
            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    MontarParametrosCadastro(exportArqEnt, cmdConsulta);
                    Retorno = ExecuteNonQuery(cmdConsulta);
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
            return Retorno;
        }//Fim InserirExportacaoArquivos

        /// <summary>
        /// Binds the same eight values as the insert and returns the affected-row count, or 0 after
        /// a handled exception.
        /// </summary>
        public int AlterarExportacaoArquivos(ExportacaoArquivos exportArqEnt)
        {
            int Retorno = 0;
            string strSql = "UPDATE ExportacaoArquivos SET  empregadorId=@empregadorId,  repId=@repId,  localArquivo=@localArquivo,  periodo=@periodo,  dataDe=@dataDe,  dataAte=@dataAte,  tipoExportacao=@tipoExportacao,  formato=@formato";
            try
            {
                using (DbCommand cmdConsulta = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    MontarParametrosCadastro(exportArqEnt, cmdConsulta);
                    Retorno = ExecuteNonQuery(cmdConsulta);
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
            return Retorno;
        }//Fim AlterarExportacaoArquivos

        /// <summary>
        /// Parameters are added in the same order their placeholders appear in both the INSERT and
        /// the UPDATE; a new column should keep that alignment in case the provider binds by
        /// position rather than name.
        /// </summary>
        private void MontarParametrosCadastro(ExportacaoArquivos exportArqEnt, DbCommand Comando)
        {
                            Comando.Parameters.Add(ValidaInteiro("@empregadorId", exportArqEnt.empregadorId));
                            Comando.Parameters.Add(ValidaInteiro("@repId", exportArqEnt.repId));
                            Comando.Parameters.Add(ValidaString("@localArquivo", exportArqEnt.localArquivo, 255));
                            Comando.Parameters.Add(ValidaBIT("@periodo", exportArqEnt.periodo));
                            Comando.Parameters.Add(ValidaString("@dataDe", exportArqEnt.dataDe, 10));
                            Comando.Parameters.Add(ValidaString("@dataAte", exportArqEnt.dataAte, 10));
                            Comando.Parameters.Add(ValidaInteiro("@tipoExportacao", exportArqEnt.tipoExportacao));
                            Comando.Parameters.Add(ValidaString("@formato", exportArqEnt.formato, 255));
        }

    }//fim ExportacaoArquivosDAO
}//fim Namespace
