/*
 * Reads, validates and logs employee records. The lookup methods build parameterized commands on
 * the connection provider from ConexaoDao, run them through ExecuteDataReader and copy the first
 * row's columns into an Empregado entity by position. The two ValidaParametros methods check
 * fields in a fixed order and return the first error text, or an empty string when every check
 * passes. Duplicate checks compare against the entries in listaEmpregadoAux, and
 * ValidaCaracteresInvalidos and ValidaPIS act as helpers. Every database method attaches a
 * resource message to the exception under "mensagem" and hands it to the "Politica Da" policy. It
 * rethrows only when the policy says so; otherwise it falls through to its default return value.
 */
using System;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.Common;
using System.Data.OleDb;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data;
using System.Text.RegularExpressions;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Classe de acesso a dados da Tabela Empregado.
    /// </summary>
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Pesquisando Empregado pela PersonId do Cartão Senior
        /// </summary>
        /// <param name="empregadoEnt">Entidade referente ao Empregado a ser pesquisado</param>
        /// <returns></returns>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorPersonId_CartaoSenior(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            // Declared outside the try so that the finally block can close the reader whether the
            // read succeeds, throws or returns early.
            DbDataReader dr = null;
            // A row matches only when personId and employer both match and at least one of the
            // three card columns equals its card parameter.
            string query = "SELECT Empregado.empregadoID,  senha, " +
                                            " Numero, NumeroProx, NumeroBarras, personId, " +
                                            " empregadorId " +
                                " FROM Empregado " +
                                " WHERE Empregado.personId = @personid " +
                                " AND EmpregadorId = @empregadorid " +
                                " and (numero = @numero or numeroProx = @numeroProx or numeroBarras = @numeroBarras) ";

            try
            {
                // The command is disposed by the using block, but the reader is closed separately
                // in finally, after the command has been disposed.
                using (DbCommand dc = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // PersonId is a string on the entity, so ToString only guards the call shape;
                    // a null PersonId throws here and ends up in the general catch.
                    dc.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId.ToString(), 23));
                    dc.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // The card numbers are sent as their decimal text, e.g. card 1234 becomes
                    // "1234", while the other lookups send them as numbers.
                    dc.Parameters.Add(ValidaObjeto("@numero", empregadoEnt.Cartao.ToString()));
                    dc.Parameters.Add(ValidaObjeto("@numeroProx", empregadoEnt.CartaoProx.ToString()));
                    dc.Parameters.Add(ValidaObjeto("@numeroBarras", empregadoEnt.CartaoBarras.ToString()));

                    // Only the first row is read; if several employees share the person and a
                    // card, the rest are ignored.
                    dr = this.ExecuteDataReader(dc);

                    // With no matching row, the entity passed in is returned untouched, so callers
                    // cannot tell "not found" from the returned object alone and must inspect its
                    // fields.
                    if (dr.Read())
                    {
                        empregadoEnt.EmpregadoId = dr.GetInt32(0);
                        // A null or empty stored password is replaced by "1234", so the caller
                        // always receives a non-empty password from a matched row.
                        empregadoEnt.Senha = (dr[1] is DBNull || dr.GetString(1) == "" ? "1234" : dr.GetString(1));
                        // Null card columns become 0, the value the validators treat as "no card"
                        // for the bar-code and proximity numbers.
                        empregadoEnt.Cartao = Convert.ToUInt64(dr[2] is DBNull ? 0 : dr.GetValue(2));
                        empregadoEnt.CartaoProx = Convert.ToUInt64(dr[3] is DBNull ? 0 : dr.GetValue(3));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetValue(4));
                        // PersonId becomes an empty string rather than null when the column is
                        // null or empty.
                        empregadoEnt.PersonId = dr[5] is DBNull || dr.GetString(5) == "" ? "" : dr.GetString(5);
                        empregadoEnt.EmpregadorId = dr.GetInt32(6);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", msg);
                // HandleException returns true when the configured policy asks for a rethrow; a
                // bare throw keeps the original stack trace.
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                // When the policy swallows the error, execution continues to the return below with
                // whatever fields were already copied before the failure.
                if (retorno)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            // The same instance that was passed in is returned, filled in place.
            return empregadoEnt;
        }

        /// <summary>
        /// Pesquisando Empregado pela PersonId do Cartão Senior
        /// </summary>
        /// <param name="empregadoEnt">Entidade referente ao Empregado a ser pesquisado</param>
        /// <returns></returns>
        public bool PesquisarEmpregadoParaExclusaoCartaoSenior(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt, string tipoCartao ,ulong cartao)
        {
            // tipoCartao is concatenated into the SQL as a column name because column names cannot
            // be parameters, so it must look like an identifier, optionally with one table prefix,
            // such as "numero" or "Empregado.numeroProx". Anything else, or null, returns false
            // without touching the database.
            if (tipoCartao == null || !Regex.IsMatch(tipoCartao, @"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$"))
                return false;

            DbDataReader dr = null;
            // The comparison column is chosen by the caller, so the same query serves the numero,
            // numeroProx and numeroBarras columns.
            string query = "SELECT Empregado.empregadoID " +
                                " FROM Empregado " +
                                " WHERE Empregado.personId = @personid " +
                                " AND EmpregadorId = @empregadorid " +
                                " AND " + tipoCartao + " = @cartao ";

            try
            {
                using (DbCommand dc = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    dc.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId.ToString(), 23));
                    dc.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));
                    // The card is bound as a decimal here, unlike the string binding used by the
                    // lookup above.
                    dc.Parameters.Add(ValidaDecimal("@cartao", cartao));

                    dr = this.ExecuteDataReader(dc);

                    // True when at least one row exists. The finally block still closes the reader
                    // after this return.
                    return dr.Read();
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            // Reached only when an exception was swallowed by the policy, so an error reads as
            // "not found".
            return false;
        }

        /// <summary>
        /// Pesquisando Empregado utilizando o ID do Empregado
        /// </summary>
        /// <param name="empregadoId"></param>
        /// <returns></returns>
        public BrimeNo.GerenciadorRep.Bi.Entidade.Empregado PesquisarEmpregadoPorId(int empregadoId)
        {
            DbDataReader dr = null;
            // A fresh entity is returned even when no row matches, leaving its default values in
            // place.
            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();
            // The column order in this list fixes the ordinals 0 to 11 used by the reads below.
            string query = "SELECT Empregado.empregadoId,nome,Pis, nomeExibicao,numero, senha,verificaBIO,PersonId, Empregado.empregadorId,numeroProx,numeroBarras,teclado FROM Empregado where Empregado.empregadoId=@empregadoid";
            
            try
            {
                using (DbCommand dc = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    dc.Parameters.Add(ValidaObjeto("@empregadorid", empregadoId));
                    dr = ExecuteDataReader(dc);

                    // Only the first row is used. The key is the employee ID, so at most one row
                    // is expected.
                    if (dr.Read())
                    {
                        empregadoEnt.EmpregadoId = dr.GetInt32(0);
                        // Names are uppercased on read, and a null name becomes an empty string.
                        empregadoEnt.Nome = dr[1] is DBNull ? "" : dr.GetString(1).ToUpper();
                        empregadoEnt.Pis = FormatarPis((dr[2] is DBNull ? "" : dr.GetString(2)));
                        empregadoEnt.NomeExibicao = dr[3] is DBNull ? "" : dr.GetString(3).ToUpper();
                        // These numeric columns are read with GetDecimal and converted to UInt64;
                        // nulls become 0.
                        empregadoEnt.Cartao = Convert.ToUInt64(dr[4] is DBNull ? 0 : dr.GetDecimal(4));
                        empregadoEnt.Senha = dr[5] is DBNull ? "" : dr.GetString(5);
                        // A null biometric flag counts as false; any other value goes through
                        // Convert.ToBoolean.
                        empregadoEnt.VerificaBiometria = !(dr[6] is DBNull) && Convert.ToBoolean(dr.GetValue(6));
                        empregadoEnt.PersonId = dr[7] is DBNull ? "" : dr.GetString(7);
                        empregadoEnt.EmpregadorId = dr[8] is DBNull ? 0 : dr.GetInt32(8);
                        empregadoEnt.CartaoProx = Convert.ToUInt64(dr[9] is DBNull ? 0 : dr.GetDecimal(9));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(dr[10] is DBNull ? 0 : dr.GetDecimal(10));
                        empregadoEnt.Teclado = Convert.ToUInt64(dr[11] is DBNull ? 0 : dr.GetDecimal(11));
                    }
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            // On error with the exception swallowed, this is the blank or partly filled entity.
            return empregadoEnt;
        }

        /// <summary>
        /// Valida os parâmetros de um empregado
        /// </summary>
        /// <param name="empEnt"></param>
        /// <param name="validaCpf"></param>
        /// <returns></returns>
        public string ValidaParametrosEmpregado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empEnt, bool validaCpf)
        {
            {
                // stringTeste is reused for each field in turn, so every check reads the value set
                // just before it.
                String stringTeste;
                UInt64 intTeste;
                string nome = empEnt.Nome;
                string pis = empEnt.Pis;
                string cartao = empEnt.Cartao.ToString();
                string cartaoBarras = empEnt.CartaoBarras.ToString();
                string cartaoProx = empEnt.CartaoProx.ToString();
                string nomeExibicao = empEnt.NomeExibicao;
                string senha = empEnt.Senha;
                string cpf = empEnt.Cpf;
                bool verificaBiometria = empEnt.VerificaBiometria;
                int retorno = 0;
                int retorno2 = 0;
                UInt64 retorno3 = 0;
                bool resultado = false;

                try
                {
                    // Nome and NomeExibicao are trimmed before length checks, so surrounding
                    // spaces do not count toward the 52 or 16 limits.
                    stringTeste = nome.Trim();
                    if (stringTeste.Length > 52)
                    {
                        return "Nome do empregado maior que o máximo permitido de 52 caracteres" ;
                    }
                    // Emptiness is checked after the length limit; a name of only spaces trims to
                    // empty and is rejected here.
                    if (stringTeste == string.Empty)
                        return "Nome do empregado não pode ser vazio" ;

                    // Each character is passed alone to ValidaCaracteresInvalidos with
                    // autenticacao false, so an asterisk is rejected in names.
                    for (int cont = 0; cont < stringTeste.Length; cont++)
                    {
                        if (!ValidaCaracteresInvalidos(stringTeste.Substring(cont, 1), false))
                            return "Caracter inválido no nome do empregado!";
                    }

                    // The display name may be empty: it has a length limit and a character check,
                    // but no emptiness check.
                    stringTeste = nomeExibicao.Trim();
                    if (stringTeste.Length > 16)
                    {
                        return "Nome de exibição do empregado maior que o máximo permitido de 16 caracteres";
                    }

                    for (int cont = 0; cont < stringTeste.Length; cont++)
                    {
                        if (!ValidaCaracteresInvalidos(stringTeste.Substring(cont, 1), false))
                            return "Caracter inválido no nome de exibição do empregado!";
                    }

                    // Padding to 12 means a PIS of up to 12 digits is always compared and checked
                    // as 12 characters, with leading zeros. The duplicate search below compares
                    // this padded text with the Pis values in listaEmpregadoAux, padded the same
                    // way.
                    stringTeste = pis.Trim().PadLeft(12, '0');
                    resultado = UInt64.TryParse(stringTeste, out retorno3);
                    //Valida a quantidade de caracteres/dígitos do PIS
                    if (RegistrySingleton.GetInstance().VALIDA_PIS)
                    {
                        // Convert.ToInt64 throws on non-digits, which lands in the catch as "Erro
                        // de conversão". If the padded PIS has a leading zero, its value has fewer
                        // than 12 digits, and the last 11 characters go to ValidaPIS. Example:
                        // "12034567899" pads to "012034567899", whose value has 11 digits, so
                        // ValidaPIS("12034567899") runs and passes. A value with 12 significant
                        // digits skips the check-digit test.
                        if (Convert.ToInt64(stringTeste).ToString().Length != 12 && !ValidaPIS(stringTeste.Substring(1, 11)))
                            return "Pis de empregado inválido" ;
                        if (stringTeste.Length < 11)
                            return "Pis de empregado menor que 11 dígitos";
                    }
                    // PadLeft never shortens a string, so this fires only when the trimmed PIS
                    // itself had more than 12 characters.
                    if (stringTeste.Length > 12)
                        return "Pis de empregado maior que 12 dígitos";

                    // With validaCpf on, a blank CPF is rejected. A null CPF throws on Trim and is
                    // reported as "Erro de conversão".
                    if( validaCpf && cpf.Trim().Equals(""))
                        return "CPF do empregado está em branco";

                    // FindIndex returns -1 when no entry matches. The PIS is compared after
                    // padding both sides, so "12034567899" and "012034567899" count as the same.
                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.Pis.Trim().PadLeft(12, '0') == stringTeste; });
                    if (retorno >= 0)
                        return "Pis de empregado duplicado" ;


                    if (cpf != null && cpf != "")
                    {
                        // The CPF is reduced to its digits before comparison, but each entry's Cpf
                        // is compared as stored.
                        stringTeste = empEnt.somentenumeros(cpf);
                        retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.Cpf == stringTeste; });
                        if (retorno >= 0)
                            return "CPF de empregado duplicado" ;
                    }

                    // An empty password is allowed. Otherwise it must parse as an int and be
                    // exactly 4 characters, e.g. "0042" passes and "42" does not.
                    stringTeste = senha.Trim();
                    resultado = int.TryParse(stringTeste, out retorno2);
                    if (resultado == false && stringTeste != string.Empty)
                        return "Senha de empregado inválida";
                    if (stringTeste.Length != 4 && stringTeste != string.Empty)
                        return "Senha de empregado diferente que 4 dígitos";

                    // The card goes through ulong, string, long and back to ulong. Values above
                    // long.MaxValue overflow and end in the catch.
                    intTeste = (UInt64)Convert.ToInt64(cartao.Trim());

                    // More than 16 decimal digits is rejected; for example, 12345678901234567 has
                    // 17.
                    if (intTeste.ToString().Length > 16)
                        return "Cartão com quantidade de dígitos inválidos";

                    // Unlike the bar-code and proximity cards, a zero registration number is not
                    // exempt: it is a duplicate if any entry also has Cartao 0.
                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.Cartao == intTeste; });
                    if (retorno >= 0)
                        return "Número de matrícula repetido" ;

                    // cartao barras

                    intTeste = (UInt64)Convert.ToInt64(cartaoBarras.Trim());

                    if (intTeste.ToString().Length > 16)
                        return "Cartão Barras com quantidade de dígitos inválidos";

                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.CartaoBarras == intTeste; });
                    // Zero means no bar-code card, so a 0 shared with other entries is not
                    // reported.
                    if (retorno >= 0 && intTeste > 0)
                        return "Cartão Barras repetido" ;

                    // The proximity card follows the same rules as the bar-code card: at most 16
                    // digits, and repeats count only when nonzero.
                    intTeste = (UInt64)Convert.ToInt64(cartaoProx.Trim());

                    if (intTeste.ToString().Length > 16)
                        return "Cartão Prox com quantidade de dígitos inválidos";

                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.CartaoProx == intTeste; });
                    if (retorno >= 0 && intTeste > 0)
                        return "Cartão Prox repetido" ;
                    // An empty string means every check passed; callers test for emptiness rather
                    // than a flag.
                    return "";

                }
                catch
                {
                    // Any exception in the checks above, whether parse, overflow or null, becomes
                    // this one message, so the specific cause is not reported.
                    return "Erro de conversão";
                }
            }
        }

        /// <summary>
        /// Verifica se o caracter é permitido no nome do empregado.
        /// </summary>
        /// <param name="caracter"></param>
        /// <param name="autenticacao"></param>
        /// <returns></returns>
        public static bool ValidaCaracteresInvalidos(string caracter, bool autenticacao)
        {
            // Only the first character is examined. A character outside the Basic Multilingual
            // Plane, split by Substring into a lone surrogate, makes this call throw.
            int caracterASC = char.ConvertToUtf32(caracter, 0);

            // A code point in any listed range or set is a candidate for rejection. For example,
            // 43 ('+') is below 44, and 95 ('_') falls in 91 to 96. Digits, comma, hyphen, period,
            // slash, A to Z, a to z, and most accented letters from 192 up fall outside these
            // ranges.
            if (
                (caracterASC < 44)                              ||
                (caracterASC > 57 && caracterASC < 65)          ||
                (caracterASC > 90 && caracterASC < 97)          ||
                (caracterASC > 122 && caracterASC < 192)        ||
                (caracterASC > 207 && caracterASC < 210)        ||
                (caracterASC > 132 && caracterASC < 136)        ||
                (caracterASC > 136 && caracterASC < 143)        ||
                (caracterASC > 161 && caracterASC < 192)        ||
                (caracterASC > 151 && caracterASC < 160)        ||
                (caracterASC > 220 && caracterASC < 224)        ||
                (caracterASC == 241) || (caracterASC == 253)    ||
                (caracterASC == 255) || (caracterASC == 248)    ||
                (caracterASC == 246) || (caracterASC == 247)    ||
                (caracterASC == 230) || (caracterASC == 198)
                )
            {
                //espaço, backspace, acento agudo e ordinal feminino são aceitos
                if (caracterASC != 32 && caracterASC != 8 && caracterASC != 180 && caracterASC != 170)
                {
                    // The asterisk (42) is accepted only when autenticacao is true; the employee
                    // validators always pass false.
                    if (autenticacao)
                        if (caracterASC == 42)
                            return true;

                    return false;
                }
            }

            // Anything above code point 300 is rejected, even though it fell through the ranges
            // above.
            if (caracterASC > 300)
                return false;

            return true;
        }

        /// <summary>
        /// Validates one employee's fields given as text. Each error message includes the name,
        /// except the empty-name message, which uses the PIS, and the short-PIS message. Checks run
        /// in order and the first failure is returned; an empty string means the employee is
        /// accepted.
        /// </summary>
        public string ValidaParametrosEmpregadoRepPlus(string nome, string pis, string cartao,string cartaoProx, string teclado,
                                            string nomeExibicao, bool podeMarcarPeloTeclado, string senha,
                                            bool verificaBiometria)
        {
            {
                String stringTeste;
                int retorno=0;
                int retorno2=0;
                UInt64 retorno3=0;
                bool resultado = false;

                try
                {
                    // Name, display name and PIS follow the same limits and order as
                    // ValidaParametrosEmpregado.
                    stringTeste = nome.Trim();
                    if (stringTeste.Length > 52)
                    {
                        return "Nome do empregado maior que o máximo permitido de 52 caracteres: " + nome + "!";
                    }
                    if (stringTeste == string.Empty)
                        return "Nome do empregado não pode ser vazio, pis: " + pis + "!";

                    for (int cont=0; cont <stringTeste.Length; cont++)
                    {
                        if (!ValidaCaracteresInvalidos(stringTeste.Substring(cont,1),false))
                            return "Caracter inválido no nome do empregado: " + nome + "!";
                    }

                    stringTeste = nomeExibicao.Trim();
                    if (stringTeste.Length > 16)
                    {
                        return "Nome de exibição do empregado maior que o máximo permitido de 16 caracteres: " + nome + "!";
                    }

                    for (int cont = 0; cont < stringTeste.Length; cont++)
                    {
                        if (!ValidaCaracteresInvalidos(stringTeste.Substring(cont, 1), false))
                            return "Carácter inválido no nome de exibição do empregado: " + nome + "!";
                    }
                
                    // Padded to 12 with leading zeros, both for the check-digit test and for the
                    // duplicate search.
                    stringTeste = pis.Trim().PadLeft(12, '0');
                    resultado = UInt64.TryParse(stringTeste, out retorno3);
                    //Valida a quantidade de caracteres/dígitos do PIS
                    if (RegistrySingleton.GetInstance().VALIDA_PIS)
                    {
                        // The check digit is tested only when the padded PIS begins with a zero,
                        // using its last 11 characters; non-numeric text throws and becomes "Erro
                        // de conversão".
                        if (Convert.ToInt64(stringTeste).ToString().Length != 12 && !ValidaPIS(stringTeste.Substring(1, 11)))
                            return "Pis de empregado inválido: " + nome + "!";
                        if (stringTeste.Length < 11)
                            return "Pis de empregado menor que 11 dígitos";
                    }
                    if (stringTeste.Length > 12)
                        return "Pis de empregado maior que 12 dígitos: " + nome + "!";


                    // This method has no CPF checks; after the PIS duplicate check it goes
                    // straight to the password.
                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.Pis.Trim().PadLeft(12, '0') == stringTeste; });
                    if (retorno >= 0)
                        return "Pis de empregado duplicado: " + nome + "!";

                    // The same password rule applies: empty, or 4 characters that parse as an int.
                    stringTeste = senha.Trim();
                    resultado = Int32.TryParse(stringTeste, out retorno2);
                    if (resultado == false && stringTeste != string.Empty)
                        return "Senha de empregado inválida: " + nome + "!";
                    if (stringTeste.Length != 4 && stringTeste != string.Empty)
                        return "Senha de empregado diferente que 4 dígitos: " + nome + "!";

                    // Each of the three numbers must parse as a long. Empty or non-numeric text
                    // throws and is reported as "Erro de conversão".
                    UInt64 intTesteBarras = (UInt64)Convert.ToInt64(cartao.Trim());
                    UInt64 intTesteProx = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                    UInt64 intTesteTeclado = (UInt64)Convert.ToInt64(teclado.Trim());

                    // Length limits are checked for all three numbers before any duplicate search.
                    if (intTesteBarras.ToString().Length > 16)
                        return "Cartão Barras com quantidade de dígitos inválidos: " + nome + "!";

                    if (intTesteProx.ToString().Length > 16)
                        return "Cartão Prox com quantidade de dígitos inválidos: " + nome + "!";

                    if (intTesteTeclado.ToString().Length > 16)
                        return "Teclado com quantidade de dígitos inválidos: " + nome + "!";

                    // For all three numbers, 0 means unused and is never reported as a repeat.
                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.CartaoBarras == intTesteBarras; });
                    if (retorno >= 0 && intTesteBarras != 0)
                        return "Cartão Barras repetido: " + nome + "!";

                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.CartaoProx == intTesteProx; });
                    if (retorno >= 0 && intTesteProx != 0)
                        return "Cartão Prox repetido: " + nome + "!";

                    retorno = listaEmpregadoAux.FindIndex(delegate(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoRepetido) { return empregadoRepetido.Teclado == intTesteTeclado; });
                    if (retorno >= 0 && intTesteTeclado != 0)
                        return "Teclado repetido: " + nome + "!";

                    // The capacity check runs last, so a duplicate error wins over the limit
                    // error. It fails once the list already holds NUMERO_DE_EMPREGADOS_REP_PLUS
                    // entries, before adding this one.
                    if (listaEmpregadoAux.Count >= Limites.NUMERO_DE_EMPREGADOS_REP_PLUS)
                        return "Limite máximo de empregados excedidos: " + nome + "!";

                    return "";
                }
                catch
                {
                    // Conversion and null failures all map to this single message, without the
                    // employee name.
                    return "Erro de conversão";
                }
            }
        }



        /// <summary>
        /// Valida o número do PIS.
        /// </summary>
        /// <param name="vrPIS"></param>
        /// <returns></returns>
        public static Boolean ValidaPIS(string vrPIS)
        {
            // Dots, hyphens and double slashes are stripped, so "120.34567.89-9" becomes
            // "12034567899".
            string PIS = vrPIS.Replace(".", "").Replace("-", "").Replace("//", ""); // remove a formatação
            int[] arrPIS = new int[11];
            // Weights applied to the first ten digits; the eleventh digit is the check digit.
            int[] arrInt = new int[10] { 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int resultado = 0; // variável que receberá o resultado da conta feita pelo laço
            int resultado1 = 0; // variavel que receberá o final do cálculo
            long check = 9999; // variável de teste para verificar se o número digitado consiste de algarismos repetidos

            // Exactly 11 digits are required after stripping; any other length returns false.
            if ((PIS.Length != 11))
            {
                return false;
            }

            // int.Parse throws on any non-digit character, so the caller sees an exception rather
            // than false.
            for (int i = 0; i < 11; i++)
                arrPIS[i] = int.Parse(PIS[i].ToString()); // coleta os 11 algarismos do PIS e joga no array

            // The first ten digits are read as one number. Any value below 9999, such as an
            // all-zero PIS, is rejected before the checksum.
            long pisTeste = long.Parse(PIS.Substring(0,10)); // captura todos os algarismos menos o último
            if (pisTeste < check)
                return false; // Se o número digitado só contém algarismos repetidos já é identificado aqui
            

            // Worked example for "12034567899": 1*3 + 2*2 + 0*9 + 3*8 + 4*7 + 5*6 + 6*5 + 7*4 +
            // 8*3 + 9*2 = 189.
            for (int j = 0; j < 10; j++)
                resultado = resultado + (arrPIS[j] * arrInt[j]); // faz a soma dos produtos

            // 189 % 11 = 2, so the expected check digit is 11 - 2 = 9.
            resultado1 = 11 - (resultado % 11); // pega o número com o qual o PIS finaliza

            // A remainder of 0 or 1 gives 11 or 10, which cannot be one digit, so the check digit
            // is 0.
            if (resultado1 > 9) // checa se o resultado é 10 ou 11
                resultado1 = 0; // se a condição é verdadeira resultado1 = 0

            // The example's last digit is 9, which equals the computed value, so it is valid.
            if (resultado1 != arrPIS[10])
                return false;
            return true;
        }

        /// <summary>
        /// Método que exclui o empregado que foi atualizado da tabela de Empregados excluídos.
        /// Isto é necessário pois ao excluir um empregado, o LOG de empregados excluídos também
        /// é atualizado e quando este caso ocorre o serviço da intergração continua interando
        /// na lista de empegados excluídos, por isso o empregado deve sair desta lista.
        /// </summary>
        /// <param name="empregadoEnt"></param>
        /// <returns></returns>
        public int ExcluirEmpregadoExcluidosDoRep(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt, int RepId)
        {
            int cont = 0;
            // A log row is removed when either the PIS or the CPF matches, but only within the
            // given REP.
            const string query = "DELETE FROM LogEmpregados WHERE (Pis = @pis or cpf = @cpf) and RepId = @RepId";
            try
            {
                using (DbCommand dc = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    dc.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 20));
                    dc.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf, 20));
                    dc.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    // Returns the number of deleted rows, which can be 0 when nothing matched. It
                    // also stays 0 when the policy swallows an error.
                    cont = ExecuteNonQuery(dc);
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }

            return cont;
        }

        /// <summary>
        /// Atualiza a tabela de empregados em caso de inserção ou atualização de empregados no REP
        /// </summary>
        /// <param name="empregadorID"></param>
        /// <param name="empregadoId"></param>
        /// <param name="status"></param>
        /// <param name="RepId"></param>
        /// <returns></returns>
        public int GravaLogAtualizacao(int empregadorID, int empregadoId, string status, int RepId)
        {
            int cont = 0;
            DbDataReader dr = null;
            // Writes only the IDs, the status and the REP; the other LogEmpregados columns are
            // left to their defaults.
            const string query = "INSERT INTO LogEmpregados (EmpregadorId, EmpregadoId,STATUS,RepId) VALUES (@EmpregadorId, @empregadoid,@STATUS,@RepId)";

            try
            {
                using (DbCommand dc = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    dc.Parameters.Add(ValidaObjeto("@EmpregadorId", empregadorID));
                    dc.Parameters.Add(ValidaObjeto("@empregadoid", empregadoId));
                    dc.Parameters.Add(ValidaObjeto("@STATUS", status));
                    dc.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    // The affected-row count is returned, normally 1, or 0 after a swallowed
                    // error.
                    cont = ExecuteNonQuery(dc);
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool retorno = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retorno)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return cont;
        }

        /// <summary>
        /// Atualiza a tabela de empregados em caso de inserção ou atualização de empregados no REP
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public int InserirLogAtualizacao(BrimeNo.GerenciadorRep.Bi.Entidade.StatusAtualizacao status)
        {
            string query = "";
            int retorno = 0;
            DbDataReader dr = null;
            // Stores the name, PIS and CPF alongside the IDs, so a log row can be matched by PIS
            // or CPF later, as ExcluirEmpregadoExcluidosDoRep does.
            query = "INSERT INTO LogEmpregados (nome,empregadoId,status,RepId,TipoAtualizacao,Pis,EmpregadorId,Cpf) values (@nome,@empregadoid,@status,@RepId,@TipoAtualizacao,@pis,@empregadorid,@Cpf)";
            try
            {
                using (DbCommand dc = ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    // The string parameters carry the sizes 100, 1, 20 and 14 for the name, update
                    // type, PIS and CPF; the IDs are bound through ValidaInteiro.
                    dc.Parameters.Add(ValidaString("@nome", status.Nome, 100));
                    dc.Parameters.Add(ValidaInteiro("@empregadoid", status.EmpregadoId));
                    dc.Parameters.Add(ValidaObjeto("@status", status.Status));
                    dc.Parameters.Add(ValidaInteiro("@RepId", status.RepId));
                    dc.Parameters.Add(ValidaString("@TipoAtualizacao", status.TipoAtualizacao, 1));
                    dc.Parameters.Add(ValidaString("@pis", status.Pis, 20));
                    dc.Parameters.Add(ValidaInteiro("@empregadorid", status.EmpregadorId));
                    dc.Parameters.Add(ValidaString("@Cpf", status.Cpf, 14));
                    retorno = ExecuteNonQuery(dc);
                }
            }
            catch (OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", msg);
                bool retornoX = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retornoX)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                bool retornoX = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (retornoX)
                    throw;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            // As with the other writes, 0 means either no row was inserted or an error was
            // swallowed by the policy.
            return retorno;
        }
    }
}
