/*
 * Reads and writes the application settings kept in the Configuracoes table, plus the RedeRemota
 * flag on REP, mapping them to Bi.Entidade.ConfiguracoesGerais. Each method gets a command from
 * ConexaoDao.getInstance().Provedor.Comando, adds parameters through ValidaBIT, ValidaInteiro or
 * ValidaSmallInt, and runs it with the base ExecuteDataReader or ExecuteNonQuery. The table is
 * treated as one row: reads take the first row, and updates carry no WHERE clause, so they set
 * every row. OleDbException goes to TratarOleExcepTion and any other exception to
 * TratarExceptionBase. If those return, the method returns its default result.
 */
using System;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using BrimeNo.Framework.Core;
using BrimeNo.GerenciadorRep.Da.AtualizarBase;

namespace BrimeNo.GerenciadorRep.Da
{
    public class ConfiguracoesGerais : AcessoBanco
    {        
        /// <summary>
        /// Lets one PesquisarConfigGeraisSenior read run at a time on this instance.
        /// </summary>
        private readonly System.Threading.AutoResetEvent lockPesquisa = new System.Threading.AutoResetEvent(true);

        public ConfiguracoesGerais()
        {
          
        }     
        
        /// <summary>
        /// Unlike PesquisarConfigGeraisSenior, this reads TempoStatusPapel, ValidaPis and
        /// ImportarFormatoWiegandDec, and leaves the template and facial-reader fields at their
        /// entity defaults.
        /// </summary>
        public Bi.Entidade.ConfiguracoesGerais PesquisarConfigGerais()
        {
            Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer = new Bi.Entidade.ConfiguracoesGerais();
            DbDataReader DR = null;
            String sql = "SELECT REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD,SOBRESCREVETEMPLATES,TempoStatusPapel, ValidaPis, ImportarFormatoWiegandDec, DuasDigitais " +
                         "FROM Configuracoes ";
            try
            {
                // lock(this) serializes this read with PesquisarLerAceito on the same instance.
                // The reader is closed in finally, after the lock is released.
                lock (this)                                        
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    DR = base.ExecuteDataReader(CMD);              
                    // An empty table raises this exception, and the general catch below hands it
                    // to TratarExceptionBase.
                    if(!DR.Read()) throw new Exception("Tabela Configuracoes sem registro."); 

                            // A NULL flag reads as false here and in the other boolean columns,
                            // except UTILIZA_GRUPOS.
                            ConfiguracoesGer.RedeRemota = !(DR[0] is DBNull) && Convert.ToBoolean(DR.GetValue(0));
                            // UTILIZA_GRUPOS defaults to true: NULL gives true, 0 gives false and
                            // 1 gives true.
                            ConfiguracoesGer.GrupoEmpregados = DR[1] is DBNull || Convert.ToBoolean(DR.GetValue(1));
                            ConfiguracoesGer.UnificaColetaAFD = !(DR[2] is DBNull) && Convert.ToBoolean(DR.GetValue(2));
                            ConfiguracoesGer.SobrescreverDigitais = !(DR[3] is DBNull) && Convert.ToBoolean(DR.GetValue(3));
                            // A NULL TempoStatusPapel becomes 60.
                            ConfiguracoesGer.TempoStatusPapel = DR[4] is DBNull ? 60 : Convert.ToInt32(DR.GetValue(4));                            
                            ConfiguracoesGer.ValidaPis = !(DR[5] is DBNull) && Convert.ToBoolean(DR.GetValue(5));
                            ConfiguracoesGer.FormatoWiegandDec = !(DR[6] is DBNull) && Convert.ToBoolean(DR.GetValue(6));
                            ConfiguracoesGer.DuasDigitais = !(DR[7] is DBNull) && Convert.ToBoolean(DR.GetValue(7));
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
                // DR stays null if the command fails before execution, hence the check before
                // Close.
                if (DR != null)
                    DR.Close(); 
            }      
            // If TratarExceptionBase returns instead of rethrowing, the caller gets the entity
            // with whichever fields were filled before the failure.
            return ConfiguracoesGer;
        }

        /// <summary>
        /// Reads the template-sending and facial-reader settings as well as the shared flags,
        /// guarded by lockPesquisa rather than lock(this).
        /// </summary>
        public Bi.Entidade.ConfiguracoesGerais PesquisarConfigGeraisSenior()
		{
			Bi.Entidade.ConfiguracoesGerais configgerais = new Bi.Entidade.ConfiguracoesGerais();
			string strcmd = "";
			DbDataReader reader = null;
			strcmd = "SELECT REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD,SOBRESCREVETEMPLATES," +
				"TempoEnvioTemplatesAutomatico,ModeloEnvioTemplate, DuasDigitais, portaLeitorFacial FROM Configuracoes ";
		
			try
			{
				using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strcmd))
				{
					// Waiting here, together with the Set in finally, lets only one caller at a
					// time run the read. The finally releases the gate even when reading throws.
					this.lockPesquisa.WaitOne();
					reader = ExecuteDataReader(command);
					if(!reader.Read()) throw new Exception("Tabela Configuracoes sem registro.");

					configgerais.RedeRemota = !(reader[0] is DBNull) && Convert.ToBoolean(reader.GetValue(0));
					configgerais.GrupoEmpregados = reader[1] is DBNull || Convert.ToBoolean(reader.GetValue(1));
					configgerais.UnificaColetaAFD = !(reader[2] is System.DBNull) ? Convert.ToBoolean(reader.GetValue(2)) : false;
					configgerais.SobrescreverDigitais = !(reader[3] is System.DBNull) ? Convert.ToBoolean(reader.GetValue(3)) : false;
					// The NULL check uses the column index, while the value is read by name
					// through GetOrdinal. GetInt32 needs the column to be an integer type.
					configgerais.TempoEnvioAutomatico = reader[4] is System.DBNull ? 0 : reader.GetInt32(reader.GetOrdinal("TempoEnvioTemplatesAutomatico"));
					// The stored number is cast straight to ModeloEnvioTemplate, and NULL maps to
					// the enum value 0.
					configgerais.Modelo = (Bi.Entidade.ConfiguracoesGerais.ModeloEnvioTemplate)(reader[5] is System.DBNull ? 0 : Convert.ToInt32(reader[5]));
					configgerais.DuasDigitais = !(reader[6] is System.DBNull) ? Convert.ToBoolean(reader.GetValue(6)) : false;
					// A NULL port falls back to 7792.
					configgerais.PortaleitorFacial = reader[7] is System.DBNull ? 7792 : Convert.ToInt32(reader.GetValue(7));
				}
			}
			catch (OleDbException oleException)
			{
				this.TratarOleExcepTion(oleException);
			}
			catch (Exception ex)
			{
				this.TratarExceptionBase(ex);
			}
			finally
			{
				reader?.Close();
				this.lockPesquisa.Set();
			}
			return configgerais;
		}

        /// <summary>
        /// Writes the main settings to every Configuracoes row and returns the affected row count,
        /// or 0 when an exception is handled. UnificarColetaAFD and SOBRESCREVETEMPLATES are not
        /// part of this SET, and UnificarColetaAFD is written by AtualizarConfiguracoesUnificarAFD.
        /// </summary>
        public int AtualizarConfiguracoesGerais(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {
            int result = 0;
            string sql = "UPDATE Configuracoes " +
                         "SET  Rede_Remota = @rederemota, " +
                         "Utiliza_grupos = @utilizagrupos, " + 
                         "TempoStatusPapel = @tempoStatusPapel, " +
                         "ValidaPis = @ValidaPis, " +
                         "ImportarFormatoWiegandDec = @ImportarFormatoWiegandDec, " +
                         "DuasDigitais = @DuasDigitais ";

            try
            {
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Each parameter name matches a placeholder in the SET clause, and the
                    // parameters are added in the same order in which the placeholders appear.
                    CMD.Parameters.Add(ValidaBIT("@rederemota", ConfiguracoesGer.RedeRemota));                    
                    CMD.Parameters.Add(ValidaBIT("@utilizagrupos", ConfiguracoesGer.GrupoEmpregados));                  
                    CMD.Parameters.Add(ValidaInteiro("@tempoStatusPapel", ConfiguracoesGer.TempoStatusPapel));
                    CMD.Parameters.Add(ValidaBIT("@ValidaPis", ConfiguracoesGer.ValidaPis));                                        
                    CMD.Parameters.Add(ValidaBIT("@ImportarFormatoWiegandDec", ConfiguracoesGer.FormatoWiegandDec));
                    CMD.Parameters.Add(ValidaBIT("@DuasDigitais", ConfiguracoesGer.DuasDigitais));
                    result = base.ExecuteNonQuery(CMD);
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
            return result;            
        }

        /// <summary>
        /// Performs the same update as AtualizarConfiguracoesGerais with portaLeitorFacial added.
        /// The template-sending columns are written separately by
        /// AtualizarConfiguracoesEnvioTemplate.
        /// </summary>
        public int AtualizarConfiguracoesGeraisSenior(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {
            int result = 0;
            string sql = "UPDATE Configuracoes " +
                         "SET  Rede_Remota = @rederemota, " +
                         "Utiliza_grupos = @utilizagrupos, " + 
                         "TempoStatusPapel = @tempoStatusPapel, " +
                         "ValidaPis = @ValidaPis, " +
                         "ImportarFormatoWiegandDec = @ImportarFormatoWiegandDec, " +
                         "DuasDigitais = @DuasDigitais, " +
                         "portaLeitorFacial = @portaLeitorFacial ";

            try
            {
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    CMD.Parameters.Add(ValidaBIT("@rederemota", ConfiguracoesGer.RedeRemota));                    
                    CMD.Parameters.Add(ValidaBIT("@utilizagrupos", ConfiguracoesGer.GrupoEmpregados));                                       
                    CMD.Parameters.Add(ValidaInteiro("@tempoStatusPapel", ConfiguracoesGer.TempoStatusPapel));
                    CMD.Parameters.Add(ValidaBIT("@ValidaPis", ConfiguracoesGer.ValidaPis));                                        
                    CMD.Parameters.Add(ValidaBIT("@ImportarFormatoWiegandDec", ConfiguracoesGer.FormatoWiegandDec));
                    CMD.Parameters.Add(ValidaBIT("@DuasDigitais", ConfiguracoesGer.DuasDigitais));
                    CMD.Parameters.Add(ValidaInteiro("@portaLeitorFacial", ConfiguracoesGer.PortaleitorFacial));
                    result = base.ExecuteNonQuery(CMD);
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
            return result;            
        }

        /// <summary>
        /// Copies the general RedeRemota flag onto every REP row, and the return value is the
        /// number of REP rows changed.
        /// </summary>
        public int AtualizarRepsConfiguracoesGeraisRedeRemota(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {
            int result = 0;
            string sql = "UPDATE REP " +
                         "SET  RedeRemota = @rederemota " ;          

            try
            {
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    CMD.Parameters.Add(ValidaBIT("@rederemota", ConfiguracoesGer.RedeRemota));
                    result = base.ExecuteNonQuery(CMD);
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
            return result;
        }

        public int AtualizarConfiguracoesUnificarAFD(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {
            int result = 0;
            string sql = "UPDATE Configuracoes " +
                         "SET  UnificarColetaAFD = @UnificarAFD" ;                                    

            try
            {
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Only UnificarColetaAFD changes, and the other settings in the row keep their
                    // values.
                    CMD.Parameters.Add(ValidaBIT("@UnificarAFD", ConfiguracoesGer.UnificaColetaAFD));                    
                    result = base.ExecuteNonQuery(CMD);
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
            return result;
        }


        #region Termo

        /// <summary>
        /// Returns whether AceitoTermo is set, treating NULL as false. With no row in the table,
        /// DR[0] throws after Read, the exception goes to the handlers, and false is returned if
        /// they return.
        /// </summary>
        public bool PesquisarLerAceito()
        {
            Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer = new Bi.Entidade.ConfiguracoesGerais();
            string sql = "";
            DbDataReader DR = null;
            Boolean AceitoTermo = false;

            sql = "SELECT AceitoTermo " +
                        "FROM Configuracoes ";
            try
            {
                lock (this)
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    DR = base.ExecuteDataReader(CMD);
                    DR.Read();
                            AceitoTermo = !(DR[0] is DBNull) && Convert.ToBoolean(DR.GetValue(0));

                            // Returning inside the using and try blocks still runs the finally, so
                            // the reader is closed before the value reaches the caller.
                            return AceitoTermo;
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
                if (DR != null)
                    DR.Close();
            }
            return false;
        }

        /// <summary>
        /// Sets AceitoTermo to true on every Configuracoes row. This class has no method that
        /// writes it back to false.
        /// </summary>
        public void RegistrarAceito()
        {

            string sql = "UPDATE Configuracoes " +
                         "SET  AceitoTermo = @AceitoTermo ";

            try
            {
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    CMD.Parameters.Add(ValidaBIT("@AceitoTermo", true));
                    base.ExecuteNonQuery(CMD);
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
        }

        #endregion

        #region Configurações
        /// <summary>
        /// Saves the automatic template-sending interval and model. The enum is converted with
        /// Convert.ToInt16 and sent as smallint, so a model with value 2 is stored as 2. A value
        /// outside the short range throws OverflowException, which reaches TratarExceptionBase.
        /// </summary>
        public int AtualizarConfiguracoesEnvioTemplate(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {
            int result = 0;
            string sql = "UPDATE Configuracoes " +
                         "SET  TempoEnvioTemplatesAutomatico = @TempoEnvioTemplatesAutomatico, " +
                         "ModeloEnvioTemplate = @ModeloEnvioTemplate";

            try
            {
                using (DbCommand CMD = ConexaoDao.getInstance().Provedor.Comando(sql))
                {                    
                    CMD.Parameters.Add(ValidaInteiro("@TempoEnvioTemplatesAutomatico", ConfiguracoesGer.TempoEnvioAutomatico));
                    CMD.Parameters.Add(ValidaSmallInt("@ModeloEnvioTemplate", Convert.ToInt16(ConfiguracoesGer.Modelo)));
                    result = base.ExecuteNonQuery(CMD);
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
            return result;
        }       
        #endregion
    }
}
