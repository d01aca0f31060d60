/*
 * Reads and writes the ConfiguracaoBarras20 table. Each row is keyed by RepId and holds a flag
 * plus three tabs, each with digits read, digit count and card type. Each method writes its SQL
 * with '@' markers and gets its command from the provider held by ConexaoDao.getInstance(), so the
 * active provider, such as the Oracle one, can rewrite the text. Values go in through the
 * inherited ValidaInteiro, ValidaString and ValidaBIT helpers. OleDbException goes to
 * TratarOleExcepTion and any other exception to TratarExceptionBase. If that handler returns, the
 * method falls through to its default result: a new entity, an empty or partial list, 0, -1 or
 * false. The table column ConfiguracaoBarras20 holds the entity's ignorarFormatoPrincipal flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.Common;



namespace BrimeNo.GerenciadorRep.Da
{
    public class ConfiguracaoBarras20 : Conexao.AcessoBanco
    {

        /// <summary>
        /// Reads the settings of one RepId. Only the first matching row is used: the return inside
        /// the loop leaves after it, and the finally block still closes the reader. With no
        /// matching row, a new entity with default values is returned.
        /// </summary>
        public BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20 Pesquisar(int rep)
        {
            string query = "";
            BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20 conf = new BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20();
            DbDataReader datareader = null;
            // The column order here must match the ordinals read below. Ordinal 0 is RepId and 1
            // is the ConfiguracaoBarras20 flag; then come digits read, digit count and card type
            // for tab 1, tab 2 and tab 3.
            query = "Select RepId, ConfiguracaoBarras20, tab1DigitosLidos, tab1QtdDigitos, tab1TipoCartao, " +
                    "tab2DigitosLiDos, tab2QtdDigitos, tab2TipoCartao, tab3DigitosLidos, tab3QtdDigitos, tab3tipoCartao from ConfiguracaoBarras20 Where RepId = @RepId";
            
            try
            {
                // The using block disposes the command when it exits, including on the early
                // return inside the loop.
                using (DbCommand command = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    command.Parameters.Add(ValidaInteiro("@RepId", rep));
                    datareader = ExecuteDataReader(command);
                    while (datareader.Read())
                    {
                       
                        // A null column becomes 0 for numbers or an empty string for text.
                        conf.RepId = datareader[0] is System.DBNull ? 0 : datareader.GetInt32(0);
                        // Convert.ToBoolean accepts either a boolean or a number, so a NUMBER(1)
                        // value of 1 becomes true. Unlike the other columns, this one has no
                        // DBNull check.
                        conf.ignorarFormatoPrincipal = Convert.ToBoolean( datareader.GetValue(1));
                        conf.tab1DigitosLidos = datareader[2] is System.DBNull ? "" : datareader.GetString(2);
                        conf.tab1QtdDigitos = datareader[3] is System.DBNull ? 0 : datareader.GetInt32(3);
                        conf.tab1TipoCartao = datareader[4] is System.DBNull ? 0 : datareader.GetInt32(4);
                        conf.tab2DigitosLidos = datareader[5] is System.DBNull ? "" : datareader.GetString(5);
                        conf.tab2QtdDigitos = datareader[6] is System.DBNull ? 0 : datareader.GetInt32(6);
                        conf.tab2TipoCartao = datareader[7] is System.DBNull ? 0 : datareader.GetInt32(7);
                        conf.tab3DigitosLidos = datareader[8] is System.DBNull ? "" : datareader.GetString(8);
                        conf.tab3QtdDigitos = datareader[9] is System.DBNull ? 0 : datareader.GetInt32(9);
                        conf.tab3TipoCartao = datareader[10] is System.DBNull ? 0 : datareader.GetInt32(10);

                        return conf;
                    }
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
                if (datareader != null)
                {
                    datareader.Close();
                }
            }

            return conf;
        }

        /// <summary>
        /// Removes every row for the RepId. Nothing is returned, so the caller cannot tell a RepId
        /// with no rows from a handled error.
        /// </summary>
        public void Deletar(int rep)
        {
            string query = "";
            query = "delete from ConfiguracaoBarras20 Where RepId = @RepId";
            try
            {
                using (DbCommand command = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    command.Parameters.Add(ValidaInteiro("@RepId", rep));
                    ExecuteNonQuery(command);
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

        /// <summary>
        /// Replaces the settings of conf.RepId: Deletar runs first, then one row is inserted,
        /// leaving a single row for that RepId. Returns true when the insert affected a row. num
        /// stays -1, which gives false, when the insert's exception was handled.
        /// </summary>
        public bool Gravar(BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20 conf)
        {
            // Deletar handles its own exceptions, so if its handler returns, the insert below
            // still runs.
            Deletar(conf.RepId);

            string query = "";
            DbDataReader datareader = null;
            int num = -1;

            query = "Insert into ConfiguracaoBarras20 " +
            " (RepId, " +
            "configuracaoBarras20, " +
            "tab1DigitosLidos, " +
            "  tab1QtdDigitos, " +
            "  tab1TipoCartao, " +
            "  tab2DigitosLidos, " +
            "  tab2QtdDigitos, " +
            "  tab2TipoCartao, " +
            "  tab3DigitosLidos, " +
            "  tab3QtdDigitos, " +
            "  tab3TipoCartao)" +
            " Values " +
            "(@RepId, " +
            "@configuracaoBarras20, " +
            "@tab1DigitosLidos, " +
            "  @tab1QtdDigitos, " +
            "  @tab1TipoCartao, " +
            "  @tab2DigitosLidos, " +
            "  @tab2QtdDigitos, " +
            "  @tab2TipoCartao, " +
            "  @tab3DigitosLidos, " +
            "  @tab3QtdDigitos, " +
            "  @tab3TipoCartao) ";


            try
            {
                using (DbCommand command = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // Parameters are added in the same order as the markers in the statement, so
                    // they still line up if a provider binds them by position.
                    command.Parameters.Add(ValidaInteiro("@RepId", conf.RepId));
                    // ValidaBIT writes ignorarFormatoPrincipal into the ConfiguracaoBarras20
                    // column, the reverse of the read in Pesquisar.
                    command.Parameters.Add(ValidaBIT("@configuracaoBarras20", conf.ignorarFormatoPrincipal));
                    command.Parameters.Add(ValidaString("@tab1DigitosLidos", conf.tab1DigitosLidos));
                    command.Parameters.Add(ValidaInteiro("@tab1QtdDigitos", conf.tab1QtdDigitos));
                    command.Parameters.Add(ValidaInteiro("@tab1TipoCartao", conf.tab1TipoCartao));
                    command.Parameters.Add(ValidaString("@tab2DigitosLidos", conf.tab2DigitosLidos));
                    command.Parameters.Add(ValidaInteiro("@tab2QtdDigitos", conf.tab2QtdDigitos));
                    command.Parameters.Add(ValidaInteiro("@tab2TipoCartao", conf.tab2TipoCartao));
                    command.Parameters.Add(ValidaString("@tab3DigitosLidos", conf.tab3DigitosLidos));
                    command.Parameters.Add(ValidaInteiro("@tab3QtdDigitos", conf.tab3QtdDigitos));
                    command.Parameters.Add(ValidaInteiro("@tab3TipoCartao", conf.tab3TipoCartao));
                    num = ExecuteNonQuery(command);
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
                if (datareader != null)
                {
                    datareader.Close();
                }
            }
            return num > 0;

        }

        /// <summary>
        /// Counts the rows for the RepId through RetornarPrimeiroCampo. A result of 0 means there
        /// are none, and 0 is also returned when an exception was handled.
        /// </summary>
        public int VerificarSeExisteCartaoBarras20(int rep)
        {
            string query = "";
            int num = 0;
            DbDataReader datareader = null; ;
            query = "Select COUNT (*) AS Qtde  from ConfiguracaoBarras20 Where RepId = @RepId";
            
            try
            {
                using (DbCommand command = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    command.Parameters.Add(ValidaInteiro("@RepId", rep));
                    num = RetornarPrimeiroCampo(command);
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
                 if (datareader != null)
                {
                    datareader.Close();
                }
            }
            return num;
        }

        /// <summary>
        /// Counts the rows for the RepId in which any of the three tabs has card type 6. A row
        /// counts once even when several of its tabs match.
        /// </summary>
        public int PesquisarTLM(int rep)
        {
            string query = "";
            int num = 0;
            DbDataReader datareader = null; ;
            query = "Select COUNT (*) AS Qtde  from ConfiguracaoBarras20 Where RepId = @RepId  and (tab1TipoCartao = 6 or tab2TipoCartao = 6 or tab3TipoCartao = 6) ";

            try
            {
                using (DbCommand command = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    command.Parameters.Add(ValidaInteiro("@RepId", rep));
                    num = RetornarPrimeiroCampo(command);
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
                if (datareader != null)
                {
                    datareader.Close();
                }
            }
            return num;
        }



        /// <summary>
        /// Changes only the flag of an existing row and returns the number of rows affected. The
        /// result is 0 when no row exists for the RepId, since nothing is inserted, and -1 when an
        /// exception was handled.
        /// </summary>
        public int AtualizarIgnoraFTPadrao(int rep, bool ignorar)
        {
            string query = "Update ConfiguracaoBarras20 set configuracaoBarras20 = @configuracaoBarras20 Where RepId = @RepId";
            int num = -1;

            try
            {
                using (DbCommand cmd = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // The flag is added before RepId to follow the order of the markers in the
                    // UPDATE.
                    cmd.Parameters.Add(ValidaBIT("@configuracaoBarras20", ignorar));
                    cmd.Parameters.Add(ValidaInteiro("@RepId", rep));
                    num = ExecuteNonQuery(cmd);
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
            return num;
        }

        /// <summary>
        /// Inserts each item with its own command and deletes nothing first, so an item whose RepId
        /// already has a row adds another row. num keeps only the last insert's count: the result
        /// reflects the last item, and an empty list leaves -1 and returns false. An exception ends
        /// the loop and the remaining items are skipped.
        /// </summary>
        public bool InserirLista(List<BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20> Listconf)
        {
            string query = "";
            int num = -1;

            query = "Insert into ConfiguracaoBarras20 " +
            " (RepId, " +
            "configuracaoBarras20, " +
            "tab1DigitosLidos, " +
            "  tab1QtdDigitos, " +
            "  tab1TipoCartao, " +
            "  tab2DigitosLidos, " +
            "  tab2QtdDigitos, " +
            "  tab2TipoCartao, " +
            "  tab3DigitosLidos, " +
            "  tab3QtdDigitos, " +
            "  tab3TipoCartao)" +
            " Values " +
            "(@RepId, " +
            "@configuracaoBarras20, " +
            "@tab1DigitosLidos, " +
            "  @tab1QtdDigitos, " +
            "  @tab1TipoCartao, " +
            "  @tab2DigitosLidos, " +
            "  @tab2QtdDigitos, " +
            "  @tab2TipoCartao, " +
            "  @tab3DigitosLidos, " +
            "  @tab3QtdDigitos, " +
            "  @tab3TipoCartao) ";


            try
            {
                foreach (BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20 conf in Listconf)
                {
                    // A new command is built for each item, so parameters from the previous item
                    // never carry over.
                    using (DbCommand command = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                    {
                        command.Parameters.Add(ValidaInteiro("@RepId", conf.RepId));
                        command.Parameters.Add(ValidaBIT("@configuracaoBarras20", conf.ignorarFormatoPrincipal));
                        command.Parameters.Add(ValidaString("@tab1DigitosLidos", conf.tab1DigitosLidos));
                        command.Parameters.Add(ValidaInteiro("@tab1QtdDigitos", conf.tab1QtdDigitos));
                        command.Parameters.Add(ValidaInteiro("@tab1TipoCartao", conf.tab1TipoCartao));
                        command.Parameters.Add(ValidaString("@tab2DigitosLidos", conf.tab2DigitosLidos));
                        command.Parameters.Add(ValidaInteiro("@tab2QtdDigitos", conf.tab2QtdDigitos));
                        command.Parameters.Add(ValidaInteiro("@tab2TipoCartao", conf.tab2TipoCartao));
                        command.Parameters.Add(ValidaString("@tab3DigitosLidos", conf.tab3DigitosLidos));
                        command.Parameters.Add(ValidaInteiro("@tab3QtdDigitos", conf.tab3QtdDigitos));
                        command.Parameters.Add(ValidaInteiro("@tab3TipoCartao", conf.tab3TipoCartao));

                        num = ExecuteNonQuery(command);
                    }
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

            return num > 0;

        }


        /// <summary>
        /// Reads every row into a new list, one entity per row. If an exception is handled partway
        /// through, the rows already read are still returned; with no rows the list is empty.
        /// </summary>
        public List<BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20> Pesquisar() 
        {

            List<BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20> list
                = new List<BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20>();
            
            string query = "";
            DbDataReader datareader = null;
            query = "Select RepId, ConfiguracaoBarras20, tab1DigitosLidos, tab1QtdDigitos, tab1TipoCartao, " +
                    "tab2DigitosLiDos, tab2QtdDigitos, tab2TipoCartao, tab3DigitosLidos, tab3QtdDigitos, tab3tipoCartao from ConfiguracaoBarras20";
            
            try
            {
                using (DbCommand command = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {

                    datareader = ExecuteDataReader(command);
                    while (datareader.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20 conf = new BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20();

                        conf.RepId = datareader[0] is System.DBNull ? 0 : datareader.GetInt32(0);
                        // The short-circuit makes a null flag read as false, and a non-null flag
                        // is read with GetBoolean. Pesquisar(int) reads the same column with
                        // Convert.ToBoolean instead.
                        conf.ignorarFormatoPrincipal = !(datareader[1] is System.DBNull) && datareader.GetBoolean(1);
                        conf.tab1DigitosLidos = datareader[2] is System.DBNull ? "" : datareader.GetString(2);
                        conf.tab1QtdDigitos = datareader[3] is System.DBNull ? 0 : datareader.GetInt32(3);
                        conf.tab1TipoCartao = datareader[4] is System.DBNull ? 0 : datareader.GetInt32(4);
                        conf.tab2DigitosLidos = datareader[5] is System.DBNull ? "" : datareader.GetString(5);
                        conf.tab2QtdDigitos = datareader[6] is System.DBNull ? 0 : datareader.GetInt32(6);
                        conf.tab2TipoCartao = datareader[7] is System.DBNull ? 0 : datareader.GetInt32(7);
                        conf.tab3DigitosLidos = datareader[8] is System.DBNull ? "" : datareader.GetString(8);
                        conf.tab3QtdDigitos = datareader[9] is System.DBNull ? 0 : datareader.GetInt32(9);
                        conf.tab3TipoCartao = datareader[10] is System.DBNull ? 0 : datareader.GetInt32(10);

                        list.Add(conf);
                    }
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
                // Closes the reader whether the loop finished or an exception was handled; the
                // command itself was already disposed by its using block.
                if (datareader != null)
                {
                    datareader.Close();
                }
            }
            return list;
        }


    }

}
