/*
 * Reads and updates employees through their link rows in GrupoRepXusuario, which tie an employee
 * to a REP group and hold that employee's password and three card numbers for the group. Each
 * method builds its SQL, adds parameters through the inherited Valida helpers and runs it on the
 * shared ConexaoDao provider. Every method sends exceptions through the "Politica Da" exception
 * policy and rethrows only when the policy says to. When the policy does not rethrow, the caller
 * gets whatever was built before the failure. Several methods take an integer technology: 3
 * selects Numero, 2 selects NumeroProx, and any other value selects NumeroBarras.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Collections.Generic;
using System.Linq;
using DExceptionPolicy = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class Empregado : AcessoBanco
    {
        /// <summary>
        /// Each filter clause is appended only when its argument is non-empty, and the matching
        /// parameters are added under the same conditions. SQL placeholders and parameters
        /// therefore always correspond, in the same order. Every filter is a substring match. For
        /// example, cartao "123" becomes '%123%' and is tested against all three card columns, so a
        /// hit in any one of them selects the row.
        /// </summary>
        public SortableBindingList<Bi.Entidade.Empregado> PesquisarEmpregadosPorEmpregadorComFiltroSenior(RepBase rep, string nome, string cartao, string pis)
        {
            var sSql = "";
            DbDataReader reader = null;

            var retorno = new SortableBindingList<Bi.Entidade.Empregado>();
            var filtro = new StringBuilder();

            if (!string.IsNullOrEmpty(nome)) {filtro.Append(" AND E.Nome like @nome ");}
            if (!string.IsNullOrEmpty(cartao)) {filtro.Append(" AND (G.Numero like @Numero OR G.NumeroProx like @NumeroProx OR G.NumeroBarras like @NumeroBarras)"); }
            if (!string.IsNullOrEmpty(pis)) {filtro.Append(" AND E.Pis like @pis ");}

            sSql = @"SELECT E.empregadoId, E.nome, E.Pis,
                            E.nomeExibicao, G.numero, G.senha, 
                            E.verificaBIO, E.PersonId,E.Teclado,
                            G.NumeroProx,G.NumeroBarras, E.EmpregadorId 
                            FROM Empregado E 
                            Inner join GrupoRepXusuario G
                            ON E.empregadoId = G.empregadoId
                          where G.GrupoRepId = @GrupoRepId " + filtro.ToString();

            // If the policy swallows an exception, the list returned holds only the rows read
            // before the failure.
            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@GrupoRepId", rep.grupoId));
                    if (!string.IsNullOrEmpty(nome)) { comando.Parameters.Add(ValidaObjeto("@nome", "%"+nome+"%")); }
                    if (!string.IsNullOrEmpty(cartao)) {
                        comando.Parameters.Add(ValidaObjeto("@Numero", "%"+cartao+"%"));
                        comando.Parameters.Add(ValidaObjeto("@NumeroProx", "%"+cartao+"%"));
                        comando.Parameters.Add(ValidaObjeto("@NumeroBarras", "%"+cartao+"%"));
                    }
                    if (!string.IsNullOrEmpty(pis)) {comando.Parameters.Add(ValidaObjeto("@pis", "%"+pis+"%"));}

                    reader = ExecuteDataReader(comando);

                    while (reader.Read())
                    {
                        var empregadoEnt = new Bi.Entidade.Empregado();
                        empregadoEnt.EmpregadoId = reader.GetInt32(0);
                        // Null text columns become "". Names are upper-cased for display.
                        empregadoEnt.Nome = reader[1] is DBNull ? "" : reader.GetString(1).ToUpper();
                        empregadoEnt.Pis = FormatarPis(reader[2] is DBNull ? "" : reader.GetString(2));
                        empregadoEnt.NomeExibicao = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper();
                        // Card columns are read as decimal and converted to UInt64, with null
                        // mapped to 0. A negative value would raise OverflowException, which the
                        // general catch below handles.
                        empregadoEnt.Cartao = Convert.ToUInt64(reader[4] is DBNull ? 0 : reader.GetDecimal(4));
                        empregadoEnt.Senha = reader[5] is DBNull ? "" : reader.GetString(5);
                        // Null in the biometric flag counts as false.
                        empregadoEnt.VerificaBiometria = !(reader[6] is DBNull) && Convert.ToBoolean(reader.GetValue(6));
                        empregadoEnt.PersonId = reader[7] is DBNull ? "" : reader.GetString(7);
                        // Keeps only the last nine characters of PersonId. For example,
                        // "1234567890AB" (12 characters) gives Substring(3, 9) = "4567890AB".
                        // Values of nine characters or fewer are kept whole.
                        empregadoEnt.PersonId = empregadoEnt.PersonId.Length > 9 ? empregadoEnt.PersonId.Substring(empregadoEnt.PersonId.Length - 9, 9) : empregadoEnt.PersonId;
                        empregadoEnt.Teclado = Convert.ToUInt64(reader[8] is DBNull ? 0 : reader.GetDecimal(8));
                        empregadoEnt.CartaoProx = Convert.ToUInt64(reader[9] is DBNull ? 0 : reader.GetDecimal(9));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(reader[10] is DBNull ? 0 : reader.GetDecimal(10));
                        empregadoEnt.EmpregadorId = reader.GetInt32(11);
                        retorno.Add(empregadoEnt);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            finally
            {
                // The reader is not in a using block, so it is closed here on both the normal path
                // and the error path.
                if (reader != null) reader.Close();
            }

            return retorno;
        }
        /// <summary>
        /// Removes this group's link rows for every employee with the given PersonId whose three
        /// card columns are all 0 or null. A link that still holds any card is kept. The return
        /// value is the number of rows deleted, or 0 when nothing matched or an error was
        /// swallowed.
        /// </summary>
        public int ExcluirEmpregadoZeradoSenior(Bi.Entidade.Empregado empregadoEnt,int grupoRepId)
        {
            int retorno = 0;

            var sSql = @"DELETE FROM GrupoRepXusuario 
    	                          WHERE 
	                                GrupoRepId = @grupoRepId 
	                                AND EmpregadoID IN (Select EmpregadoID FROM EMPREGADO WHERE personId  = @personId) 	
	                                AND (numero = 0 OR numero IS NULL) 
                                    AND (numeroBarras = 0 OR numeroBarras IS NULL) 
                                    AND (numeroProx = 0 OR numeroProx IS NULL)";


            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql))
                {
                    comando.Parameters.Add(ValidaInteiro("@grupoRepId", grupoRepId));
                    comando.Parameters.Add(ValidaString("@personId", empregadoEnt.PersonId));                    
                    retorno = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }

            return retorno;
        }

        /// <summary>
        /// Clears only the column for the given technology, and only when its current value equals
        /// cartaoBaixado. A link that already holds a different card is left as it is. Returns the
        /// number of rows updated.
        /// </summary>
        public int ZerarCartaoTecnologiaSenior(Bi.Entidade.Empregado empregadoEnt, string cartaoBaixado, int tecnologia, int grupoRepId)
        {
            var retorno = 0;

            StringBuilder sSql = new StringBuilder();
            sSql.Append(" Update GrupoRepXusuario Set ");

            switch (tecnologia)
            {
                // Technology 3 maps to Numero and 2 to NumeroProx. Every other value, including
                // unexpected ones, falls through to NumeroBarras.
                case 3:
                    sSql.Append(" Numero = 0 ");
                    sSql.Append(" Where  GrupoRepId = @grupoRepId  AND EmpregadoId = @empregadoid AND Numero = @Cartao ");
                    break;
                case 2:
                    sSql.Append(" NumeroProx = 0 ");
                    sSql.Append(" Where GrupoRepId = @grupoRepId  AND EmpregadoId = @empregadoid AND NumeroProx = @Cartao ");
                    break;
                default:
                    sSql.Append(" NumeroBarras = 0 ");
                    sSql.Append(" Where GrupoRepId = @grupoRepId  AND EmpregadoId = @empregadoid AND NumeroBarras = @Cartao ");
                    break;
            }

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql.ToString()))
                {
                    comando.Parameters.Add(ValidaObjeto("@grupoRepId", grupoRepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    // The card is passed as a string and compared with the numeric column, so the
                    // database does the conversion.
                    comando.Parameters.Add(ValidaObjeto("@Cartao", cartaoBaixado));

                    retorno = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }

            return retorno;
        }
        /// <summary>
        /// Looks for a different employee of the same employer, in the same group, who already
        /// holds this card in the column chosen by the technology. Only the first match is read.
        /// When there is no match, the result is a new Empregado with none of the database fields
        /// set.
        /// </summary>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorCartaoTecnologiaSenior(Bi.Entidade.Empregado empregadoEnt, string cartao, int tecnologia, int grupoRepId)
        {
            DbDataReader reader = null;
            var retorno = new Bi.Entidade.Empregado();
            var  sSql = @"SELECT E.empregadoId,E.nome,E.Pis, 
                                         E.nomeExibicao,
                                         G.numero, 
                                         G.numeroBarras, 
                                         G.numeroProx, 
                                         G.senha,
                                         E.verificaBIO,
                                         E.PersonId 
                                 FROM Empregado E 
                                 Inner join GrupoRepXusuario G 
                                 ON E.empregadoId = G.empregadoId
                                 WHERE G.GrupoRepId = @grupoRepId ";

            switch (tecnologia)
            {
                case 3:
                    sSql += " AND E.EmpregadoId <> @empregadoid AND G.Numero = @Cartao AND E.empregadorId = @empregadorid ";
                    break;
                case 2:
                    sSql += " AND E.EmpregadoId <> @empregadoid AND G.NumeroProx = @Cartao AND E.empregadorId = @empregadorid ";
                    break;
                default:
                    sSql += " AND E.EmpregadoId <> @empregadoid AND G.NumeroBarras = @Cartao AND E.empregadorId = @empregadorid ";
                    break;
            }

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql.ToString()))
                {
                    comando.Parameters.Add(ValidaObjeto("@grupoRepId", grupoRepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadoid", empregadoEnt.EmpregadoId));
                    comando.Parameters.Add(ValidaObjeto("@Cartao", cartao));
                    comando.Parameters.Add(ValidaObjeto("@empregadorId", empregadoEnt.EmpregadorId));
                    reader = ExecuteDataReader(comando);
                    // The select order here is numero, numeroBarras, numeroProx. The filtered
                    // search above reads these columns in a different order, so the indexes do not
                    // carry over.
                    if (reader.Read())
                    {
                        retorno.EmpregadoId = reader.GetInt32(0);
                        retorno.Nome = reader[1] is DBNull ? "" : reader.GetString(1).ToUpper();
                        retorno.Pis = FormatarPis(reader[2] is DBNull ? "" : reader.GetString(2));
                        retorno.NomeExibicao = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper();
                        retorno.Cartao = Convert.ToUInt64(reader[4] is DBNull ? 0 : reader.GetDecimal(4));
                        retorno.CartaoBarras = Convert.ToUInt64(reader[5] is DBNull ? 0 : reader.GetDecimal(5));
                        retorno.CartaoProx = Convert.ToUInt64(reader[6] is DBNull ? 0 : reader.GetDecimal(6));
                        retorno.Senha = reader[7] is DBNull ? "" : reader.GetString(7);
                        retorno.VerificaBiometria = !(reader[8] is DBNull) && Convert.ToBoolean(reader.GetValue(8));
                        retorno.PersonId = reader[9] is DBNull ? "" : reader.GetString(9);
                        // EmpregadorId is not selected. It is copied from the input, which the
                        // WHERE clause already forced to be equal.
                        retorno.EmpregadorId = empregadoEnt.EmpregadorId;
                    }
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return retorno;
        }
        /// <summary>
        /// Returns the names of group employees whose CPF is empty, null or contains a run of
        /// eleven zeros. A null name is listed as "Nome vazio", so each problem row still shows up.
        /// </summary>
        public List<string> VerificarSeExisteCpfEmBrancoSenior(int grupoRepId)
        {
            var retorno = new List<string>();
            var sSql = @"SELECT nome FROM Empregado WHERE (cpf = '' or cpf is null or CPF like '%00000000000%') 
                                        AND empregadoId in 
                                                (select empregadoId from GrupoRepXusuario Where GrupoRepId = @GrupoRepId) ";
            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@GrupoRepId", grupoRepId));
                    using (var reader = ExecuteDataReader(comando))
                    {
                        while (reader.Read())
                        {
                            retorno.Add(reader.GetValue(0) is DBNull ? "Nome vazio" : reader.GetString(0));
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }

            return retorno;
        }

        /// <summary>
        /// Builds the list of one employer's employees in a group, sorted by the card column that
        /// suits the terminal. CarregarCartao then copies that card into Cartao and Teclado. Unless
        /// collection runs from an AFD file, each employee is validated before being added. A
        /// validation message is written to the log file, and the employee is still added.
        /// </summary>
        public List<Bi.Entidade.Empregado> RecuperarEmpregadosDBByEmpregadorSenior(int empregadorId, int TerminalId, int grupoRepId)
        {
            DbDataReader reader = null;
            var retorno = new List<Bi.Entidade.Empregado>();
            string erroLogFile = "";

            var sSql = @"SELECT E.empregadoId,
                                    E.nome,
                                    E.Pis,
                                    E.nomeExibicao,
                                    G.numero, 
                                    G.senha, 
                                    E.verificaBIO,
                                    E.Teclado,
                                    G.numeroProx,
                                    G.numeroBarras 
                              FROM Empregado E Inner Join GrupoRepXusuario G
                              ON E.empregadoId = G.empregadoId                                  
                              WHERE 
                                    G.GrupoRepId = @grupoRepId AND
                                    E.empregadorId = @empregadorid  " + OrdernarCartao(TerminalId);

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@grupoRepId", grupoRepId));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadorId));
                    reader = ExecuteDataReader(comando);

                    while (reader.Read())
                    {
                        var empregadoEnt = new Bi.Entidade.Empregado
                        {
                            EmpregadoId = reader.GetInt32(0),
                            Nome = reader[1] is DBNull ? "" : RemoveCaracteresInvalidos(reader.GetString(1)).ToUpper(),
                            Pis = reader[2] is DBNull ? "" : reader.GetString(2),
                            NomeExibicao = reader[3] is DBNull ? "" : RemoveCaracteresInvalidos(reader.GetString(3)).ToUpper(),
                            Cartao = Convert.ToUInt64(reader[4] is DBNull ? 0 : reader.GetDecimal(4)),
                            Senha = reader[5] is DBNull ? "" : reader.GetString(5),
                            VerificaBiometria = !(reader[6] is DBNull) && Convert.ToBoolean(reader.GetValue(6)),
                            Teclado = Convert.ToUInt64(reader[7] is DBNull ? 0 : reader.GetDecimal(7)),
                            CartaoProx = Convert.ToUInt64(reader[8] is DBNull ? 0 : reader.GetDecimal(8)),
                            CartaoBarras = Convert.ToUInt64(reader[9] is DBNull ? 0 : reader.GetDecimal(9))
                        };
                        // Must run after all card columns are read, because it overwrites Cartao
                        // and Teclado from CartaoBarras or CartaoProx.
                        CarregarCartao(TerminalId, empregadoEnt);

                        // Exposes the list built so far through the shared field before
                        // validation. The current employee is not in it yet, because it is added
                        // only after validation.
                        listaEmpregadoAux = retorno;
                        //Caso não esteja no modo via arquivo verificar os parametros o empregado
                        if (!RegistrySingleton.GetInstance().COLETA_ARQUIVO_AFD)
                        {
                            erroLogFile = ValidaParametrosEmpregado(empregadoEnt, false);

                            if (erroLogFile != "")
                            {
                                CreateLogFile(erroLogFile);
                            }
                        }

                        retorno.Add(empregadoEnt);
                    }
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                // erroLogFile holds the message from the last employee validated. When that
                // message is non-empty, the exception carries it and is always rethrown, without
                // going through the policy.
                if (erroLogFile == "")
                {
                    string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                    ex.Data.Add("mensagem", errorMessage);
                    bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                    if (rethrow) { throw; }
                }
                else
                {
                    var errorMessage = erroLogFile;
                    ex.Data.Add("mensagem", errorMessage);
                    throw;
                }
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return retorno;
        }
        /// <summary>
        /// For the barcode, keypad, bio-prox, bio-barcode, bio-keypad and facial group, both Cartao
        /// and Teclado take CartaoBarras. For the proximity group and the hybrid bio terminal, both
        /// take CartaoProx. Any other TerminalId leaves Cartao as the Numero column and Teclado as
        /// read.
        /// </summary>
        private static void CarregarCartao(int TerminalId, Bi.Entidade.Empregado empregadoEnt)
        {
            switch (TerminalId)
            {
                case (int)EnumTipoTecnologia.BARRAS:
                case (int)EnumTipoTecnologia.TECLADO:
                case (int)EnumTipoTecnologia.BIO_PROX:
                case (int)EnumTipoTecnologia.BIO_BARRAS:
                case (int)EnumTipoTecnologia.BIO_TECLADO:
                case (int)EnumTipoTecnologia.BIO_FACIAL:
                    empregadoEnt.Cartao = empregadoEnt.CartaoBarras;
                    empregadoEnt.Teclado = empregadoEnt.CartaoBarras;
                    break;
                case (int)EnumTipoTecnologia.INNER_PROXIMIDADE:
                case (int)EnumTipoTecnologia.OUTER_PROXIMIDADE:
                case (int)EnumTipoTecnologia.SMARTCARD_PROXIMIDADE:
                case (int)EnumTipoTecnologia.BIO_HIBRIDO:
                    empregadoEnt.Cartao = empregadoEnt.CartaoProx;
                    empregadoEnt.Teclado = empregadoEnt.CartaoProx;
                    break;
            }
        }

        /// <summary>
        /// Uses the same grouping as CarregarCartao, so the rows are sorted by the column that
        /// becomes Cartao. Any other terminal sorts by Numero. Keep the two switches in step when
        /// adding a terminal type.
        /// </summary>
        private static string OrdernarCartao(int TerminalId)
        {
            string retorno = " ";
            switch (TerminalId)
            {
                case (int)EnumTipoTecnologia.BARRAS:
                case (int)EnumTipoTecnologia.TECLADO:
                case (int)EnumTipoTecnologia.BIO_PROX:
                case (int)EnumTipoTecnologia.BIO_BARRAS:
                case (int)EnumTipoTecnologia.BIO_TECLADO:
                case (int)EnumTipoTecnologia.BIO_FACIAL:
                    retorno = " Order by G.NumeroBarras";
                    break;
                case (int)EnumTipoTecnologia.INNER_PROXIMIDADE:
                case (int)EnumTipoTecnologia.OUTER_PROXIMIDADE:
                case (int)EnumTipoTecnologia.SMARTCARD_PROXIMIDADE:
                case (int)EnumTipoTecnologia.BIO_HIBRIDO:
                    retorno = " Order by G.NumeroProx";
                    break;
                default:
                    retorno = " Order by G.numero";
                    break;
            }
            return retorno;
        }

        /// <summary>
        /// Returns the PIS of every employee linked to the group, in database order by PIS. A null
        /// PIS is returned as "0" at the position where the database sorts nulls.
        /// </summary>
        public List<string> PesquisarLstPISOrdenadaGrupoRepSenior(int grupoId)
        {
            DbDataReader reader = null;
            var retorno = new List<string>();

            var sSql = @"SELECT E.Pis
                                FROM Empregado E
                                INNER JOIN GrupoRepXusuario G
                                    ON G.EmpregadoId = E.EmpregadoId
                                WHERE G.GrupoRepId = @grupoRepId
                                ORDER BY E.Pis";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    reader = ExecuteDataReader(comando);

                    while (reader.Read())
                    {
                        retorno.Add(reader[0] is DBNull ? "0" : reader.GetString(0));
                    }
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return retorno;
        }

        /// <summary>
        /// Returns the group's CPFs with null and all-zero values excluded in SQL. Each value is
        /// passed through Sonumeros, and entries that are blank after trimming are dropped. The
        /// order comes from the stored text, not from the processed value.
        /// </summary>
        public List<string> PesquisarLstCPFOrdenadaGrupoRepSenior(int grupoId)
        {
            DbDataReader reader = null;
            // A local instance of this data class exists only to call Sonumeros.
            var entidade = new Empregado();
            var retorno = new List<string>();
      
            var sSql = @"SELECT Cpf
                              FROM Empregado
                             WHERE empregadoId in 
                                  (SELECT empregadoId 
                                  FROM GrupoRepXusuario 
                                  WHERE grupoRepId=@grupoRepId)  
                                     AND CPF IS NOT NULL                                    
                                    AND CPF NOT LIKE '%00000000000%'
                             ORDER BY Cpf";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql))
                {
                    comando.Parameters.Add(ValidaObjeto("@grupoRepId", grupoId));
                    reader = ExecuteDataReader(comando);

                    while (reader.Read())
                    {
                        var cpf = reader[0] is DBNull ? "0" : entidade.Sonumeros(reader.GetString(0));
                        if (cpf.Trim().Length > 0)
                        {
                            retorno.Add(cpf);
                        }
                    }
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return retorno;

        }

        /// <summary>
        /// Finds the employer's employee matching any one of PersonId, PIS or CPF, and copies that
        /// employee's id, password and cards into the object passed in, which is then returned.
        /// With no match, the object comes back unchanged. Only the first matching row is used.
        /// </summary>
        public Bi.Entidade.Empregado PesquisarEmpregadoPorPersonIdSenior(Bi.Entidade.Empregado empregadoEnt, int grupoRepId)
        {
            DbDataReader reader = null;
            var sSql = @"SELECT E.empregadoID,
                                     G.senha, 
                                     G.Numero, 
                                     G.NumeroProx, 
                                     G.NumeroBarras  
                             FROM Empregado E 
                             Left Join GrupoRepXusuario G
                             On E.EmpregadoID = G.EmpregadoId AND G.GrupoRepId = @GrupoRepId  
                             WHERE 
                                (
                                        (E.personId = @personid OR 
                                         E.Pis = @pis OR 
                                         E.CPF = @cpf) 
                                    AND EmpregadorId = @empregadorid)";

            try
            {
                using (var comando = ConexaoDao.getInstance().Provedor.Comando(sSql))
                {
                    comando.Parameters.Add(ValidaInteiro("@GrupoRepId", grupoRepId));
                    comando.Parameters.Add(ValidaString("@personid", empregadoEnt.PersonId.ToString(), 23));
                    comando.Parameters.Add(ValidaString("@pis", empregadoEnt.Pis.ToString(), 20));
                    comando.Parameters.Add(ValidaString("@cpf", empregadoEnt.Cpf.ToString(), 14));
                    comando.Parameters.Add(ValidaObjeto("@empregadorid", empregadoEnt.EmpregadorId));

                    reader = ExecuteDataReader(comando);


                    if (reader.Read())
                    {
                        empregadoEnt.EmpregadoId = reader.GetInt32(0);
                        // A null or empty password becomes "1234".
                        empregadoEnt.Senha = reader[1] is DBNull || reader.GetString(1) == "" ? "1234" : reader.GetString(1);
                        // Values are read with GetValue rather than GetDecimal, so any numeric
                        // column type converts. Null becomes 0.
                        empregadoEnt.Cartao = Convert.ToUInt64(reader[2] is DBNull ? 0 : reader.GetValue(2));
                        empregadoEnt.CartaoProx = Convert.ToUInt64(reader[3] is DBNull ? 0 : reader.GetValue(3));
                        empregadoEnt.CartaoBarras = Convert.ToUInt64(reader[4] is DBNull ? 0 : reader.GetValue(4));
                    }
                }
            }
            catch (OleDbException ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_DB;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            catch (Exception ex)
            {
                string errorMessage = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", errorMessage);
                bool rethrow = DExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow) { throw; }
            }
            finally
            {
                if (reader != null) reader.Close();
            }

            return empregadoEnt;
        }

    }
}
