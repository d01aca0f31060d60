/*
 * Reads card numbers and template data from password-protected Jet OLEDB database files and turns
 * each card into a TemplatesBio entry. Each entry carries the given employer id and, when a lookup
 * by card finds one, the employee id. The two Inner5 readers turn each template string into bytes
 * and store it as lowercase hex, while the InnerPRO reader copies the template text unchanged and
 * pairs rows per card. Every reader closes its connection in finally and rethrows any error, so a
 * bad row aborts the whole list; the TestaConexao methods only check that a file opens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using System.Data.OracleClient;
using System.Data.Common;
using BrimeNo.Framework.Core;
using System.Threading;

namespace BrimeNo.GerenciadorRep.Da 
{
    public class ImportadorTemplatesBio
    {
        /// <summary>
        /// Builds one entry per row of UsuariosBio; each card string must parse as a long,
        /// otherwise long.Parse throws and no partial list is returned.
        /// </summary>
        public static List<TemplatesBio> RecTemplatesGerInner5(string _caminhoDB, int empregadorId)
        {
            List<TemplatesBio> templates = new List<TemplatesBio>();
            string connString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _caminhoDB + ";Jet OLEDB:Database Password=SENHA_BANCO_INNER5;";
            OleDbConnection conn = new OleDbConnection(connString);
            // Open runs before the try, so a failure to open propagates directly without reaching
            // the finally.
            conn.Open();

            try
            {
                string usuCartao = string.Empty;
                Array utpTemplate1 = new byte[1];
                Array utpTemplate2 = new byte[1];
                OleDbCommand comando = new OleDbCommand("SELECT CARTAO,Template1,Template2 FROM UsuariosBio", conn);
                OleDbDataReader leitor = comando.ExecuteReader();
                while (leitor.Read())
                {
                    //Monta o registro
                    TemplatesBio template = new TemplatesBio();
                    
                    // Encoding.Default turns each stored character back into bytes, so the byte
                    // count depends on the system code page; Template2 is later read at the same
                    // indexes as Template1 and so needs at least as many bytes.
                    utpTemplate1 = Encoding.Default.GetBytes(leitor.GetString(leitor.GetOrdinal("Template1")));
                    utpTemplate2 = Encoding.Default.GetBytes(leitor.GetString(leitor.GetOrdinal("Template2")));

                    usuCartao = leitor.GetString(leitor.GetOrdinal("CARTAO"));

                    template.IdBiometrico = long.Parse(usuCartao);
                    Empregado empregado = new Empregado();
                    // The lookup runs once per row; when it yields no positive id the entry keeps
                    // its employee id unset and is still added.
                    Bi.Entidade.Empregado emp = empregado.PesquisarEmpregadoPorCartao(empregadorId, long.Parse(usuCartao));
                    if (emp.EmpregadoId > 0)
                    {
                        template.EmpregadoID = emp.EmpregadoId;
                    }

                    template.EmpregadorID = empregadorId;
                    // The card length selects the template type: 8 digits gives 1, 10 or 16 give
                    // 2, and any other length leaves TipoTemplate as the entity set it.
                    if (usuCartao.Length == 8)
                    {
                        // A 404-byte first template is re-split into two 400-byte halves: t1 takes
                        // bytes 0-399, and t2 takes bytes 400-403 of the first template followed
                        // by bytes 0-395 of the second, so each later yields 800 hex characters.
                        if (utpTemplate1.Length == 404)
                        {
                            byte[] t1 = new byte[400];
                            byte[] t2 = new byte[400];

                            Array.Copy(utpTemplate1, t1, 400);
                            Array.Copy(utpTemplate1, 400, t2, 0, 4);
                            Array.Copy(utpTemplate2, 0, t2, 4, 396);

                            utpTemplate1 = t1;
                            utpTemplate2 = t2;
                        }
                        template.TipoTemplate = 1;
                    }
                    else if (usuCartao.Length == 10)
                    {
                        template.TipoTemplate = 2;
                    }
                    else if (usuCartao.Length == 16)
                    {
                        template.TipoTemplate = 2;
                    }

                    // Each byte becomes two lowercase hex digits, e.g. 10 gives "a", padded to
                    // "0a", so each string is twice as long as the byte count.
                    for (int i = 0; i < utpTemplate1.Length; i++)
                    {
                        template.Template1 += ((byte)utpTemplate1.GetValue(i)).ToString("x").PadLeft(2, '0');
                        template.Template2 += ((byte)utpTemplate2.GetValue(i)).ToString("x").PadLeft(2, '0');

                    }
                    template.Senha = "SENHA_TEMPLATE_BIO";
                    templates.Add(template);

                    // Each row pauses for 2 ms, so reading n rows takes at least 2n ms.
                    System.Threading.Thread.Sleep(2);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
            }
            
            return templates;
        }

        /// <summary>
        /// Same flow as RecTemplatesGerInner5 but over UsuariosBioLC, with every entry typed 4
        /// whatever the card length and no 404-byte re-split.
        /// </summary>
        public static List<TemplatesBio> RecTemplatesLCGerInner5(string _caminhoDB, int empregadorId)
        {
            List<TemplatesBio> templates = new List<TemplatesBio>();
            string connString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _caminhoDB + ";Jet OLEDB:Database Password=SENHA_BANCO_INNER5;";
            OleDbConnection conn = new OleDbConnection(connString);
            conn.Open();

            try
            {
                string usuCartao = string.Empty;
                Array utpTemplate1 = new byte[1];
                Array utpTemplate2 = new byte[1];
                OleDbCommand comando = new OleDbCommand("SELECT CARTAO,Template1,Template2 FROM UsuariosBioLC", conn);
                OleDbDataReader leitor = comando.ExecuteReader();
                while (leitor.Read())
                {
                    //Monta o registro
                    TemplatesBio template = new TemplatesBio();

                    utpTemplate1 = Encoding.Default.GetBytes(leitor.GetString(leitor.GetOrdinal("Template1")));
                    utpTemplate2 = Encoding.Default.GetBytes(leitor.GetString(leitor.GetOrdinal("Template2")));

                    usuCartao = leitor.GetString(leitor.GetOrdinal("CARTAO"));

                    template.IdBiometrico = long.Parse(usuCartao);
                    Empregado empregado = new Empregado();
                    Bi.Entidade.Empregado emp = empregado.PesquisarEmpregadoPorCartao(empregadorId, long.Parse(usuCartao));
                    if (emp.EmpregadoId > 0)
                    {
                        template.EmpregadoID = emp.EmpregadoId;
                    }

                    template.EmpregadorID = empregadorId;
                    template.TipoTemplate = 4;
                    // Starting at index 4 drops the first four bytes of each template, e.g. a
                    // 10-byte template yields 12 hex characters.
                    for (int i = 4; i < utpTemplate1.Length; i++)
                    {
                        template.Template1 += ((byte)utpTemplate1.GetValue(i)).ToString("x").PadLeft(2, '0');
                        template.Template2 += ((byte)utpTemplate2.GetValue(i)).ToString("x").PadLeft(2, '0');
                    }
                    template.Senha = "SENHA_TEMPLATE_BIO";
                    templates.Add(template);

                    System.Threading.Thread.Sleep(2);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
            }

            return templates;
        }

        /// <summary>
        /// Joins the template, user and link tables and keeps at most two templates per card; rows
        /// come sorted by card and then tplDEDO, so the two lowest tplDEDO values fill Template1
        /// and Template2.
        /// </summary>
        public static List<TemplatesBio> RecTemplatesGerInnerPRO(string _caminhoDB, int empregadorId)
        {
            List<TemplatesBio> templates = new List<TemplatesBio>();
            // Counts how many templates each card has contributed so far: 1 after its first row, 2
            // after its second.
            Dictionary<long, int> dic = new Dictionary<long, int>();

            string connString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _caminhoDB + ";Jet OLEDB:Database Password=SENHA_BANCO_INNERPRO;";
            OleDbConnection conn = new OleDbConnection(connString);
            try
            {
                // Here Open sits inside the try, so a failure to open still reaches the finally
                // before being rethrown.
                conn.Open();
                OleDbCommand comando = new OleDbCommand("SELECT usu.usuCARTAO,tpl.tplDIG,tpl.tplDEDO FROM tplTEMPLATEDIG as tpl ,usuUSUARIO as usu,utpUSRTEMPLATE" +
                " WHERE tpl.tplTpdld = utpUSRTEMPLATE.tpbTPDID AND utpUSRTEMPLATE.tpbUSUID = usu.usuUsuId ORDER BY usuCartao ASC, tplDEDO ASC", conn);
                OleDbDataReader leitor = comando.ExecuteReader();
                while (leitor.Read())
                {
                    TemplatesBio template = new TemplatesBio();
                    leitor.GetInt32(leitor.GetOrdinal("tplDEDO"));
                    long cartao = long.Parse(leitor.GetString(leitor.GetOrdinal("usuCARTAO")));
                    int empregadoId = 0;

                    Empregado empregado = new Empregado();
                    Bi.Entidade.Empregado emp = empregado.PesquisarEmpregadoPorCartao(empregadorId, cartao);
                    if (emp.EmpregadoId > 0)
                    {
                        empregadoId = emp.EmpregadoId;
                    }

                    // A third or later row for a card finds the count at 2 and is ignored, though
                    // the employee lookup above still ran for it.
                    if (dic.ContainsKey(cartao))
                    {
                        if (dic[cartao] == 1)
                        {
                            dic[cartao] = 2;

                            // The list is scanned linearly for the card's entry; EmpregadorID is
                            // reassigned on every entry, always with the same value it already
                            // holds.
                            foreach (TemplatesBio temp in templates)
                            {
                                if (temp.IdBiometrico == cartao)
                                {
                                    temp.Template2 = leitor.GetString(leitor.GetOrdinal("tplDIG"));
                                }
                                temp.EmpregadorID = empregadorId;
                            }
                        }
                    }
                    else
                    {
                        dic.Add(cartao, 1);
                        // tplDIG is stored as read, without the byte-to-hex conversion the Inner5
                        // readers apply.
                        template.Template1 = leitor.GetString(leitor.GetOrdinal("tplDIG"));  
                        template.IdBiometrico = cartao;
                        template.Senha = "SENHA_TEMPLATE_BIO";
                        template.TipoTemplate = 2;
                        template.EmpregadorID = empregadorId;
                        template.EmpregadoID = empregadoId;
                        templates.Add(template);
                    }
                    System.Threading.Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
            }
            return templates;
        }

        /// <summary>
        /// Returns whether the file opens with the Inner5 password; the incoming ret value is
        /// overwritten, and conString and con are handed back with con already closed, so a caller
        /// must open it again before use.
        /// </summary>
        public static bool TestaConexaoGerInner5(string _caminhoDB, bool ret, out string conString, out DbConnection con)
        {
            ret = true;
            conString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _caminhoDB + ";Jet OLEDB:Database Password=SENHA_BANCO_INNER5;";

            con = new OleDbConnection(conString);

            try
            {
                con.Open();
            }
            catch
            {
                ret = false;
            }
            finally
            {
                con.Close();
            }
            return ret;
        }

        /// <summary>
        /// Same check as TestaConexaoGerInner5, using the InnerPRO password in the connection
        /// string.
        /// </summary>
        public static bool TestaConexaoGerInnerPRO(string _caminhoDB, bool ret, out string conString, out DbConnection con)
        {
            ret = true;
            conString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _caminhoDB + ";Jet OLEDB:Database Password=SENHA_BANCO_INNERPRO;";

            con = new OleDbConnection(conString);

            try
            {
                con.Open();
            }
            catch
            {
                ret = false;
            }
            finally
            {
                con.Close();
            }
            return ret;
        }
    }
}
