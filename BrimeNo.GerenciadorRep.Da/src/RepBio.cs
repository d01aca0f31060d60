/*
 * Reads and writes biometric settings: the ConfiguracaoBio rows that hold the active preset,
 * responsible CPF, send date and the LFD and FFD values, and the AjusteBiometrico catalog of
 * presets. Each method builds a command from ConexaoDao.getInstance().Provedor, binds values
 * through the inherited Valida* helpers, and runs it with RepBase's execute helpers. Failures are
 * tagged with a "mensagem" entry and passed to the Enterprise Library policy "Politica Da", which
 * decides whether to rethrow. When the policy does not rethrow, the method returns what it had
 * built so far: 0, a partial list or a default entity. The two bulk insert methods copy lists with
 * their existing ids, one transaction per item, and then reseed the table's identity to the
 * highest stored id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Framework.Core;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
	/// <summary>
	/// Declares no fields of its own. Each method opens its command through the ConexaoDao
	/// singleton, and the transaction calls used by the bulk inserts come from RepBase.
	/// </summary>
	public class RepBio : RepBase
	{
		/// <summary>
		/// Returns the ajusteBiometricoId of configuration rows that are linked to a Rep. The query
		/// has no filter, so it can match one row per linked Rep, and the value returned is
		/// whatever RetornarPrimeiroCampo extracts from that result.
		/// </summary>
		public  int PesquisarAjusteBiometrico()
		{
			int identificador = 0;
			// The inner joins leave out any ConfiguracaoBio row that has no RepConfiguracaoBio
			// link, or whose link points to a repId that is not in Rep.
			string sqlCommand = "SELECT ajusteBiometricoId FROM  (ConfiguracaoBio INNER JOIN RepConfiguracaoBio ON ConfiguracaoBio.ConfiguracaoBioId = RepConfiguracaoBio.ConfiguracaoBioId) INNER JOIN Rep ON RepConfiguracaoBio.repId =Rep.repId";

			// Every method in this class repeats this error pattern. OleDbException must be caught
			// before Exception, because C# rejects a catch for a derived type that follows a catch
			// for its base type.
			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					identificador = RetornarPrimeiroCampo(dbCommand);

				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				// The localized message goes into the exception's Data under "mensagem", so the
				// configured handlers and the callers can show it without parsing the exception
				// text.
				ex.Data.Add("mensagem", msgErro);

				// HandleException returns true when the "Politica Da" policy asks for a rethrow,
				// and the bare throw keeps the original stack trace. When it returns false the
				// exception is swallowed, and identificador stays 0 if the failure happened before
				// it was assigned.
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}

		/// <summary>
		/// Reads ConfiguracaoBio directly, without requiring a Rep link. It therefore still finds a
		/// value when RepConfiguracaoBio or Rep has no matching rows, which
		/// PesquisarAjusteBiometrico would not.
		/// </summary>
		public  int PesquisarAjusteBiometricoMulti()
		{
			int identificador = 0;
			string sqlCommand = "SELECT ajusteBiometricoId FROM ConfiguracaoBio";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					identificador = RetornarPrimeiroCampo(dbCommand);

				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}

		/// <summary>
		/// Sets the preset on every ConfiguracaoBio row, because the UPDATE has no WHERE clause.
		/// The method returns the result of ExecuteNonQuery, or 0 when an error is swallowed.
		/// </summary>
		public  int AtualizarAjusteBiometrico(Bi.Entidade.RepBio RepBioEnt)
		{
			int identificador = 0;
			string sqlCommand = "UPDATE ConfiguracaoBio SET ajusteBiometricoId = @ajusteBiometricoId";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					// Only AjusteBiometricoId is read from the entity, and it is bound through
					// ValidaObjeto rather than ValidaInteiro.
					dbCommand.Parameters.Add(ValidaObjeto("@ajusteBiometricoId", RepBioEnt.AjusteBiometricoId));

					identificador = ExecuteNonQuery(dbCommand);

				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}

		/// <summary>
		/// Sends the same statement with the same binding as AtualizarAjusteBiometrico, so it also
		/// affects every row of ConfiguracaoBio.
		/// </summary>
		public  int AtualizarAjusteBiometricoMulti(Bi.Entidade.RepBio RepBioEnt)
		{
			int identificador = 0;
			string sqlCommand = "UPDATE ConfiguracaoBio SET ajusteBiometricoId = @ajusteBiometricoId";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					dbCommand.Parameters.Add(ValidaObjeto("@ajusteBiometricoId", RepBioEnt.AjusteBiometricoId));

					identificador = ExecuteNonQuery(dbCommand);

				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}

		/// <summary>
		/// Rewrites one ConfiguracaoBio row, chosen by the entity's ConfiguracaoId. The CPF, send
		/// date, preset, LFD and FFD are all replaced together, so the caller must fill every one
		/// of them.
		/// </summary>
		public  int AtualizarConfiguracaoBio(Bi.Entidade.RepBio RepBioEnt)
		{
			int identificador = 0;
			string sqlCommand = "UPDATE ConfiguracaoBio SET CpfResponsavel = @CpfResponsavel,DataHoraEnvio = @DataHoraEnvio,ajusteBiometricoId = @ajusteBiometricoId, LFD = @LFD, FFD = @FFD  WHERE configuracaoBioId = @configuracaoBioId";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					// The parameters are added in the same order as their placeholders in the SQL,
					// which matters for providers that bind by position, such as OleDb. The CPF is
					// passed with a length limit of 20.
					dbCommand.Parameters.Add(ValidaString("@CpfResponsavel", RepBioEnt.CpfResponsavel, 20));
					dbCommand.Parameters.Add(ValidaData("@DataHoraEnvio", RepBioEnt.DataHoraEnvio));
					dbCommand.Parameters.Add(ValidaInteiro("@ajusteBiometricoId", RepBioEnt.AjusteBiometricoId));
					// The entity's BioLFD feeds the LFD column, while FFD maps by the same name.
					dbCommand.Parameters.Add(ValidaInteiro("@LFD", RepBioEnt.BioLFD));
					dbCommand.Parameters.Add(ValidaInteiro("@FFD", RepBioEnt.FFD));
					dbCommand.Parameters.Add(ValidaInteiro("@configuracaoBioId", RepBioEnt.ConfiguracaoId));
					identificador = ExecuteNonQuery(dbCommand);

				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}

		/// <summary>
		/// Loads every AjusteBiometrico preset, ordered by verif, into RepBio entities. The list is
		/// empty when the table is, and it is partial if a swallowed error stops the loop.
		/// </summary>
		public  List<Bi.Entidade.RepBio> RecuperaListaAjusteBiometrico()
		{
			DbDataReader dbDataReader = null;
			List<Bi.Entidade.RepBio> listaRepBio = new List<Bi.Entidade.RepBio>();

			string sqlCommand = "SELECT ajusteBiometricoId, captura, filtro, ident, verif, descricao,TimeOut, DedoDuplicado,IdentCama,TimeOutCama, indentSagem, VerifSagem, TimeoutSagem, DedoDuplicadoSagem, AdvancedMadchine FROM AjusteBiometrico order by verif";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					dbDataReader = ExecuteDataReader(dbCommand);

					// Values are read by ordinal, so each index must match the position in the
					// SELECT above. Here TimeOut is column 6 and DedoDuplicado is column 7, which
					// is not the order used by RecuperaAjusteBiometricoPorRep.
					while (dbDataReader.Read())
					{
						Bi.Entidade.RepBio Rp = new Bi.Entidade.RepBio();
						// The id is read without a DBNull check, unlike the other columns, which
						// turn NULL into 0, an empty string or false.
						Rp.AjusteBiometricoId = dbDataReader.GetInt32(0);
						Rp.BioCaptura = (dbDataReader[1] is System.DBNull ? 0 : dbDataReader.GetInt32(1));
						Rp.BioFiltro = (dbDataReader[2] is System.DBNull ? 0 : dbDataReader.GetInt32(2));
						Rp.BioIdent = (dbDataReader[3] is System.DBNull ? 0 : dbDataReader.GetInt32(3));
						Rp.BioVerif = (dbDataReader[4] is System.DBNull ? 0 : dbDataReader.GetInt32(4));
						Rp.BioDescricao = (dbDataReader[5] is System.DBNull ? "" : dbDataReader.GetString(5));
						Rp.BioTimeOut = (dbDataReader[6] is System.DBNull ? 0 : dbDataReader.GetInt32(6));
						// Convert.ToBoolean on the raw value accepts either a boolean column or a
						// numeric one, where any nonzero value becomes true.
						Rp.BioDedoDuplicado = dbDataReader[7] is System.DBNull ? false : Convert.ToBoolean(dbDataReader.GetValue(7));
						Rp.BioIdentCama = (dbDataReader[8] is System.DBNull ? 0 : dbDataReader.GetInt32(8));
						Rp.BioTimeOutCama = (dbDataReader[9] is System.DBNull ? 0 : dbDataReader.GetInt32(9));
						Rp.IdentSagem = (dbDataReader[10] is System.DBNull ? 0 : dbDataReader.GetInt32(10));
						Rp.VerifSagem = (dbDataReader[11] is System.DBNull ? 0 : dbDataReader.GetInt32(11));
						Rp.TimeoutSagem = (dbDataReader[12] is System.DBNull ? 0 : dbDataReader.GetInt32(12));
						Rp.DedoDuplicadoSagem = (dbDataReader[13] is System.DBNull ? 0 : dbDataReader.GetInt32(13));
						// Convert.ToByte throws OverflowException for values outside 0–255. For
						// example, a stored 300 lands in the general catch, and if that is
						// swallowed, the list is returned with only the rows read before it.
						Rp.AdvancedMadchine = Convert.ToByte(dbDataReader[14] is System.DBNull ? 0 : dbDataReader.GetInt32(14));

						listaRepBio.Add(Rp);
					}

				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			finally
			{
				// The reader is closed whether the loop finished, failed or was rethrown. The null
				// check covers a failure before ExecuteDataReader returned.
				if (dbDataReader != null)
					dbDataReader.Close();
			}


			return listaRepBio;
		}


		/// <summary>
		/// Loads every ConfiguracaoBio row into ConfiguracoesBio objects, with NULL columns turned
		/// into 0, an empty string or a sentinel date.
		/// </summary>
		public  List<ConfiguracoesBio> RecuperarListaConfiguracoesBio()
		{
			DbDataReader dbDataReader = null;
			List<ConfiguracoesBio> listaConfigBio = new List<ConfiguracoesBio>();

			string sqlCommand = "SELECT configuracaoBioId, ajusteBiometricoId, CpfResponsavel, DataHoraEnvio, LFD, FFD  FROM ConfiguracaoBio";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					dbDataReader = ExecuteDataReader(dbCommand);

					while (dbDataReader.Read())
					{
						ConfiguracoesBio ConfigBio = new ConfiguracoesBio();
						ConfigBio.ConfiguracaoBioId = dbDataReader.GetInt32(0);
						ConfigBio.AjusteBiometricoId = (dbDataReader[1] is System.DBNull ? 0 : dbDataReader.GetInt32(1));
						ConfigBio.CpfResponsavel = (dbDataReader[2] is System.DBNull ? "" : dbDataReader.GetString(2));
						// A NULL DataHoraEnvio becomes DateTime.MaxValue here, while
						// RecuperaAjusteBiometricoPorRep uses DateTime.MinValue. Code that checks
						// for a missing date must test the sentinel that matches the method it
						// called.
						ConfigBio.DataHoraEnvio = (dbDataReader[3] is System.DBNull ? DateTime.MaxValue : dbDataReader.GetDateTime(3));
						ConfigBio.LFD = (dbDataReader[4] is System.DBNull ? 0 : dbDataReader.GetInt32(4));
						ConfigBio.FFD = (dbDataReader[5] is System.DBNull ? 0 : dbDataReader.GetInt32(5));

						listaConfigBio.Add(ConfigBio);
					}

				}

			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;

			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			finally
			{
				if (dbDataReader != null)
					dbDataReader.Close();
			}


			return listaConfigBio;
		}

		/// <summary>
		/// Copies a list of configurations into ConfiguracaoBio, keeping each item's own
		/// configuracaoBioId. It then moves the identity seed to the largest id and returns how
		/// many items were processed.
		/// </summary>
		public  int InserirListaConfigBio(List<ConfiguracoesBio> listaConfigBio)
		{
			string bdCommandInserir = "";
			string bdCommandBuscar = "";
			string bdCommandAtualizar = "";
			DbDataReader dbDataReader = null;
			int idBioConfig = 0;
			int i = 0;

			bdCommandInserir = "INSERT INTO ConfiguracaoBio (configuracaoBioId, ajusteBiometricoId, CpfResponsavel, DataHoraEnvio,LFD, FFD) VALUES (@configuracaoBioId, @ajusteBiometricoId, @CpfResponsavel, @DataHoraEnvio, @LFD, @FFD)";
			bdCommandBuscar = "SELECT MAX(configuracaoBioId) FROM ConfiguracaoBio";
			// This is an unfinished SQL Server DBCC statement. The maximum id and the closing
			// parenthesis are appended once the insert loop has finished.
			bdCommandAtualizar = "DBCC CHECKIDENT (ConfiguracaoBio, RESEED, ";

			// Each item runs in its own transaction. If the policy rethrows for one item,
			// ComitarTransacao is not reached for that item, but the earlier items are already
			// committed.
			foreach (ConfiguracoesBio pc in listaConfigBio)
			{
				IniciarTransacao();
				try
				{
					// Autonumbering is turned off so that the explicit configuracaoBioId can be
					// inserted, and it is turned back on afterwards. If the insert throws,
					// HabilitarAutonumeracao is skipped for that item.
					DesabilitarAutonumeracao("ConfiguracaoBio");
					using (DbCommand oCommand = ConexaoDao.getInstance().Provedor.Comando(bdCommandInserir))
					{
						// The placeholders are bound in VALUES order. The ids and numbers go
						// through ValidaObjeto, the CPF through ValidaString with a limit of 20,
						// and the date through ValidaData.
						oCommand.Parameters.Add(ValidaObjeto("@configuracaoBioId", pc.ConfiguracaoBioId));
						oCommand.Parameters.Add(ValidaObjeto("@ajusteBiometricoId", pc.AjusteBiometricoId));
						oCommand.Parameters.Add(ValidaString("@CpfResponsavel", pc.CpfResponsavel, 20));
						oCommand.Parameters.Add(ValidaData("@DataHoraEnvio", pc.DataHoraEnvio));
						oCommand.Parameters.Add(ValidaObjeto("@LFD", pc.LFD));
						oCommand.Parameters.Add(ValidaObjeto("@FFD", pc.FFD));

						ExecuteNonQuery(oCommand);
					}
					HabilitarAutonumeracao("ConfiguracaoBio");
				}
				catch (OleDbException ex)
				{
					string msgErro = Resources.errACONTECEU_ERRO_DB;
					ex.Data.Add("mensagem", msgErro);

					if (ExceptionPolicy.HandleException(ex, "Politica Da"))
						throw;
				}
				catch (Exception ex)
				{
					string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
					ex.Data.Add("mensagem", msgErro);

					if (ExceptionPolicy.HandleException(ex, "Politica Da"))
						throw;
				}

				// The counter is incremented and the commit is issued even when the catch
				// swallowed the exception. The return value therefore counts items that were not
				// rethrown, not rows confirmed as inserted.
				i++;
				ComitarTransacao();
			}

			//Reseta a Autonumeração para ultimo código cadastrado
			try
			{
				// This runs even when the list was empty, so the reseed always reflects whatever
				// is already stored in the table.
				using (DbCommand oCommand = ConexaoDao.getInstance().Provedor.Comando(bdCommandBuscar))
				{
					dbDataReader = ExecuteDataReader(oCommand);

					while (dbDataReader.Read())
					{
						// MAX returns a single row. On an empty table it returns NULL, GetInt32
						// then raises an exception, and if the policy swallows it, idBioConfig
						// stays 0.
						idBioConfig = dbDataReader.GetInt32(0);
					}
				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			finally
			{
				if (dbDataReader != null)
					dbDataReader.Close();
			}

			// The id is formatted from an int, so it adds only digits. For example, a maximum of
			// 12 gives "DBCC CHECKIDENT (ConfiguracaoBio, RESEED, 12)", after which SQL Server
			// generates 13 for the next identity insert.
			bdCommandAtualizar = bdCommandAtualizar + idBioConfig.ToString() + ")";

			try
			{
				using (DbCommand oCommand = ConexaoDao.getInstance().Provedor.Comando(bdCommandAtualizar))
				{
					ExecuteNonQuery(oCommand);
				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;

			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			// Returns the number of loop iterations that reached the commit, as counted above.
			return i;
		}

		/// <summary>
		/// Works like InserirListaConfigBio but for the AjusteBiometrico presets. It inserts each
		/// preset with its own id in a separate transaction, then reseeds the identity to the
		/// largest ajusteBiometricoId.
		/// </summary>
		public  int InserirListaAjusteBiometrico(List<Bi.Entidade.RepBio> listaAjusteBio)
		{
			string bdCommandInserir = "";
			string bdCommandBuscar = "";
			string bdCommandAtualizar = "";
			DbDataReader dbDataReader = null;
			int idAjusteBio = 0;
			int i = 0;

			bdCommandInserir = "INSERT INTO AjusteBiometrico (ajusteBiometricoId, captura,filtro,ident,verif,   descricao,identCama,timeout,timeOutCama, dedoduplicado,indentSagem, VerifSagem, TimeoutSagem, DedoDuplicadoSagem, AdvancedMadchine) VALUES       (@ajusteBiometricoId, @captura, @filtro, @ident, @verif, @descricao,@identCama,@timeout,@timeoutCama,@dedoduplicado,@indentSagem, @VerifSagem, @TimeoutSagem, @DedoDuplicadoSagem, @AdvancedMadchine)";
			bdCommandBuscar = "SELECT MAX(ajusteBiometricoId) FROM AjusteBiometrico";
			bdCommandAtualizar = "DBCC CHECKIDENT (AjusteBiometrico, RESEED, ";

			foreach (Bi.Entidade.RepBio ab in listaAjusteBio)
			{
				IniciarTransacao();
				try
				{
					// Here the provider only returns the SQL text that switches autonumbering off.
					// The text is then run through ExecuteNonQuery inside the current transaction,
					// instead of calling the inherited DesabilitarAutonumeracao helper.
					String sqlDesabilitar = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("AjusteBiometrico");
					using (DbCommand cmdDesabilitar = ConexaoDao.getInstance().Provedor.Comando(sqlDesabilitar))
					{
						ExecuteNonQuery(cmdDesabilitar);
					}
					using (DbCommand oCommand = ConexaoDao.getInstance().Provedor.Comando(bdCommandInserir))
					{
						// The binding order follows the VALUES list, where timeout comes after
						// identCama. That differs from the column order of the SELECT in
						// RecuperaListaAjusteBiometrico, so the two lists must be edited
						// separately.
						oCommand.Parameters.Add(ValidaObjeto("@ajusteBiometricoId", ab.AjusteBiometricoId));
						oCommand.Parameters.Add(ValidaObjeto("@captura", ab.BioCaptura));
						oCommand.Parameters.Add(ValidaObjeto("@filtro", ab.BioFiltro));
						oCommand.Parameters.Add(ValidaObjeto("@ident", ab.BioIdent));
						oCommand.Parameters.Add(ValidaObjeto("@verif", ab.BioVerif));
						// The description is the only string field, and it is passed with a length
						// limit of 45.
						oCommand.Parameters.Add(ValidaString("@descricao", ab.BioDescricao, 45));
						oCommand.Parameters.Add(ValidaObjeto("@identCama", ab.BioIdentCama));
						oCommand.Parameters.Add(ValidaObjeto("@timeout", ab.BioTimeOut));
						oCommand.Parameters.Add(ValidaObjeto("@timeoutCama", ab.BioTimeOutCama));
						// BioDedoDuplicado is a bool here, while DedoDuplicadoSagem is an int.
						// Each one goes through ValidaObjeto with its own type.
						oCommand.Parameters.Add(ValidaObjeto("@dedoduplicado", ab.BioDedoDuplicado));

						oCommand.Parameters.Add(ValidaObjeto("@indentSagem", ab.IdentSagem));
						oCommand.Parameters.Add(ValidaObjeto("@VerifSagem", ab.VerifSagem));
						oCommand.Parameters.Add(ValidaObjeto("@TimeoutSagem", ab.TimeoutSagem));
						oCommand.Parameters.Add(ValidaObjeto("@DedoDuplicadoSagem", ab.DedoDuplicadoSagem));
						oCommand.Parameters.Add(ValidaObjeto("@AdvancedMadchine", ab.AdvancedMadchine));

						ExecuteNonQuery(oCommand);
					}


					// retornando o campo para a autonumeraçao
					sqlDesabilitar = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("AjusteBiometrico");
					// Switches autonumbering back on using the SQL text from the provider. This
					// step is skipped for an item whose insert threw.
					using (DbCommand cmdDesabilitar1 = ConexaoDao.getInstance().Provedor.Comando(sqlDesabilitar))
					{
						ExecuteNonQuery(cmdDesabilitar1);
					}
				}
				catch (OleDbException ex)
				{
					string msgErro = Resources.errACONTECEU_ERRO_DB;
					ex.Data.Add("mensagem", msgErro);

					if (ExceptionPolicy.HandleException(ex, "Politica Da"))
						throw;
				}
				catch (Exception ex)
				{
					string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", msgErro);

					if (ExceptionPolicy.HandleException(ex, "Politica Da"))
						throw;
				}

				// As in InserirListaConfigBio, the count and the commit also happen after a
				// swallowed exception.
				i++;
				ComitarTransacao();
			}

			//Reseta a Autonumeração para ultimo código cadastrado

			try
			{
				using (DbCommand oCommand = ConexaoDao.getInstance().Provedor.Comando(bdCommandBuscar))
				{
					dbDataReader = ExecuteDataReader(oCommand);

					while (dbDataReader.Read())
					{
						// On an empty table MAX is NULL, GetInt32 raises an exception, and
						// idAjusteBio stays 0 if that is swallowed.
						idAjusteBio = dbDataReader.GetInt32(0);
					}
				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			finally
			{
				if (dbDataReader != null)
					dbDataReader.Close();
			}

			// For example, a maximum id of 7 produces "DBCC CHECKIDENT (AjusteBiometrico, RESEED,
			// 7)".
			bdCommandAtualizar = bdCommandAtualizar + idAjusteBio.ToString() + ")";

			try
			{
				using (DbCommand oCommand = ConexaoDao.getInstance().Provedor.Comando(bdCommandAtualizar))
				{
					ExecuteNonQuery(oCommand);
				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return i;
		}

		/// <summary>
		/// Builds the full biometric settings for one Rep. These combine the preset's fields from
		/// AjusteBiometrico with the CPF, send date, LFD and FFD of its ConfiguracaoBio.
		/// </summary>
		public  Bi.Entidade.RepBio RecuperaAjusteBiometricoPorRep(int rep)
		{
			DbDataReader dbDataReader = null;
			Bi.Entidade.RepBio Rp = new Bi.Entidade.RepBio();

			// The join path is Rep → RepConfiguracaoGeral → ConfiguracaoGeral → ConfiguracaoBio,
			// where configuracaoBioId equals ConfiguracaoGeral.ConfiguracaoId, and then →
			// AjusteBiometrico. A Rep with no link at any step yields no row.
			string sqlCommand = "SELECT ConfiguracaoBio.ajusteBiometricoId, captura, filtro, ident,  verif, AjusteBiometrico.descricao,ConfiguracaoBio.CpfResponsavel,  ConfiguracaoBio.DataHoraEnvio,IdentCama,timeOut,timeOutCama,                                                      ConfiguracaoBio.LFD,DedoDuplicado,   indentSagem , VerifSagem, TimeoutSagem, DedoDuplicadoSagem, AdvancedMadchine, ConfiguracaoBio.FFD FROM (((RepConfiguracaoGeral INNER JOIN ConfiguracaoGeral ON ConfiguracaoGeral.ConfiguracaoId = RepConfiguracaoGeral.configuracaoId)  INNER JOIN ConfiguracaoBio ON ConfiguracaoBio.configuracaoBioId = ConfiguracaoGeral.ConfiguracaoId) INNER JOIN AjusteBiometrico ON ConfiguracaoBio.ajusteBiometricoId = AjusteBiometrico.ajusteBiometricoId) INNER JOIN Rep ON RepConfiguracaoGeral.repId = Rep.repId                                             where Rep.repId = @repId ";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					// The Rep id is the only parameter, and it is bound through ValidaObjeto.
					dbCommand.Parameters.Add(ValidaObjeto("@repId", rep));

					dbDataReader = ExecuteDataReader(dbCommand);

					// Each row replaces Rp, so the last row wins when there are several. When
					// there are none, the caller gets the empty entity created before the try
					// block.
					while (dbDataReader.Read())
					{
						Rp = new Bi.Entidade.RepBio();
						// The preset id comes from ConfiguracaoBio. Because of the inner join, it
						// is always equal to the AjusteBiometrico id.
						Rp.AjusteBiometricoId = dbDataReader.GetInt32(0);
						Rp.BioCaptura = (dbDataReader[1] is System.DBNull ? 0 : dbDataReader.GetInt32(1));
						Rp.BioFiltro = (dbDataReader[2] is System.DBNull ? 0 : dbDataReader.GetInt32(2));
						Rp.BioIdent = (dbDataReader[3] is System.DBNull ? 0 : dbDataReader.GetInt32(3));
						Rp.BioVerif = (dbDataReader[4] is System.DBNull ? 0 : dbDataReader.GetInt32(4));
						Rp.BioDescricao = (dbDataReader[5] is System.DBNull ? "" : dbDataReader.GetString(5));
						Rp.CpfResponsavel = (dbDataReader[6] is System.DBNull ? "" : dbDataReader.GetString(6));
						// A NULL date becomes DateTime.MinValue, which is the opposite sentinel
						// from RecuperarListaConfiguracoesBio.
						Rp.DataHoraEnvio = (dbDataReader[7] is System.DBNull ? DateTime.MinValue : dbDataReader.GetDateTime(7));
						Rp.BioIdentCama = (dbDataReader[8] is System.DBNull ? 0 : dbDataReader.GetInt32(8));
						Rp.BioTimeOut = (dbDataReader[9] is System.DBNull ? 0 : dbDataReader.GetInt32(9));
						Rp.BioTimeOutCama = (dbDataReader[10] is System.DBNull ? 0 : dbDataReader.GetInt32(10));
						Rp.BioLFD = (dbDataReader[11] is System.DBNull ? 0 : dbDataReader.GetInt32(11));
						Rp.BioDedoDuplicado = (dbDataReader[12] is System.DBNull ? false : Convert.ToBoolean(dbDataReader.GetValue(12)));

						// The NULL defaults here are 5, 5, 50 and 50 for the four Sagem columns.
						// RecuperaListaAjusteBiometrico uses 0 for the same columns.
						Rp.IdentSagem = (dbDataReader[13] is System.DBNull ? 5 : dbDataReader.GetInt32(13));
						Rp.VerifSagem = (dbDataReader[14] is System.DBNull ? 5 : dbDataReader.GetInt32(14));
						Rp.TimeoutSagem = (dbDataReader[15] is System.DBNull ? 50 : dbDataReader.GetInt32(15));
						Rp.DedoDuplicadoSagem = (dbDataReader[16] is System.DBNull ? 50 : dbDataReader.GetInt32(16));
						// The same byte conversion as in the list method applies, so values
						// outside 0–255 raise an OverflowException.
						Rp.AdvancedMadchine = Convert.ToByte(dbDataReader[17] is System.DBNull ? 0 : dbDataReader.GetInt32(17));
						Rp.FFD = (dbDataReader[18] is System.DBNull ? 0 : dbDataReader.GetInt32(18));
					}

				}

			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			finally
			{
				if (dbDataReader != null)
					dbDataReader.Close();
			}
			return Rp;
		}

		/// <summary>
		/// Returns the lowest ajusteBiometricoId in the preset table, as read by
		/// RetornarPrimeiroCampo.
		/// </summary>
		public  int PequisarPrimeiroAjusteBiometrico()
		{
			int identificador = 0;
			string sqlCommand = "SELECT Min(ajusteBiometricoId) FROM AjusteBiometrico";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					identificador = RetornarPrimeiroCampo(dbCommand);
				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}

		public  int PequisarAjusteBiometricoRecomendado()
		{
			int identificador = 0;
			// Applying Upper to both sides makes the match case-insensitive, and the % wildcards
			// let the word appear anywhere in the description. If several presets match, the value
			// is whatever RetornarPrimeiroCampo takes from the result.
			string sqlCommand = "SELECT ajusteBiometricoId FROM AjusteBiometrico where Upper(DESCRICAO) like Upper('%Recomendado%')";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					identificador = RetornarPrimeiroCampo(dbCommand);
				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}


		/// <summary>
		/// Changes only the LFD column of one ConfiguracaoBio row and leaves the preset, CPF, date
		/// and FFD as they are.
		/// </summary>
		public  int AtualizarNivelLFD(Bi.Entidade.RepBio RepBioEnt)
		{
			int identificador = 0;
			string sqlCommand = "UPDATE ConfiguracaoBio SET LFD=@LFD where configuracaoBioId = @configuracaoBioId ";

			try
			{
				using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					// The entity's BioLFD becomes LFD and its ConfiguracaoId selects the row. Both
					// are added in placeholder order, because some providers bind parameters by
					// position.
					dbCommand.Parameters.Add(ValidaObjeto("@LFD", RepBioEnt.BioLFD));
					dbCommand.Parameters.Add(ValidaObjeto("@configuracaoBioId", RepBioEnt.ConfiguracaoId));

					identificador = ExecuteNonQuery(dbCommand);

				}
			}
			catch (OleDbException ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}
			catch (Exception ex)
			{
				string msgErro = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", msgErro);

				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
					throw;
			}

			return identificador;
		}

    }
}
