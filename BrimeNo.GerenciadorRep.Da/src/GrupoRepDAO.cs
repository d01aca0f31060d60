/*
 * Reads and writes rows of the GrupoRep table (GrupoRepId, EmpregadorId, GrupoRepNome,
 * GrupoRepDesc) and maps them to GrupoRep entities. Each query follows the same path: build SQL
 * text with named placeholders, get a command from the provider held by the ConexaoDao singleton,
 * add parameters through the inherited ValidaInteiro and ValidaString helpers, run it with the
 * inherited ExecuteNonQuery or ExecuteDataReader, and pass OleDbException or any other exception
 * to the inherited handlers. If a handler returns instead of throwing, the method returns its
 * starting value: 0, null, an empty list or false. The Senior variants match groups by name
 * instead of by ID. InserirGrupoRepSenior falls back to AtualizaGrupoRep, and InserirGrupoRepComID
 * writes explicit IDs and then reseeds the identity.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Bi.Entidade;


namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Data access for GrupoRep rows. It inherits command execution, parameter building and
    /// exception handling from AcessoBanco.
    /// </summary>
    public class GrupoRepDAO : AcessoBanco
	{
        public GrupoRepDAO(){ }

        /// <summary>
        /// Inserts one group without a GrupoRepId, so the database assigns the key. Returns the
        /// affected row count, normally 1.
        /// </summary>
        public int InserirGrupoRep(GrupoRep grupoRepEnt)
        {
            int linhasAfetadas = 0;

            string sql = "INSERT INTO GrupoRep " +
                         "(EmpregadorId," + //1
                         "GrupoRepNome," +  //2 
                         "GrupoRepDesc) "  + //3 
                         " VALUES " +
                         "(@EmpregadorId," +  //1
                         "@GrupoRepNome," +   //2
                         "@GrupoRepDesc)";    //3

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                {
                    // Parameters are added in the same order as their placeholders appear in the
                    // SQL. Keep that order if the provider binds parameters by position.
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorId", grupoRepEnt.empregadorId));
                    cmd.Parameters.Add(ValidaString("@GrupoRepNome", grupoRepEnt.nomeGrupo,255));
                    cmd.Parameters.Add(ValidaString("@GrupoRepDesc", grupoRepEnt.descGrupo, 255));

                    linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex);}

            return linhasAfetadas;
        }

        /// <summary>
        /// Inserts the group, or updates it when a group with the same name already exists for the
        /// same employer.
        /// </summary>
        public int InserirGrupoRepSenior(GrupoRep grupoRepEnt)
        {
            // The duplicate check is scoped to the name and employer pair, so the same name may be
            // inserted under a different employer.
            if (!ExisteNomeCadastrado(grupoRepEnt.nomeGrupo, grupoRepEnt.empregadorId))
            {
                int linhasAfetadas = 0;

                string sql = "INSERT INTO GrupoRep " +
                             "(EmpregadorId," + //1
                             "GrupoRepNome," +  //2 
                             "GrupoRepDesc) " + //3 
                             " VALUES " +
                             "(@EmpregadorId," +  //1
                             "@GrupoRepNome," +   //2
                             "@GrupoRepDesc)";    //3

                try
                {
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql.ToString()))
                    {
                        cmd.Parameters.Add(ValidaInteiro("@EmpregadorId", grupoRepEnt.empregadorId));
                        cmd.Parameters.Add(ValidaString("@GrupoRepNome", grupoRepEnt.nomeGrupo, 255));
                        cmd.Parameters.Add(ValidaString("@GrupoRepDesc", grupoRepEnt.descGrupo, 255));

                        linhasAfetadas = ExecuteNonQuery(cmd);
                    }
                }
                catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
                catch (Exception ex) { TratarExceptionBase(ex); }

                return linhasAfetadas;
            }
            else
            { 
                // AtualizaGrupoRep finds its row by grupoRepEnt.grupoID, not by the name that
                // matched. The caller's ID therefore decides which row changes.
                return AtualizaGrupoRep(grupoRepEnt);
            }
        }
        

        /// <summary>
        /// Inserts every group in the list with its own grupoID kept as the key. It then moves the
        /// table's identity seed to the highest GrupoRepId, so later inserts without an ID continue
        /// after it.
        /// </summary>
        public int InserirGrupoRepComID(SortableBindingList<GrupoRep> lstGrupoRepEnt)
        {

            string senior_SQL = "";
            string desabilitaAutoNumeracao = "";
            string habilitaAutoNumeracao = "";

            DbDataReader rdr = null;
            int linhasAfetadas = 0;
            int maiorID = 0;

            senior_SQL = "INSERT INTO GrupoRep  (GrupoRepId, EmpregadorId, GrupoRepNome, GrupoRepDesc) " +
                         "VALUES (@GrupoRepId, @EmpregadorId,@GrupoRepNome, @GrupoRepDesc) ";

            foreach (GrupoRep item in lstGrupoRepEnt)
            {
                try
                {
                    // The two scripts come from the provider for table GrupoRep and are fetched
                    // again for each item.
                    desabilitaAutoNumeracao = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("GrupoRep");
                    habilitaAutoNumeracao = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("GrupoRep");

                    // The disable script, the insert and the enable script are joined with
                    // semicolons and run as one command. The explicit-ID insert runs between them,
                    // and the enable script runs last.
                    using (DbCommand insertCmd = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.Comando(desabilitaAutoNumeracao + " ; " +  senior_SQL + " ; "  + habilitaAutoNumeracao))
                    {
                        insertCmd.Parameters.Add(ValidaInteiro("@GrupoRepId", item.grupoID));
                        insertCmd.Parameters.Add(ValidaInteiro("@EmpregadorId", item.empregadorId));
                        insertCmd.Parameters.Add(ValidaString("@GrupoRepNome", item.nomeGrupo, 255));
                        insertCmd.Parameters.Add(ValidaString("@GrupoRepDesc", item.descGrupo, 255));

                        // This is overwritten on every pass, so the returned count is that of the
                        // last item only. The try is inside the loop, so if the handler returns, a
                        // failed item does not stop the remaining items.
                        linhasAfetadas = ExecuteNonQuery(insertCmd);
                    }
                }
                catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
                catch (Exception ex) { TratarExceptionBase(ex); }
            }


            // Runs even when the list is empty, so the reseed below always uses the table's
            // current maximum.
            string Busca_SQL = "SELECT MAX(GrupoRepId) FROM GrupoRep";
            try
            {
                using (DbCommand selectCmd = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.Comando(Busca_SQL))
                {
                    rdr = ExecuteDataReader(selectCmd);
                    // MAX returns a single row, so this loop reads at most one value.
                    while (rdr.Read())
                    {
                        maiorID = rdr.GetInt32(0);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }


            // DBCC CHECKIDENT with RESEED is a SQL Server command. For example, if explicit IDs 7
            // and 12 were inserted, maiorID is 12 and the next generated GrupoRepId is 13. The
            // value is concatenated as an integer rather than passed as a parameter.
            Busca_SQL = "DBCC CHECKIDENT (GrupoRep, RESEED, " + maiorID.ToString() + ")";

            try
            {
                using (DbCommand selectCmd = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.Comando(Busca_SQL))
                {
                    // The row count of the reseed is discarded. The method still returns the count
                    // from the insert loop.
                    ExecuteNonQuery(selectCmd);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }

            return linhasAfetadas;
        }

        /// <summary>
        /// Returns the group with the given ID, or null when no row matches.
        /// </summary>
        public GrupoRep PesquisarPorGrupoId(int grupoRepId)
        {
            DbDataReader dr = null;
            GrupoRep grupoRepEnt = null;

           string sql = "SELECT GrupoRepId,"+       //0
                                "EmpregadorId,"+    //1
                                "GrupoRepNome,"+    //2
                                "GrupoRepDesc "+    //3
                         " FROM GrupoRep "+
                        " WHERE GrupoRepId=@GrupoRepId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaInteiro("@GrupoRepId", grupoRepId));

                    dr = ExecuteDataReader(cmd);
                    if (dr.Read())
                    {
                        grupoRepEnt = new GrupoRep();
                        // A NULL column becomes 0 or an empty string. The ordinals 0 to 3 follow
                        // the SELECT column order marked in the SQL, so reordering those columns
                        // means changing these indices too.
                        grupoRepEnt.grupoID = dr.IsDBNull(0) ? 0 : dr.GetInt32(0);
                        grupoRepEnt.empregadorId = dr.IsDBNull(1) ? 0 : dr.GetInt32(1);
                        grupoRepEnt.nomeGrupo = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        grupoRepEnt.descGrupo = dr.IsDBNull(3) ? "" : dr.GetString(3);
                    }          
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if(dr!=null) dr.Close();} 
            return grupoRepEnt;
        }

        /// <summary>
        /// Returns every group of one employer, or an empty list when there are none. There is no
        /// ORDER BY, so the row order is left to the database.
        /// </summary>
        public SortableBindingList<GrupoRep> PesquisarGrupoPorEmpregador(int empregadorId)
        {
            DbDataReader dr = null;

            SortableBindingList<GrupoRep> ListGrupoEnt = new SortableBindingList<GrupoRep>();

            string cmdTxt = "SELECT GrupoRepId,"+       //0
                                   "EmpregadorId,"+    //1
                                   "GrupoRepNome,"+    //2
                                   "GrupoRepDesc "+    //3
                            " FROM GrupoRep "+
                           " WHERE EmpregadorId=@EmpregadorId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(cmdTxt))
                {
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorId", empregadorId));

                    dr = ExecuteDataReader(cmd);

                    // Each row becomes a new GrupoRep, mapped with the same NULL defaults as
                    // PesquisarPorGrupoId.
                    while (dr.Read())
                    {
                        GrupoRep grupoRepEnt = new GrupoRep();
                        grupoRepEnt.grupoID = dr.IsDBNull(0) ? 0 : dr.GetInt32(0);
                        grupoRepEnt.empregadorId = dr.IsDBNull(1) ? 0 : dr.GetInt32(1);
                        grupoRepEnt.nomeGrupo = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        grupoRepEnt.descGrupo = dr.IsDBNull(3) ? "" : dr.GetString(3);

                        ListGrupoEnt.Add(grupoRepEnt);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (dr != null) dr.Close(); }
            return ListGrupoEnt;
        }

        /// <summary>
        /// Returns all groups of all employers, sorted by GrupoRepId ascending.
        /// </summary>
        public SortableBindingList<GrupoRep> PesquisarTodosGrupos()
        {
            DbDataReader dr = null;
            
            SortableBindingList<GrupoRep> ListGrupoEnt = new SortableBindingList<GrupoRep>();

            //PesquisarPorTodos
            string cmdTxt = "SELECT GrupoRepId,"+           //0
                                   "EmpregadorId,"+        //1
                                   "GrupoRepNome,"+        //2
                                   "GrupoRepDesc "+        //3
                             "FROM GrupoRep ORDER BY GrupoRepId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(cmdTxt))
                {
                    dr = ExecuteDataReader(cmd);

                    while (dr.Read())
                    {
                        GrupoRep grupoRepEnt = new GrupoRep();
                        grupoRepEnt.grupoID = dr.IsDBNull(0) ? 0 : dr.GetInt32(0);
                        grupoRepEnt.empregadorId = dr.IsDBNull(1) ? 0 : dr.GetInt32(1);
                        grupoRepEnt.nomeGrupo = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        grupoRepEnt.descGrupo = dr.IsDBNull(3) ? "" : dr.GetString(3);

                        ListGrupoEnt.Add(grupoRepEnt);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if(dr != null) dr.Close(); }
            return ListGrupoEnt;
        }

        /// <summary>
        /// Deletes by key and returns 1 when the row existed, or 0 when no row has that ID.
        /// </summary>
        public int ExcluirGrupoRep(int grupoRepId)
        {
            int linhasAfetadas = 0;
            string sql = "DELETE FROM GrupoRep "+
                         " WHERE GrupoRepId=@GrupoRepId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaInteiro("@GrupoRepId",grupoRepId));

                    linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }

            return linhasAfetadas;
        }

        /// <summary>
        /// Removes every group of the employer in one statement and returns how many rows were
        /// removed.
        /// </summary>
        public int ExcluirGrupoRepPorEmpregador(int empregadorId)
        {
            int linhasAfetadas = 0;
            string sql = "DELETE FROM GrupoRep " +
                         " WHERE EmpregadorId=@EmpregadorId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorId", empregadorId));

                    linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }

            return linhasAfetadas;
        }


        /// <summary>
        /// Overwrites name, description and employer of the row whose GrupoRepId is
        /// grupoRepEnt.grupoID. An unknown ID changes nothing, inserts nothing and returns 0.
        /// </summary>
        public int AtualizaGrupoRep(GrupoRep grupoRepEnt)
        {
            int linhasAfetadas = 0;

            string sql = "UPDATE GrupoRep SET GrupoRepNome=@GrupoRepNome, GrupoRepDesc=@GrupoRepDesc, EmpregadorId = @EmpregadorId " +
                         "  WHERE GrupoRepId=@GrupoRepId";
            
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@GrupoRepNome", grupoRepEnt.nomeGrupo, 50));
                    cmd.Parameters.Add(ValidaString("@GrupoRepDesc", grupoRepEnt.descGrupo, 50));
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorId", grupoRepEnt.empregadorId));
                    cmd.Parameters.Add(ValidaInteiro("@GrupoRepId", grupoRepEnt.grupoID));

                    linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }

            return linhasAfetadas;
        }

        /// <summary>
        /// Returns true when at least one row has this name under this employer. Only the outcome
        /// of Read matters here; the selected columns are not read.
        /// </summary>
        public bool ExisteNomeCadastrado(string nomeGrupo, int empregadorId)
        {
            DbDataReader dr = null;
            bool resultado = false;
            string sql = "SELECT GrupoRepId, EmpregadorId, GrupoRepNome, GrupoRepDesc  FROM GrupoRep  WHERE GrupoRepNome=@GrupoRepNome and EmpregadorId =@EmpregadorId ";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@GrupoRepNome", nomeGrupo, 255));
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorId", empregadorId));

                    dr = ExecuteDataReader(cmd);
                    resultado = dr.Read();
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (dr != null) dr.Close(); }
            return resultado;
        }

        /// <summary>
        /// The WHERE clause matches on name alone, so every row with this name gets the new
        /// description and employer, whatever employer it had. The returned count can exceed 1.
        /// </summary>
        public int AtualizaGrupoRepSenior(GrupoRep grupoRepEnt)
        {
            int linhasAfetadas = 0;

            // @GrupoRepNome serves both the SET and the WHERE clause, so the matched rows keep
            // their name.
            string sql = "UPDATE GrupoRep SET GrupoRepNome=@GrupoRepNome, GrupoRepDesc=@GrupoRepDesc "+
                                           ", EmpregadorId =  @EmpregadorId " +
                         "WHERE GrupoRepNome=@GrupoRepNome ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@GrupoRepNome", grupoRepEnt.nomeGrupo, 255));
                    cmd.Parameters.Add(ValidaString("@GrupoRepDesc", grupoRepEnt.descGrupo, 255));
                    cmd.Parameters.Add(ValidaInteiro("@EmpregadorId", grupoRepEnt.empregadorId));

                    linhasAfetadas = ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }

            return linhasAfetadas;
        }

        /// <summary>
        /// Looks up a group by name across all employers. On a match it writes that row's
        /// GrupoRepId into the passed entity and returns true; otherwise it leaves the entity
        /// unchanged and returns false.
        /// </summary>
        public bool ExisteNomeCadastradoSenior(GrupoRep grupo)
        {
            DbDataReader dr = null;
            bool resultado = false;
            string sql = "SELECT GrupoRepId, EmpregadorId, GrupoRepNome, GrupoRepDesc " +
                         " FROM GrupoRep  WHERE GrupoRepNome=@GrupoRepNome";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@GrupoRepNome", grupo.nomeGrupo, 255));

                    dr = ExecuteDataReader(cmd);

                    // Only the first row is used. With no ORDER BY, when several employers share
                    // the name, the query does not fix which row's ID is taken.
                    if (dr.Read())
                    {
                        grupo.grupoID = dr.GetInt32(0);
                        resultado = true;
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (dr != null) dr.Close(); }
            return resultado;
        }

        /// <summary>
        /// Returns the highest GrupoRepId among rows with this name, across all employers. For
        /// example, rows 3 and 9 named A give 9, and no match gives 0.
        /// </summary>
        public int PesquisarUltimoGrupoIdPorEmpregador(string nomeGrupo, CommandType cmdType)
        {
            DbDataReader dr = null;
            int resultado = 0;
            string sql = "SELECT MAX(grupoRepId) FROM GrupoRep WHERE GrupoRepNome=@GrupoRepNome";
            
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    cmd.Parameters.Add(ValidaString("@GrupoRepNome", nomeGrupo,255));

                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        // MAX always yields one row, which holds NULL when nothing matches. That
                        // NULL is mapped to 0 here instead of being read with GetInt32.
                        resultado = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                    }
                }
            }
            catch (OleDbException oleEx) { TratarOleExcepTion(oleEx); }
            catch (Exception ex) { TratarExceptionBase(ex); }
            finally { if (dr != null) dr.Close(); }
            return resultado;
        }

	}
}
