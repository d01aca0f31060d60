/*
 * Reads and writes the export settings kept in the ExportacaoArquivos table.
 * PesquisarExportacaoArquivos maps only the first returned row to an ExportacaoArquivos entity,
 * turning NULL columns into 0, "" or false. InserirExportacaoArquivos and
 * AlterarExportacaoArquivos share MontarParametrosCadastro, so both bind the same eight values in
 * the same order. Each operation gets its command from the ConexaoDao singleton's provider and
 * routes OleDbException and other exceptions to the inherited handlers. When a handler returns
 * instead of throwing, the method returns its default: null or 0.
 */
using System;
using System.Data.Common;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.OleDb;

namespace BrimeNo.GerenciadorRep.Da
{    
    /// <summary>
    /// Data:     08/11/2007
    /// Objetivo: Implementar metodos de acesso a banco de dados.
    /// Versao:      1.0.0.0
    /// </summary>
    public class ExportacaoArquivosDAO : AcessoBanco
    {
        #region Construtor

        public ExportacaoArquivosDAO()
        { 
        }

        #endregion

        #region Implementação dos Metodos

        /// <summary>
        /// Data:     08/11/2007
        /// Objetivo: Implementar Pesquisar db 
        /// Versao:   1.0.0.0
        /// </summary>
        public ExportacaoArquivos PesquisarExportacaoArquivos()
        {
            // Declared outside the try so the finally block can close it even when the command or
            // the mapping throws.
            DbDataReader reader = null;
            // Stays null when the table is empty or an error occurs before the first row is
            // mapped.
            ExportacaoArquivos exportArqEnt=null;   
   
            StringBuilder sqlPesq = new StringBuilder();
            sqlPesq.Append("SELECT exportacaoId,empregadorId,repId,localArquivo,periodo,dataDe,dataAte,tipoExportacao,formato ");
            sqlPesq.Append(" FROM ExportacaoArquivos ");            
                

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlPesq.ToString()))
                {
                    reader = ExecuteDataReader(cmd);
                    // Read is called only once, so any rows after the first are ignored.
                    if (reader.Read())
                    {
                        //Carregar entidade

                        exportArqEnt = new ExportacaoArquivos();
                        // Each column is checked for DBNull before its typed getter, because
                        // GetInt32 or GetString would throw on NULL. Example: a NULL repId yields
                        // 0.
                        exportArqEnt.exportacaoId =  (reader[0] is DBNull) ? 0 : reader.GetInt32(0);
                        exportArqEnt.empregadorId =  (reader[1] is DBNull) ? 0 : reader.GetInt32(1);
                        exportArqEnt.repId =  (reader[2] is DBNull) ? 0 : reader.GetInt32(2);
                        exportArqEnt.localArquivo =  (reader[3] is DBNull) ? "" : reader.GetString(3);
                        // NULL yields false. Otherwise Convert.ToBoolean turns the stored value
                        // into a bool, so a nonzero number or true gives true.
                        exportArqEnt.periodo = !(reader[4] is DBNull) && Convert.ToBoolean(reader.GetValue(4));
                        // Dates are read as text, not DateTime. They are written back as strings
                        // with a length of 10 in MontarParametrosCadastro.
                        exportArqEnt.dataDe =  (reader[5] is DBNull) ? "" : reader.GetString(5);
                        exportArqEnt.dataAte =  (reader[6] is DBNull) ? "" : reader.GetString(6);
                        exportArqEnt.tipoExportacao =  (reader[7] is DBNull) ? 0 : reader.GetInt32(7);
                        exportArqEnt.formato =  (reader[8] is DBNull) ? "" : reader.GetString(8);
                    }
                }
            }
            catch (OleDbException ex)
            {
                // If this handler returns, control reaches the return below. Then exportArqEnt may
                // be null or only partly filled, depending on where the failure happened.
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (reader != null)
                {
                    // Closing here releases the reader even when mapping fails, since the reader
                    // is not in a using block.
                    reader.Close();
                }
            }
            return exportArqEnt;
        }

        /// <summary>
        /// Data:     08/11/2007
        /// Objetivo: Implementar MetodoInserir.
        /// Versao:   1.0.0.0
        /// </summary>
        public int InserirExportacaoArquivos(ExportacaoArquivos exportArqEnt)
        {
            // Stays 0 if an exception is handled, otherwise it takes whatever ExecuteNonQuery
            // returns for the insert.
            int lRetorno = 0; 
            // exportacaoId is not in the column list, so it is never supplied by the entity on
            // insert.
            string commandText = "INSERT INTO ExportacaoArquivos "
                               + "(empregadorId,repId,localArquivo,periodo,dataDe,dataAte,tipoExportacao,formato) "
                               + " VALUES (@empregadorId,@repId,@localArquivo,@periodo,@dataDe,@dataAte,@tipoExportacao,@formato)";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(commandText))
                {
                    MontarParametrosCadastro(exportArqEnt, cmd);
                    lRetorno = ExecuteNonQuery(cmd);                   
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
            return lRetorno;
        }

        /// <summary>
        /// Data:     03/11/2007
        /// Objetivo: Implementar MetodoAlterar.
        /// Versao:   1.0.0.0
        /// </summary>
        public int AlterarExportacaoArquivos(ExportacaoArquivos exportArqEnt)
        {
            int lRetorno = 0; 
            // There is no WHERE clause, so the same eight values are written into every row of
            // ExportacaoArquivos, matching PesquisarExportacaoArquivos reading a single row.
            string commandText = "UPDATE ExportacaoArquivos " 
                               + "SET  empregadorId=@empregadorId," 
                               + "  repId=@repId,"
                               + "  localArquivo=@localArquivo," 
                               + "  periodo=@periodo," 
                               + "  dataDe=@dataDe," 
                               + "  dataAte=@dataAte," 
                               + "  tipoExportacao=@tipoExportacao," 
                               + "  formato=@formato";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(commandText))
                {
                    MontarParametrosCadastro(exportArqEnt, cmd);
                    lRetorno = ExecuteNonQuery(cmd);            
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
            return lRetorno;
        }

        #endregion

        #region métodos Auxiliares

        /// <summary>
        /// Monta objeto Command adicionando os parametros para Alteração/Cadastro.
        /// </summary>
        /// <param name="exportArqEnt">Entidade com os valores dos parametros.</param>
        /// <param name="Comando">Objeto Command a ser montado.</param>
        private void MontarParametrosCadastro(ExportacaoArquivos exportArqEnt, DbCommand Comando)
        {
            // Parameters are added in the exact order of the placeholders in both the INSERT and
            // the UPDATE. With an OLE DB provider, which the OleDbException handling implies,
            // parameters bind by position rather than by name, so reordering these lines would
            // swap values between columns.
            Comando.Parameters.Add(ValidaInteiro("@empregadorId", exportArqEnt.empregadorId));
            Comando.Parameters.Add(ValidaInteiro("@repId", exportArqEnt.repId));
            // The numbers passed as the third argument are the lengths given for each text value:
            // 255 for paths and formats, 10 for the date strings.
            Comando.Parameters.Add(ValidaString("@localArquivo", exportArqEnt.localArquivo,255));
            Comando.Parameters.Add(ValidaBIT("@periodo", exportArqEnt.periodo));
            Comando.Parameters.Add(ValidaString("@dataDe", exportArqEnt.dataDe,10 ));
            Comando.Parameters.Add(ValidaString("@dataAte", exportArqEnt.dataAte,10 ));
            Comando.Parameters.Add(ValidaInteiro("@tipoExportacao", exportArqEnt.tipoExportacao));
            Comando.Parameters.Add(ValidaString("@formato", exportArqEnt.formato,255));           
        }

        #endregion
    }
}
