using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using System.Collections.Generic;

namespace BrimeNo.GerenciadorRep.Da
{
	/// <summary>
	/// Data-access class for employers; ExecuteDataReader, ExecuteNonQuery, RetornarPrimeiroCampo,
	/// the Valida* parameter builders, the Tratar* handlers and configBD are used unqualified and
	/// the class is not partial, so they come from the AcessoBanco base.
	/// </summary>
	public class Empregador : AcessoBanco
	{
		public Empregador() : base()
		{
		}
		#region consultar
		/// <summary>
		/// Looks up the employer linked to a REP through the RepEmpregador link table and reads
		/// only scalar fields; Cnpj_Cpf and the employee, REP and file lists are left as the new
		/// entity has them.
		/// </summary>
		public Bi.Entidade.Empregador PesquisarEmpregador(int idRep)
		{
			// colunas do banco a serem retornadas
			string strSQL = "";

			DbDataReader dr = null;
			BrimeNo.GerenciadorRep.Bi.Entidade.Empregador logEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();

			// The join goes through RepEmpregador, whereas PesquisarEmpregadorDeUmREP joins on
			// rep.empregadorId; the two can disagree if the link table and the rep column are not
			// kept in step.
			strSQL = "SELECT Empregador.empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,Empregador.EmpregadorIdSenior FROM Empregador inner join RepEmpregador on RepEmpregador.empregadorId=Empregador.empregadorId where RepEmpregador.repId=@repId";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaInteiro("@repId", idRep));
				try
				{
					dr = ExecuteDataReader(objCommand);
					// Only the first row is mapped; if the link table ties the REP to several
					// employers, the rest are ignored.
					dr.Read();

					logEnt.EmpregadorId = dr.GetInt32(0);
					// Text columns that are NULL become empty strings; RazaoSocial and Descricao
					// are also upper-cased on read, so a value stored as "Loja Centro" comes back
					// as "LOJA CENTRO".
					logEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
					logEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
					logEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
					logEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
					// A NULL isCnpj is read as true, so an employer with no flag is treated as
					// CNPJ-based; a stored 0 gives false and 1 gives true through
					// Convert.ToBoolean.
					logEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
					logEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
					logEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}

			return logEnt;

		}
		/// <summary>
		/// Lists every employer ordered by Descricao, with employees, REPs and AFD files attached
		/// to each. It costs one extra query per employer for employees and two more per employer
		/// for REPs and files, so the work grows with the size of the table.
		/// </summary>
		public virtual SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregador> PesquisarEmpregadores()
		{
			SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregador> colEntEmpregador = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregador>();
			// colunas do banco a serem retornadas
			string strSQL = "";
			DbDataReader dr = null;

			// Unlike the single-employer lookups, this query also returns empresa and
			// ConvencaoColetiva, read below as columns 8 and 9.
			strSQL = "SELECT empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,Empregador.EmpregadorIdSenior, empresa, ConvencaoColetiva FROM Empregador order by Descricao";

			try
			{
				using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					dr = ExecuteDataReader(objCommand);
					while (dr.Read())
					{
						Bi.Entidade.Empregador logEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();
						logEnt.EmpregadorId = dr.GetInt32(0);
						logEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
						logEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
						logEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
						logEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
						logEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
						logEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
						logEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
						// Cnpj_Cpf carries whichever document the flag selects, so a CPF-based
						// employer (isCnpj false) shows its Cpf there.
						if (logEnt.isCnpj)
						{
							logEnt.Cnpj_Cpf = logEnt.Cnpj;
						}
						else
						{
							logEnt.Cnpj_Cpf = logEnt.Cpf;
						}
						// Employees are fetched while this reader is still open, so that lookup
						// runs a second command alongside the open reader.
						Empregado metEmpregado = new Empregado();
						logEnt.ListaEmpregado = metEmpregado.PesquisarEmpregadosPorEmpregador(logEnt.EmpregadorId);
						logEnt.Empresa = ((dr[8] is System.DBNull) ? 0 : dr.GetInt32(8));
						logEnt.ConvencaoColetiva = ((dr[9] is System.DBNull) ? "" : dr.GetString(9));
                        colEntEmpregador.Add(logEnt);
					}

					// The reader is closed before the REP and file lookups below, which run their
					// own queries for each already-loaded employer.
					if (dr != null)
					{
						dr.Close();
					}

					// contruir lista de reps                    
					foreach (Bi.Entidade.Empregador EmpregadorEnt in colEntEmpregador)
					{
						RepBase rep_dao = new RepBase();
						ArquivoBilhete ArquivoBilheteDao = new ArquivoBilhete();
						EmpregadorEnt.ListaRep = rep_dao.PesquisarRepPorEmpregador(EmpregadorEnt.EmpregadorId);
						EmpregadorEnt.ListaArquivo = ArquivoBilheteDao.PesquisarArquivosAFDPorEmpregador(EmpregadorEnt.EmpregadorId);

					}
				}
			}
			catch (OleDbException Ex)
			{
				// Failures are not passed to the Tratar* helpers here; a message from resources is
				// stored under the "mensagem" key of Ex.Data and the Enterprise Library policy
				// "Politica Da" decides whether to rethrow.
				string msg = Properties.Resources.errACONTECEU_ERRO_DB;
				Ex.Data.Add("mensagem", msg);
				bool RetR_Exp = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(Ex, "Politica Da");
				if (RetR_Exp)
				{
					// A bare throw keeps the original stack trace; if the policy says not to
					// rethrow, execution falls through and returns the list as far as it was
					// filled.
					throw;
				}
			}
			catch (Exception Ex)
			{
				string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				Ex.Data.Add("mensagem", msg);
				bool RetR_Exp = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(Ex, "Politica Da");
				if (RetR_Exp)
				{
					throw;
				}
			}

			// On a handled, non-rethrown error this can be a partial list, missing later employers
			// or lacking REP/file lists.
			return colEntEmpregador;
		}

        /// <summary>
        /// Lists only employers that own at least one active REP, each with employees, the REP list
        /// from PesquisarRepPorEmpregadorSenior and AFD files, all loaded inside the read loop.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregador> PesquisarEmpregadoresSenior()
        {
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregador> colEntEmpregador = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Empregador>();
            // colunas do banco a serem retornadas
            string strSQL = "";
            DbDataReader dr = null;


            // The correlated subquery counts Rep rows with this EmpregadorID and Ativo = 1; an
            // employer whose REPs are all inactive (count 0) is left out.
            strSQL = " SELECT empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,Empregador.EmpregadorIdSenior,ConvencaoColetiva"
                    +"   FROM Empregador Where (Select Count(*) from Rep Where Empregador.EmpregadorID = Rep.EmpregadorID And Ativo = 1) > 0 order by Descricao";

           
            using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
            {

                try
                {
                    dr = ExecuteDataReader(objCommand);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregador logEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();
                        logEnt.EmpregadorId = dr.GetInt32(0);
                        logEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
                        logEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
                        logEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
                        logEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
                        logEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
                        logEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
                        logEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
                        // ConvencaoColetiva is read at index 8 here because this query does not
                        // select empresa, so Empresa stays unset on these entities.
                        logEnt.ConvencaoColetiva = ((dr[8] is System.DBNull) ? "" : dr.GetString(8));


                        if (logEnt.isCnpj)
                        {
                            logEnt.Cnpj_Cpf = logEnt.Cnpj;
                        }
                        else
                        {
                            logEnt.Cnpj_Cpf = logEnt.Cpf;
                        }                       

                        Empregado metEmpregado = new Empregado();
                        logEnt.ListaEmpregado = metEmpregado.PesquisarEmpregadosPorEmpregador(logEnt.EmpregadorId);

                        RepBase rep_dao = new RepBase();
                        // All three lists are loaded while the outer reader is still open, unlike
                        // PesquisarEmpregadores, which closes it first.
                        logEnt.ListaRep = rep_dao.PesquisarRepPorEmpregadorSenior(logEnt.EmpregadorId);

                        ArquivoBilhete ArquivoBilheteDao = new ArquivoBilhete();
                        logEnt.ListaArquivo = ArquivoBilheteDao.PesquisarArquivosAFDPorEmpregador(logEnt.EmpregadorId);


                        colEntEmpregador.Add(logEnt);

                    }
                }
                catch (OleDbException Ex)
                {
                    string msg = Properties.Resources.errACONTECEU_ERRO_DB;
                    // The error message stored for the policy includes the exception text and the
                    // full SQL, separated by "\n\r", to identify the failing query.
                    Ex.Data.Add("mensagem", msg + Ex.Message + "\n\r"+strSQL);
                    bool RetR_Exp = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(Ex, "Politica Da");
                    if (RetR_Exp)
                    {
                        throw;
                    }
                }
                catch (Exception Ex)
                {
                    string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    Ex.Data.Add("mensagem", msg + Ex.Message + "\n\r" + strSQL);
                    bool RetR_Exp = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(Ex, "Politica Da");
                    if (RetR_Exp)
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
            }
            return colEntEmpregador;
        }

        /// <summary>
        /// Returns the employer of one REP, joined through rep.empregadorId, with employees, REP
        /// list and AFD files attached.
        /// </summary>
        public virtual Bi.Entidade.Empregador PesquisarEmpregadorDeUmREP(int repId)
		{
			Bi.Entidade.Empregador EmpregadorEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();
			
			// colunas do banco a serem retornadas
			string strSQL = "";
			DbDataReader dr = null;


			// Ordered by RazaoSocial; since each row overwrites the result below, the last one
			// alphabetically wins if several match.
			strSQL = "SELECT Empregador.empregadorId, Empregador.RazaoSocial, Empregador.Cnpj, Empregador.Cpf, Empregador.Cei, Empregador.isCnpj, Empregador.Descricao,Empregador.EmpregadorIdSenior FROM Empregador,rep where rep.repId = @repId AND Empregador.empregadorId = rep.empregadorId order by Empregador.RazaoSocial";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaInteiro("@repId", repId));
				try
				{
					dr = ExecuteDataReader(objCommand);
					while (dr.Read())
					{
						Bi.Entidade.Empregador logEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();
						logEnt.EmpregadorId = dr.GetInt32(0);
						logEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
						logEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
						logEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
						logEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
						logEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
						logEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
						logEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
						if (logEnt.isCnpj)
						{
							logEnt.Cnpj_Cpf = logEnt.Cnpj;
						}
						else
						{
							logEnt.Cnpj_Cpf = logEnt.Cpf;
						}
						Empregado metEmpregado = new Empregado();
                        logEnt.ListaEmpregado = metEmpregado.PesquisarEmpregadosPorEmpregador(logEnt.EmpregadorId);

						RepBase rep_dao = new RepBase();
						logEnt.ListaRep = rep_dao.PesquisarRepPorEmpregador(logEnt.EmpregadorId);

						ArquivoBilhete ArquivoBilheteDao = new ArquivoBilhete();
						logEnt.ListaArquivo = ArquivoBilheteDao.PesquisarArquivosAFDPorEmpregador(logEnt.EmpregadorId);
						

						// With no matching row the newly constructed entity from the top of the
						// method is returned without lists.
						EmpregadorEnt = logEnt;
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}

			return EmpregadorEnt;
		}
		#endregion
		#region atualizar
		/// <summary>
		/// Updates the core employer columns by EmpregadorId; Empresa and ConvencaoColetiva are not
		/// written, so AtualizarEmpregadores is the one to use when those change.
		/// </summary>
		public int AtualizarEmpregador(Bi.Entidade.Empregador EmpregadorEnt)
		{
			string strSQL = "";
			int RetornoSQL = 0;

			strSQL = "UPDATE Empregador SET RazaoSocial = @RazaoSocial, Cnpj=@Cnpj,Cpf=@Cpf,Cei=@Cei,isCnpj=@isCnpj ,Descricao = @Descricao, EmpregadorIdSenior = @empregadorIdSenior where empregadorId=@empregadorId";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				// The numbers passed to ValidaString are the lengths given for each column
				// (RazaoSocial 150, Cnpj 18, Cpf and Cei 14, Descricao 255).
				objCommand.Parameters.Add(ValidaString("@RazaoSocial", EmpregadorEnt.RazaoSocial, 150));
				objCommand.Parameters.Add(ValidaString("@Cnpj", EmpregadorEnt.Cnpj, 18));
				objCommand.Parameters.Add(ValidaString("@Cpf", EmpregadorEnt.Cpf, 14));
				objCommand.Parameters.Add(ValidaString("@Cei", EmpregadorEnt.Cei, 14));
				objCommand.Parameters.Add(ValidaBIT("@isCnpj", EmpregadorEnt.isCnpj));
				objCommand.Parameters.Add(ValidaString("@Descricao", EmpregadorEnt.EmpregadorDesc, 255));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorIdSenior", EmpregadorEnt.EmpregadorIdSenior));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));
				
				try
				{
					// Returns the affected row count: 1 for an existing id, 0 when no row has that
					// id, and 0 as well if an error was handled without rethrowing.
					RetornoSQL = ExecuteNonQuery(objCommand);
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}

			return RetornoSQL;
		}

        /// <summary>
        /// Same as AtualizarEmpregador but also writes Empresa and ConvencaoColetiva (length 17).
        /// </summary>
        public int AtualizarEmpregadores(Bi.Entidade.Empregador EmpregadorEnt)
        {
            string strSQL = "";
            int RetornoSQL = 0;

            strSQL = "UPDATE Empregador SET  Empresa = @Empresa, RazaoSocial = @RazaoSocial, Cnpj=@Cnpj,Cpf=@Cpf, Cei=@Cei,isCnpj=@isCnpj,Descricao = @Descricao, EmpregadorIdSenior = @empregadorIdSenior, ConvencaoColetiva = @ConvencaoColetiva where empregadorId=@empregadorId";
            using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
            {
                // Parameters are added in the order they appear in the SQL text, which matters for
                // providers that bind positionally.
                objCommand.Parameters.Add(ValidaInteiro("@Empresa", EmpregadorEnt.Empresa));
                objCommand.Parameters.Add(ValidaString("@RazaoSocial", EmpregadorEnt.RazaoSocial, 150));
                objCommand.Parameters.Add(ValidaString("@Cnpj", EmpregadorEnt.Cnpj, 18));
                objCommand.Parameters.Add(ValidaString("@Cpf", EmpregadorEnt.Cpf, 14));
                objCommand.Parameters.Add(ValidaString("@Cei", EmpregadorEnt.Cei, 14));
                objCommand.Parameters.Add(ValidaBIT("@isCnpj", EmpregadorEnt.isCnpj));
                objCommand.Parameters.Add(ValidaString("@Descricao", EmpregadorEnt.EmpregadorDesc, 255));
                objCommand.Parameters.Add(ValidaInteiro("@empregadorIdSenior", EmpregadorEnt.EmpregadorIdSenior));
                objCommand.Parameters.Add(ValidaString("@ConvencaoColetiva", EmpregadorEnt.ConvencaoColetiva, 17));
                objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));

                try
                {
                    RetornoSQL = ExecuteNonQuery(objCommand);
                }
                catch (OleDbException Ex)
                {
                    TratarOleExcepTion(Ex);
                }
                catch (Exception Ex)
                {
                    TratarExceptionBase(Ex);
                }
            }

            return RetornoSQL;
        }
		#endregion
		#region inserir
		/// <summary>
		/// Inserts a new employer including Empresa and ConvencaoColetiva; empregadorId is left to
		/// the database, and the entity's EmpregadorId is not updated with the generated value.
		/// </summary>
		public int InserirEmpregador(Bi.Entidade.Empregador EmpregadorEnt)
		{
			string strSQL = "";
			int RetornoSQL = 0;


            // Returns the INSERT's row count (1 on success), not the new id; callers that need the
            // id must look the row up afterwards.
            strSQL = "INSERT INTO Empregador (Empresa, RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,empregadorIdSenior,ConvencaoColetiva) VALUES (@Empresa, @RazaoSocial,@Cnpj,@Cpf,@Cei,@isCnpj,@Descricao,@EmpregadorIdSenior,@ConvencaoColetiva)";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
                objCommand.Parameters.Add(ValidaInteiro("@Empresa", EmpregadorEnt.Empresa));
                objCommand.Parameters.Add(ValidaString("@RazaoSocial", EmpregadorEnt.RazaoSocial, 150));
				objCommand.Parameters.Add(ValidaString("@Cnpj", EmpregadorEnt.Cnpj, 18));
				objCommand.Parameters.Add(ValidaString("@Cpf", EmpregadorEnt.Cpf, 14));
				objCommand.Parameters.Add(ValidaString("@Cei", EmpregadorEnt.Cei, 14));
				objCommand.Parameters.Add(ValidaBIT("@isCnpj", EmpregadorEnt.isCnpj));
				objCommand.Parameters.Add(ValidaString("@Descricao", EmpregadorEnt.EmpregadorDesc, 255));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorIdSenior", EmpregadorEnt.EmpregadorIdSenior));
                objCommand.Parameters.Add(ValidaString("@ConvencaoColetiva", EmpregadorEnt.ConvencaoColetiva, 17));
                try
				{
					RetornoSQL = ExecuteNonQuery(objCommand);
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}

			return RetornoSQL;
		}
        /// <summary>
        /// Insert variant without Empresa and ConvencaoColetiva, leaving those columns to their
        /// database defaults.
        /// </summary>
        public int InserirEmpregadorSenior(Bi.Entidade.Empregador EmpregadorEnt)
        {
            string strSQL = "";
            int RetornoSQL = 0;


            strSQL = "INSERT INTO Empregador (RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,empregadorIdSenior) VALUES (@RazaoSocial,@Cnpj,@Cpf,@Cei,@isCnpj,@Descricao,@EmpregadorIdSenior)";
            using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
            {
                objCommand.Parameters.Add(ValidaString("@RazaoSocial", EmpregadorEnt.RazaoSocial, 150));
                objCommand.Parameters.Add(ValidaString("@Cnpj", EmpregadorEnt.Cnpj, 18));
                objCommand.Parameters.Add(ValidaString("@Cpf", EmpregadorEnt.Cpf, 14));
                objCommand.Parameters.Add(ValidaString("@Cei", EmpregadorEnt.Cei, 14));
                objCommand.Parameters.Add(ValidaBIT("@isCnpj", EmpregadorEnt.isCnpj));
                objCommand.Parameters.Add(ValidaString("@Descricao", EmpregadorEnt.EmpregadorDesc, 255));
                objCommand.Parameters.Add(ValidaInteiro("@empregadorIdSenior", EmpregadorEnt.EmpregadorIdSenior));
                try
                {
                    RetornoSQL = ExecuteNonQuery(objCommand);
                }
                catch (OleDbException Ex)
                {
                    TratarOleExcepTion(Ex);
                }
                catch (Exception Ex)
                {
                    TratarExceptionBase(Ex);
                }
            }

            return RetornoSQL;
        }
		/// <summary>
		/// Inserts an employer with a caller-chosen empregadorId, then moves the table's identity
		/// seed to the current maximum id. It runs three statements in sequence on one command
		/// object and returns only the INSERT's row count.
		/// </summary>
		public int InserirEmpregadorComID(Bi.Entidade.Empregador EmpregadorEnt)
		{
			string strSQL = "";
			string strSQL1 = "";
			string strSQL2 = "";
			string strSQLMax = "";
			string strSQLReseed = "";

			DbDataReader dr = null;

			int RetornoSQL = 0;
			int IdMax = 0;

			// SQL Server only accepts explicit values for an identity column while IDENTITY_INSERT
			// is ON for that table; the table name is qualified with the database name from
			// configBD.
			strSQL1 = "SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[Empregador] ON ";
			strSQL2 = " SET IDENTITY_INSERT [" + configBD.NomeBD + "].[dbo].[Empregador] OFF ";

			strSQL = "INSERT INTO Empregador (RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,empregadorIdSenior, empregadorId, ConvencaoColetiva) VALUES (@RazaoSocial,@Cnpj,@Cpf,@Cei,@isCnpj,@Descricao,@EmpregadorIdSenior,@empregadorId, @ConvencaoColetiva)";
			// ON, INSERT and OFF go to the server as one batch, so IDENTITY_INSERT is switched off
			// again in the same call that turned it on.
			strSQL = strSQL1 + strSQL + strSQL2;

			// Read after the insert so that the reseed below takes into account the id just
			// written.
			strSQLMax = "SELECT MAX(empregadorId) FROM Empregador";

			// Left open here; the closing value and parenthesis are appended once the maximum is
			// known.
			strSQLReseed = "DBCC CHECKIDENT (Empregador, RESEED, ";

			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaString("@RazaoSocial", EmpregadorEnt.RazaoSocial, 150));
				objCommand.Parameters.Add(ValidaString("@Cnpj", EmpregadorEnt.Cnpj, 18));
				objCommand.Parameters.Add(ValidaString("@Cpf", EmpregadorEnt.Cpf, 14));
				objCommand.Parameters.Add(ValidaString("@Cei", EmpregadorEnt.Cei, 14));
				objCommand.Parameters.Add(ValidaBIT("@isCnpj", EmpregadorEnt.isCnpj));
				objCommand.Parameters.Add(ValidaString("@Descricao", EmpregadorEnt.EmpregadorDesc, 255));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorIdSenior", EmpregadorEnt.EmpregadorIdSenior));
				// The explicit id comes from the entity's EmpregadorId and is the reason
				// IDENTITY_INSERT is needed.
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));
                objCommand.Parameters.Add(ValidaString("@ConvencaoColetiva", EmpregadorEnt.ConvencaoColetiva, 17));
				
				try
				{
					// CommandText is reassigned to the combined batch even though the command was
					// created with it already.
					objCommand.CommandText = strSQL;
					RetornoSQL = ExecuteNonQuery(objCommand);
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}

				// Each step has its own try, so whether a failed insert stops the MAX and reseed
				// steps depends on whether the Tratar* handlers rethrow.
				try
				{
					// The same command is reused with new text; the insert parameters stay
					// attached but the MAX query does not reference them.
					objCommand.CommandText = strSQLMax;
					dr = ExecuteDataReader(objCommand);
					while (dr.Read())
					{
						IdMax = dr.GetInt32(0);
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}

				// aqui montar o strSQLReseed e pesquisar pelo maior valor na tabela de empregadorId +1
				strSQLReseed = strSQLReseed + IdMax.ToString() + ")";
				// With a maximum of 40 the text becomes "DBCC CHECKIDENT (Empregador, RESEED,
				// 40)", after which SQL Server issues 41 as the next generated id for this
				// non-empty table.
				try
				{
					objCommand.CommandText = strSQLReseed;
					// DBCC is sent through ExecuteDataReader and the reader is closed right after;
					// nothing is read from it.
					dr = ExecuteDataReader(objCommand);
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}

			// The MAX and reseed results are not reflected here; the return value is the INSERT
			// count only.
			return RetornoSQL;
		}
		#endregion
		#region excluir
		/// <summary>
		/// Deletes by EmpregadorId only and returns the deleted row count, 0 when the id does not
		/// exist.
		/// </summary>
		public int ExcluirEmpregador(Bi.Entidade.Empregador EmpregadorEnt)
		{
			string strSQL = "";
			int RetornoSQL = 0;


			strSQL = "DELETE FROM Empregador WHERE empregadorId=@empregadorId ";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));
				try
				{
					RetornoSQL = ExecuteNonQuery(objCommand);
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}

			return RetornoSQL;
		}
		#endregion
		#region verificacoes de constraints

		/// <summary>
		/// Reports whether a different employer already uses this RazaoSocial; the entity's own row
		/// is excluded, so saving an unchanged record is not flagged as a duplicate.
		/// </summary>
		public bool ExisteRazaoSocial(Bi.Entidade.Empregador EmpregadorEnt)
		{
			bool RetornoSQL = false;
			string strSQL = "";
			int qtde = 0;
			object objRet = null;

			// Example: rows 3 and 5 both hold "ACME"; checking entity 3 counts only row 5, giving
			// 1 and so true.
			strSQL = "SELECT COUNT(empregadorId) AS Qtde FROM Empregador WHERE RazaoSocial = @RazaoSocial AND empregadorId <> @empregadorId";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaString("@RazaoSocial", EmpregadorEnt.RazaoSocial, 150));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));
				try
				{
					objRet = RetornarPrimeiroCampo(objCommand);

					// A null scalar result is treated as a count of 0, so the method returns
					// false.
					if (objRet != null)
					{
						qtde = (int)objRet;
					}
					else
					{
						qtde = 0;
					}

					if (qtde != 0)
					{
						RetornoSQL = true;
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}
			return RetornoSQL;
		}

		/// <summary>
		/// Same duplicate check on Cnpj; here the scalar result is assigned to an int directly and
		/// any count above 0 means true.
		/// </summary>
		public bool ExisteCnpj(Bi.Entidade.Empregador EmpregadorEnt)
		{
			bool RetornoSQL = false;
			string strSQL = "";
			int qtde = 0;

			strSQL = "SELECT COUNT(empregadorId) AS Qtde FROM Empregador WHERE Cnpj = @Cnpj AND empregadorId <> @empregadorId";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaString("@Cnpj", EmpregadorEnt.Cnpj, 18));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));
				try
				{
					qtde = RetornarPrimeiroCampo(objCommand);
					if (qtde > 0)
					{
						RetornoSQL = true;
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}
			return RetornoSQL;
		}

		/// <summary>
		/// Duplicate check on Cei against all other employers, regardless of their Cnpj or Cpf; see
		/// VerificaMultiploCEI for the check on the combination.
		/// </summary>
		public bool ExisteCei(Bi.Entidade.Empregador EmpregadorEnt)
		{
			bool RetornoSQL = false;
			string strSQL = "";
			int qtde = 0;
			object objRet = null;

			strSQL = "SELECT COUNT(empregadorId) AS Qtde FROM Empregador WHERE Cei = @Cei AND empregadorId <> @empregadorId";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaString("@Cei", EmpregadorEnt.Cei, 18));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));

				try
				{
					objRet = RetornarPrimeiroCampo(objCommand);

					if (objRet != null)
					{
						qtde = (int)objRet;
					}
					else
					{
						qtde = 0;
					}

					if (qtde != 0)
					{
						RetornoSQL = true;
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}
			return RetornoSQL;
		}

		/// <summary>
		/// Duplicate check on Cpf excluding the entity's own row; a null scalar result counts as 0
		/// and gives false.
		/// </summary>
		public bool ExisteCpf(Bi.Entidade.Empregador EmpregadorEnt)
		{
			bool RetornoSQL = false;
			string strSQL = "";
			int qtde = 0;
			object objRet = null;

			strSQL = "SELECT COUNT(empregadorId) AS Qtde FROM Empregador WHERE Cpf = @Cpf AND empregadorId <> @empregadorId";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaString("@Cpf", EmpregadorEnt.Cpf, 14));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));
				try
				{
					objRet = RetornarPrimeiroCampo(objCommand);

					if (objRet != null)
					{
						qtde = (int)objRet;
					}
					else
					{
						qtde = 0;
					}

					if (qtde != 0)
					{
						RetornoSQL = true;
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}
			return RetornoSQL;
		}
		#endregion

		/// <summary>
		/// Loads the scalar fields of one employer by id, without lists or Cnpj_Cpf.
		/// </summary>
		public virtual Bi.Entidade.Empregador PesquisarEmpregadorPorID(int idEmpregador)
		{
			// colunas do banco a serem retornadas
			string strSQL = "";
			DbDataReader dr = null;
			Bi.Entidade.Empregador emp = new Bi.Entidade.Empregador();

			strSQL = "SELECT Empregador.empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,EmpregadorIdSenior FROM Empregador  where Empregador.empregadorID=@empregadorID";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaInteiro("@empregadorID", idEmpregador));
				try
				{
					dr = ExecuteDataReader(objCommand);
					// With no row the newly constructed entity comes back unchanged, so callers
					// must check its fields to tell a miss from a hit.
					if (dr.Read())
					{
						emp.EmpregadorId = dr.GetInt32(0);
						emp.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
						emp.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
						emp.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
						emp.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
						emp.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
						emp.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
						emp.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
					}

				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}

			return emp;
		}

        /// <summary>
        /// Same as PesquisarEmpregadorPorID but keyed on EmpregadorIdSenior; if several rows share
        /// that value, only the first returned is mapped.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregador PesquisarEmpregadorPorIDSenior(int idSenior)
        {
            // colunas do banco a serem retornadas
            string strSQL = "";
            DbDataReader dr = null;
            Bi.Entidade.Empregador emp = new Bi.Entidade.Empregador();

            strSQL = "SELECT Empregador.empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,EmpregadorIdSenior FROM Empregador  where Empregador.empregadorIDSenior=@empregadorIDSenior";
            using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
            {
                objCommand.Parameters.Add(ValidaInteiro("@empregadorIDSenior", idSenior));
                try
                {
                    dr = ExecuteDataReader(objCommand);
                    if (dr.Read())
                    {
                        emp.EmpregadorId = dr.GetInt32(0);
                        emp.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
                        emp.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
                        emp.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
                        emp.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
                        emp.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
                        emp.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
                        emp.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
                    }

                }
                catch (OleDbException Ex)
                {
                    TratarOleExcepTion(Ex);
                }
                catch (Exception Ex)
                {
                    TratarExceptionBase(Ex);
                }
                finally
                {
                    if (dr != null)
                    {
                        dr.Close();
                    }
                }
            }

            return emp;
        }

		/// <summary>
		/// Loads one employer by id and, when the row exists, its employees, REP list and AFD
		/// files; with no row the entity is returned empty and without lists.
		/// </summary>
		public Bi.Entidade.Empregador PesquisarEmpregadorComAssociadosPorID(int empregadorID)
		{


			Bi.Entidade.Empregador EmpregadorEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();

			// colunas do banco a serem retornadas
			string strSQL = "";
			DbDataReader dr = null;


			strSQL = "SELECT empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,EmpregadorIdSenior FROM Empregador Where EmpregadorId = @empregadorId";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaInteiro("@empregadorID", empregadorID));
				try
				{
					dr = ExecuteDataReader(objCommand);
					while (dr.Read())
					{
						EmpregadorEnt.EmpregadorId = dr.GetInt32(0);
						EmpregadorEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
						EmpregadorEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
						EmpregadorEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
						EmpregadorEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
						EmpregadorEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
						EmpregadorEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
						EmpregadorEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
						if (EmpregadorEnt.isCnpj)
						{
							EmpregadorEnt.Cnpj_Cpf = EmpregadorEnt.Cnpj;
						}
						else
						{
							EmpregadorEnt.Cnpj_Cpf = EmpregadorEnt.Cpf;
						}
						Empregado met_dao = new Empregado();
						// The lists are fetched with the id passed in rather than the one read
						// from the row; they are the same value because the query filters on it.
						EmpregadorEnt.ListaEmpregado = met_dao.PesquisarEmpregadosPorEmpregador(empregadorID);

						RepBase rep_dao = new RepBase();
						EmpregadorEnt.ListaRep = rep_dao.PesquisarRepPorEmpregador(empregadorID);

						ArquivoBilhete ArquivoBilheteDao = new ArquivoBilhete();
						EmpregadorEnt.ListaArquivo = ArquivoBilheteDao.PesquisarArquivosAFDPorEmpregador(empregadorID);
					}

				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}

			return EmpregadorEnt;


		}

        /// <summary>
        /// Identical to PesquisarEmpregadorComAssociadosPorID except that the REP list comes from
        /// PesquisarRepPlusPorEmpregador.
        /// </summary>
        public Bi.Entidade.Empregador PesquisarEmpregadorComAssociadosPorIDRepPlus(int empregadorID)
        {


            Bi.Entidade.Empregador EmpregadorEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();

            // colunas do banco a serem retornadas
            string strSQL = "";
            DbDataReader dr = null;


            strSQL = "SELECT empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,EmpregadorIdSenior FROM Empregador Where EmpregadorId = @empregadorId";
            using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
            {
                objCommand.Parameters.Add(ValidaInteiro("@empregadorID", empregadorID));
                try
                {
                    dr = ExecuteDataReader(objCommand);
                    while (dr.Read())
                    {
                        EmpregadorEnt.EmpregadorId = dr.GetInt32(0);
                        EmpregadorEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
                        EmpregadorEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
                        EmpregadorEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
                        EmpregadorEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
                        EmpregadorEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
                        EmpregadorEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
                        EmpregadorEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
                        if (EmpregadorEnt.isCnpj)
                        {
                            EmpregadorEnt.Cnpj_Cpf = EmpregadorEnt.Cnpj;
                        }
                        else
                        {
                            EmpregadorEnt.Cnpj_Cpf = EmpregadorEnt.Cpf;
                        }
                        Empregado met_dao = new Empregado();
                        EmpregadorEnt.ListaEmpregado = met_dao.PesquisarEmpregadosPorEmpregador(empregadorID);

                        RepBase rep_dao = new RepBase();
                        EmpregadorEnt.ListaRep = rep_dao.PesquisarRepPlusPorEmpregador(empregadorID);

                        ArquivoBilhete ArquivoBilheteDao = new ArquivoBilhete();
                        EmpregadorEnt.ListaArquivo = ArquivoBilheteDao.PesquisarArquivosAFDPorEmpregador(empregadorID);
                    }

                }
                catch (OleDbException Ex)
                {
                    TratarOleExcepTion(Ex);
                }
                catch (Exception Ex)
                {
                    TratarExceptionBase(Ex);
                }
                finally
                {
                    if (dr != null)
                    {
                        dr.Close();
                    }
                }
            }

            return EmpregadorEnt;


        }

        /// <summary>
        /// Returns the number of employer rows.
        /// </summary>
        public int PesquisarQuatidadeEmpregadores()
		{
			string strSQL = "";
			// int.MinValue is a sentinel: it is returned when no count was read, for example after
			// an error handled without rethrowing, and cannot be mistaken for a real count, which
			// is never negative.
			int qtd = int.MinValue;
			DbDataReader dr = null;

			strSQL = "SELECT COUNT(empregadorId) AS Qtde FROM Empregador";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				try
				{
					dr = ExecuteDataReader(objCommand);
					while (dr.Read())
					{
						qtd = dr.GetInt32(0);
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}
			return qtd;
		}

		/// <summary>
		/// Returns the distinct PIS values of this employer's employees in ascending order.
		/// </summary>
		public List<string> PesquisarLstPisEmpregador(int empregadorId)
		{
			List<string> lstPis = new List<string>();
			// colunas do banco a serem retornadas
			string strSQL = "";

			DbDataReader dr = null;

			strSQL = "SELECT Distinct Empregado.pis FROM Empregado Where Empregado.EmpregadorId = @empregadorId order by Pis";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", empregadorId));

				try
				{
					dr = ExecuteDataReader(objCommand);
					while (dr.Read())
					{
						// Because of DISTINCT, NULL PIS values collapse into a single row, which
						// becomes one empty string in the list.
						lstPis.Add(((dr[0] is System.DBNull) ? "" : dr.GetString(0)));
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}

			return lstPis;
		}

		/// <summary>
		/// Returns the distinct employee numbers of this employer as strings, in the numeric order
		/// the database sorts them (9 before 10, unlike text order).
		/// </summary>
		public List<string> PesquisarLstCartoesEmpregador(int empregadorId)
		{
			List<string> lstPis = new List<string>();
			// colunas do banco a serem retornadas
			string strSQL = "";

			DbDataReader dr = null;

			strSQL = "SELECT Distinct numero FROM Empregado Where Empregado.EmpregadorId = @empregadorId order by Numero";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", empregadorId));

				try
				{
					dr = ExecuteDataReader(objCommand);
					while (dr.Read())
					{
						// The column is read as decimal and formatted with the current culture;
						// the stored scale shows in the text, so 123 gives "123" but 123.00 gives
						// "123.00".
						lstPis.Add(((dr[0] is System.DBNull) ? "" : dr.GetDecimal(0).ToString()));
					}
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}

			return lstPis;
		}

		/// <summary>
		/// Returns true when no other employer has the same CNPJ (or CPF, per isCnpj) together with
		/// the same CEI, meaning the combination is free; it returns false when a match exists.
		/// </summary>
		public bool VerificaMultiploCEI(Bi.Entidade.Empregador EmpregadorEnt)
		{
			bool RetornoSQL = false;
			string strSQL = "";

			// verifica se esse empregador ja está cadastrado
			if (EmpregadorEnt.isCnpj == true)
			{
				// The document column is chosen by isCnpj, but both variants bind it to one
				// parameter name, @CnpjCpf, so the parameter code below is shared.
				strSQL = "SELECT COUNT(empregadorId) AS Qtde FROM Empregador WHERE Cnpj = @CnpjCpf AND Cei = @Cei AND empregadorId <> @empregadorId ";
			}
			else
			{
				strSQL = "SELECT COUNT(empregadorId) AS Qtde FROM Empregador WHERE Cpf = @CnpjCpf AND Cei = @Cei AND empregadorId <> @empregadorId ";
			}


			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				if (EmpregadorEnt.isCnpj == true)
				{
					objCommand.Parameters.Add(ValidaString("@CnpjCpf", EmpregadorEnt.Cnpj, 18));
				}
				else
				{
					objCommand.Parameters.Add(ValidaString("@CnpjCpf", EmpregadorEnt.Cpf, 14));
				}
				objCommand.Parameters.Add(ValidaString("@Cei", EmpregadorEnt.Cei, 14));
				objCommand.Parameters.Add(ValidaInteiro("@empregadorId", EmpregadorEnt.EmpregadorId));

				try
				{
					// A count of 0 gives true; e.g. another row with the same CNPJ and a different
					// CEI is not counted, so the result stays true.
					RetornoSQL = (RetornarPrimeiroCampo(objCommand) == 0);
				}
				catch (OleDbException Ex)
				{
					TratarOleExcepTion(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
			}

			return RetornoSQL;
		}

		/// <summary>
		/// Tells whether the first character of the string is allowed: true for code points 8, 32,
		/// 44–57, 65–90, 97–122, 192–207, 210–220 and 224–300, except 198, 230, 241, 246, 247, 248,
		/// 253 and 255. The asterisk is allowed only when autenticacao is true.
		/// </summary>
		public static bool ValidaCaracteresInvalidos(string caracter, bool autenticacao)
		{
			// ConvertToUtf32 reads a whole surrogate pair at index 0 if one is there; characters
			// after the first are never inspected.
			int numeroTabelaAscii = char.ConvertToUtf32(caracter, 0);
			// Obs: tabela asc não tem caracteres acentuados
			if (!((((numeroTabelaAscii >= 44 && numeroTabelaAscii <= 57) || (numeroTabelaAscii >= 65 && numeroTabelaAscii <= 90)
				|| (numeroTabelaAscii >= 97 && numeroTabelaAscii <= 122) || (numeroTabelaAscii >= 192 && numeroTabelaAscii <= 207)
				|| (numeroTabelaAscii >= 210 && numeroTabelaAscii <= 220) || numeroTabelaAscii >= 224)
				&& numeroTabelaAscii != 241 && numeroTabelaAscii != 253 && numeroTabelaAscii != 255
				&& numeroTabelaAscii != 248 && numeroTabelaAscii != 246 && numeroTabelaAscii != 247
				&& numeroTabelaAscii != 230 && numeroTabelaAscii != 198)
				|| numeroTabelaAscii == 32 || numeroTabelaAscii == 8)
				|| numeroTabelaAscii > 300)
			{
				// Example: "*" is 42, outside every range, so it reaches this branch and returns
				// true only when autenticacao is set; "ñ" (241) is excluded and returns false
				// either way, and anything above 300 is rejected.
				if (autenticacao == true)
				{
					if (numeroTabelaAscii == 42)
					{
						return true;
					}
				}
				return false;
			}

			// Example: "A" is 65, inside 65–90 and not excluded, so it reaches here and returns
			// true.
			return true;
		}

		/// <summary>
		/// Finds an employer by the pair CNPJ and CEI, both of which must match, and maps only the
		/// first row; with no match the empty new entity is returned.
		/// </summary>
		public Bi.Entidade.Empregador PesquisarEmpregadorPorCNPJ(string CNPJ, string CEI)
		{
			Bi.Entidade.Empregador EmpregadorEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();
			// colunas do banco a serem retornadas
			string strSQL = "";
			DbDataReader dr = null;

			strSQL = "SELECT Empregador.empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,EmpregadorIdSenior FROM Empregador  where Empregador.CNPJ=@CNPJ and Empregador.CEI=@CEI";
			// The command is created without a using block here, so it is disposed explicitly in
			// the finally below.
			DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL);
			objCommand.Parameters.Add(ValidaString("@CNPJ", CNPJ, 18));
			objCommand.Parameters.Add(ValidaString("@CEI", CEI, 14));

			try
			{
				dr = ExecuteDataReader(objCommand);
				if (dr.Read())
				{
					EmpregadorEnt.EmpregadorId = dr.GetInt32(0);
					EmpregadorEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
					EmpregadorEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
					EmpregadorEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
					EmpregadorEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
					EmpregadorEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
					EmpregadorEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
					EmpregadorEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
				}

			}
			catch (OleDbException Ex)
			{
				TratarOleExcepTion(Ex);
			}
			catch (Exception Ex)
			{
				TratarExceptionBase(Ex);
			}
			finally
			{
				if (dr != null)
				{
					dr.Close();
				}
				// Disposing after closing the reader releases the command whether the read
				// succeeded or an error was handled.
				if (objCommand != null)
					objCommand.Dispose();
			}
			return EmpregadorEnt;
		}

		/// <summary>
		/// Finds an employer by the pair CPF and CEI and maps only the first row; with no match the
		/// empty new entity is returned.
		/// </summary>
		public Bi.Entidade.Empregador PesquisarEmpregadorPorCPF(string CPF, string CEI)
		{
			Bi.Entidade.Empregador EmpregadorEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregador();
			// colunas do banco a serem retornadas
			string strSQL = "";
			DbDataReader dr = null;

			strSQL = "SELECT Empregador.empregadorId,RazaoSocial,Cnpj,Cpf,Cei,isCnpj,Descricao,EmpregadorIdSenior FROM Empregador  where Empregador.CPF=@CPF and Empregador.CEI=@CEI";
			using (DbCommand objCommand = ConexaoDao.getInstance().Provedor.Comando(strSQL))
			{
				objCommand.Parameters.Add(ValidaString("@CPF", CPF, 14));
				objCommand.Parameters.Add(ValidaString("@CEI", CEI, 12));
				try
				{
					dr = ExecuteDataReader(objCommand);
					if (dr.Read())
					{
						EmpregadorEnt.EmpregadorId = dr.GetInt32(0);
						EmpregadorEnt.RazaoSocial = ((dr[1] is System.DBNull) ? "" : dr.GetString(1).ToUpper());
						EmpregadorEnt.Cnpj = ((dr[2] is System.DBNull) ? "" : dr.GetString(2));
						EmpregadorEnt.Cpf = ((dr[3] is System.DBNull) ? "" : dr.GetString(3));
						EmpregadorEnt.Cei = ((dr[4] is System.DBNull) ? "" : dr.GetString(4));
						EmpregadorEnt.isCnpj = ((dr[5] is System.DBNull) || Convert.ToBoolean(dr.GetValue(5)));
						EmpregadorEnt.EmpregadorDesc = ((dr[6] is System.DBNull) ? "" : dr.GetString(6).ToUpper());
						EmpregadorEnt.EmpregadorIdSenior = ((dr[7] is System.DBNull) ? 0 : dr.GetInt32(7));
					}

				}
				catch (OleDbException Ex)
				{
					// Here an OleDbException goes to TratarExceptionBase, the same handler as
					// other exceptions, not to TratarOleExcepTion.
					TratarExceptionBase(Ex);
				}
				catch (Exception Ex)
				{
					TratarExceptionBase(Ex);
				}
				finally
				{
					if (dr != null)
					{
						dr.Close();
					}
				}
			}
			return EmpregadorEnt;
		}
		
		/// <summary>
		/// Maps a terminal type to the ORDER BY clause for card numbers, with a leading space so it
		/// can be appended to a query; e.g. 7 (REP_BIO_PROX) gives " Order by NumeroProx".
		/// </summary>
		private static string OrdernarCartao(int TerminalId)
		{
			string strOrder = " ";
			switch (TerminalId)
			{
				case GerenciadorRep.Da.Empregador.TipoTerminal.REP_BIO:
				case GerenciadorRep.Da.Empregador.TipoTerminal.REP_BARRAS:
				case GerenciadorRep.Da.Empregador.TipoTerminal.REP_BIO_BARRAS:
				case GerenciadorRep.Da.Empregador.TipoTerminal.Inner_Ponto_BIO:
				case GerenciadorRep.Da.Empregador.TipoTerminal.Inner_Ponto_Barras:
				case GerenciadorRep.Da.Empregador.TipoTerminal.Inner_Ponto_BIO_Barras:
					// Biometric and bar-code models, including the combined ones, sort by
					// NumeroBarras.
					strOrder = " Order by NumeroBarras";
					break;
				case GerenciadorRep.Da.Empregador.TipoTerminal.REP_PROX:
				case GerenciadorRep.Da.Empregador.TipoTerminal.REP_BIO_PROX:
				case GerenciadorRep.Da.Empregador.TipoTerminal.Inner_Ponto_Prox:
				case GerenciadorRep.Da.Empregador.TipoTerminal.Inner_Ponto_BIO_Prox:
					// Proximity models, including biometric plus proximity, sort by NumeroProx.
					strOrder = " Order by NumeroProx";
					break;
				default:
					// Every other value, such as REP_MAGNETICO (4), REP_NAO_SELECIONADO (5) or the
					// Inner_Rep_Plus codes 13–15, falls back to numero.
					strOrder = " Order by numero";
					break;
			}
			return strOrder;
		}
		// enum para  REP_BIO/BARRAS/PROX e se for REP_NAO_SELECIONADO
		public struct TipoTerminal
		{
			/// <summary>
			/// Plain int constants rather than an enum, so they can serve as case labels in
			/// switches over an int, as OrdernarCartao does.
			/// </summary>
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
            /// <summary>
            /// The INDEX_ constants form a separate numbering that overlaps the terminal codes
            /// (INDEX_Inner_Rep_Plus is 11, the same as Inner_Ponto_BIO_Barras), so a bare value
            /// does not tell which set it belongs to.
            /// </summary>
            public const int INDEX_Inner_Rep_Plus = 11;


            public const int Inner_Rep_Plus_Bio_Prox = 14;
            public const int Inner_Rep_Plus_Bio_Barras = 15;
            /// <summary>
            /// Following the same pattern, INDEX_Inner_Rep_Plus_Bio_Prox (12) and
            /// INDEX_Inner_Rep_Plus_Bio_Barras (13) equal Inner_Ponto_BIO_Prox and Inner_Rep_Plus
            /// in the terminal-code set.
            /// </summary>
            public const int INDEX_Inner_Rep_Plus_Bio_Prox = 12;
            public const int INDEX_Inner_Rep_Plus_Bio_Barras = 13;

		}
	}
}
