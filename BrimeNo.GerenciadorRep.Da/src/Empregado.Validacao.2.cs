/*
 * Checks an employee's fields before storing them and records employee changes per REP in the
 * database. The two validators trim and test names, display name, PIS, password and card numbers
 * in a fixed order, and they look for duplicates in the class's listaEmpregadoAux list. They
 * return the first error message they find, or an empty string when every check passes. The data
 * methods build parameterized commands from the ConexaoDao singleton's provider and read or write
 * the LogEmpregados and Empregado tables. Each one passes failures to the "Politica Da" exception
 * policy, and when the policy does not rethrow, the method returns 0 or the rows it has read so
 * far.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Metodo que valida os parametros do empregado (caso inválido, retorna a mensagem de erro; caso válido, retorna vazio)
        /// </summary>
        public string ValidaParametrosEmpregado(Bi.Entidade.Empregado empEnt, bool validaCpf)
        {
            string Msg;
            int indice = 0;
            int indiceSenha = 0;
            int indiceNumMatricula = 0;
            bool leituraPIS = false;
            bool leituraSenha = false;
            // These reads happen before the try block, so a null empEnt throws a
            // NullReferenceException to the caller instead of producing "Erro de conversão".
            string nomeEmpregado = empEnt.Nome;
            string pisEmpregado = empEnt.Pis;
            string cartaoEmpregado = empEnt.Cartao.ToString();
            string cartaoBarrasEmpregado = empEnt.CartaoBarras.ToString();
            string cartaoProxEmpregado = empEnt.CartaoProx.ToString();
            string nomeExibicaoEmpregado = empEnt.NomeExibicao;
            string senhaEmpregado = empEnt.Senha;
            string cpfEmpregado = empEnt.Cpf;
            bool verificaBiometria = empEnt.VerificaBiometria;
            try
            {
                
                // A null name fails here inside the try, and the catch turns that into "Erro de
                // conversão".
                string nomeTeste = nomeEmpregado.Trim();
                if (nomeTeste.Length > 52) //NOME
                {
                    Msg = "Nome do empregado maior que o máximo permitido de 52 caracteres";
                    goto end;
                }
                if (nomeTeste == String.Empty)
                {
                    Msg = "Nome do empregado não pode ser vazio";
                    goto end;
                }

                //VERIFICA CARACTERES INVÁLIDOS NO NOME DO EMPREGADO
                string tmp;
                // Each UTF-16 unit is tested alone. A lone surrogate makes char.ConvertToUtf32
                // throw, which also ends as "Erro de conversão".
                for (int i = 0; i < nomeTeste.Length; i++)
                {
                    tmp = nomeTeste.Substring(i, 1);
                    if (!ValidaCaracteresInvalidos(tmp, false))
                    {
                        Msg = "Caracter inválido no nome do empregado!";
                        goto end;
                    }
                }

                //NOME EXIBIÇÃO, OBRIGATÓRIO PARA A MATE40.
                nomeTeste = nomeExibicaoEmpregado.Trim();
                // The display name has no empty check, so an empty or all-space display name
                // passes. Its characters get the same test as the full name.
                if (nomeTeste.Length > 16) //NOME
                {
                    Msg = "Nome de exibição do empregado maior que o máximo permitido de 16 caracteres";
                    goto end;
                }

                for (int i = 0; i < nomeTeste.Length; i++)
                {
                    tmp = nomeTeste.Substring(i, 1);
                    if (!ValidaCaracteresInvalidos(tmp, false))
                    {
                        Msg = "Caracter inválido no nome de exibição do empregado!";
                        goto end;
                    }
                }

                //PIS
                nomeTeste = pisEmpregado.Trim().PadLeft(12, '0');

                leituraPIS = UInt64.TryParse(nomeTeste, out ulong pis);

                // Checksum validation runs only when the registry singleton's VALIDA_PIS flag is
                // set. Otherwise only the length and duplicate checks apply to the PIS.
                if (Bi.Entidade.RegistrySingleton.GetInstance().VALIDA_PIS)
                {
                    // Example: "12345678901" is padded to "012345678901". Its numeric value has 11
                    // digits, so ValidaPIS gets "12345678901". A PIS whose first padded character
                    // is nonzero has 12 significant digits and skips the checksum. Non-digit text
                    // makes Convert.ToInt64 throw here.
                    if (Convert.ToInt64(nomeTeste).ToString().Length != 12)
                    {
                        if (!ValidaPIS(nomeTeste.Substring(1, 11)))
                        {
                            Msg = "Pis de empregado inválido";
                            goto end;
                        }
                    }
                    if (nomeTeste.Length < 11)
                    {
                        Msg = "Pis de empregado menor que 11 dígitos";
                        goto end;
                    }
                }

                // PadLeft never shortens a string, so this fires only when the trimmed input
                // already had more than 12 characters.
                if (nomeTeste.Length > 12)
                {
                    Msg = "Pis de empregado maior que 12 dígitos";
                    goto end;
                }

                // When validaCpf is true, a null CPF throws inside Trim and ends as "Erro de
                // conversão". When it is false, the short-circuit skips the call.
                if (validaCpf && cpfEmpregado.Trim().Equals(""))
                {
                    Msg = "CPF do empregado está em branco";
                    goto end;
                }

                //EVITA BATER EM INDICES JÁ EXISTENTES
                indice = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Pis.Trim().PadLeft(12, '0') == nomeTeste);

                // The comparison uses the padded 12-character string, and pads the entries in
                // listaEmpregadoAux the same way.
                if (indice >= 0)
                {
                    // Example: " 12345678901" in the list and "12345678901" here both normalize to
                    // "012345678901" and count as duplicates.
                    Msg = "Pis de empregado duplicado";
                    goto end;
                }

                // The duplicate CPF check runs whenever a CPF is present, whether or not validaCpf
                // is set. List entries are compared as stored, without the somentenumeros step
                // applied to the new value.
                if (cpfEmpregado != null && cpfEmpregado != "")
                {
                    nomeTeste = empEnt.somentenumeros(cpfEmpregado);

                    //EVITA BATER EM INDICES JÁ EXISTENTES
                    indice = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Cpf == nomeTeste);

                    if (indice >= 0)
                    {
                        Msg = "CPF de empregado duplicado";
                        goto end;
                    }
                }

                //SENHA
                nomeTeste = senhaEmpregado.Trim();
                // The password must be empty or a 4-character string that parses as an int. For
                // example, "12a4" gives "inválida", "123" gives the 4-digit message, and "" passes
                // both checks.
                leituraSenha = int.TryParse(nomeTeste, out indiceSenha);

                if (!leituraSenha && nomeTeste != String.Empty)
                {
                    Msg = "Senha de empregado inválida";
                    goto end;
                }
                if (nomeTeste.Length != 4 && nomeTeste != String.Empty)
                {
                    Msg = "Senha de empregado diferente que 4 dígitos";
                    goto end;
                }

                //CARTAO
                //LE O NÚMERO DO CARTÃO
                ulong intTeste = (ulong)Convert.ToInt64(cartaoEmpregado.Trim());

                // The cast to ulong is unchecked by default, so a negative card number wraps to a
                // 20-digit value and is rejected here. In a checked build the cast throws and is
                // caught instead.
                if (intTeste.ToString().Length > 16)
                {
                    Msg = "Cartão com quantidade de dígitos inválidos";
                    goto end;
                }

                //EVITA BATER EM INDICES JÁ EXISTENTES
                indiceNumMatricula = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Cartao == intTeste);

                // Zero is not exempt here, unlike the barcode and proximity checks below. If any
                // list entry has the same Cartao, including 0, the employee is rejected.
                if (indiceNumMatricula >= 0)
                {
                    Msg = "Número de matrícula repetido";
                    goto end;
                }

                //BARRAS
                //LE O NÚMERO DO CARTÃO BARRAS
                intTeste = (ulong)Convert.ToInt64(cartaoBarrasEmpregado.Trim());

                if (intTeste.ToString().Length > 16)
                {
                    Msg = "Cartão Barras com quantidade de dígitos inválidos";
                    goto end;
                }

                //EVITA BATER EM INDICES JÁ EXISTENTES
                indiceNumMatricula = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoBarras == intTeste);

                // A value of 0 never counts as a repeat, even if other employees also have 0.
                if (indiceNumMatricula >= 0 && intTeste > 0)
                {
                    Msg = "Cartão Barras repetido";
                    goto end;
                }

                //PROXIMIDADE
                //LE O NÚMERO DO CARTÃO PROXIMIDADE
                intTeste = (ulong)Convert.ToInt64(cartaoProxEmpregado.Trim());

                if (intTeste.ToString().Length > 16)
                {
                    Msg = "Cartão Prox com quantidade de dígitos inválidos";
                    goto end;
                }

                //EVITA BATER EM INDICES JÁ EXISTENTES
                indiceNumMatricula = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoProx == intTeste);

                if (indiceNumMatricula >= 0 && intTeste > 0)
                {
                    Msg = "Cartão Prox repetido";
                    goto end;
                }

                // Reached only after every check has passed. The empty string is what tells the
                // caller the employee is valid.
                Msg = "";
            }
            catch
            {
                // Any exception in the block above gives this one generic message. That includes
                // null strings, non-numeric card text and out-of-range numbers.
                Msg = "Erro de conversão";
            }
        // Each failed check jumps here with Msg already set, so only the first error found is
        // returned.
        end:
            return Msg;
        }

        /// <summary>
        /// Returns true when the first code point of caracter is accepted for a name. The
        /// autenticacao flag additionally allows '*'. Both validators in this class pass false.
        /// </summary>
        public static bool ValidaCaracteresInvalidos(string caracter, bool autenticacao)
        {
            // An empty string makes this call throw. The callers always pass a single character
            // taken with Substring.
            int ASCIIcaracter = char.ConvertToUtf32(caracter, 0);
            bool caracterPermitido = true;

            // Rejects code points below ',' (space and control characters included), between '9'
            // and 'A', between 'Z' and 'a', from '{' up to 0xBF, and the listed Latin-1 values.
            // For example, '-', '.' and '/' fall between 0x2C and 0x39 and pass, while '@' (0x40)
            // is rejected.
            if ((ASCIIcaracter < 0x2C) ||                                   // antes de ","
                (ASCIIcaracter > 0x39 && ASCIIcaracter < 0x41) ||          // entre "9" e "A"
                (ASCIIcaracter > 0x5A && ASCIIcaracter < 0x61) ||          // entre "Z" e "a"
                (ASCIIcaracter > 0x7A && ASCIIcaracter < 0xC0) ||          // entre "z" e "À"
                (ASCIIcaracter > 0xCF && ASCIIcaracter < 0xD2) ||
                (ASCIIcaracter > 0x84 && ASCIIcaracter < 0x88) ||
                (ASCIIcaracter > 0x88 && ASCIIcaracter < 0x8F) ||
                (ASCIIcaracter > 0xA1 && ASCIIcaracter < 0xC0) ||
                (ASCIIcaracter > 0x97 && ASCIIcaracter < 0xA0) ||
                (ASCIIcaracter > 0xDC && ASCIIcaracter < 0xE0) ||
                (ASCIIcaracter == 0xF1) ||
                (ASCIIcaracter == 0xFD) ||
                (ASCIIcaracter == 0xFF) ||
                (ASCIIcaracter == 0xF8) ||
                (ASCIIcaracter == 0xF6) ||
                (ASCIIcaracter == 0xF7) ||
                (ASCIIcaracter == 0xE6) ||
                (ASCIIcaracter == 0xC6))
            {
                // These four values fall inside the rejected ranges but stay allowed. Space
                // (0x20), for example, matches the first range and is then let through here.
                if ((ASCIIcaracter != 0x20) &&                          // " "
                    (ASCIIcaracter != 0x8) &&                           // N/A
                    (ASCIIcaracter != 0xB4) &&                          // "´"
                    (ASCIIcaracter != 0xAA))                            // "ª"
                    caracterPermitido = false;
            }

            // Even an allowed character must be at or below 0x12C. Anything higher, such as '€'
            // (U+20AC), falls through to the checks below and is refused.
            if (caracterPermitido && ASCIIcaracter <= 0x12C)            // dentro da tabela UNICODE
                return true;

            // '*' (0x2A) is caught by the first range above, so authentication mode is the only
            // way for it to pass.
            if (autenticacao)
            {
                if (ASCIIcaracter == 0x2A)  // permitido "*" na autenticação
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Runs the same name, display name, PIS and password checks on raw strings and returns at
        /// the first failure, usually naming the employee in the message. It also checks a keypad
        /// code and a 10000-entry limit. There is no CPF check, and the cartao argument is compared
        /// as the barcode number.
        /// </summary>
        public string ValidaParametrosEmpregadoRepPlus(string nome, string pis, string cartao, string cartaoProx, string teclado, string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria)
        {
            int indice = 0;
            int indiceSenha = 0;
            bool leituraPIS = false;
            bool leituraSenha = false;

            try
            {
                string stringTeste;
                //NOME
                stringTeste = nome.Trim();
                if (stringTeste.Length > 52) //NOME
                    return "Nome do empregado maior que o máximo permitido de 52 caracteres: " + nome + "!";

                // The name is empty at this point, so the message identifies the employee by PIS
                // instead.
                if (stringTeste == String.Empty)
                    return "Nome do empregado não pode ser vazio, pis: " + pis + "!";

                //VERIFICA CARACTERES INVÁLIDOS NO NOME DO EMPREGADO
                for (int i = 0; i < stringTeste.Length; i++)
                {
                    if (!ValidaCaracteresInvalidos(stringTeste.Substring(i, 1), false))
                        return "Caracter inválido no nome do empregado: " + nome + "!";
                }

                //NOME EXIBIÇÃO, OBRIGATÓRIO PARA A MATE40.
                stringTeste = nomeExibicao.Trim();
                if (stringTeste.Length > 16) //NOME
                    return "Nome de exibição do empregado maior que o máximo permitido de 16 caracteres: " + nome + "!";

                for (int i = 0; i < stringTeste.Length; i++)
                {
                    if (!ValidaCaracteresInvalidos(stringTeste.Substring(i, 1), false))
                        return "Carácter inválido no nome de exibição do empregado: " + nome + "!";
                }

                //PIS
                stringTeste = pis.Trim().PadLeft(12, '0');

                leituraPIS = UInt64.TryParse(stringTeste, out ulong pisTeste);

                if (Bi.Entidade.RegistrySingleton.GetInstance().VALIDA_PIS)
                {
                    // Same PIS rule as in ValidaParametrosEmpregado: only padded values whose
                    // first character is '0' get the checksum test.
                    if (Convert.ToInt64(stringTeste).ToString().Length != 12)
                        if (!ValidaPIS(stringTeste.Substring(1, 11)))
                            return "Pis de empregado inválido: " + nome + "!";
                    if (stringTeste.Length < 11)
                        return "Pis de empregado menor que 11 dígitos";
                }

                if (stringTeste.Length > 12)
                    return "Pis de empregado maior que 12 dígitos: " + nome + "!";

                //EVITA BATER EM INDICES JÁ EXISTENTES
                indice = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Pis.Trim().PadLeft(12, '0') == stringTeste);

                if (indice >= 0)
                    return "Pis de empregado duplicado: " + nome + "!";

                //SENHA
                stringTeste = senha.Trim();
                leituraSenha = int.TryParse(stringTeste, out indiceSenha);

                if (!leituraSenha && stringTeste != String.Empty)
                    return "Senha de empregado inválida: " + nome + "!";
                if (stringTeste.Length != 4 && stringTeste != String.Empty)
                    return "Senha de empregado diferente que 4 dígitos: " + nome + "!";

                //CARTAO


                //LE O NÚMERO DO CARTÃO
                ulong intTesteBarras = (ulong)Convert.ToInt64(cartao.Trim());
                // All three numbers are parsed before any length check, so non-numeric text in any
                // of them returns "Erro de conversão" before a more specific message.
                ulong intTesteProx = (ulong)Convert.ToInt64(cartaoProx.Trim());
                ulong intTesteTeclado = (ulong)Convert.ToInt64(teclado.Trim());

                if (intTesteBarras.ToString().Length > 16)
                    return "Cartão Barras com quantidade de dígitos inválidos: " + nome + "!";

                if (intTesteProx.ToString().Length > 16)
                    return "Cartão Prox com quantidade de dígitos inválidos: " + nome + "!";

                if (intTesteTeclado.ToString().Length > 16)
                    return "Teclado com quantidade de dígitos inválidos: " + nome + "!";


                //EVITA BATER EM INDICES JÁ EXISTENTES
                indice = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoBarras == intTesteBarras);

                // A 0 in any of the three numbers is never reported as repeated.
                if (indice >= 0 && intTesteBarras != 0)
                    return "Cartão Barras repetido: " + nome + "!";

                //EVITA BATER EM INDICES JÁ EXISTENTES
                indice = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.CartaoProx == intTesteProx);

                if (indice >= 0 && intTesteProx != 0)
                    return "Cartão Prox repetido: " + nome + "!";

                //EVITA BATER EM INDICES JÁ EXISTENTES
                indice = listaEmpregadoAux.FindIndex(empregadoRepetido => empregadoRepetido.Teclado == intTesteTeclado);

                if (indice >= 0 && intTesteTeclado != 0)
                    return "Teclado repetido: " + nome + "!";

                // The count is taken before this employee is added, so with 10000 entries already
                // in the list the next one is rejected. Because this check comes last, other
                // errors are reported first.
                if (listaEmpregadoAux.Count >= 10000)
                    return "Limite máximo de empregados excedidos: " + nome + "!";

                return "";
            }
            catch
            {
                // Unlike the other messages, this one does not include the employee's name.
                return "Erro de conversão";
            }
        }

        /// <summary>
        /// Returns true when an 11-digit PIS has a valid check digit under a weighted mod-11 rule.
        /// </summary>
        public static Boolean ValidaPIS(string vrPIS)
        {
            // Removes '.', '-' and the two-character sequence "//". A single '/' stays in the
            // string, changes the length and can make int.Parse throw.
            string tmp = vrPIS.Replace(".", "").Replace("-", "").Replace("//", "");

            int[] digPIS = new int[11];
            int[] mult = { 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int total = 0;
            int resto = 0;
            long numero = 9999;

            if (tmp.Length != 11)
                return false;

            // A non-digit makes int.Parse throw a FormatException to the caller. The validators
            // above catch it as "Erro de conversão".
            for (int i = 0; i < 11; i++)
                digPIS[i] = int.Parse(tmp[i].ToString());

            long num = long.Parse(tmp.Substring(0, 10));
            // The first ten digits, read as a number, must be at least 9999, so a value such as
            // "00000000001" is rejected before the checksum.
            if (num < numero)
                return false;

            for (int i = 0; i < 10; i++)
                total += digPIS[i] * mult[i];

            // Example: for "1234567890x" the weighted sum is 3+4+27+32+35+36+35+32+27+0 = 231. 231
            // % 11 = 0, so resto becomes 11, which is over 9 and so becomes 0. The check digit
            // must therefore be 0, giving "12345678900".
            resto = 11 - (total % 11);
            if (resto > 9)
                resto = 0;

            if (resto != digPIS[10]) return false;

            return true;
        }

        /// <summary>
        /// Removes this REP's LogEmpregados rows for the employee and returns the number of rows
        /// deleted. It returns 0 when the exception policy swallows an error.
        /// </summary>
        public int ExcluirEmpregadoExcluidosDoRep(Bi.Entidade.Empregado empregadoEnt, int RepId)
        {
            int resultado = 0;

            // Because of the OR, a row matching either the PIS or the CPF is deleted, even if the
            // other value differs.
            string querySql = "DELETE FROM LogEmpregados WHERE (Pis = @pis or cpf = @cpf) and RepId = @RepId";

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    dbCommand.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis, 20));
                    dbCommand.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf, 20));
                    dbCommand.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    resultado = ExecuteNonQuery(dbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                // Database errors from OLE DB are caught first and labeled with the DB message.
                // Every other exception reaches the general catch below, so the order of these
                // catch blocks matters.
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);


                // HandleException decides whether the error goes back to the caller. The bare
                // throw keeps the original stack trace. If the policy does not rethrow, resultado
                // is still 0.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            return resultado;
        }

        /// <summary>
        /// Adds a LogEmpregados row holding only employer, employee, status and REP. It returns the
        /// number of rows affected, or 0 after a swallowed error.
        /// </summary>
        public int GravaLogAtualizacao(int empregadorID, int empregadoId, string status, int RepId)
        {
            int resultado = 0;

            //Grava o empregado no log de atualização para enviar os novos registros para o rep

            string querySql = "INSERT INTO LogEmpregados (EmpregadorId, EmpregadoId,STATUS,RepId) " +
                                  "VALUES (@EmpregadorId, @empregadoid,@STATUS,@RepId)";

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    dbCommand.Parameters.Add(ValidaObjeto("@EmpregadorId", empregadorID));
                    dbCommand.Parameters.Add(ValidaObjeto("@empregadoid", empregadoId));
                    // Status goes through ValidaObjeto rather than ValidaString, so it gets no
                    // length argument.
                    dbCommand.Parameters.Add(ValidaObjeto("@STATUS", status));
                    dbCommand.Parameters.Add(ValidaObjeto("@RepId", RepId));
                    resultado = ExecuteNonQuery(dbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);


                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            return resultado;
        }

        /// <summary>
        /// Adds a full LogEmpregados row from a StatusAtualizacao, including name, PIS, CPF and
        /// update type. The queries below select on the types 'I', 'A' and 'E'.
        /// </summary>
        public int InserirLogAtualizacao(Bi.Entidade.StatusAtualizacao status)
        {
            string querySql = "";
            int resultado = 0;

            querySql = "INSERT INTO LogEmpregados (nome,empregadoId,status,RepId,TipoAtualizacao,Pis,EmpregadorId,Cpf) " +
                                  "VALUES (@nome,@empregadoid,@status,@RepId,@TipoAtualizacao,@pis,@empregadorid,@Cpf)";

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    dbCommand.Parameters.Add(ValidaString("@nome", status.Nome, 100));
                    dbCommand.Parameters.Add(ValidaInteiro("@empregadoid", status.EmpregadoId));
                    dbCommand.Parameters.Add(ValidaObjeto("@status", status.Status));
                    dbCommand.Parameters.Add(ValidaInteiro("@RepId", status.RepId));
                    // TipoAtualizacao is passed with a length of 1, matching the single-letter
                    // codes the PIS queries filter on.
                    dbCommand.Parameters.Add(ValidaString("@TipoAtualizacao", status.TipoAtualizacao, 1));
                    dbCommand.Parameters.Add(ValidaString("@pis", status.Pis, 20));
                    dbCommand.Parameters.Add(ValidaInteiro("@empregadorid", status.EmpregadorId));
                    dbCommand.Parameters.Add(ValidaString("@Cpf", status.Cpf, 14));

                    resultado = ExecuteNonQuery(dbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            return resultado;
        }

        /// <summary>
        /// Sets Processado to true for the employee's id. It returns 0 when no row has that id or
        /// when an error is swallowed.
        /// </summary>
        public int AtualizarEmpregadoProcessado(Bi.Entidade.Empregado empregadoEnt)
        {
            int resultado = 0;
            string querySql = "UPDATE Empregado " +
                "SET Processado = @processado " +
                "WHERE empregadoId = @empregadoid ";

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    dbCommand.Parameters.Add(ValidaBIT("@processado", true));
                    dbCommand.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    resultado = ExecuteNonQuery(dbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            return resultado;
        }


        public List<string> PesquisarLstPISOrdenadaInclusao(int repId)
        {
            // The reader is declared outside the try so that the finally block can close it on
            // every path.
            DbDataReader dbDataReader = null;
            List<string> lstRetorno = new List<string>();

            // Because of the inner join, an employee with several 'I' or 'A' log rows for the REP
            // appears once per row. The PIS values come back in text order.
            string querySql = "SELECT Empregado.Pis " +
                "FROM Empregado inner join LogEmpregados on Empregado.empregadoId = LogEmpregados.empregadoId " +
                "WHERE repId = @repId  AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') ORDER BY Empregado.Pis";

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    /// PARÂMETROS DE CHAMADA
                    dbCommand.Parameters.Add(ValidaObjeto("@repId", repId));

                    dbDataReader = ExecuteDataReader(dbCommand);

                    while (dbDataReader.Read())
                    {
                        // A NULL PIS is returned as "0". GetString expects the column to hold
                        // text.
                        lstRetorno.Add(dbDataReader[0] is DBNull ? "0" : dbDataReader.GetString(0));
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            finally
            {
                // The reader is closed even when the error was handled without a rethrow. In that
                // case the list holds only the rows read before the failure.
                if (dbDataReader != null)
                    dbDataReader.Close();
            }
            return lstRetorno;
        }
        public List<string> PesquisarLstPISOrdenadaGrupoRepInclusao(int grupoId, int repId)
        {
            DbDataReader dbDataReader = null;
            List<string> lstRetorno = new List<string>();

            // Joins two sets with UNION ALL. The first branch takes employees in the given REP
            // group that have 'I' or 'A' log rows, and it has no RepId filter. The second takes
            // employees in no group that have such rows for this REP. Duplicates are kept.
            string querySql = "SELECT Empregado.Pis " +
                "FROM Empregado inner join LogEmpregados on Empregado.EmpregadoId = LogEmpregados.EmpregadoId " +
                @"WHERE Empregado.empregadoId in
                      (SELECT empregadoId
                      FROM GrupoRepXusuario
                      WHERE grupoRepId=@grupoRepId) 
                 AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') 
                UNION ALL 
                SELECT Empregado.Pis 
                FROM Empregado 
                 inner join LogEmpregados on Empregado.EmpregadoId = LogEmpregados.EmpregadoId 
                 WHERE Empregado.empregadoId not in
                      (SELECT distinct empregadoId
                      FROM GrupoRepXusuario ) 
                 AND (LogEmpregados.TipoAtualizacao = 'I' OR LogEmpregados.TipoAtualizacao = 'A') 
                 AND RepId=@RepId  
                 Order by " + ConexaoDao.getInstance().Provedor.OrderByInUnion("Empregado", "PIS");
            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    /// PARÂMETROS DE CHAMADA
                    dbCommand.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    // If the provider binds parameters by position, as OLE DB does, this adding
                    // order must match the order of @grupoRepId and @RepId in the SQL.
                    dbCommand.Parameters.Add(ValidaObjeto("@RepId", repId));

                    dbDataReader = ExecuteDataReader(dbCommand);

                    while (dbDataReader.Read())
                    {
                        lstRetorno.Add(dbDataReader[0] is DBNull ? "0" : dbDataReader.GetString(0));
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            finally
            {
                if (dbDataReader != null)
                    dbDataReader.Close();
            }
            return lstRetorno;
        }
        public List<string> PesquisarLstPISOrdenadaExclusao(int RepId)
        {
            DbDataReader dbDataReader = null;
            List<string> lstRetorno = new List<string>();

            // Reads the PIS stored on each 'E' log row itself instead of joining Empregado, and
            // sorts the values as text.
            string querySql = "SELECT Pis FROM LogEmpregados WHERE repId = @RepId " +
                                " AND LogEmpregados.TipoAtualizacao = 'E' ORDER BY Pis";

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    /// PARÂMETROS DE CHAMADA
                    dbCommand.Parameters.Add(ValidaObjeto("@RepId", RepId));

                    dbDataReader = ExecuteDataReader(dbCommand);

                    while (dbDataReader.Read())
                    {
                        lstRetorno.Add(dbDataReader[0] is DBNull ? "0" : dbDataReader.GetString(0));
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            finally
            {
                if (dbDataReader != null)
                    dbDataReader.Close();
            }
            return lstRetorno;
        }
        public List<string> PesquisarLstPISOrdenadaGrupoRepExclusao(int grupoId, int repId)
        {
            DbDataReader dbDataReader = null;
            List<string> lstRetorno = new List<string>();

            // Filters only by repId and type 'E', so the result is the same as
            // PesquisarLstPISOrdenadaExclusao for the same REP.
            string querySql = "SELECT Pis " +
                " FROM LogEmpregados WHERE repId=@repId and TipoAtualizacao = 'E' " +
                " ORDER BY Pis";

            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(querySql))
                {
                    /// PARÂMETROS DE CHAMADA
                    dbCommand.Parameters.Add(ValidaObjeto("@repId", repId));

                    dbDataReader = ExecuteDataReader(dbCommand);

                    while (dbDataReader.Read())
                    {
                        // As in the other PIS lists, a NULL value is added as "0", so callers can
                        // get "0" entries in the list.
                        lstRetorno.Add(dbDataReader[0] is DBNull ? "0" : dbDataReader.GetString(0));
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_DB;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            catch (Exception ex)
            {
                string msg = Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                ex.Data.Add("mensagem", msg);

                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow == true)
                    throw;
            }
            finally
            {
                if (dbDataReader != null)
                    dbDataReader.Close();
            }
            return lstRetorno;
        }
    }
}
