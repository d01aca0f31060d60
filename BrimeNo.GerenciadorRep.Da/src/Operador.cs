/*
 * Reads and writes operator accounts in the Operador table, joined with operator groups and their
 * privileges, for a business-layer Operador entity. Each method gets a command from the shared
 * ConexaoDao singleton's provider, binds parameters through the inherited Valida helpers, runs it
 * through an inherited execute helper and sends any exception to the inherited handlers. If a
 * handler returns instead of throwing, the method returns its default: 0, false or an empty or
 * partial list. Account names and passwords are lowercased before they are written or compared, so
 * ValidarLogin matches what InserirOperador, AtualizarOperador and AlterarSenhaOperador stored.
 */
using System;
using System.Text;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.Common;
using System.Data;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;




namespace BrimeNo.GerenciadorRep.Da
{
    public class Operador : AcessoBanco
    {
        public Operador()
        {
        }

        /// <summary>
        /// Counts every row in Operador, whatever its group; 0 means the table is empty, and 0 is
        /// also the result when the query fails and the handlers return.
        /// </summary>
        public int TemOperador()
        {
            int qtde = 0;
            string sqlString = @"SELECT count(operadorID) as total from Operador";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlString))
                {
                    // The helper reads the single COUNT value from the first field of the result.
                    qtde = this.RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return qtde;
        }

        /// <summary>
        /// Returns the matching operadorID and also writes it into operador.OperadorId, so a failed
        /// match leaves whatever the helper returns for no row in the entity, and that value is
        /// returned.
        /// </summary>
        public int ValidarLogin(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operador)
        {
            int retorno = 0;
            string sqlStr = @"SELECT operadorID FROM Operador WHERE contaUsuario = @contaUsuario AND senha = @senha";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlStr))
                {
                    // Both values are lowercased to match the lowercased values written by the
                    // insert and update methods; lengths 45 and 16 are the same ones those methods
                    // pass.
                    cmd.Parameters.Add(this.ValidaString("@contaUsuario", operador.Usuario.ToLower(), 45));
                    cmd.Parameters.Add(this.ValidaString("@senha", operador.Senha.ToLower(), 16));
                    operador.OperadorId = RetornarPrimeiroCampo(cmd);
                    retorno = operador.OperadorId;
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Fills the given entity in place from its OperadorId, which must already be set, for
        /// example by ValidarLogin. The cmdType argument is not read here.
        /// </summary>
        public void RecuperarInformacaoOperador(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operador, CommandType cmdType)
        {
            DbDataReader dr = null;
            // The two INNER JOINs mean an operator with no group row or no privilege row yields no
            // record. The column order of this SELECT fixes the indexes read below.
            string sqlstr = "SELECT privilegioCadastro,privilegioConfiguracao,privilegioComunicacao,privilegioRelatorio,GrupoOperador.nome,Operador.grupoOperadorId,Operador.nome, Operador.contaUsuario,Operador.senha,Operador.Cpf"
                           + "  FROM (Operador INNER JOIN GrupoOperador ON Operador.grupoOperadorId = GrupoOperador.grupoOperadorId) "
                           + " INNER JOIN GrupoOperadorPrivilegio ON GrupoOperador.GrupoOperadorId = GrupoOperadorPrivilegio.GrupoOperadorId "
                           + "WHERE OperadorId=@OperadorId";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(sqlstr))
                {
                    cmd.Parameters.Add(this.ValidaInteiro("@OperadorId", operador.OperadorId));
                    dr = this.ExecuteDataReader(cmd);
                    dr.Read();
                    // Index 1 is privilegioConfiguracao and index 2 is privilegioComunicacao,
                    // which is why the communication and configuration lines read them crosswise.
                    // Going through ToString lets long.Parse accept any numeric column type.
                    operador.PrivilegioCadastro = long.Parse(dr.GetValue(0).ToString());
                    operador.PrivilegioComunicacao = long.Parse(dr.GetValue(2).ToString());
                    operador.PrivilegioConfiguracao = long.Parse(dr.GetValue(1).ToString());
                    operador.PrivilegiosRelatorio = long.Parse(dr.GetValue(3).ToString());
                    // Group name, operator name and CPF may be NULL and become empty strings;
                    // group id, account and password are read directly.
                    operador.NomeGrupo = dr[4] is DBNull ? "" : dr.GetString(4);
                    operador.IdGrupo =  dr.GetInt32(5);
                    operador.Nome = dr[6] is DBNull ? "" : dr.GetString(6);
                    operador.Usuario = dr.GetString(7);
                    operador.Senha = dr.GetString(8).ToLower();
                    operador.Cpf = dr[9] is DBNull ? "" : dr.GetString(9);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                // The reader is closed here rather than in the using block, so it is also closed
                // when one of the reads above throws.
                if (dr != null)
                    dr.Close();
            }
        }

        /// <summary>
        /// Returns the row count reported by the insert, 1 on success. The table's identity
        /// supplies operadorId, which is why it is not in the column list.
        /// </summary>
        public int InserirOperador(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operadorEnt)
        {
            int retorno = 0;
            string strInsercao = @"INSERT INTO Operador (grupoOperadorId,contaUsuario, senha, nome,Cpf) VALUES(@grupoOperadorId,@usuario,@senha, @nome, @cpf)";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strInsercao))
                {
                    // Parameters are added in the same order as the placeholders in the SQL text,
                    // which positional providers such as OLE DB rely on.
                    cmd.Parameters.Add(this.ValidaInteiro("@grupoOperadorId", operadorEnt.GrupoOperador.GrupoOperadorId));
                    cmd.Parameters.Add(this.ValidaString("@usuario", operadorEnt.Usuario.ToLower(), 45));
                    cmd.Parameters.Add(this.ValidaString("@senha", operadorEnt.Senha.ToLower(), 16));
                    cmd.Parameters.Add(this.ValidaString("@nome", operadorEnt.Nome, 100));
                    cmd.Parameters.Add(this.ValidaString("@cpf", operadorEnt.Cpf,20)); 
                    retorno = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return retorno;
        }


        /// <summary>
        /// Reports whether another operator already uses this account name. Excluding the entity's
        /// own operadorId lets an edit keep its current name: editing operator 5 as "ana" counts
        /// only other rows named "ana", while a new entity whose id matches no row counts every row
        /// with that name.
        /// </summary>
        public bool ExisteOperador(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operadorEnt)
        {
            bool retorno = false;

            string strConsulta = @"SELECT COUNT(operadorId) AS Qtde FROM Operador WHERE contaUsuario = @usuario AND operadorId <> @operadorId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strConsulta))
                {
                    cmd.Parameters.Add(this.ValidaString("@usuario", operadorEnt.Usuario, 45));
                    cmd.Parameters.Add(this.ValidaObjeto("@operadorId", operadorEnt.OperadorId));
                    retorno = this.RetornarPrimeiroCampo(cmd) > 0;
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return retorno;
        }


        /// <summary>
        /// Loads every operator that has a group, with no filter, into a list that can be sorted
        /// when bound to a grid.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Operador> PesquisarOperador()
        {
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Operador> retorno = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Operador>();
            DbDataReader dr = null;

            // The two nome columns come from different tables and are told apart only by position:
            // index 1 is the operator, index 3 is the group.
            string strConsulta = @"SELECT operadorId,  Operador.nome, contaUsuario, GrupoOperador.nome, senha, GrupoOperador.grupoOperadorId,Operador.Cpf FROM operador INNER JOIN GrupoOperador ON Operador.grupoOperadorId  =  GrupoOperador.grupoOperadorId ";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strConsulta))
                {
                    dr = this.ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        GerenciadorRep.Bi.Entidade.Operador operador = new GerenciadorRep.Bi.Entidade.Operador();
                        // Every column is checked for NULL, so a row with missing data yields 0 or
                        // empty strings rather than an exception.
                        operador.OperadorId = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                        operador.Nome = dr[1] is DBNull ? "" : dr.GetString(1);
                        operador.Usuario = dr[2] is DBNull ? "" : dr.GetString(2);
                        operador.NomeGrupo = dr[3] is DBNull ? "" : dr.GetString(3);
                        operador.Senha = dr[4] is DBNull ? "" : dr.GetString(4).ToLower();
                        // Writes through the entity's GrupoOperador property, so that object must
                        // exist once the entity is constructed.
                        operador.GrupoOperador.GrupoOperadorId = dr[5] is DBNull ? 0: dr.GetInt32(5);
                        operador.Cpf = dr[6] is DBNull ? "" : dr.GetString(6);
                        retorno.Add(operador);
                    }
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return retorno;
        }


        /// <summary>
        /// Deletes by id only; returns the affected row count, 0 when no row had that id.
        /// </summary>
        public int ExcluirOperador(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operadorEnt)
        {
            int retorno = 0;

            string strDelete = @"DELETE FROM Operador WHERE operadorId = @operadorId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strDelete))
                {
                    cmd.Parameters.Add(this.ValidaInteiro("@operadorId", operadorEnt.OperadorId));
                    retorno = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return retorno;
        }


        /// <summary>
        /// Overwrites all editable columns of the row with the entity's values, so every field must
        /// be filled in, not just the changed ones. Returns the number of rows updated.
        /// </summary>
        public int AtualizarOperador(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operadorEnt)
        {
            int retorno = 0;

            string strUpdate = @"UPDATE Operador SET  grupoOperadorId = @grupoOperadorId,contaUsuario = @contaUsuario,senha = @senha,nome = @nome,cpf = @cpf WHERE operadorId =  @operadorId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strUpdate))
                {
                    cmd.Parameters.Add(this.ValidaInteiro("@grupoOperadorId", operadorEnt.GrupoOperador.GrupoOperadorId));
                    cmd.Parameters.Add(this.ValidaString("@contaUsuario", operadorEnt.Usuario.ToLower(), 45));
                    cmd.Parameters.Add(this.ValidaString("@senha", operadorEnt.Senha.ToLower(), 16));
                    cmd.Parameters.Add(this.ValidaString("@nome", operadorEnt.Nome, 100));
                    cmd.Parameters.Add(this.ValidaString("@cpf", operadorEnt.Cpf, 16)); 
                    // operadorId is added last because it is the last placeholder, in the WHERE
                    // clause.
                    cmd.Parameters.Add(this.ValidaInteiro("@operadorId", operadorEnt.OperadorId));
                    retorno = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Counts the operators in group id 1; the group id is fixed here and not taken from the
        /// argument.
        /// </summary>
        public int TemOperadorAdministrador(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operadorEnt)
        {
            int retorno = 0;
            string strConsulta = @"SELECT COUNT(operadorID) AS qtde FROM Operador WHERE grupoOperadorId = @grupoOperadorId";
            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strConsulta))
                {
                    cmd.Parameters.Add(this.ValidaInteiro("@grupoOperadorId", 1));
                    retorno = this.RetornarPrimeiroCampo(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Changes only the password column, lowercased like everywhere else, and returns the
        /// number of rows updated.
        /// </summary>
        public int AlterarSenhaOperador(BrimeNo.GerenciadorRep.Bi.Entidade.Operador operadorEnt)
        {
            int retorno = 0;
            string strSql = @"UPDATE Operador SET  senha = @senha WHERE operadorId =  @operadorId";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    cmd.Parameters.Add(this.ValidaString("@senha", operadorEnt.Senha.ToLower(), 16));
                    cmd.Parameters.Add(this.ValidaInteiro("@operadorId", operadorEnt.OperadorId));
                    retorno = this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            return retorno;
        }


        /// <summary>
        /// Inserts each operator with its own operadorId instead of a generated one, then moves the
        /// identity seed to the highest id in the table. Returns i, which counts every list
        /// element, including any whose insert ended in one of the catch blocks.
        /// </summary>
        public int InserirListaOperadorID(SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.Operador> listaOperador)
        {
            string strInsercao = "";
            string strConsulta = "";
            // Completed below with the MAX value and a closing parenthesis into a SQL Server DBCC
            // CHECKIDENT RESEED statement.
            string strIdentidade = "";
            int i = 0, j = 0;
            DbDataReader dr = null;

            strInsercao = @"INSERT INTO Operador (grupoOperadorId,contaUsuario, senha, nome, operadorId,CPF) VALUES(@grupoOperadorId,@usuario,@senha, @nome, @operadorId,@CPF)";
            strConsulta = @"SELECT MAX(operadorId) FROM Operador";
            strIdentidade = @"DBCC CHECKIDENT (Operador, RESEED, ";

            foreach (BrimeNo.GerenciadorRep.Bi.Entidade.Operador operadorEnt in listaOperador)
            {
                // Each operator gets its own transaction, so the three statements for one operator
                // are committed together before the next begins.
                IniciarTransacao();
                try
                {
                    // The provider supplies the statement that allows explicit values in the
                    // identity column; it has to run before the insert, which names operadorId.
                    strInsercao = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("Operador");
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strInsercao))
                    {
                        this.ExecuteNonQuery(cmd);
                    }

                    strInsercao = @"INSERT INTO Operador (grupoOperadorId,contaUsuario, senha, nome, operadorId,CPF) VALUES(@grupoOperadorId,@usuario,@senha, @nome, @operadorId,@CPF)";
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strInsercao))
                    {
                        cmd.Parameters.Add(this.ValidaInteiro("@grupoOperadorId", operadorEnt.GrupoOperador.GrupoOperadorId));
                        cmd.Parameters.Add(this.ValidaString("@usuario", operadorEnt.Usuario.ToLower(), 45));
                        cmd.Parameters.Add(this.ValidaString("@senha", operadorEnt.Senha.ToLower(), 16));
                        cmd.Parameters.Add(this.ValidaString("@nome", operadorEnt.Nome, 100));
                        cmd.Parameters.Add(this.ValidaInteiro("@operadorId", operadorEnt.OperadorId));
                        cmd.Parameters.Add(this.ValidaString("@CPF", operadorEnt.Cpf, 20)); 
                        this.ExecuteNonQuery(cmd);
                    }

                    // Autonumbering is turned back on right after each insert, inside the same
                    // transaction.
                    strInsercao = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("Operador");
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strInsercao))
                    {
                        this.ExecuteNonQuery(cmd);
                    }

                }
                catch (OleDbException nex)
                {
                    TratarOleExcepTion(nex);
                }
                catch (Exception ex)
                {
                    this.TratarExceptionBase(ex);
                }
                i++;

                // The commit runs after the try/catch, so it is reached whether or not the
                // statements above threw.
                ComitarTransacao();
            }

            try
            {
                // MAX(operadorId) returns one row, so the loop leaves j holding that value.
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strConsulta))
                {
                    dr = ExecuteDataReader(cmd);
                    while (dr.Read())
                    {
                        j = dr.GetInt32(0);
                    }
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            // With a highest id of 42 the statement becomes "DBCC CHECKIDENT (Operador, RESEED,
            // 42)", so the next identity value generated comes after the imported ids and does not
            // collide with them.
            strIdentidade = strIdentidade + j.ToString() + ")";

            try
            {
                using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(strIdentidade))
                {
                    this.ExecuteNonQuery(cmd);
                }
            }
            catch (OleDbException nex)
            {
                TratarOleExcepTion(nex);
            }
            catch (Exception ex)
            {
                this.TratarExceptionBase(ex);
            }

            return i;
        }
        /***********************Fim DOS Métodos da classe Operador **************************/
    }
}
