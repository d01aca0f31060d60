/*
 * Reads the Empregado table on behalf of the rest of the program. It counts employees with
 * repeated or blank CPF and PIS values, finds one employee to link to a biometric record by id,
 * number, PIS or CPF, and loads an employer's employees with optional validation. It also formats
 * CPF strings with a mask. Each database method builds parameterized SQL, gets a command from the
 * shared ConexaoDao singleton and reads it through helpers inherited from AcessoBanco. Most
 * failures go through Enterprise Library's ExceptionPolicy, which rethrows only when the policy
 * asks. Otherwise the method returns whatever result it has built so far.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : Conexao.AcessoBanco
    {

        #region Verificar se existe parametros do empregado

        //Verificar se existe CPFs repetidos
        public int VerificarSeExisteCPFPorEmpregador(Bi.Entidade.Empregado empregadoEnt)
        {
            // If the exception policy does not ask for a rethrow, control falls through to the
            // return and the caller gets this initial 0, the same value as a real count of zero.
            int retorno = 0;
            string strSQL;

            // The employee's own row is excluded by id, so editing an employee does not count
            // their stored CPF against them. A result above 0 means another employee of the same
            // employer already has this CPF.
            strSQL = @"SELECT COUNT (Cpf) AS Qtde FROM Empregado WHERE Cpf = @cpf AND empregadoId <> @empregadoid AND empregadorId = @empregadorid ";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    // The 14 matches the length of a masked CPF as built by FormatarCpf: 11 digits
                    // plus two dots and a dash, for example 123.456.789-01.
                    comando.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf, 14));
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // The query yields a single COUNT value, which is read back through the
                    // inherited RetornarPrimeiroCampo.
                    retorno = RetornarPrimeiroCampo(comando);
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                // The localized text is attached under the key "mensagem" in the exception's Data,
                // where upper layers can read it after a rethrow.
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                // HandleException returns true when the configured policy's post-handling action
                // asks for a rethrow. The bare throw then rethrows the original exception with its
                // stack trace intact.
                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            return retorno;
        }

        //Verificar se existe CPFs vazios para senior
        public List<string> VerificarSeExisteCpfEmBrancoSenior(int grupoRepId)
        {
            string strSql;
            List<string> retorno = new List<string>();
            try
            {
                // A CPF counts as blank when it is empty, null, or contains eleven consecutive
                // zeros anywhere. For example, '00000000000' matches, but the masked
                // '000.000.000-00' does not, because its zeros are split by punctuation. Only
                // employees linked to the given group through GrupoRepXusuario are checked.
                strSql = @"SELECT nome FROM Empregado WHERE (cpf = '' or cpf is null or CPF like '%00000000000%') 
                                        AND empregadoId in 
                                                (select empregadoId from GrupoRepXusuario Where GrupoRepId = @GrupoRepId) ";
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoRepId));
                    // The using covers the while loop that follows without braces, so the reader
                    // is disposed once the loop ends or throws.
                    using (DbDataReader dr = ExecuteDataReader(comando))
                    while (dr.Read())
                        retorno.Add((dr.GetValue(0) is DBNull) ? "Nome vazio" : dr.GetString(0));
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            return retorno;
        }

        //Verificar se existe CPFs vazios
        public int VerificarSeExisteCpfEmBrancoPorEmpregador(int empregadorId)
        {
            int retorno = 0;
            string strSQL;

            // Unlike the group query above, this count treats only empty or null CPFs as blank.
            // All-zero CPFs are not counted here, and only rows of the given employer are
            // included.
            strSQL = @"SELECT COUNT(EmpregadoId) AS Qtde FROM Empregado WHERE (cpf = '' or cpf is null) AND empregadorId = @empregadorid ";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    retorno = RetornarPrimeiroCampo(comando);
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            return retorno;
        }
        //Verificar se existe PIS repetidos
        public int VerificarSePisExiste(string pis)
        {
            int retorno = 0;
            string strSQL;

            // No employer filter is applied, so a PIS used by an employee of any employer counts
            // toward the result.
            strSQL = @"SELECT COUNT(EmpregadoId) AS Qtde FROM Empregado WHERE pis = @pis ";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    comando.Parameters.Add(ValidaObjeto("@pis", pis));
                    retorno = RetornarPrimeiroCampo(comando);
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            return retorno;
        }
        //Verificar se existe CPFs vazios
        public int VerificarSeExisteCPFEmBranco()
        {
            int retorno = 0;
            string strSQL;

            // Counts blank CPFs across the whole table, with no employer or group restriction.
            strSQL = @"SELECT COUNT (EmpregadoId) AS Qtde FROM Empregado WHERE cpf = '' or cpf is null ";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    retorno = RetornarPrimeiroCampo(comando);
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                {
                    throw;
                }
            }
            return retorno;
        }
        #endregion

        #region Recuperar CPF
        /// <summary>
        /// Trimming is used only for the emptiness test. The untrimmed value is padded to 11
        /// characters and masked. For example, "1234567890" becomes "01234567890" and then
        /// "012.345.678-90". An input that is already masked is longer than 11, so PadLeft leaves
        /// it alone, and FormataCpf strips the punctuation and rebuilds the same mask. Any
        /// exception, including the one a null cpf raises on Trim, makes the method return the
        /// input unchanged.
        /// </summary>
        protected string FormatarCpf(string cpf)
        {
            try
            {
                if (cpf.Trim().Equals(""))
                {
                    return "";
                }
                else
                {
                    return FormataCpf(cpf.PadLeft(11, '0'), "###.###.###-##");
                }
            }
            catch
            {
                return cpf;
            }
        }

        /// <summary>
        /// Right-aligns the digits of valor into the mask. Each '#' takes one digit, and every
        /// other mask character is copied as it is. Non-digit characters in valor are dropped
        /// first.
        /// </summary>
        private string FormataCpf(string valor, string mascara)
        {
            System.Text.StringBuilder textoSomenteNumeros = new System.Text.StringBuilder();
            foreach (char c in valor)
                if (char.IsNumber(c)) textoSomenteNumeros.Append(c);

            // Both indices start one past the end so that the next loop can walk the mask and the
            // digits from the right.
            int indiceMascara = mascara.Length;
            int indiceCpf = textoSomenteNumeros.Length;

            // Steps left through the mask, using up one digit for each '#', until the digits or
            // the mask run out. With digits "12345" and mask "###.###.###-##", it stops at mask
            // index 8 with indiceCpf 0. With 12 digits against the mask's 11 '#' positions, it
            // stops at mask index 0 with indiceCpf 1, so the leftmost digit is dropped.
            for (; indiceCpf > 0 && indiceMascara > 0; )
                if (mascara[--indiceMascara] == '#') indiceCpf--;

            System.Text.StringBuilder textoMascarado = new System.Text.StringBuilder();
            // Emits the mask from where the backward walk stopped. In the "12345" case that is
            // "###-##", which gives "123-45": mask positions left of the stopping point are left
            // out. indiceCpf moves forward in step with each '#'.
            for (; indiceMascara < mascara.Length; indiceMascara++)
                textoMascarado.Append(mascara[indiceMascara] == '#' ? textoSomenteNumeros[indiceCpf++] : mascara[indiceMascara]);

            return textoMascarado.ToString();
        }
        #endregion

        /// <summary>
        /// Looks up one employee by primary key within an employer and returns a new UsuarioBio.
        /// The id arrives as ulong and is narrowed to int for the integer parameter.
        /// </summary>
        public Bi.Entidade.UsuarioBio AssociarEmpregadoBio(ulong idEmpregado, Int32 empregadorId)
        {
            string strSQL = "";
            Bi.Entidade.UsuarioBio usuarioBioEnt = new Bi.Entidade.UsuarioBio();

            // The reader is declared outside the try and is not wrapped in a using, so the finally
            // block can close it on every path, including the one where the policy swallows an
            // exception.
            DbDataReader dr = null;
            strSQL = "SELECT " +
                         "Empregado.empregadoId," +                     //0
                         "nome," +                                      //1
                         "senha," +                                     //2
                         "Empregado.Pis, " +                            //3
                         "Empregado.Cpf " +                             //4
                         "FROM Empregado " +
                         " where Empregado.EmpregadoId = @empregadoid and Empregado.empregadorId = @empregadorid";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    comando.Parameters.Add(ValidaInteiro("@empregadoid", (int)idEmpregado));
                    comando.Parameters.Add(ValidaInteiro("@empregadorid", empregadorId));
                    dr = ExecuteDataReader(comando);
                    // Only the first returned row is used, and any further rows are ignored.
                    if (dr.Read())
                    {
                        usuarioBioEnt.EmpregadoId = dr.GetInt32(0);
                        // The name is uppercased, and null text columns become empty strings
                        // rather than null.
                        usuarioBioEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        usuarioBioEnt.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        usuarioBioEnt.Pis = dr[3] is DBNull ? "" : dr.GetString(3);
                        usuarioBioEnt.Cpf = dr[4] is DBNull ? "" : dr.GetString(4);
                    }
                    else
                    {
                        // When no row is found, the caller gets EmpregadoId 0 with the placeholder
                        // name "Não Cadastrado". The remaining fields keep the entity's defaults.
                        usuarioBioEnt.EmpregadoId = 0;
                        usuarioBioEnt.Nome = "Não Cadastrado";
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, paramString))
                {
                    throw;
                }

            }
            finally
            {
                // Closing here runs whether the read succeeded, threw and was rethrown, or was
                // swallowed by the policy.
                if (dr != null)
                    dr.Close();
            }
            return usuarioBioEnt;
        }

        /// <summary>
        /// Unlike the id overload, this one matches the employee's numero column against
        /// IdBiometria and writes into the entity passed in. It returns that same instance. If no
        /// row matches, the entity comes back unchanged, and the CPF is not read.
        /// </summary>
        public Bi.Entidade.UsuarioBio AssociarEmpregadoBio(Bi.Entidade.UsuarioBio usuarioBioEnt)
        {
           string strSQL = "";
            DbDataReader dr = null;
            strSQL = "SELECT " +
                         "Empregado.empregadoId," +                     //0
                         "nome," +                                      //1
                         "senha," +                                     //2
                         "Empregado.Pis " +                            //3                        						 
                         "FROM Empregado " +
                         " where Empregado.numero = @empregadoid and Empregado.empregadorId = @empregadorid";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    // IdBiometria is narrowed to int to fill the integer parameter compared
                    // against numero.
                    comando.Parameters.Add(ValidaInteiro("@empregadoid", (int)usuarioBioEnt.IdBiometria));
                    comando.Parameters.Add(ValidaInteiro("@empregadorid", usuarioBioEnt.EmpregadorID));
                    dr = ExecuteDataReader(comando);
                    if (dr.Read())
                    {
                        usuarioBioEnt.EmpregadoId = dr.GetInt32(0);
                        usuarioBioEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        usuarioBioEnt.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        usuarioBioEnt.Pis = dr[3] is DBNull ? "" : dr.GetString(3);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, paramString))
                {
                    throw;
                }

            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return usuarioBioEnt;
        }

        /// <summary>
        /// Treats IdBiometria as a PIS, looks up the employee of the given employer holding it, and
        /// fills the passed entity in place. If no row matches, the entity is returned unchanged.
        /// </summary>
        public Bi.Entidade.UsuarioBio AssociarEmpregadoBioPorPis(Bi.Entidade.UsuarioBio usuarioBioEnt)
        {
            string strSQL = "";
            DbDataReader dr = null;
            strSQL = "SELECT " +
                         "Empregado.empregadoId," +                     //0
                         "nome," +                                      //1
                         "senha," +                                     //2
                         "Empregado.Pis " +                            //3                        						 
                         "FROM Empregado " +
                         " where Empregado.Pis=@numero and Empregado.empregadorId = @empregadorid";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    // The PIS is compared as text, so the number is left-padded with zeros to 12
                    // characters. For example, 1234567890 becomes "001234567890". Longer values
                    // are passed through unpadded and not cut.
                    comando.Parameters.Add(ValidaString("@numero", usuarioBioEnt.IdBiometria.ToString().PadLeft(12, '0')));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", usuarioBioEnt.EmpregadorID));

                    dr = ExecuteDataReader(comando);
                    if (dr.Read())
                    {
                        usuarioBioEnt.EmpregadoId = dr.GetInt32(0);
                        usuarioBioEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        usuarioBioEnt.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        usuarioBioEnt.Pis = dr[3] is DBNull ? "" : dr.GetString(3);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, paramString))
                {
                    throw;
                }

            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return usuarioBioEnt;
        }

        /// <summary>
        /// Same lookup as the PIS version, but it matches IdBiometria against Cpf and fills Cpf
        /// instead of Pis.
        /// </summary>
        public Bi.Entidade.UsuarioBio AssociarEmpregadoBioPorCpf(Bi.Entidade.UsuarioBio usuarioBioEnt)
        {
            string strSQL = "";
            DbDataReader dr = null;
            strSQL = "SELECT " +
                         "Empregado.empregadoId," +                     //0
                         "nome," +                                      //1
                         "senha," +                                     //2
                         "Empregado.Cpf " +                            //3                        						 
                         "FROM Empregado " +
                         " where Empregado.Cpf=@numero and Empregado.empregadorId = @empregadorid";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    // Left-pads to 11 digits, so 123456789 becomes "00123456789". A match
                    // therefore needs the stored CPF to be plain digits with the same leading
                    // zeros, because a stored "001.234.567-89" would not be equal.
                    comando.Parameters.Add(ValidaString("@numero", usuarioBioEnt.IdBiometria.ToString().PadLeft(11, '0')));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", usuarioBioEnt.EmpregadorID));

                    dr = ExecuteDataReader(comando);
                    if (dr.Read())
                    {
                        usuarioBioEnt.EmpregadoId = dr.GetInt32(0);
                        usuarioBioEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        usuarioBioEnt.Senha = dr[2] is DBNull ? "" : dr.GetString(2);
                        usuarioBioEnt.Cpf = dr[3] is DBNull ? "" : dr.GetString(3);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(ex, paramString))
                {
                    throw;
                }

            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return usuarioBioEnt;
        }

        /// <summary>
        /// Loads up to 10000 employees of an employer, ordered by name. Unless the
        /// COLETA_ARQUIVO_AFD registry flag is set, each row is validated with the RepPlus rules,
        /// and the first invalid row stops the whole load with an exception that carries the
        /// problem text.
        /// </summary>
        public virtual List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorRepPlus(Int32 empregadorId)
        {

            DbDataReader dr = null;
            List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> listaEmpregado = new List<Bi.Entidade.Empregado>();
            string problemaEmpregado = "";

            // The trailing comments give the reader ordinal that each selected column is read from
            // below, so the SELECT list and the GetX indices must change together.
            string strSQL = "SELECT TOP 10000 empregado.empregadoId," + //0
                        "nome,Pis, " +                                 //1,2
                        "nomeExibicao,numero, " +                      //3,4
                        "senha, " +                                    //5   
                        "verificaBIO,Teclado," +                       //6,7
                        "numeroProx,numeroBarras, " +                  //8,9
                        "duplaVerificacao, cpf " +                      //10,11
                        "FROM Empregado WHERE Empregado.empregadorId = @empregadorid order by nome";

            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));

                    dr = ExecuteDataReader(comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregadorEnt = new Bi.Entidade.Empregado();
                        empregadorEnt.EmpregadoId = dr.GetInt32(0);
                        empregadorEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregadorEnt.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empregadorEnt.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // Numeric card columns are read as decimal and converted to UInt64, with
                        // null mapped to 0. Convert.ToUInt64 throws OverflowException on a
                        // negative value, which lands in the general catch.
                        empregadorEnt.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregadorEnt.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        // Convert.ToBoolean on the raw value accepts a boolean column or a numeric
                        // one, where any nonzero number is true. Null is treated as false.
                        empregadorEnt.VerificaBiometria = ((dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6)));
                        empregadorEnt.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empregadorEnt.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empregadorEnt.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        empregadorEnt.DuplaVerificacao = ((dr[10] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(10)));
                        empregadorEnt.Cpf = dr[11] is DBNull ? "" : empregadorEnt.somentenumeros(dr.GetString(11));
                        // Points the shared listaEmpregadoAux at this same list object, so
                        // anything reading it sees rows as they are added, including a partial
                        // list if loading stops early.
                        listaEmpregadoAux = listaEmpregado;

                        // When COLETA_ARQUIVO_AFD is set, validation is skipped and every row is
                        // added.
                        if (!Bi.Entidade.RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {

                            // Missing card numbers were stored as 0 above, so they reach the
                            // validator as the text "0".
                            problemaEmpregado = ValidaParametrosEmpregadoRepPlus(empregadorEnt.Nome, empregadorEnt.Pis, empregadorEnt.CartaoBarras.ToString(), empregadorEnt.CartaoProx.ToString(), empregadorEnt.Teclado.ToString(), empregadorEnt.NomeExibicao, false, empregadorEnt.Senha, empregadorEnt.VerificaBiometria);
                            if (problemaEmpregado != "")
                            {
                                CreateLogFile(problemaEmpregado);
                                // The invalid employee is never added to the list. This exception
                                // is caught by the general catch below, where the non-empty
                                // problemaEmpregado routes it to the rethrow branch.
                                throw new Exception(problemaEmpregado);
                            }
                        }
                        listaEmpregado.Add(empregadorEnt);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);

                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // An empty problemaEmpregado means the failure did not come from validation, so it
                // gets the standard unexpected-error handling through the policy.
                if (problemaEmpregado == "")
                {
                    string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", paramString);
                    if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    {
                        throw;
                    }
                }
                else
                {
                    // Validation failures skip the exception policy. The problem text is attached
                    // under "mensagem", and the exception is always rethrown to the caller.
                    ex.Data.Add("mensagem", problemaEmpregado);
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return listaEmpregado;
        }


        /// <summary>
        /// Loads all employees of an employer with no row limit, ordered by numero. Unlike the
        /// RepPlus version, a validation problem is only written to the log file, and the row is
        /// still added, so the full list is returned.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregador(Int32 empregadorId)
        {
            string strSQL = "";
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> listaEmpregado = new List<Bi.Entidade.Empregado>();
            string problemaEmpregado = "";

            strSQL = "SELECT Empregado.empregadoId," +          //0
                        "nome,Pis, " +                          //1,2
                        "nomeExibicao,numero, " +               //3,4
                        "senha, " +                             //5   
                        "verificaBIO,Teclado," +                //6,7
                        "numeroProx,numeroBarras, " +           //8,9
                        "duplaVerificacao, Cpf " +               //10,11
                        "FROM Empregado WHERE Empregado.empregadorId = @empregadorid ORDER BY numero";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));                    
                    dr = ExecuteDataReader(comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregadorEnt = new Bi.Entidade.Empregado();
                        empregadorEnt.EmpregadoId = dr.GetInt32(0);
                        empregadorEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregadorEnt.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empregadorEnt.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        empregadorEnt.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregadorEnt.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        empregadorEnt.VerificaBiometria = ((dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6)));
                        empregadorEnt.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empregadorEnt.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empregadorEnt.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        empregadorEnt.DuplaVerificacao = ((dr[10] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(10)));
                        empregadorEnt.Cpf = dr[11] is DBNull ? "" : empregadorEnt.somentenumeros(dr.GetString(11));
                        listaEmpregadoAux = listaEmpregado;
                        if (!Bi.Entidade.RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            problemaEmpregado = ValidaParametrosEmpregado(empregadorEnt, false);//Passar o isSenior como false, porque se o empregado for senior, entra no outro método.
                            if (problemaEmpregado != "")
                            {
                                // Logging does not stop the loop. problemaEmpregado keeps the most
                                // recent row's result, which decides the branch taken in the
                                // general catch if a later exception occurs.
                                CreateLogFile(problemaEmpregado);
                            }
                        }
                        listaEmpregado.Add(empregadorEnt);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);
                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // If the most recently validated row had a problem, any exception raised
                // afterwards in the loop takes the else branch and is rethrown with that row's
                // problem text instead of going through the policy.
                if (problemaEmpregado == "")
                {
                    string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", paramString);

                    if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    {
                        throw;
                    }
                }
                else
                {
                    string paramString = problemaEmpregado;
                    ex.Data.Add("mensagem", paramString);
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return listaEmpregado;
        }       

        /// <summary>
        /// Decomposes the text to Unicode form D and drops the separated combining marks, which
        /// strips accents: "ç" becomes "c" and "Á" becomes "A". It then turns apostrophes and
        /// parentheses into spaces. For example, "João D'Ávila (RH)" becomes "Joao D Avila  RH ".
        /// The result is not recomposed, and a null text throws.
        /// </summary>
        private string RemoveCaracteresInvalidos(string text)
        {
            var res = new System.Text.StringBuilder();

            char[] normalizedString = text.Normalize(System.Text.NormalizationForm.FormD).ToCharArray();

            foreach (char c in normalizedString)
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
                    res.Append(c);
            res = res.Replace("'", " ");
            res = res.Replace("(", " ");
            res = res.Replace(")", " ");
            return res.ToString();
        }

        /// <summary>
        /// Variant for a given terminal. The ORDER BY text comes from OrdernarCartao(TerminalId),
        /// names are cleaned of accents and some punctuation, and CarregarCartao is applied to each
        /// row. CPF and duplaVerificacao are not selected, so those entity fields keep their
        /// defaults.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorSenior(Int32 empregadorId, Int32 TerminalId)
        {
            DbDataReader dr = null;
            List<Bi.Entidade.Empregado> listaEmpregado = new List<Bi.Entidade.Empregado>();
            string problemaEmpregado = "";

            // The text returned by OrdernarCartao is concatenated straight after the WHERE clause,
            // so it has to be valid SQL in that position, or empty.
            string strSQL = @"SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha, verificaBIO,Teclado,numeroProx,numeroBarras " +
                            @"FROM Empregado WHERE Empregado.empregadorId = @empregadorid " + OrdernarCartao(TerminalId);
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSQL))
                {
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    
                    dr = ExecuteDataReader(comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.Empregado empregadorEnt = new Bi.Entidade.Empregado();
                        empregadorEnt.EmpregadoId = dr.GetInt32(0);
                        // Cleaning runs before uppercasing, so accented letters end up as plain
                        // uppercase ASCII letters.
                        empregadorEnt.Nome = dr[1] is DBNull ? "" : RemoveCaracteresInvalidos(dr.GetString(1)).ToUpper();
                        empregadorEnt.Pis = dr[2] is DBNull ? "" : dr.GetString(2);
                        empregadorEnt.NomeExibicao = dr[3] is DBNull ? "" : RemoveCaracteresInvalidos(dr.GetString(3)).ToUpper();
                        empregadorEnt.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregadorEnt.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        empregadorEnt.VerificaBiometria = ((dr[6] is DBNull) ? false : Convert.ToBoolean(dr.GetValue(6)));
                        empregadorEnt.Teclado = Convert.ToUInt64(dr[7] is DBNull ? 0 : dr.GetDecimal(7));
                        empregadorEnt.CartaoProx = Convert.ToUInt64(dr[8] is DBNull ? 0 : dr.GetDecimal(8));
                        empregadorEnt.CartaoBarras = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        // Runs after every column has been copied into the entity and before
                        // validation, so the validator sees whatever CarregarCartao leaves on the
                        // entity.
                        CarregarCartao(TerminalId, empregadorEnt);

                        listaEmpregadoAux = listaEmpregado;                        

                        if (!Bi.Entidade.RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            problemaEmpregado = ValidaParametrosEmpregado(empregadorEnt, false);//Passar o isSenior como false, porque se o empregado for senior, entra no outro método.
                            if (problemaEmpregado != "")
                            {
                                CreateLogFile(problemaEmpregado);
                            }
                        }
                        // As in the non-RepPlus loader, a row that failed validation is logged
                        // above but still added here.
                        listaEmpregado.Add(empregadorEnt);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException SQLEx)
            {
                string paramString = Properties.Resources.errACONTECEU_ERRO_DB;
                SQLEx.Data.Add("mensagem", paramString);
                if (ExceptionPolicy.HandleException(SQLEx, "Politica Da"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                if (problemaEmpregado == "")
                {
                    string paramString = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", paramString);

                    if (ExceptionPolicy.HandleException(ex, "Politica Da"))
                    {
                        throw;
                    }
                }
                else
                {
                    string paramString = problemaEmpregado;
                    ex.Data.Add("mensagem", paramString);
                    throw;
                }
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return listaEmpregado;
        }
    }
}
