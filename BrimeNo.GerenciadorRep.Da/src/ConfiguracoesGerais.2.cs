/*
 * Reads and writes the general settings kept in the Configuracoes table and maps them onto the
 * entity Bi.Entidade.ConfiguracoesGerais. There are two read paths. PesquisarConfigGerais and
 * PesquisarConfigGeraisSenior select different column sets and substitute a default per column for
 * NULL. Each update method writes a different subset of columns and has no WHERE clause, so it
 * changes every row of the table. Exceptions go to the inherited handlers TratarOleExcepTion and
 * TratarExceptionBase, and if those return, the method carries on to its normal return value.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    using BrimeNo.GerenciadorRep.Da.Conexao;
    using BrimeNo.Framework.Core;
    using BrimeNo.GerenciadorRep.Bi.Entidade;
    using System;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Runtime.CompilerServices;

    public class ConfiguracoesGerais : AcessoBanco
    {
        public ConfiguracoesGerais()
        {            
        }

		/// <summary>
		/// Reads the first row of Configuracoes. A NULL column falls back to a default.
		/// </summary>
		public Bi.Entidade.ConfiguracoesGerais PesquisarConfigGerais()
		{
			// Created before the query so that, if the read fails and the handlers return, the
			// caller gets an entity rather than null.
			Bi.Entidade.ConfiguracoesGerais configgerais = new Bi.Entidade.ConfiguracoesGerais();
            DbDataReader reader = null;
            
            String strcmd = "";
            strcmd = "SELECT REDE_REMOTA, UTILIZA_GRUPOS,UNIFICARCOLETAAFD,SOBRESCREVETEMPLATES,TempoStatusPapel, ValidaPis, " +
                     "ImportarFormatoWiegandDec, DuasDigitais FROM Configuracoes ";
		
            try
            {
                // lock (this) serializes concurrent calls on the same instance; PesquisarLerAceito
                // takes the same lock.
                lock (this)
                {
                    using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                    {
                        reader = this.ExecuteDataReader(command);
                        // An empty table is reported as an exception, which the handlers below
                        // receive, and a default-constructed entity is returned.
                        if(!reader.Read()) throw new Exception("Tabela Configuracoes sem registro.");

                        // NULL defaults differ by column. REDE_REMOTA, UNIFICARCOLETAAFD,
                        // SOBRESCREVETEMPLATES, ImportarFormatoWiegandDec and DuasDigitais become
                        // false. UTILIZA_GRUPOS and ValidaPis become true, and TempoStatusPapel
                        // becomes 60. For example, a row with both UTILIZA_GRUPOS and REDE_REMOTA
                        // NULL gives GrupoEmpregados = true, because the || stops at DBNull, and
                        // RedeRemota = false, because the && stops there.
                        configgerais.RedeRemota = !(reader[0] is DBNull) && Convert.ToBoolean(reader.GetValue(0));
                        configgerais.GrupoEmpregados = reader[1] is DBNull || Convert.ToBoolean(reader.GetValue(1));
                        configgerais.UnificaColetaAFD = !(reader[2] is System.DBNull) ? Convert.ToBoolean(reader.GetValue(2)) : false;
                        configgerais.SobrescreverDigitais = !(reader[3] is DBNull) && Convert.ToBoolean(reader.GetValue(3));
                        // GetInt32 requires the provider to return an Int32 for this column,
                        // whereas the flag columns go through Convert.ToBoolean, which treats any
                        // nonzero number as true.
                        configgerais.TempoStatusPapel = reader[4] is DBNull ? 60 : reader.GetInt32(4);
                        configgerais.ValidaPis = reader[5] is DBNull ? true : Convert.ToBoolean(reader.GetValue(5));
                        configgerais.FormatoWiegandDec = !(reader[6] is DBNull) && Convert.ToBoolean(reader.GetValue(6));
                        configgerais.DuasDigitais = !(reader[7] is DBNull) && Convert.ToBoolean(reader.GetValue(7));
                    }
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
                // The using block only disposes the command, so the reader is closed here; the
                // null check covers a failure before ExecuteDataReader returned.
                reader?.Close();
            }
			return configgerais;

		}

        /// <summary>
        /// Follows the same read pattern for another column set, adding the template-sending
        /// interval, the sending model and the facial reader port. TempoStatusPapel, ValidaPis and
        /// FormatoWiegandDec are not selected, so they keep whatever the entity's constructor gives
        /// them. Callers are synchronized through lockPesquisa rather than lock (this).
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
					// Waits on lockPesquisa before executing; the matching Set is in the finally
					// block, so it runs on success and on error.
					this.lockPesquisa.WaitOne();
					reader = ExecuteDataReader(command);
					if(!reader.Read()) throw new Exception("Tabela Configuracoes sem registro.");

					configgerais.RedeRemota = !(reader[0] is DBNull) && Convert.ToBoolean(reader.GetValue(0));
					configgerais.GrupoEmpregados = reader[1] is DBNull || Convert.ToBoolean(reader.GetValue(1));
					configgerais.UnificaColetaAFD = !(reader[2] is System.DBNull) ? Convert.ToBoolean(reader.GetValue(2)) : false;
					configgerais.SobrescreverDigitais = !(reader[3] is System.DBNull) ? Convert.ToBoolean(reader.GetValue(3)) : false;
					// The DBNull test uses index 4 and the read uses GetOrdinal, which name the
					// same column while the SELECT list keeps its order; NULL becomes 0.
					configgerais.TempoEnvioAutomatico = reader[4] is System.DBNull ? 0 : reader.GetInt32(reader.GetOrdinal("TempoEnvioTemplatesAutomatico"));
					// The stored number is converted to Int32 and cast to the ModeloEnvioTemplate
					// enum, and NULL maps to enum value 0. AtualizarConfiguracoesEnvioTemplate
					// writes the value back as a smallint.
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
		/// Returns the ExecuteNonQuery result, or 0 when an error reached the handlers.
		/// UnificarColetaAFD, SOBRESCREVETEMPLATES and the template-sending columns are not written
		/// here; UnificarColetaAFD and the sending columns have their own methods below.
		/// </summary>
		public int AtualizarConfiguracoesGerais(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {

            int _ret = 0;
            string strcmd = "UPDATE Configuracoes SET " +
                                " Rede_Remota = @rederemota," +
                                " Utiliza_grupos = @utilizagrupos," +
                                " TempoStatusPapel = @tempoStatusPapel," +
                                " ValidaPis = @ValidaPis, " +
                                " ImportarFormatoWiegandDec = @ImportarFormatoWiegandDec," +
                                " DuasDigitais = @DuasDigitais ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                {
                    // Parameters follow the order of their placeholders in the SET list; keep the
                    // two in step when adding a column.
                    cmd.Parameters.Add(ValidaBIT("@rederemota", ConfiguracoesGer.RedeRemota));
                    cmd.Parameters.Add(ValidaBIT("@utilizagrupos", ConfiguracoesGer.GrupoEmpregados));
                    cmd.Parameters.Add(ValidaInteiro("@tempoStatusPapel", ConfiguracoesGer.TempoStatusPapel));
                    cmd.Parameters.Add(ValidaBIT("@ValidaPis", ConfiguracoesGer.ValidaPis));
                    cmd.Parameters.Add(ValidaBIT("@ImportarFormatoWiegandDec", ConfiguracoesGer.FormatoWiegandDec));
                    cmd.Parameters.Add(ValidaBIT("@DuasDigitais", ConfiguracoesGer.DuasDigitais));

                    _ret = ExecuteNonQuery(cmd);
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

            return _ret;

        }

		/// <summary>
		/// Adds portaLeitorFacial to the main update. An entity from PesquisarConfigGeraisSenior
		/// never loaded TempoStatusPapel, ValidaPis or FormatoWiegandDec, so the caller must set
		/// those, or the entity's own defaults are written.
		/// </summary>
		public int AtualizarConfiguracoesGeraisSenior(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
		{
			int _ret = 0;
			string strcmd = "UPDATE Configuracoes SET " +
				" Rede_Remota = @rederemota," +
				" Utiliza_grupos = @utilizagrupos," +
				" TempoStatusPapel = @tempoStatusPapel," +
				" ValidaPis = @ValidaPis, " +
				" ImportarFormatoWiegandDec = @ImportarFormatoWiegandDec," +
				" DuasDigitais = @DuasDigitais," +
				" portaLeitorFacial = @portaLeitorFacial ";

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strcmd))
				{
					cmd.Parameters.Add(ValidaBIT("@rederemota", ConfiguracoesGer.RedeRemota));
					cmd.Parameters.Add(ValidaBIT("@utilizagrupos", ConfiguracoesGer.GrupoEmpregados));
					cmd.Parameters.Add(ValidaInteiro("@tempoStatusPapel", ConfiguracoesGer.TempoStatusPapel));
					cmd.Parameters.Add(ValidaBIT("@ValidaPis", ConfiguracoesGer.ValidaPis));
					cmd.Parameters.Add(ValidaBIT("@ImportarFormatoWiegandDec", ConfiguracoesGer.FormatoWiegandDec));
					cmd.Parameters.Add(ValidaBIT("@DuasDigitais", ConfiguracoesGer.DuasDigitais));
					cmd.Parameters.Add(ValidaInteiro("@portaLeitorFacial", ConfiguracoesGer.PortaleitorFacial));

					_ret = ExecuteNonQuery(cmd);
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
			return _ret;

		}
        
        /// <summary>
        /// Copies the general remote-network flag onto every row of the REP table and returns the
        /// ExecuteNonQuery result, or 0 after a handled error.
        /// </summary>
        public int AtualizarRepsConfiguracoesGeraisRedeRemota(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {

            int _ret = 0;
            string strcmd = "UPDATE REP SET " +
                                " RedeRemota = @rederemota ";
                                
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                {
                    cmd.Parameters.Add(ValidaBIT("@rederemota", ConfiguracoesGer.RedeRemota));

                    _ret = ExecuteNonQuery(cmd);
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

            return _ret;

        }

        /// <summary>
        /// Writes only UnificarColetaAFD to every row of Configuracoes, since the main update
        /// methods leave this column alone.
        /// </summary>
        public int AtualizarConfiguracoesUnificarAFD(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {
            int _ret = 0;

            string strcmd = "UPDATE Configuracoes SET " +
                                " UnificarColetaAFD = @UnificarAFD";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                {
                    cmd.Parameters.Add(ValidaBIT("@UnificarAFD", ConfiguracoesGer.UnificaColetaAFD));

                    _ret = ExecuteNonQuery(cmd);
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

            return _ret;
        }

        /// <summary>
        /// Returns true only when AceitoTermo holds a value that converts to true, and NULL gives
        /// false. On an empty table, reader[0] throws, the handlers receive the exception, and the
        /// method returns false.
        /// </summary>
        public bool PesquisarLerAceito()
        {
            string strcmd = "";
            DbDataReader reader = null;
            strcmd = "SELECT AceitoTermo FROM Configuracoes ";

            try
            {
                lock (this)
                {
                    using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                    {
                        reader = ExecuteDataReader(command);
                        reader.Read();

                        // Returning from inside lock and using still runs the finally block, so
                        // the reader is closed before the value reaches the caller.
                        return !(reader[0] is DBNull) && Convert.ToBoolean(reader.GetValue(0));
                    }
                }
            }
            catch (OleDbException oleException)
            {
                TratarOleExcepTion(oleException);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                reader?.Close();                    
            }
            return false;
        }

        /// <summary>
        /// Sets AceitoTermo to true on every row; nothing here sets it back to false.
        /// </summary>
        public void RegistrarAceito()
        {
            string strcmd = "UPDATE Configuracoes SET " +
                                " AceitoTermo = @AceitoTermo ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                {
                    cmd.Parameters.Add(ValidaBIT("@AceitoTermo", true));

                    ExecuteNonQuery(cmd);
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

        }

        /// <summary>
        /// Saves the interval and model that PesquisarConfigGeraisSenior reads at columns 4 and 5.
        /// </summary>
        public int AtualizarConfiguracoesEnvioTemplate(Bi.Entidade.ConfiguracoesGerais ConfiguracoesGer)
        {

            int _ret = 0;
            string strcmd = "UPDATE Configuracoes SET " +
                                " TempoEnvioTemplatesAutomatico = @TempoEnvioTemplatesAutomatico," + 
                                " ModeloEnvioTemplate = @ModeloEnvioTemplate";


            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strcmd))
                {
                    cmd.Parameters.Add(ValidaInteiro("@TempoEnvioTemplatesAutomatico", ConfiguracoesGer.TempoEnvioAutomatico));
                    // Convert.ToInt16 turns the enum into its number for the smallint parameter. A
                    // value outside the Int16 range throws OverflowException, which the general
                    // handler receives.
                    cmd.Parameters.Add(ValidaSmallInt("@ModeloEnvioTemplate", Convert.ToInt16(ConfiguracoesGer.Modelo)));

                    _ret = ExecuteNonQuery(cmd);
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

            return _ret;
        }

    }
}
