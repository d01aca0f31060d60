/*
 * Reads and writes ArquivoCFG rows, which pair a RepID with CFG text, a company name and a
 * tlm10Digitos flag, using the shared provider from ConexaoDao. Every method gets a parameterized
 * command from the provider and runs it through the AcessoBanco helpers. OleDbException and other
 * exceptions go to the base handlers, after which the method returns whatever result it holds.
 * Readers turn NULL columns into 0, an empty string or false. InserirListaArquivoCFG copies rows
 * with their own IDs and then reseeds the table's identity, so later plain inserts continue after
 * the largest copied ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data;
using System.Data.OleDb;

namespace BrimeNo.GerenciadorRep.Da
{
   public class ArquivoCFGDA:AcessoBanco
    {
       public ArquivoCFGDA() { 
       
       }

       #region InserirArquivoCFG
       /// <summary>
       /// ID is left out of the column list, so the database assigns it. The result is the count
       /// from ExecuteNonQuery, or 0 if an exception was handled before it ran.
       /// </summary>
       public int InserirArquivoCFG(ArquivoCFGEntity _arquivoCFGEnt)
       {
           int retorno = 0;
         
           string SQL = "INSERT INTO ArquivoCFG (RepID,CFG,NomeEmpresa,tlm10Digitos)VALUES(@RepID,@CFG,@NomeEmpresa,@tlm10Digitos)";
           try
           {
               using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL))
               {
                   cmd.Parameters.Add(this.ValidaInteiro("@RepID",_arquivoCFGEnt.RepId));
                   cmd.Parameters.Add(this.ValidaString("@CFG", _arquivoCFGEnt.CFG, 255));
                   cmd.Parameters.Add(this.ValidaString("@NomeEmpresa", _arquivoCFGEnt.NomeEmpresa, 255));
                   cmd.Parameters.Add(this.ValidaBIT("@tlm10Digitos", _arquivoCFGEnt.Tlm10Digitos));
                   retorno = this.ExecuteNonQuery(cmd);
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

           return retorno;
       }
       #endregion

       # region AtualizarArquivoCFG
       /// <summary>
       /// Rewrites every column, RepID included, of the row whose ID matches the entity's ID. It
       /// returns the affected row count, which is 0 when no row has that ID or when an exception
       /// was handled.
       /// </summary>
       public int AtualizarArquivoCFG(ArquivoCFGEntity _arquivoCFGEnt)
       {
           int retorno = 0;

           string SQL = "UPDATE ArquivoCFG SET " +
               " RepID = @RepID, " +
               " CFG= @CFG, " +
               " NomeEmpresa = @NomeEmpresa, " +
               " tlm10Digitos = @tlm10Digitos " +
               " WHERE ID = @ID";
           try
           {
               using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL))
               {
                   cmd.Parameters.Add(this.ValidaInteiro("@RepID", _arquivoCFGEnt.RepId));
                   cmd.Parameters.Add(this.ValidaString("@CFG", _arquivoCFGEnt.CFG, 255));
                   cmd.Parameters.Add(this.ValidaString("@NomeEmpresa", _arquivoCFGEnt.NomeEmpresa, 255));
                   cmd.Parameters.Add(this.ValidaBIT("@tlm10Digitos", _arquivoCFGEnt.Tlm10Digitos));
                   // Parameters are added in the order they appear in the SQL, with @ID last.
                   // OleDb commands bind parameters by position, so this order must be kept.
                   cmd.Parameters.Add(this.ValidaInteiro("@ID", (int)_arquivoCFGEnt.ID));
                   retorno = this.ExecuteNonQuery(cmd);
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
           return retorno;
       }
       #endregion

       # region ExcluirArquivoCFG
       /// <summary>
       /// Removes every row whose RepID matches, not just one. Nothing is returned, so the caller
       /// gets no count of the deleted rows.
       /// </summary>
       public void ExcluirArquivoCFGPorRepID(int repID)
       {
           ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();

           string SQL = " Delete ArquivoCFG where REpID = @RepId ";
           try
           {
               using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL))
               {
                   cmd.Parameters.Add(this.ValidaInteiro("@RepID", repID));
                   this.ExecuteNonQuery(cmd);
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
       }

       #endregion

       #region PesquisarArquivoCFGPorId
       /// <summary>
       /// Only the first matching row is read. When no row matches, or an exception was handled,
       /// the caller gets the entity created at the start with no field set from the database.
       /// </summary>
       public ArquivoCFGEntity PesquisarArquivoCFGPorRepID(int repID)
       {
           ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();
           System.Data.Common.DbDataReader dr = null;
           string SQL = " SELECT ID,RepID,CFG,NomeEmpresa,tlm10Digitos FROM ArquivoCFG " +
                        " WHERE RepID = @RepID";
           try
           {
               using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL))
               {
                   cmd.Parameters.Add(this.ValidaInteiro("@RepID", repID));
                   dr = this.ExecuteDataReader(cmd);
                   if (dr.Read())
                   {
                       // Column indexes follow the SELECT list: ID is 0, RepID is 1, CFG is 2,
                       // NomeEmpresa is 3 and tlm10Digitos is 4.
                       _arquivoCFGEnt.ID = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                       _arquivoCFGEnt.RepId = dr[1] is DBNull ? 0 : dr.GetInt32(1);
                       _arquivoCFGEnt.CFG = dr[2] is DBNull ? "" : dr.GetString(2);
                       _arquivoCFGEnt.NomeEmpresa = dr[3] is DBNull ? "" : dr.GetString(3);
                       // Convert.ToBoolean on the raw value accepts a boolean column or a numeric
                       // one, where any nonzero number gives true.
                       _arquivoCFGEnt.Tlm10Digitos = dr[4] is DBNull ? false : Convert.ToBoolean(dr.GetValue(4));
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
               if (dr != null) { dr.Close(); }
           }
           return _arquivoCFGEnt;
       }
       #endregion

       #region PesquisarArquivoCFG

       /// <summary>
       /// Returns all rows in whatever order the database yields them, with the same NULL mapping
       /// as PesquisarArquivoCFGPorRepID. An empty table gives an empty list, and an exception in
       /// the middle of the loop leaves only the rows read before it.
       /// </summary>
       public List<ArquivoCFGEntity> PesquisarArquivoCFG(CommandType cmdType)
       {
           List<ArquivoCFGEntity> ListaArquivoCFGEnt = new List<ArquivoCFGEntity>();
           System.Data.Common.DbDataReader dr = null;
           string SQL = " SELECT ID,RepID,CFG,NomeEmpresa,tlm10Digitos FROM ArquivoCFG";
           try
           {
               using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL))
               {
                   dr = this.ExecuteDataReader(cmd);
                   while (dr.Read())
                   {
                       ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();
                       _arquivoCFGEnt.ID = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                       _arquivoCFGEnt.RepId = dr[1] is DBNull ? 0 : dr.GetInt32(1);
                       _arquivoCFGEnt.CFG = dr[2] is DBNull ? "" : dr.GetString(2);
                       _arquivoCFGEnt.NomeEmpresa = dr[3] is DBNull ? "" : dr.GetString(3);
                       _arquivoCFGEnt.Tlm10Digitos = dr[4] is DBNull ? false : Convert.ToBoolean(dr.GetValue(4));
                       ListaArquivoCFGEnt.Add(_arquivoCFGEnt);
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
               if (dr != null) { dr.Close(); }
           }
           return ListaArquivoCFGEnt;
       }

       #endregion

       /// <summary>
       /// Copies a list of rows while keeping each entity's own ID, using one transaction per
       /// entity. It returns the count of entities the loop went through.
       /// </summary>
       public int InserirListaArquivoCFG(List<ArquivoCFGEntity> ListaArquivoCFGEnt)

       {
           string SQL1 = "", SQL2 = "", SQL3 = "";
           int retorno = 0, id = 0;

           System.Data.Common.DbDataReader dr = null;
           // Unlike InserirArquivoCFG, this insert names the ID column, so each copied row keeps
           // its ID. The provider's commands that turn auto-numbering off and back on are run
           // around it.
           SQL1 = "INSERT INTO ArquivoCFG (RepID,CFG,NomeEmpresa,tlm10Digitos, ID)VALUES(@RepID,@CFG,@NomeEmpresa,@tlm10Digitos, @ID)";
           SQL2 = "SELECT MAX(ID) FROM ArquivoCFG";
           // This statement is left unfinished here. The largest ID and the closing parenthesis
           // are appended after the MAX(ID) query.
           SQL3 = "DBCC CHECKIDENT (ArquivoCFG, RESEED, ";
           foreach (ArquivoCFGEntity _arquivoCFGEnt in ListaArquivoCFGEnt)
           {
               // Each entity gets its own transaction, which is committed after the try. Its
               // statements commit together, and entities committed earlier stay committed
               // whatever happens to later ones.
               this.IniciarTransacao();
               try
               {
                   // The disable, insert and enable steps must run in this order inside one
                   // transaction. Auto-numbering is turned back on before the commit, so later
                   // plain inserts get generated IDs again.
                   string SQLP1 = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("ArquivoCFG");
                   using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLP1))
                   {
                       this.ExecuteNonQuery(cmd);
                   }
                   using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL1))
                   {
                       cmd.Parameters.Add(this.ValidaInteiro("@RepID", _arquivoCFGEnt.RepId));
                       cmd.Parameters.Add(this.ValidaString("@CFG", _arquivoCFGEnt.CFG, 255));
                       cmd.Parameters.Add(this.ValidaString("@NomeEmpresa", _arquivoCFGEnt.NomeEmpresa, 255));
                       cmd.Parameters.Add(this.ValidaBIT("@tlm10Digitos", _arquivoCFGEnt.Tlm10Digitos));
                       cmd.Parameters.Add(this.ValidaInteiro("@ID", _arquivoCFGEnt.ID));
                       this.ExecuteNonQuery(cmd);
                   }
                   string SQLP2 = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("ArquivoCFG");
                   using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQLP2))
                   {
                       this.ExecuteNonQuery(cmd);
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
               // retorno is increased after the catch blocks, so it counts every entity the loop
               // reaches.
               retorno++;
               this.ComitarTransacao();
           }
           try
           {
               using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL2))
               {
                   dr = this.ExecuteDataReader(cmd);
                   while (dr.Read())
                   {
                       // On an empty table MAX yields NULL and GetInt32 throws. If the handler
                       // then returns, id stays 0.
                       id = Convert.ToInt32(dr.GetInt32(0));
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
               if (dr != null) { dr.Close(); }
           }

           // Example: copying IDs 3, 7 and 12 gives a MAX of 12 and the command DBCC CHECKIDENT
           // (ArquivoCFG, RESEED, 12). On SQL Server, with an identity increment of 1, the next
           // row from InserirArquivoCFG then gets ID 13.
           SQL3 = SQL3 + id.ToString() + ")";
           try
           {
               using (System.Data.Common.DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(SQL3))
               {
                   this.ExecuteNonQuery(cmd);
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
               if (dr != null) { dr.Close(); }
           }

           return retorno;
       }

    }
}
