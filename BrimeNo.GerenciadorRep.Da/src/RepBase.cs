/*
 * Reads REP device records for one employer from the database and turns each row into a
 * Bi.Entidade.RepBase entity collected in a SortableBindingList. The four query methods follow the
 * same path: build a fixed SELECT with an @empregadorId parameter, run it through
 * ExecuteDataReader, map each column by its position with DBNull replaced by a default, and add
 * the entity to the list. They differ in the columns read and in the filter: every linked device,
 * only rows with Ativo = 1 plus facial-reader data, or two filters on terminalId. Failures are
 * tagged with a resource message and passed to the Enterprise Library exception policy "Politica
 * Da", and the reader is closed in a finally block whatever happens.
 */
using System;
using System.Text;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class RepBase : AcessoBanco
    {

        /// <summary>
        /// The constructor does nothing; every query method below creates its own command, reader
        /// and list as locals, so no state is shared between calls.
        /// </summary>
        public RepBase()
        {


        }

        /// <summary>
        /// Returns the employer's devices that have a RepConfiguracaoGeral row pointing to an
        /// existing ConfiguracaoGeral row; both joins are INNER, so a device without that link is
        /// left out. The result is an empty list, never null, when nothing matches, and it may hold
        /// only part of the rows if the policy handles an error without rethrowing. The method is
        /// virtual, so a subclass can replace the query.
        /// </summary>
        public virtual SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepPorEmpregador(int idEmpregador)
        {
            string sql = "";
            // Declared outside the using and the try so that the finally block can still reach and
            // close it when mapping fails after the command has run.
            DbDataReader reader = null;
            // Created before the try so there is always a list to return, even when the exception
            // policy swallows an error; rows mapped before the failure stay in it.
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> listagemRep = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();
            // The order of this column list fixes every reader index below: 0 is Rep.repId, 31 is
            // ConfiguracaoLeitorDataHora and 41 is VersaoFWCompleto. Inserting or removing a
            // column shifts all later positions, so the mapping has to change with it. The
            // brackets quote the column name local.
            sql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel, nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF, ConfiguracaoLeitorDataHora, UltimoNSR,DNS,TipoConexaoDNS,NomeRep, Rep.sincronizado, Rep.portaNuvem, Rep.intervaloNuvem, Rep.habilitaNuvem, Rep.GMTRepA, Rep.VersaoFWCompleto" +
                " FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) " +
                "ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where empregadorId=@empregadorId";



            try
            {
                // The command is disposed when this block ends; the reader it produced is closed
                // afterwards in the finally block.
                using (DbCommand com = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // The employer id travels as a command parameter instead of being joined into
                    // the SQL text.
                    com.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    reader = ExecuteDataReader(com);

                    // Each row becomes a new entity. Every column is checked against DBNull before
                    // its typed getter is called, because a typed getter such as GetInt32 or
                    // GetString on a null column would throw; nulls become 0, an empty string,
                    // false or DateTime.MinValue instead.
                    while (reader.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.RepBase rep = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();
                        rep.RepId = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        rep.ConfiguracaoId = reader[1] is DBNull ? 0 : reader.GetInt32(1);
                        rep.TerminalId = reader[2] is DBNull ? 0 : reader.GetInt32(2);
                        // Description is upper-cased, as is Local below, using the current
                        // culture; the other text columns keep the case stored in the database.
                        rep.Desc = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper();
                        rep.Ip = reader[4] is DBNull ? "" : reader.GetString(4); 
                        rep.Porta = reader[5] is DBNull ? 0 : reader.GetInt32(5);
                        // Numero is narrowed from int to ushort; in an unchecked context a stored
                        // value above 65535 wraps, so 65536 becomes 0 and 70000 becomes 4464.
                        rep.Numero = (ushort)(reader[6] is DBNull ? 0 : reader.GetInt32(6));
                        rep.ChaveComunicacao = reader[7] is DBNull ? "" : reader.GetString(7); 
                        rep.Local = reader[8] is DBNull ? "" : reader.GetString(8).ToUpper();
                        rep.SenhaComunic = reader[9] is DBNull ? "" : reader.GetString(9); 
                        rep.SenhaRelogio = reader[10] is DBNull ? "" : reader.GetString(10); 
                        rep.SenhaBio = reader[11] is DBNull ? "" : reader.GetString(11); 
                        rep.Serial = reader[12] is DBNull ? "" : reader.GetString(12); 
                        rep.FormatoCartaoId = reader[13] is DBNull ? 0 : reader.GetInt32(13);
                        rep.RepIdSenior = reader[14] is DBNull ? 0 : reader.GetInt32(14);
                        rep.RepIdLeitoraSenior = reader[15] is DBNull ? 0 : reader.GetInt32(15);
                        // repClient is the one flag that defaults to true when the column is null.
                        // Convert.ToBoolean takes the boxed value whatever its boolean or numeric
                        // type and maps any nonzero number to true.
                        rep.repClient = reader[16] is DBNull ? true : Convert.ToBoolean(reader.GetValue(16));
                        rep.ipServidor = reader[17] is DBNull ? "" : reader.GetString(17);
                        rep.mascaraRede = reader[18] is DBNull ? "" : reader.GetString(18);
                        rep.Gateway = reader[19] is DBNull ? "" : reader.GetString(19);
                        rep.portaServidor = reader[20] is DBNull ? 0 : reader.GetInt32(20);
                        rep.tempoEspera = reader[21] is DBNull ? 0 : reader.GetInt32(21);
                        rep.intervaloConexao = reader[22] is DBNull ? 0 : reader.GetInt32(22);
                        rep.portaVariavel = reader[23] is DBNull ? false : Convert.ToBoolean(reader.GetValue(23));
                        rep.nomeServidor = reader[24] is DBNull ? "" : reader.GetString(24);
                        rep.grupoId = reader[25] is DBNull ? 0 : reader.GetInt32(25);
                        rep.redeRemota = reader[26] is DBNull ? false : Convert.ToBoolean(reader.GetValue(26));
                        rep.FormatoCartaoProxId = reader[27] is DBNull ? 0 : reader.GetInt32(27);
                        rep.TipoConexao = reader[28] is DBNull ? 0 : reader.GetInt32(28);
                        rep.Host = reader[29] is DBNull ? "" : reader.GetString(29);
                        rep.ConfiguracaoLeitorCpf = reader[30] is DBNull ? "" : reader.GetString(30);
                        // Read by name rather than by index 31, which is where it sits in the
                        // SELECT. GetOrdinal runs twice, once for the null check and once for the
                        // value; an unknown column name would throw IndexOutOfRangeException.
                        rep.ConfiguracaoLeitorDataHora = reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                        rep.UltimoNSR = reader[32] is DBNull ? 0 : reader.GetInt32(32);
                        rep.DNS = reader[33] is DBNull ? "" : reader.GetString(33);
                        rep.TipoConexaoDNS = reader[34] is DBNull ? 0 : reader.GetInt32(34);
                        rep.NomeRep = reader[35] is DBNull ? "" : reader.GetString(35);
                        rep.Sincronizado = Convert.ToBoolean(reader.GetValue(36));
                        rep.portaNuvem = reader[37] is DBNull ? 0 : reader.GetInt32(37);
                        rep.intervaloNuvem = reader[38] is DBNull ? 0 : reader.GetInt32(38);
                        // The DBNull test here sits inside Convert.ToBoolean: a null column yields
                        // boxed false, which converts to false, the same result the guarded flags
                        // above give.
                        rep.habilitaNuvem = Convert.ToBoolean(reader[39] is DBNull ? false : reader.GetValue(39));
                        rep.GMTRepA = reader[40] is DBNull ? "" : reader.GetString(40);
                        rep.VersaoFWCompleto = reader[41] is DBNull ? "" : reader.GetString(41);

                        listagemRep.Add(rep);
                    }
                } // fim do using.
            }
            catch (OleDbException dbEx)
            {
                // Provider failures are tagged with the database-error resource text under the key
                // mensagem before the policy sees them. This catch has to come before the catch
                // for Exception, since the compiler rejects a specific catch placed after a
                // general one.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                dbEx.Data.Add("mensagem", mensagem);
                // HandleException runs whatever handlers are configured for the "Politica Da"
                // policy and returns true when the policy asks for a rethrow; throw; then rethrows
                // the same exception with its stack trace. On false, control falls through to the
                // return with whatever rows were mapped.
                bool rethrow = ExceptionPolicy.HandleException(dbEx, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                // Every other exception gets the unexpected-error resource text under the same key
                // and goes through the same policy.
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                // Null when the failure came before ExecuteDataReader returned; otherwise the
                // reader is closed on every path, whether the loop finished, an exception was
                // swallowed or it is being rethrown.
                if (reader != null)
                    reader.Close();
            }
            return listagemRep;
        }


        /// <summary>
        /// Same pattern with a wider column set and only rows where Ativo = 1. The outer joins keep
        /// a Rep row even without a configuration link or a facial reader, as long as it still
        /// passes the WHERE filter; the missing columns then arrive as DBNull and become defaults.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepPorEmpregadorSenior(int idEmpregador)
        {
            string sql = "";
            DbDataReader reader = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> listagemRep = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();
            // Indexes below follow this list: 31 is ConfiguracaoLeitorDataHora, 32 empregadorId,
            // 39 ultimoNSR, 49 rep.idleitorfacial and 50 l.NumeroSerial. The alias l stands for
            // LeitorFacial and supplies only the serial.
            sql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera, intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,empregadorId,gmt,tecnologiaBiometrica,StatusOnline,StatusEnviado,  inicioHorVerao, fimHorVerao, ultimoNSR, NSRInicial,DNS,TipoConexaoDNS,NomeRep, Ativo, TecnologiaProx, duplaVerificacao, senhaEmpregado, VersaoFWCompleto, rep.idleitorfacial, l.NumeroSerial" +
                " FROM ConfiguracaoGeral RIGHT JOIN (Rep LEFT JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) " +
                "ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId left join LeitorFacial l on Rep.idleitorfacial = l.idLeitorFacial " +
                " where empregadorId=@empregadorId"
                + " And Ativo = 1";

            try
            {


                using (DbCommand com = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    com.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    reader = ExecuteDataReader(com);


                    // One variable is reused across rows, but each iteration assigns a fresh
                    // entity, so every list item is a separate object.
                    BrimeNo.GerenciadorRep.Bi.Entidade.RepBase rep;
                    while (reader.Read())
                    {
                        rep = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();
                        rep.RepId = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        rep.ConfiguracaoId = reader[1] is DBNull ? 0 : reader.GetInt32(1);
                        rep.TerminalId = reader[2] is DBNull ? 0 : reader.GetInt32(2);
                        rep.Desc = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper();
                        rep.Ip = reader[4] is DBNull ? "" : reader.GetString(4); 
                        rep.Porta = reader[5] is DBNull ? 0 : reader.GetInt32(5);
                        rep.Numero = (ushort)(reader[6] is DBNull ? 0 : reader.GetInt32(6));
                        rep.ChaveComunicacao = reader[7] is DBNull ? "" : reader.GetString(7); 
                        rep.Local = reader[8] is DBNull ? "" : reader.GetString(8).ToUpper();
                        rep.SenhaComunic = reader[9] is DBNull ? "" : reader.GetString(9); 
                        rep.SenhaRelogio = reader[10] is DBNull ? "" : reader.GetString(10); 
                        // Unlike the other three methods, a null biometric password here falls
                        // back to a fixed non-empty string instead of an empty one.
                        rep.SenhaBio = reader[11] is DBNull ? "123456" : reader.GetString(11);  
                        rep.Serial = reader[12] is DBNull ? "" : reader.GetString(12); 
                        rep.FormatoCartaoId = reader[13] is DBNull ? 0 : reader.GetInt32(13);
                        rep.RepIdSenior = reader[14] is DBNull ? 0 : reader.GetInt32(14);
                        rep.RepIdLeitoraSenior = reader[15] is DBNull ? 0 : reader.GetInt32(15);
                        rep.repClient = reader[16] is DBNull ? true : Convert.ToBoolean(reader.GetValue(16));
                        rep.ipServidor = reader[17] is DBNull ? "" : reader.GetString(17);
                        rep.mascaraRede = reader[18] is DBNull ? "" : reader.GetString(18);
                        rep.Gateway = reader[19] is DBNull ? "" : reader.GetString(19);
                        rep.portaServidor = reader[20] is DBNull ? 0 : reader.GetInt32(20);
                        rep.tempoEspera = reader[21] is DBNull ? 0 : reader.GetInt32(21);
                        rep.intervaloConexao = reader[22] is DBNull ? 0 : reader.GetInt32(22);
                        rep.portaVariavel = reader[23] is DBNull ? false : Convert.ToBoolean(reader.GetValue(23));
                        rep.nomeServidor = reader[24] is DBNull ? "" : reader.GetString(24);
                        rep.grupoId = reader[25] is DBNull ? 0 : reader.GetInt32(25);
                        rep.redeRemota = reader[26] is DBNull ? false : Convert.ToBoolean(reader.GetValue(26));
                        rep.FormatoCartaoProxId = reader[27] is DBNull ? 0 : reader.GetInt32(27);
                        rep.TipoConexao = reader[28] is DBNull ? 0 : reader.GetInt32(28);
                        rep.Host = reader[29] is DBNull ? "" : reader.GetString(29); 
                        rep.ConfiguracaoLeitorCpf = reader[30] is DBNull ? "" : reader.GetString(30);
                        rep.ConfiguracaoLeitorDataHora = reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                        // EmpregadorId is set only in this method; the other queries leave it
                        // unset on the entity.
                        rep.EmpregadorId = reader[32] is DBNull ? 0 : reader.GetInt32(32);
                        // Gmt and TecnologiaBiometrica are narrowed with casts, so in an unchecked
                        // context out-of-range values wrap; 300 cast to byte becomes 44.
                        rep.Gmt = (short)(reader[33] is DBNull ? 0 : reader.GetInt32(33));
                        rep.TecnologiaBiometrica = (byte)(reader[34] is DBNull ? 0 : reader.GetInt32(34));
                        // A null status becomes 2. The conditional yields an int, and
                        // Convert.ToByte, unlike the casts above, throws OverflowException for
                        // values outside 0 to 255, which ends up in the general catch.
                        rep.Online = Convert.ToByte(reader[35] is DBNull ? 2 : reader.GetInt32(35));
                        rep.StatusEnviado = reader[36] is DBNull ? false : Convert.ToBoolean(reader.GetValue(36)); //StatusEnviado
                        // Both dates use DateTime.MinValue as the no-date value when the column is
                        // null, matching ConfiguracaoLeitorDataHora.
                        rep.InicioHorarioVerao = reader[37] is DBNull ? DateTime.MinValue : reader.GetDateTime(37); //InicioHorarioVerao
                        rep.FimHorarioVerao = reader[38] is DBNull ? DateTime.MinValue : reader.GetDateTime(38); //FimHorarioVerao
                        rep.UltimoNSR = reader[39] is DBNull ? 0 : reader.GetInt32(39);
                        rep.NsrInicial = reader[40] is DBNull ? 0 : reader.GetInt32(40);
                        rep.DNS = reader[41] is DBNull ? "" : reader.GetString(41);
                        rep.TipoConexaoDNS = reader[42] is DBNull ? 0 : reader.GetInt32(42);
                        rep.NomeRep = reader[43] is DBNull ? "" : reader.GetString(43);                           
                        // Always true for returned rows as long as the WHERE clause keeps Ativo =
                        // 1; the mapping still guards against null.
                        rep.Ativo = reader[44] is DBNull ? false : Convert.ToBoolean(reader.GetValue(44));
                        rep.TecnologiaCartaoProx = reader[45] is DBNull ? 0 : reader.GetInt32(45);                        
                        rep.DuplaVerificacao = reader[46] is DBNull ? false : Convert.ToBoolean(reader.GetValue(46));
                        rep.SenhaEmpregado = reader[47] is DBNull ? "" : reader.GetString(47);
                        rep.VersaoFWCompleto = reader[48] is DBNull ? "" : reader.GetString(48);
                        // Both facial-reader values come through the left join, so a device with
                        // no matching LeitorFacial row gets 0 and an empty serial.
                        rep.idLeitorFacialSenior = reader[49] is DBNull ? 0 : reader.GetInt32(49);
                        rep.numeroSerieFacial = reader[50] is DBNull ? "" : reader.GetString(50);

                        listagemRep.Add(rep);
                    }
                } // fim do using.
            }
            catch (OleDbException dbEx)
            {
                // Handled as in the first query; when the policy declines to rethrow, the caller
                // receives the devices mapped before the failure.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                dbEx.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(dbEx, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                // Closes the reader on every path, including before the handled exception leaves
                // or is swallowed.
                if (reader != null)
                    reader.Close();
            }
            return listagemRep;
        }

        /// <summary>
        /// Returns the employer's devices whose terminalId matches none of the listed values,
        /// mapped only up to ConfiguracaoLeitorDataHora. The INNER joins skip devices without a
        /// configuration link, and a null terminalId makes every &lt;&gt; comparison unknown in
        /// SQL, so such rows are excluded as well.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepNaoPlusPorEmpregador(int idEmpregador)
        {
            DbDataReader reader = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> listagemRep = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();
            string sql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,NomeRep " +
                " FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) " +
                "ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where empregadorId=@empregadorId"
                + " and (terminalId <> 13 and terminalId <> 14 and terminalId <> 15 and terminalId <> 16 and terminalId <> 17 and terminalId <> 18 " +
                "and terminalId <> 19 and terminalId <> 20 and terminalId <> 21 and terminalId <> 24 and terminalId <> 25 and terminalId <> 26 " +
                "and terminalId <> 27 and terminalId <> 28 and terminalId <> 29 and terminalId <> 30 and terminalId <> 31 and terminalId <> 32 and terminalId <> 33" +
                " and terminalId <> 34 and terminalId <> 35 )";

            try
            {

                using (DbCommand com = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    com.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    reader = ExecuteDataReader(com);

                    while (reader.Read())
                    {
                        // The mapping from index 0 to 31 is identical to
                        // PesquisarRepPorEmpregador, because both SELECT lists share those first
                        // 32 columns in the same order.
                        BrimeNo.GerenciadorRep.Bi.Entidade.RepBase rep = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();
                        rep.RepId = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        rep.ConfiguracaoId = reader[1] is DBNull ? 0 : reader.GetInt32(1);
                        rep.TerminalId = reader[2] is DBNull ? 0 : reader.GetInt32(2);
                        rep.Desc = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper();
                        rep.Ip = reader[4] is DBNull ? "" : reader.GetString(4); 
                        rep.Porta = reader[5] is DBNull ? 0 : reader.GetInt32(5);
                        rep.Numero = (ushort)(reader[6] is DBNull ? 0 : reader.GetInt32(6));
                        rep.ChaveComunicacao = reader[7] is DBNull ? "" : reader.GetString(7);
                        rep.Local = reader[8] is DBNull ? "" : reader.GetString(8).ToUpper();
                        rep.SenhaComunic = reader[9] is DBNull ? "" : reader.GetString(9);
                        rep.SenhaRelogio = reader[10] is DBNull ? "" : reader.GetString(10);
                        rep.SenhaBio = reader[11] is DBNull ? "" : reader.GetString(11);
                        rep.Serial = reader[12] is DBNull ? "" : reader.GetString(12);
                        rep.FormatoCartaoId = reader[13] is DBNull ? 0 : reader.GetInt32(13);
                        rep.RepIdSenior = reader[14] is DBNull ? 0 : reader.GetInt32(14);
                        rep.RepIdLeitoraSenior = reader[15] is DBNull ? 0 : reader.GetInt32(15);
                        rep.repClient = reader[16] is DBNull ? true : Convert.ToBoolean(reader.GetValue(16));
                        rep.ipServidor = reader[17] is DBNull ? "" : reader.GetString(17);
                        rep.mascaraRede = reader[18] is DBNull ? "" : reader.GetString(18);
                        rep.Gateway = reader[19] is DBNull ? "" : reader.GetString(19);
                        rep.portaServidor = reader[20] is DBNull ? 0 : reader.GetInt32(20);
                        rep.tempoEspera = reader[21] is DBNull ? 0 : reader.GetInt32(21);
                        rep.intervaloConexao = reader[22] is DBNull ? 0 : reader.GetInt32(22);
                        rep.portaVariavel = reader[23] is DBNull ? false : Convert.ToBoolean(reader.GetValue(23));
                        rep.nomeServidor = reader[24] is DBNull ? "" : reader.GetString(24);
                        rep.grupoId = reader[25] is DBNull ? 0 : reader.GetInt32(25);
                        rep.redeRemota = reader[26] is DBNull ? false : Convert.ToBoolean(reader.GetValue(26));
                        rep.FormatoCartaoProxId = reader[27] is DBNull ? 0 : reader.GetInt32(27);
                        rep.TipoConexao = reader[28] is DBNull ? 0 : reader.GetInt32(28);
                        rep.Host = reader[29] is DBNull ? "" : reader.GetString(29); 
                        rep.ConfiguracaoLeitorCpf = reader[30] is DBNull ? "" : reader.GetString(30);
                        rep.ConfiguracaoLeitorDataHora = reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));

                        listagemRep.Add(rep);
                    }
                } // fim do using.
            }
            catch (OleDbException dbEx)
            {
                // Same tagging and policy call as above; the list returned after a swallowed error
                // can be partial.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                dbEx.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(dbEx, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                // Closing here is required because the using only disposes the command, not the
                // reader.
                if (reader != null)
                    reader.Close();
            }
            return listagemRep;
        }

        /// <summary>
        /// Returns the employer's devices whose terminalId is one of the listed values, mapped up
        /// to NomeRep including the two DNS fields. The INNER joins drop devices without a
        /// configuration link, and an empty list comes back when none match.
        /// </summary>
        public SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepPlusPorEmpregador(int idEmpregador)
        {
            string sql = "";
            DbDataReader reader = null;
            SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase> listagemRep = new SortableBindingList<BrimeNo.GerenciadorRep.Bi.Entidade.RepBase>();
            sql = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep " +
                " FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) " +
                "ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where empregadorId=@empregadorId"
                + " and (terminalId = 13 or terminalId = 14 or terminalId = 15 or terminalId = 16 or terminalId = 17 or terminalId = 18 " +
                "or terminalId = 19 or terminalId = 20 or terminalId = 21 or terminalId = 24 or terminalId = 25 or terminalId = 26 " +
                "or terminalId = 27 or terminalId = 28 or terminalId = 29 or terminalId = 30 or terminalId = 31 or terminalId = 23" +
                " or terminalId = 32 or terminalId = 33 or terminalId = 34 or terminalId = 35)";

            try
            {

                using (DbCommand com = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    com.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    reader = ExecuteDataReader(com);

                    while (reader.Read())
                    {
                        BrimeNo.GerenciadorRep.Bi.Entidade.RepBase rep = new BrimeNo.GerenciadorRep.Bi.Entidade.RepBase();
                        rep.RepId = reader[0] is DBNull ? 0 : reader.GetInt32(0);
                        rep.ConfiguracaoId = reader[1] is DBNull ? 0 : reader.GetInt32(1);
                        rep.TerminalId = reader[2] is DBNull ? 0 : reader.GetInt32(2);
                        rep.Desc = reader[3] is DBNull ? "" : reader.GetString(3).ToUpper();
                        rep.Ip = reader[4] is DBNull ? "" : reader.GetString(4); 
                        rep.Porta = reader[5] is DBNull ? 0 : reader.GetInt32(5);
                        rep.Numero = (ushort)(reader[6] is DBNull ? 0 : reader.GetInt32(6));
                        rep.ChaveComunicacao = reader[7] is DBNull ? "" : reader.GetString(7);
                        rep.Local = reader[8] is DBNull ? "" : reader.GetString(8).ToUpper();
                        rep.SenhaComunic = reader[9] is DBNull ? "" : reader.GetString(9);
                        rep.SenhaRelogio = reader[10] is DBNull ? "" : reader.GetString(10);
                        rep.SenhaBio = reader[11] is DBNull ? "" : reader.GetString(11);
                        rep.Serial = reader[12] is DBNull ? "" : reader.GetString(12);
                        rep.FormatoCartaoId = reader[13] is DBNull ? 0 : reader.GetInt32(13);
                        rep.RepIdSenior = reader[14] is DBNull ? 0 : reader.GetInt32(14);
                        rep.RepIdLeitoraSenior = reader[15] is DBNull ? 0 : reader.GetInt32(15);
                        rep.repClient = reader[16] is DBNull ? true : Convert.ToBoolean(reader.GetValue(16));
                        rep.ipServidor = reader[17] is DBNull ? "" : reader.GetString(17);
                        rep.mascaraRede = reader[18] is DBNull ? "" : reader.GetString(18);
                        rep.Gateway = reader[19] is DBNull ? "" : reader.GetString(19);
                        rep.portaServidor = reader[20] is DBNull ? 0 : reader.GetInt32(20);
                        rep.tempoEspera = reader[21] is DBNull ? 0 : reader.GetInt32(21);
                        rep.intervaloConexao = reader[22] is DBNull ? 0 : reader.GetInt32(22);
                        rep.portaVariavel = reader[23] is DBNull ? false : Convert.ToBoolean(reader.GetValue(23));
                        rep.nomeServidor = reader[24] is DBNull ? "" : reader.GetString(24);
                        rep.grupoId = reader[25] is DBNull ? 0 : reader.GetInt32(25);
                        rep.redeRemota = reader[26] is DBNull ? false : Convert.ToBoolean(reader.GetValue(26));
                        rep.FormatoCartaoProxId = reader[27] is DBNull ? 0 : reader.GetInt32(27);
                        rep.TipoConexao = reader[28] is DBNull ? 0 : reader.GetInt32(28);
                        rep.Host = reader[29] is DBNull ? "" : reader.GetString(29);
                        rep.ConfiguracaoLeitorCpf = reader[30] is DBNull ? "" : reader.GetString(30);
                        rep.ConfiguracaoLeitorDataHora = reader[reader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : reader.GetDateTime(reader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                        // DNS, TipoConexaoDNS and NomeRep sit at 32 to 34 here, not 33 to 35 as in
                        // PesquisarRepPorEmpregador, because UltimoNSR is not selected; lines
                        // copied between methods need their indexes checked against the local
                        // SELECT.
                        rep.DNS = reader[32] is DBNull ? "" : reader.GetString(32);
                        rep.TipoConexaoDNS = reader[33] is DBNull ? 0 : reader.GetInt32(33);
                        rep.NomeRep = reader[34] is DBNull ? "" : reader.GetString(34);

                        listagemRep.Add(rep);
                    }
                } // fim do using.
            }
            catch (OleDbException dbEx)
            {
                // The database-error text is attached before the policy runs, so handlers
                // configured for "Politica Da" can read it from Data.
                string mensagem = Resources.errACONTECEU_ERRO_DB;
                dbEx.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(dbEx, "Politica Da");
                if (rethrow)
                    throw;
            }
            catch (Exception ex)
            {
                string mensagem = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
            finally
            {
                // Runs after the command has been disposed and releases the reader whether the
                // loop completed or failed.
                if (reader != null)
                    reader.Close();
            }
            // Holds every mapped device, or none when the employer has no device with a listed
            // terminalId.
            return listagemRep;
        }

    }
}
