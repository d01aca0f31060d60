/*
 * Checks the Empregado table for duplicate identifiers and deletes employees that are not linked
 * to any group. Each query method builds its command from the provider of the shared connection
 * singleton, adds parameters through the base-class validation helpers, and sends OleDb and other
 * exceptions through the "Politica Da" policy, rethrowing only when the policy asks for it. To
 * check a REP load, the log rows are read in Pis order and each one is passed to
 * PisLogEmpregadoRepetido, which compares it with the rows already collected. Terminal-type codes
 * are also defined here.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
namespace BrimeNo.GerenciadorRep.Da
{
	public partial class Empregado : AcessoBanco
	{
		/// <summary>
		/// Deletes every Empregado whose EmpregadoId does not appear in GrupoRepXusuario, and
		/// returns the number of rows affected. If the exception policy swallows an error, the
		/// method falls through and returns 0.
		/// </summary>
		public int ExcluirEmpregadoGrupoSenior(int grupoId)
		{
			int quantEmpregado = 0;
			string sqlCommand = "Delete from Empregado where EmpregadoId not in (Select EmpregadoId from GrupoRepXusuario)";
			try
			{
				using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{

					quantEmpregado = base.ExecuteNonQuery(cmd);

				}
			}
			catch (OleDbException ex)
			{

				string dbError = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", dbError);
				// HandleException returns true when the configured policy wants the exception
				// rethrown. Otherwise the error is only handled by the policy and execution
				// continues to the return.
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			catch (Exception ex)
			{

				string error = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", error);
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			return quantEmpregado;
		}
		/// <summary>
		/// Returns true when a different person (different personid) of the same employer already
		/// has this Pis. Returns false when nothing matches or when the policy swallows an error.
		/// </summary>
		public bool PisUtilizado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
		{
			DbDataReader dr = null;
			string sqlCommand = "select Pis from Empregado Where Pis = @pis And personid <> @personid and EmpregadorId = @empregadorid";
			try
			{
				using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					cmd.Parameters.Add(base.ValidaString("@pis", empregadoEnt.Pis.ToString(), 20));
					cmd.Parameters.Add(base.ValidaObjeto("@personid", empregadoEnt.PersonId));
					cmd.Parameters.Add(base.ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
					dr = base.ExecuteDataReader(cmd);
					// Read() is true as soon as one matching row exists, so only the presence of a
					// row matters, not its value. The finally block still closes the reader after
					// this return.
					return dr.Read();
				}
			}
			catch (OleDbException ex)
			{

				string dbError = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", dbError);
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			catch (Exception ex)
			{

				string error = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", error);
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			finally
			{
				if (dr != null)
				{
					dr.Close();

				}
			}
			return false;
		}
		/// <summary>
		/// Same check as PisUtilizado, but for Cpf, whose parameter is limited to 12 characters.
		/// </summary>
		public bool CpfUtilizado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
		{
			DbDataReader dr = null;
			string sqlCommand = "select Cpf from Empregado Where Cpf = @Cpf And personid <> @personid and EmpregadorId = @empregadorid";
			try
			{
				using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					cmd.Parameters.Add(base.ValidaString("@Cpf", empregadoEnt.Cpf.ToString(), 12));
					cmd.Parameters.Add(base.ValidaObjeto("@personid", empregadoEnt.PersonId));
					cmd.Parameters.Add(base.ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
					dr = base.ExecuteDataReader(cmd);
					return dr.Read();

				}
			}
			catch (OleDbException ex)
			{

				string dbError = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", dbError);
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			catch (Exception ex)
			{

				string error = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", error);
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			finally
			{
				if (dr != null)
				{
					dr.Close();

				}
			}
			return false;
		}
		/// <summary>
		/// Reports a conflict when either the proximity number or the barcode number matches
		/// another employee of the same employer. Unlike the Pis and Cpf checks, this one excludes
		/// the current record by EmpregadoId rather than by personid.
		/// </summary>
		public bool CartaoUtilizado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
		{
			DbDataReader dr = null;
			string sqlCommand = "select Pis from Empregado Where (numeroProx = @cartaoProx or numeroBarras = @cartaoBarras ) And EmpregadoId <> @EmpregadoId and EmpregadorId = @empregadorid";
			try
			{
				using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					cmd.Parameters.Add(base.ValidaDecimal("@cartaoProx", empregadoEnt.CartaoProx));
					cmd.Parameters.Add(base.ValidaDecimal("@cartaoBarras", empregadoEnt.CartaoBarras));
					cmd.Parameters.Add(base.ValidaObjeto("@EmpregadoId", empregadoEnt.EmpregadoId));
					cmd.Parameters.Add(base.ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
					dr = base.ExecuteDataReader(cmd);
					return dr.Read();

				}
			}
			catch (OleDbException ex)
			{

				string dbError = Resources.errACONTECEU_ERRO_DB;
				ex.Data.Add("mensagem", dbError);
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			catch (Exception ex)
			{

				string error = Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", error);
				if (ExceptionPolicy.HandleException(ex, "Politica Da"))
				{
					throw;
				}
			}
			finally
			{
				if (dr != null)
				{
					dr.Close();

				}
			}
			return false;
		}


		/// <summary>
		/// Collects the inclusion ('I') and update ('A') log entries of the given REP and employer.
		/// Returns true at the first row whose Pis is malformed or repeats an earlier row. Any
		/// exception makes it return false, without going through the exception policy.
		/// </summary>
		public bool VerificarPisDuplicadoAtualizacao(int RepId, int empregadorId)
		{
			string sqlCommand = "";
			DbDataReader dr = null;
			List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaLog = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
			sqlCommand = "SELECT Empregado.empregadoId,LogEmpregados.nome,Empregado.Pis FROM (Empregado ";
            sqlCommand += " INNER JOIN LogEmpregados ON LogEmpregados.EmpregadoId = Empregado.EmpregadoId) ";
            sqlCommand += " INNER JOIN REP ON LogEmpregados.RepId = REP.RepId ";
            sqlCommand += " WHERE REP.RepId = @RepId and Empregado.empregadorId = @empregadorid AND (TipoAtualizacao = 'I' OR TipoAtualizacao = 'A') ORDER BY Empregado.Pis";
			try
			{
				using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlCommand))
				{
					cmd.Parameters.Add(base.ValidaObjeto("@RepId", RepId));
					cmd.Parameters.Add(base.ValidaObjeto("@empregadorid", empregadorId));
					dr = base.ExecuteDataReader(cmd);
					while (dr.Read())
					{
						BrimeNo.GerenciadorRep.Bi.Entidade.Empregado pisRepetido = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
						pisRepetido.EmpregadoId = dr.GetInt32(0);
						// A null name becomes "" and names are uppercased. A null Pis becomes "",
						// which later pads to "000000000000".
						pisRepetido.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
						pisRepetido.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
						// The check runs before Add, so a row is compared only with earlier rows
						// and never with itself.
						if (PisLogEmpregadoRepetido(pisRepetido.Pis, listaLog))
						{
							return true;
						}
						listaLog.Add(pisRepetido);
					}

				}
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (dr != null)
				{
					dr.Close();

				}
			}
			return false;
		}
		/// <summary>
		/// Returns true to mean "reject": either the Pis is malformed or it is already in listaLog.
		/// Any exception, such as a non-numeric Pis reaching Convert.ToInt64, also returns true.
		/// </summary>
		public bool PisLogEmpregadoRepetido(string pis, List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaLog)
		{
			try
			{
				int indexRetorno = 0;
				UInt64 pisUInteger = 0;

				// Normalizes to 12 characters, for example " 12345678901 " becomes "012345678901".
				// Longer strings are left unpadded.
				string stringTeste = pis.Trim().PadLeft(12, '0');

				UInt64.TryParse(stringTeste, out pisUInteger);

				// Convert.ToInt64 drops leading zeros, so "012345678901" becomes 12345678901 with
				// length 11, which is not 12. ValidaPIS then checks the last 11 digits,
				// "12345678901", and an invalid result rejects the value. A 12-digit value without
				// a leading zero skips ValidaPIS entirely.
				if (RegistrySingleton.GetInstance().VALIDA_PIS)
				{
					//Pis errado (no tamanho)
					if (Convert.ToInt64(stringTeste).ToString().Length != 12 && !ValidaPIS(stringTeste.Substring(1, 11)))
					{
						return true;
					}
					if (stringTeste.Length < 11)
					{
						return true;
					}
				}

				// Rejects input that is still longer than 12 characters after trimming, such as a
				// 13-digit value.
				if (stringTeste.Length > 12)
				{
					return true;
				}
				// Compares against the padded string, padding each raw Pis in listaLog the same
				// way so values with or without a leading zero match.
				indexRetorno = listaLog.FindIndex(empregadoRepetido => empregadoRepetido.Pis != null && empregadoRepetido.Pis.Trim().PadLeft(12, '0') == stringTeste);

				// FindIndex returns -1 when no earlier entry matches, so any index of 0 or more
				// means a duplicate.
				if (indexRetorno >= 0)
				{
					return true;
				}
			}
			catch
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Numeric terminal-type codes. The INDEX_ values are two less than their matching type
		/// codes (13→11, 14→12, 15→13), so the two sets must not be used interchangeably.
		/// </summary>
		public struct TipoTerminal
		{
			public const int REP_BIO = 1;
			public const int REP_BARRAS = 2;
			public const int REP_PROX = 3;
			public const int REP_MAGNETICO = 4;
			public const int REP_NAO_SELECIONADO = 5;
			public const int REP_BIO_BARRAS = 6;
			public const int REP_BIO_PROX = 7;
			public const int Inner_Ponto_BIO = 8;
			public const int Inner_Ponto_Barras = 9;
			public const int Inner_Ponto_Prox = 10;
			public const int Inner_Ponto_BIO_Barras = 11;
			public const int Inner_Ponto_BIO_Prox = 12;
			public const int Inner_Rep_Plus = 13;
			public const int INDEX_Inner_Rep_Plus = 11;
			public const int Inner_Rep_Plus_Bio_Prox = 14;
			public const int Inner_Rep_Plus_Bio_Barras = 15;
			public const int INDEX_Inner_Rep_Plus_Bio_Prox = 12;
			public const int INDEX_Inner_Rep_Plus_Bio_Barras = 13;
		}


	}
}
