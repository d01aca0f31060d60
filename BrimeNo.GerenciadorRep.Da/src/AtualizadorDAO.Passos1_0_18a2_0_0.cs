/*
 * Holds the schema-upgrade steps for the database. Each public method builds one DDL or seed
 * statement for whichever engine is configured, SQL Server or Access, wraps the text in a command
 * from the ConexaoDao provider singleton and runs it through the base class. The connection type
 * is read from ConfigBD_BI.getInstance() in some steps and from the configBD member in others. The
 * steps only share the bracket escaper and do not call one another. Nothing here records which
 * steps have already run, so the caller decides their order and whether one repeats.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.Framework.Core;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da
{
	public partial class AtualizadorDAO : AcessoBanco
	{
		/// <summary>
		/// Doubles every closing bracket so that a name can sit inside [ ] delimiters in T-SQL. For
		/// example, "Rep]DB" becomes "Rep]]DB" and is written as [Rep]]DB]. A null name returns
		/// null, which string concatenation then treats as empty.
		/// </summary>
		private static string EscaparNomeSql(string nome)
		{
			return nome == null ? null : nome.Replace("]", "]]");
		}

		/// <summary>
		/// Adds the UnificarColetaAFD flag column to Configuracoes with a default of false. It uses
		/// bit on SQL Server and YESNO on Access.
		/// </summary>
		public void AtualizarConfiguracoesUnificarAFD1_0_18_0()
		{
			string sql = "";

			ConfigBD_Entidade config = ConfigBD_BI.getInstance();

			CommandType type = CommandType.Text;
			// type is always CommandType.Text, so only this case ever runs. The real choice is the
			// connection-type test inside it.
			switch (type)
			{
				case CommandType.Text:
					// Access DDL needs ADD COLUMN, while T-SQL takes plain ADD. That is why the
					// two engines get separate strings even when they add the same column.
					if (config.tipoConexao == (int)TipoConexao.SqlServer)
					{
						sql = "ALTER TABLE Configuracoes ADD UnificarColetaAFD bit null DEFAULT 0 ";
					}
					if (config.tipoConexao == (int)TipoConexao.Access)
					{
						sql = "ALTER TABLE Configuracoes ADD COLUMN UnificarColetaAFD YESNO null DEFAULT NO ";
					}
					break;
			}

			try
			{
				// The command comes from the shared provider, so it is built for whichever engine
				// ConexaoDao is connected to. The using block disposes it once the statement has
				// run.
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				// OleDb errors, which is how Access reports failures, are routed to
				// TratarOleExcepTion instead of the policy path below.
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				// The resource message is attached under the "mensagem" key, so handlers
				// configured in the policy can read it from ex.Data.
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				// HandleException applies the "Politica Da" Enterprise Library policy and returns
				// true when that policy asks for the exception to be rethrown.
				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					// A bare throw rethrows the caught exception with its original stack trace
					// intact.
					throw;
				}
			}
		}

		/// <summary>
		/// Creates HorarioGerarArquivoAFD with four nullable five-character text columns. Access
		/// gets VARCHAR, and SQL Server gets NVARCHAR under the dbo schema.
		/// </summary>
		public void CriarTabelaHorarioGerarAFD1_0_18_0()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;
			ConfigBD_Entidade config = ConfigBD_BI.getInstance();

			CommandType type = CommandType.Text;
			DbDataReader reader = null;
			switch (type)
			{
				case CommandType.Text:
					if (config.tipoConexao == (int)TipoConexao.Access)
					{
						// This Access statement has no schema prefix. The CREATE uses plain
						// VARCHAR(5).
						sql = "CREATE TABLE HorarioGerarArquivoAFD (" +
							"Horario1 VARCHAR(5) NULL, " +
							" Horario2 VARCHAR(5) NULL, " +
							" Horario3 VARCHAR(5) NULL, " +
							" Horario4 VARCHAR(5) NULL)";
					}
					else if (config.tipoConexao == (int)TipoConexao.SqlServer)
					{
						sql = "CREATE TABLE dbo.HorarioGerarArquivoAFD (" +
							"Horario1 NVARCHAR(5) NULL, " +
							" Horario2 NVARCHAR(5) NULL, " +
							" Horario3 NVARCHAR(5) NULL, " +
							" Horario4 NVARCHAR(5) NULL)";
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Seeds HorarioGerarArquivoAFD with a single row in which all four Horario columns hold
		/// the same blank value. It expects the table from CriarTabelaHorarioGerarAFD1_0_18_0 to
		/// exist already.
		/// </summary>
		public void InserirTabelaHorarioGerarAFD1_0_18_0()
		{
			string sql = "";
			DbParameter[] pars = new OleDbParameter[4];
			int RetVal = 0;

			CommandType type = CommandType.Text;

			switch (type)
			{
				case CommandType.Text:
					sql = "INSERT INTO HorarioGerarArquivoAFD (Horario1, Horario2,Horario3,Horario4) VALUES(@Horario1, @Horario2, " +
							"@Horario3, @Horario4)";
					break;
			}
			// Each engine needs its own parameter class, so the array is rebuilt here as
			// OleDbParameter for Access or SqlParameter for SQL Server.
			switch ((TipoConexao)configBD.tipoConexao)
			{
				case TipoConexao.Access:
					pars = new OleDbParameter[4];
					// OleDb binds parameters by position, not by name. The array order must
					// therefore match the VALUES list, Horario1 through Horario4.
					pars[0] = new OleDbParameter("@Horario1", OleDbType.VarChar, 5);
					pars[1] = new OleDbParameter("@Horario2", OleDbType.VarChar, 5);
					pars[2] = new OleDbParameter("@Horario3", OleDbType.VarChar, 5);
					pars[3] = new OleDbParameter("@Horario4", OleDbType.VarChar, 5);
					break;

				case TipoConexao.SqlServer:
					pars = new System.Data.SqlClient.SqlParameter[4];
					pars[0] = new System.Data.SqlClient.SqlParameter("@Horario1", SqlDbType.VarChar, 5);
					pars[1] = new System.Data.SqlClient.SqlParameter("@Horario2", SqlDbType.VarChar, 5);
					pars[2] = new System.Data.SqlClient.SqlParameter("@Horario3", SqlDbType.VarChar, 5);
					pars[3] = new System.Data.SqlClient.SqlParameter("@Horario4", SqlDbType.VarChar, 5);
					break;
			}
			// Each value is five characters (two spaces, a colon, two spaces), which exactly fills
			// the size-5 parameters and columns.
			pars[0].Value = "  :  ";
			pars[1].Value = "  :  ";
			pars[2].Value = "  :  ";
			pars[3].Value = "  :  ";

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					// AddRange attaches the four parameters before execution. The number of
					// affected rows is added into RetVal.
					cmd.Parameters.AddRange(pars);
					RetVal += ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Runs three steps in a fixed order: create the new columns through the RepAFD data
		/// object, read the list of records to update, then update the last memory NSR once per
		/// record. An empty list leaves only the new columns in place. Errors are not caught here,
		/// so they propagate to the caller.
		/// </summary>
		public void AtualizarTabelaREP1_0_18_0()
		{
			RepAFD repDao = new RepAFD();

			repDao.CriaColunasRepColetaAFD();

			// The items are the entity type from Bi.Entidade and are written out in full. Inside
			// this namespace, the unqualified RepAFD names the type of repDao.
			List<BrimeNo.GerenciadorRep.Bi.Entidade.RepAFD> lstRep = repDao.RecuperaListaRepAFDAtualizacao();
			foreach (BrimeNo.GerenciadorRep.Bi.Entidade.RepAFD rep in lstRep)
			{
				repDao.AtualizarUltimaMemoriaNsrTabelaREP(rep);
			}
		}


		/// <summary>
		/// Drops the posMem column from RepAFD. The statement is the same on both engines, and only
		/// the OleDb/policy error handling differs by failure type.
		/// </summary>
		public void ExcluirColunaPosMemTabelaREPAFD1_0_18_0()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;

			ConfigBD_Entidade config = ConfigBD_BI.getInstance();

			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					if (config.tipoConexao == (int)TipoConexao.SqlServer)
					{
						sql = "ALTER TABLE RepAFD DROP COLUMN posMem";
					}
					else if (config.tipoConexao == (int)TipoConexao.Access)
					{
						sql = "ALTER TABLE RepAFD DROP COLUMN posMem";
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Drops the ultimoNSR column from RepAFD in up to three stages. On SQL Server it first
		/// looks up a default constraint whose name contains "ultimoNS" and drops it, because SQL
		/// Server refuses to drop a column that a default constraint is still bound to. It then
		/// drops the column itself. Access skips the lookup and the constraint stage and only runs
		/// the column drop. Every stage swallows its exceptions, so this method never reports a
		/// failure.
		/// </summary>
		public void ExcluirColunaultimoNSRTabelaREPAFD1_0_18_0()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;
			string nomeContraint = "";

			ConfigBD_Entidade config = ConfigBD_BI.getInstance();

			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					if (config.tipoConexao == (int)TipoConexao.SqlServer)
					{
						// type 'D' in sysobjects selects default constraints. The LIKE pattern
						// matches any such constraint whose name contains "ultimoNS", not only the
						// one on RepAFD.
						sql = "SELECT name FROM dbo.sysobjects WHERE type = 'D' and name like '%ultimoNS%'";
					}
					else if (config.tipoConexao == (int)TipoConexao.Access)
					{
						sql = "";
					}
					break;
			}
			DbDataReader reader = null;
			try
			{
				// For Access, sql was left empty on purpose, so no lookup query is sent and
				// nomeContraint stays empty.
				if (!sql.Equals(""))
				{
					using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
					{
						reader = base.ExecuteDataReader(cmd);

						// Only the first matching row is read. If several default constraints
						// match the pattern, only that one is dropped.
						if (reader.Read())
						{
							// A NULL name is turned into an empty string, which skips the
							// constraint stage in the same way as when no row is found.
							nomeContraint = reader[0] is DBNull ? "" : reader.GetString(0);
						}
					}
				}
			}
			catch { }
			finally
			{
				// The reader is closed only when a query was issued. The empty catch also absorbs
				// the case where reader is still null because the query failed before it was
				// assigned.
				if (!sql.Equals(""))
				{
					try { reader.Close(); }
					catch { }
				}
			}

			// The constraint is dropped only when the lookup returned a name. Otherwise execution
			// goes straight to the column drop.
			if (!nomeContraint.Equals(""))
			{
				switch (type)
				{
					case CommandType.Text:
						if (config.tipoConexao == (int)TipoConexao.SqlServer)
						{
							// The name is escaped before it goes inside brackets. For example, a
							// constraint named DF_a]b is written as [DF_a]]b].
							sql = "ALTER TABLE [dbo].[RepAFD] DROP CONSTRAINT [" + EscaparNomeSql(nomeContraint) + "]";
						}
						else if (config.tipoConexao == (int)TipoConexao.Access)
						{
							sql = "";
						}
						break;
				}

				try
				{
					if (!sql.Equals(""))
					{
						using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
						{
							base.ExecuteNonQuery(cmd);
						}
					}
				}
				catch { }
			}

			// The column drop runs whether or not a constraint was found or dropped. If the
			// constraint stage failed silently, this drop can also fail silently.
			switch (type)
			{
				case CommandType.Text:
					if (config.tipoConexao == (int)TipoConexao.SqlServer)
					{
						sql = "ALTER TABLE RepAFD DROP COLUMN ultimoNSR";
					}
					else if (config.tipoConexao == (int)TipoConexao.Access)
					{
						sql = "ALTER TABLE RepAFD DROP COLUMN ultimoNSR";
					}
					break;
			}
			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch { }
		}

		/// <summary>
		/// Adds the integer column TipoConexao to Rep, using ADD COLUMN on Access and ADD on SQL
		/// Server.
		/// </summary>
		public void AtualizarRepTipoConexaoHostOuIp1_0_19_0()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			switch ((TipoConexao)configBD.tipoConexao)
			{
				case TipoConexao.Access:
					switch (type)
					{
						case CommandType.Text:
							sql = "ALTER TABLE Rep ADD COLUMN TipoConexao Integer";
							break;
					}
					break;

				case TipoConexao.SqlServer:
					switch (type)
					{
						case CommandType.Text:
							sql = "ALTER TABLE Rep ADD TipoConexao Integer";
							break;
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Adds NomeHost, a Varchar(255) column, to Rep, with the same Access versus SQL Server
		/// split in the ADD syntax.
		/// </summary>
		public void AtualizarRepHost1_0_19_0()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			switch ((TipoConexao)configBD.tipoConexao)
			{
				case TipoConexao.Access:
					switch (type)
					{
						case CommandType.Text:
							sql = "ALTER TABLE Rep ADD COLUMN NomeHost Varchar(255)";
							break;
					}
					break;

				case TipoConexao.SqlServer:
					switch (type)
					{
						case CommandType.Text:
							sql = "ALTER TABLE Rep ADD NomeHost Varchar(255)";
							break;
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// This change is made on Access only. For SQL Server sql stays empty and nothing is sent to
		/// the provider.
		/// </summary>
		public void AtualizarTabelaVersaoFW2_0_0_2()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			switch ((TipoConexao)configBD.tipoConexao)
			{
				case TipoConexao.Access:
					switch (type)
					{
						case CommandType.Text:
							sql = "ALTER TABLE Versao ADD COLUMN FW Varchar(10)";
							break;
					}
					break;

				case TipoConexao.SqlServer:
					break;
			}

			try
			{
				// The unbraced if governs the whole using block, so on SQL Server no command is
				// created at all.
				if (!sql.Equals(""))
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Creates UltimasConfiguracoes on Access only. For SQL Server no statement is
		/// executed.
		/// </summary>
		public void CriarTabelaUltimasConfiguracoes2_0_0_2()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			// Only the Access case assigns a CREATE TABLE statement. TEXT(50) is the Access text
			// type with a length limit of 50.
			switch ((TipoConexao)configBD.tipoConexao)
			{
				case TipoConexao.Access:
					switch (type)
					{
						case CommandType.Text:
							sql = "CREATE TABLE [UltimasConfiguracoes] (   [IndexCelula] INTEGER,    [IndexModelo] INTEGER,    " +
									"[ModeloPrinter1] INTEGER,    [ModeloPrinter2] INTEGER,    [TipoTeste] INTEGER,    " +
									"[SerialLibera1] TEXT(50),    [MacLibera1] TEXT(50)  )      ";
							break;
					}
					break;

				case TipoConexao.SqlServer:
					break;
			}

			try
			{
				if (!sql.Equals(""))
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Adds Teclado, a Decimal(18,0) column, to Empregado. If the connection type matches
		/// neither case, sql stays empty and that empty text is what is sent to the provider.
		/// </summary>
		public void AtualizarEmpregadosTeclado_plus()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;
			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					switch ((TipoConexao)configBD.tipoConexao)
					{
						case TipoConexao.Access:
							sql = "ALTER TABLE Empregado ADD COLUMN Teclado Decimal(18,0)";
							break;
						case TipoConexao.SqlServer:
							sql = "ALTER TABLE Empregado ADD Teclado Decimal(18,0)";
							break;
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Adds numeroProx, a Numeric(18,0) column, to Cartao, using ADD COLUMN on Access and ADD
		/// on SQL Server.
		/// </summary>
		public void AtualizarCartaoProx_plus()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;
			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					switch ((TipoConexao)configBD.tipoConexao)
					{
						case TipoConexao.Access:
							sql = "ALTER TABLE Cartao ADD COLUMN numeroProx Numeric(18,0)";
							break;

						case TipoConexao.SqlServer:
							sql = "ALTER TABLE Cartao ADD numeroProx Numeric(18,0)";
							break;
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Adds numeroBarras, a Numeric(18,0) column, to Cartao, following the same per-engine ADD
		/// syntax as the numeroProx step.
		/// </summary>
		public void AtualizarCartaoBarras_plus()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;
			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					switch ((TipoConexao)configBD.tipoConexao)
					{
						case TipoConexao.Access:
							sql = "ALTER TABLE Cartao ADD COLUMN numeroBarras Numeric(18,0)";
							break;
						case TipoConexao.SqlServer:
							sql = "ALTER TABLE Cartao ADD numeroBarras Numeric(18,0)";
							break;
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Inserts the terminal type row with id 13 into TipoTerminalMetaDado, supplying the key
		/// value explicitly. On SQL Server this needs IDENTITY_INSERT around the INSERT. Access
		/// gets the bare INSERT, bracketed by the DesabilitarAutonumeracao/HabilitarAutonumeracao
		/// calls below.
		/// </summary>
		public void AtualizarTabelaTerminal_plus()
		{
			string comm = "";
			string identityInsertOn = "";
			string identityInsertOff = "";
			string command = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					TipoConexao tipoConexao = (TipoConexao)configBD.tipoConexao;
					if (tipoConexao == TipoConexao.SqlServer)
					{
						// The ON and OFF statements use a three-part name built from
						// configBD.NomeBD, escaped for brackets. They are concatenated into a
						// single batch, so IDENTITY_INSERT is switched on and off within the same
						// command as the INSERT.
						identityInsertOn = "SET IDENTITY_INSERT [" + EscaparNomeSql(configBD.NomeBD) + "].[dbo].[TipoTerminalMetaDado] ON ";
						identityInsertOff = " SET IDENTITY_INSERT [" + EscaparNomeSql(configBD.NomeBD) + "].[dbo].[TipoTerminalMetaDado] OFF ";
					}

					comm = "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (13,'Inner Rep Plus')";

					// The leading space in identityInsertOff separates the INSERT from the OFF
					// statement. When connected to Access, both prefix strings are empty and only
					// comm remains.
					command = identityInsertOn + comm + identityInsertOff;
					break;
			}

			try
			{
				// Autonumbering is turned off so that terminalId 13 is stored as given. When the
				// INSERT throws, HabilitarAutonumeracao still runs before the exception goes
				// to the handlers below.
				DesabilitarAutonumeracao("TipoTerminalMetaDado");

				try
				{
					using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(command))
					{
						base.ExecuteNonQuery(cmd);
					}
				}
				finally
				{
					HabilitarAutonumeracao("TipoTerminalMetaDado");
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Same pattern as the id 13 step, but inserts terminal type 14. DesabilitarAutonumeracao
		/// and HabilitarAutonumeracao still run for SQL Server as well, around a batch that already
		/// toggles IDENTITY_INSERT itself.
		/// </summary>
		public void AtualizarTabelaTerminalRepBioProx_plus()
		{
			string comm = "";
			string identityInsertOn = "";
			string identityInsertOff = "";
			string command = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					TipoConexao tipoConexao = (TipoConexao)configBD.tipoConexao;
					if (tipoConexao == TipoConexao.SqlServer)
					{
						identityInsertOn = "SET IDENTITY_INSERT [" + EscaparNomeSql(configBD.NomeBD) + "].[dbo].[TipoTerminalMetaDado] ON ";
						identityInsertOff = " SET IDENTITY_INSERT [" + EscaparNomeSql(configBD.NomeBD) + "].[dbo].[TipoTerminalMetaDado] OFF ";
					}

					comm = "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (14,'Inner Rep Plus Bio Prox')";

					command = identityInsertOn + comm + identityInsertOff;
					break;
			}

			try
			{
				// The enable call sits in the inner finally, so it runs even when the INSERT
				// throws, before the outer handlers see the exception.
				DesabilitarAutonumeracao("TipoTerminalMetaDado");

				try
				{
					using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(command))
					{
						base.ExecuteNonQuery(cmd);
					}
				}
				finally
				{
					HabilitarAutonumeracao("TipoTerminalMetaDado");
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Same pattern as the id 13 and id 14 steps, inserting terminal type 15 with an explicit
		/// key. Running it a second time would try to insert the same terminalId again.
		/// </summary>
		public void AtualizarTabelaTerminalRepBioBarras_plus()
		{
			string comm = "";
			string identityInsertOn = "";
			string identityInsertOff = "";
			string command = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					TipoConexao tipoConexao = (TipoConexao)configBD.tipoConexao;
					if (tipoConexao == TipoConexao.SqlServer)
					{
						identityInsertOn = "SET IDENTITY_INSERT [" + EscaparNomeSql(configBD.NomeBD) + "].[dbo].[TipoTerminalMetaDado] ON ";
						identityInsertOff = " SET IDENTITY_INSERT [" + EscaparNomeSql(configBD.NomeBD) + "].[dbo].[TipoTerminalMetaDado] OFF ";
					}

					comm = "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (15,'Inner Rep Plus Bio Barras')";

					command = identityInsertOn + comm + identityInsertOff;
					break;
			}

			try
			{
				DesabilitarAutonumeracao("TipoTerminalMetaDado");

				try
				{
					using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(command))
					{
						base.ExecuteNonQuery(cmd);
					}
				}
				finally
				{
					HabilitarAutonumeracao("TipoTerminalMetaDado");
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Drops the AK_IDBiometrico constraint from Templates. Both engines get identical text,
		/// and the connection-type switch only ensures that a statement is assigned for the two
		/// known types.
		/// </summary>
		public void AtualizarIDBiometricoTemplates()
		{
			string sql = "";
			string colunaAutonumeracao = string.Empty;

			CommandType type = CommandType.Text;
			switch (type)
			{
				case CommandType.Text:
					switch ((TipoConexao)configBD.tipoConexao)
					{
						case TipoConexao.Access:
							sql = "Alter table Templates Drop Constraint AK_IDBiometrico";
							break;
						case TipoConexao.SqlServer:
							sql = "Alter table Templates Drop Constraint AK_IDBiometrico";
							break;
					}
					break;
			}

			try
			{
				using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
				{
					base.ExecuteNonQuery(cmd);
				}
			}
			catch (OleDbException ex)
			{
				TratarOleExcepTion(ex);
			}
			catch (Exception ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

				ex.Data.Add("mensagem", msg);

				bool debeRellanzarse = ExceptionPolicy.HandleException(ex, "Politica Da");

				if (debeRellanzarse)
				{
					throw;
				}
			}
		}
	}
}
