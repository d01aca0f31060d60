/*
 * Reads REP records by joining Rep, RepConfiguracaoGeral and ConfiguracaoGeral, and turns each row
 * into a RepBase entity. Each of the three overrides builds a SQL string and gets a command from
 * the shared ConexaoDao provider. It runs that command through the inherited ExecuteDataReader and
 * copies columns by position into entity properties. NULL columns become 0, an empty string, false
 * (true for repClient) or DateTime.MinValue. Errors go to the inherited handlers and the reader is
 * closed in a finally block, so once a handler returns, the method returns whatever it had built
 * so far. Only the lookup by ID locks the instance.
 */
namespace BrimeNo.GerenciadorRep.Da
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Data.SqlTypes;
    using System.Threading;
    using BrimeNo.GerenciadorRep.Bi.Entidade;
    using BrimeNo.GerenciadorRep.Da.Conexao;
    using BrimeNo.GerenciadorRep.Ferramentas;

    /// <summary>
    /// Each query fills a different set of properties on the same entity type. PesquisarReps alone
    /// sets PosMem. UltimoNSR is not set by the lookup by ID. EmpregadorId and Sincronizado are not
    /// set by the lookup by employer. Properties a query does not read keep whatever the new
    /// RepBase holds.
    /// </summary>
    public class RepBaseAT : GerenciadorRep.Da.RepBase
    {
        /// <summary>
        /// Looks up one REP by repId. Every row is copied into the same entity, so if several rows
        /// match, the last one read wins. If none match, the caller gets a freshly constructed
        /// RepBase rather than null.
        /// </summary>
        public override GerenciadorRep.Bi.Entidade.RepBase PesquisarRepPorID(int idRep)
        {
            string str = "";
            DbDataReader dataReader = null;
            GerenciadorRep.Bi.Entidade.RepBase base2 = new GerenciadorRep.Bi.Entidade.RepBase();
            // The reads below index into the column positions of this SELECT, from RepId at 0 to
            // NomeRep at 36. Adding or removing a column shifts every later index, so the SELECT
            // text and the reads must change together.
            str = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, empregadorId,  repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,Sincronizado,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep  FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where Rep.repID=@repId";
            try
            {
                // Locks on this instance while the command runs and rows are read, so concurrent
                // calls to this method on the same object wait here. The inner finally releases
                // the lock before the outer finally closes the reader.
                Monitor.Enter(this);
                try
                {
                    using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(str))
                    {
                        // The id is passed as the named parameter @repId, built by the inherited
                        // ValidaObjeto, instead of being placed in the SQL text.
                        dbCommand.Parameters.Add(ValidaObjeto("@repId", idRep));

                        dataReader = ExecuteDataReader(dbCommand);
                        while (dataReader.Read())
                        {
                            base2.RepId = dataReader[0] is DBNull ? 0 : dataReader.GetInt32(0);
                            base2.ConfiguracaoId = dataReader[1] is DBNull ? 0 : dataReader.GetInt32(1);
                            base2.TerminalId = dataReader[2] is DBNull ? 0 : dataReader.GetInt32(2);
                            base2.Desc = dataReader[3] is DBNull ? "" : dataReader.GetString(3);
                            base2.Ip = dataReader[4] is DBNull ? "" : dataReader.GetString(4);
                            base2.Porta = dataReader[5] is DBNull ? 0 : dataReader.GetInt32(5);
                            // Numero is read as an int and then cast to ushort. In an unchecked
                            // context a stored 70000 wraps to 4464, and a NULL becomes 0.
                            base2.Numero = (ushort)(dataReader[6] is DBNull ? 0 : dataReader.GetInt32(6));
                            base2.ChaveComunicacao = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                            base2.Local = dataReader[8] is DBNull ? "" : dataReader.GetString(8);
                            base2.SenhaComunic = dataReader[9] is DBNull ? "" : dataReader.GetString(9);
                            base2.SenhaRelogio = dataReader[10] is DBNull ? "" : dataReader.GetString(10);
                            base2.SenhaBio = dataReader[11] is DBNull ? "" : dataReader.GetString(11);
                            base2.Serial = dataReader[12] is DBNull ? "" : dataReader.GetString(12);
                            base2.FormatoCartaoId = dataReader[13] is DBNull ? 0 : dataReader.GetInt32(13);
                            base2.RepIdSenior = dataReader[14] is DBNull ? 0 : dataReader.GetInt32(14);
                            base2.RepIdLeitoraSenior = dataReader[15] is DBNull ? 0 : dataReader.GetInt32(15);
                            base2.EmpregadorId = dataReader[16] is DBNull ? 0 : dataReader.GetInt32(16);
                            // repClient is the one boolean that defaults to true: a NULL
                            // short-circuits the OR to true. portaVariavel, redeRemota and
                            // Sincronizado use AND with a negated NULL test and default to false.
                            // Non-null values pass through Convert.ToBoolean, which turns numeric
                            // 0 into false and any other number into true.
                            base2.repClient = (dataReader[17] is DBNull) || Convert.ToBoolean(dataReader.GetValue(17));
                            base2.ipServidor = dataReader[18] is DBNull ? "" : dataReader.GetString(18);
                            base2.mascaraRede = dataReader[19] is DBNull ? "" : dataReader.GetString(19);
                            base2.Gateway = dataReader[20] is DBNull ? "" : dataReader.GetString(20);
                            base2.portaServidor = dataReader[21] is DBNull ? 0 : dataReader.GetInt32(21);
                            base2.tempoEspera = dataReader[22] is DBNull ? 0 : dataReader.GetInt32(22);
                            base2.intervaloConexao = dataReader[23] is DBNull ? 0 : dataReader.GetInt32(23);
                            base2.portaVariavel = !(dataReader[24] is DBNull) && Convert.ToBoolean(dataReader.GetValue(24));
                            base2.nomeServidor = dataReader[25] is DBNull ? "" : dataReader.GetString(25);
                            base2.grupoId = dataReader[26] is DBNull ? 0 : dataReader.GetInt32(26);
                            base2.redeRemota = !(dataReader[27] is DBNull) && Convert.ToBoolean(dataReader.GetValue(27));
                            base2.FormatoCartaoProxId = dataReader[28] is DBNull ? 0 : dataReader.GetInt32(28);
                            base2.TipoConexao = dataReader[29] is DBNull ? 0 : dataReader.GetInt32(29);
                            base2.Host = dataReader[30] is DBNull ? "" : dataReader.GetString(30);
                            base2.Sincronizado = !(dataReader[31] is DBNull) && Convert.ToBoolean(dataReader.GetValue(31));
                            base2.ConfiguracaoLeitorCpf = dataReader[32] is DBNull ? "" : dataReader.GetString(32);
                            // This column is found by name through GetOrdinal rather than by its
                            // position (33 in this SELECT), so it is still found if earlier
                            // columns move. A NULL becomes DateTime.MinValue.
                            base2.ConfiguracaoLeitorDataHora = dataReader[dataReader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : dataReader.GetDateTime(dataReader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                            base2.DNS = dataReader[34] is DBNull ? "" : dataReader.GetString(34);
                            base2.TipoConexaoDNS = dataReader[35] is DBNull ? 0 : dataReader.GetInt32(35);
                            base2.NomeRep = dataReader[36] is DBNull ? "" : dataReader.GetString(36);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            catch (OleDbException exception)
            {
                // What happens after an error depends on the inherited handler. If it returns
                // instead of throwing, execution falls through to the return below, and base2
                // holds only the fields copied before the failure.
                TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                TratarExceptionBase(exception2);
            }
            finally
            {
                if (dataReader != null)
                {
                    // Runs on every path, including after an exception or when the reader was
                    // never created. By this point the command has already been disposed by its
                    // using block.
                    dataReader.Close();
                }
            }
            return base2;
        }

        /// <summary>
        /// Returns every REP that is joined to a configuration, with no filter, no ORDER BY and no
        /// lock. This is the one query here that also reads posMem, ultimoNSR, empregadorId and
        /// sincronizado.
        /// </summary>
        public override List<GerenciadorRep.Bi.Entidade.RepBase> PesquisarReps()
        {
            string str = "";
            DbDataReader dataReader = null;
            List<GerenciadorRep.Bi.Entidade.RepBase> list = new List<GerenciadorRep.Bi.Entidade.RepBase>();
            // Positions differ from the lookup by ID. Here sincronizado is at 16, repClient at 17
            // and empregadorId at 18, and sincronizado is selected a second time at 35. The hex
            // indices below are ordinary ordinals: 0x1d is 29 (posMem), 0x1e would be 30
            // (ultimoNSR, written as 30) and 0x27 is 39 (NomeRep).
            str = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, Rep.sincronizado,Rep.repClient, Rep.empregadorId, Rep.ipServidor,Rep.mascaraRede,Rep.Gateway,Rep.portaServidor,Rep.tempoEspera,Rep.intervaloConexao,Rep.portaVariavel,Rep.nomeServidor,Rep.GrupoRepID,Rep.rederemota,Rep.posMem,Rep.ultimoNSR,formatoCartaoProxId,Rep.TipoConexao,Rep.NomeHost,ConfiguracaoLeitorCPF,sincronizado,ConfiguracaoLeitorDataHora,DNS,TipoConexaoDNS,NomeRep  FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(str))
                {
                    dataReader = ExecuteDataReader(command);
                    while (dataReader.Read())
                    {
                        // A new entity per row, so list elements share no state. Order follows
                        // whatever the database returns.
                        GerenciadorRep.Bi.Entidade.RepBase item = new GerenciadorRep.Bi.Entidade.RepBase();
                        item.RepId = dataReader[0] is DBNull ? 0 : dataReader.GetInt32(0);
                        item.ConfiguracaoId = dataReader[1] is DBNull ? 0 : dataReader.GetInt32(1);
                        item.TerminalId = dataReader[2] is DBNull ? 0 : dataReader.GetInt32(2);
                        item.Desc = dataReader[3] is DBNull ? "" : dataReader.GetString(3);
                        item.Ip = dataReader[4] is DBNull ? "" : dataReader.GetString(4);
                        item.Porta = dataReader[5] is DBNull ? 0 : dataReader.GetInt32(5);
                        item.Numero = (ushort)(dataReader[6] is DBNull ? 0 : dataReader.GetInt32(6));
                        item.ChaveComunicacao = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        item.Local = dataReader[8] is DBNull ? "" : dataReader.GetString(8);
                        item.SenhaComunic = dataReader[9] is DBNull ? "" : dataReader.GetString(9);
                        item.SenhaRelogio = dataReader[10] is DBNull ? "" : dataReader.GetString(10);
                        item.SenhaBio = dataReader[11] is DBNull ? "" : dataReader.GetString(11);
                        item.Serial = dataReader[12] is DBNull ? "" : dataReader.GetString(12);
                        item.FormatoCartaoId = dataReader[13] is DBNull ? 0 : dataReader.GetInt32(13);
                        item.RepIdSenior = dataReader[14] is DBNull ? 0 : dataReader.GetInt32(14);
                        item.RepIdLeitoraSenior = dataReader[15] is DBNull ? 0 : dataReader.GetInt32(15);
                        // Sincronizado is assigned here from position 16 and again from position
                        // 35 further down, and the later assignment is the value the entity keeps.
                        item.Sincronizado = !(dataReader[0x10] is DBNull) && Convert.ToBoolean(dataReader.GetValue(0x10));
                        item.repClient = (dataReader[0x11] is DBNull) || Convert.ToBoolean(dataReader.GetValue(0x11));
                        item.EmpregadorId = dataReader[0x12] is DBNull ? 0 : dataReader.GetInt32(0x12);
                        item.ipServidor = dataReader[0x13] is DBNull ? "" : dataReader.GetString(0x13);
                        item.mascaraRede = dataReader[20] is DBNull ? "" : dataReader.GetString(20);
                        item.Gateway = dataReader[0x15] is DBNull ? "" : dataReader.GetString(0x15);
                        item.portaServidor = dataReader[0x16] is DBNull ? 0 : dataReader.GetInt32(0x16);
                        item.tempoEspera = dataReader[0x17] is DBNull ? 0 : dataReader.GetInt32(0x17);
                        item.intervaloConexao = dataReader[0x18] is DBNull ? 0 : dataReader.GetInt32(0x18);
                        item.portaVariavel = !(dataReader[0x19] is DBNull) && Convert.ToBoolean(dataReader.GetValue(0x19));
                        item.nomeServidor = dataReader[0x1a] is DBNull ? "" : dataReader.GetString(0x1a);
                        item.grupoId = dataReader[0x1b] is DBNull ? 0 : dataReader.GetInt32(0x1b);
                        item.redeRemota = !(dataReader[0x1c] is DBNull) && Convert.ToBoolean(dataReader.GetValue(0x1c));
                        // posMem is read with GetString and ultimoNSR with GetInt32. Each getter
                        // needs the column to be of its type, so changing a column type means
                        // changing the getter.
                        item.PosMem = dataReader[0x1d] is DBNull ? "" : dataReader.GetString(0x1d);
                        item.UltimoNSR = dataReader[30] is DBNull ? 0 : dataReader.GetInt32(30);
                        item.FormatoCartaoProxId = dataReader[0x1f] is DBNull ? 0 : dataReader.GetInt32(0x1f);
                        item.TipoConexao = dataReader[0x20] is DBNull ? 0 : dataReader.GetInt32(0x20);
                        item.Host = dataReader[0x21] is DBNull ? "" : dataReader.GetString(0x21);
                        item.ConfiguracaoLeitorCpf = dataReader[0x22] is DBNull ? "" : dataReader.GetString(0x22);
                        item.Sincronizado = !(dataReader[0x23] is DBNull) && Convert.ToBoolean(dataReader.GetValue(0x23));
                        // Found by name. In this SELECT it sits at position 36, between the second
                        // sincronizado and DNS.
                        item.ConfiguracaoLeitorDataHora = dataReader[dataReader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : dataReader.GetDateTime(dataReader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                        item.DNS = dataReader[0x25] is DBNull ? "" : dataReader.GetString(0x25);
                        item.TipoConexaoDNS = dataReader[0x26] is DBNull ? 0 : dataReader.GetInt32(0x26);
                        item.NomeRep = dataReader[0x27] is DBNull ? "" : dataReader.GetString(0x27);
                        list.Add(item);
                    }
                    // Returning inside the using block first disposes the command, then runs the
                    // outer finally that closes the reader, before the caller gets the list.
                    return list;
                }
            }
            catch (OleDbException exception)
            {
                // If the handler returns, control reaches the return after the finally block with
                // the rows added before the error.
                TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                TratarExceptionBase(exception2);
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
            // Reached only after a handled exception. The list may be empty or hold only the rows
            // read before the failure.
            return list;
        }

        /// <summary>
        /// Returns the REPs whose empregadorId matches, as a SortableBindingList. empregadorId is
        /// used only in the WHERE clause and sincronizado and posMem are not selected, so
        /// EmpregadorId, Sincronizado and PosMem keep their defaults on these entities.
        /// </summary>
        public override SortableBindingList<GerenciadorRep.Bi.Entidade.RepBase> PesquisarRepPorEmpregador(int idEmpregador)
        {
            string str = "";
            DbDataReader dataReader = null;
            SortableBindingList<GerenciadorRep.Bi.Entidade.RepBase> list = new SortableBindingList<GerenciadorRep.Bi.Entidade.RepBase>();
            // Positions here: repClient is 16, ipServidor 17, ConfiguracaoLeitorCPF 30,
            // ConfiguracaoLeitorDataHora 31, UltimoNSR 32 and NomeRep 35, for 36 columns in all.
            str = "SELECT Rep.repId,RepConfiguracaoGeral.configuracaoId, terminalId,Rep.descricao, ip, porta, numero, chaveComunicacao,[local],senhaComunic,senhaRelogio,senhaBio,serial,Rep.formatoCartaoId,repIdSenior,repIdLeitoraSenior, repClient,ipServidor,mascaraRede,Gateway,portaServidor,tempoEspera,intervaloConexao,portaVariavel,nomeServidor,GrupoRepID,rederemota,formatoCartaoProxId,TipoConexao,NomeHost,ConfiguracaoLeitorCPF,ConfiguracaoLeitorDataHora, UltimoNSR,DNS,TipoConexaoDNS,NomeRep  FROM ConfiguracaoGeral INNER JOIN (Rep INNER JOIN RepConfiguracaoGeral ON Rep.repId = RepConfiguracaoGeral.repId) ON ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId where empregadorId=@empregadorId";
            try
            {
                using (DbCommand command = ConexaoDao.getInstance().Provedor.Comando(str))
                {
                    // An employer with no REPs gives an empty result set, so the loop never runs
                    // and an empty list is returned.
                    command.Parameters.Add(ValidaObjeto("@empregadorId", idEmpregador));
                    dataReader = ExecuteDataReader(command);
                    while (dataReader.Read())
                    {
                        GerenciadorRep.Bi.Entidade.RepBase item = new GerenciadorRep.Bi.Entidade.RepBase();
                        item.RepId = dataReader[0] is DBNull ? 0 : dataReader.GetInt32(0);
                        item.ConfiguracaoId = dataReader[1] is DBNull ? 0 : dataReader.GetInt32(1);
                        item.TerminalId = dataReader[2] is DBNull ? 0 : dataReader.GetInt32(2);
                        item.Desc = dataReader[3] is DBNull ? "" : dataReader.GetString(3);
                        item.Ip = dataReader[4] is DBNull ? "" : dataReader.GetString(4);
                        item.Porta = dataReader[5] is DBNull ? 0 : dataReader.GetInt32(5);
                        item.Numero = (ushort)(dataReader[6] is DBNull ? 0 : dataReader.GetInt32(6));
                        item.ChaveComunicacao = dataReader[7] is DBNull ? "" : dataReader.GetString(7);
                        item.Local = dataReader[8] is DBNull ? "" : dataReader.GetString(8);
                        item.SenhaComunic = dataReader[9] is DBNull ? "" : dataReader.GetString(9);
                        item.SenhaRelogio = dataReader[10] is DBNull ? "" : dataReader.GetString(10);
                        item.SenhaBio = dataReader[11] is DBNull ? "" : dataReader.GetString(11);
                        item.Serial = dataReader[12] is DBNull ? "" : dataReader.GetString(12);
                        item.FormatoCartaoId = dataReader[13] is DBNull ? 0 : dataReader.GetInt32(13);
                        item.RepIdSenior = dataReader[14] is DBNull ? 0 : dataReader.GetInt32(14);
                        item.RepIdLeitoraSenior = dataReader[15] is DBNull ? 0 : dataReader.GetInt32(15);
                        // As in the other queries, a NULL repClient reads as true, while the other
                        // booleans default to false on NULL.
                        item.repClient = (dataReader[0x10] is DBNull) || Convert.ToBoolean(dataReader.GetValue(0x10));
                        item.ipServidor = dataReader[0x11] is DBNull ? "" : dataReader.GetString(0x11);
                        item.mascaraRede = dataReader[0x12] is DBNull ? "" : dataReader.GetString(0x12);
                        item.Gateway = dataReader[0x13] is DBNull ? "" : dataReader.GetString(0x13);
                        item.portaServidor = dataReader[0x14] is DBNull ? 0 : dataReader.GetInt32(0x14);
                        item.tempoEspera = dataReader[0x15] is DBNull ? 0 : dataReader.GetInt32(0x15);
                        item.intervaloConexao = dataReader[0x16] is DBNull ? 0 : dataReader.GetInt32(0x16);
                        item.portaVariavel = !(dataReader[0x17] is DBNull) && Convert.ToBoolean(dataReader.GetValue(0x17));
                        item.nomeServidor = dataReader[0x18] is DBNull ? "" : dataReader.GetString(0x18);
                        item.grupoId = dataReader[0x19] is DBNull ? 0 : dataReader.GetInt32(0x19);
                        item.redeRemota = !(dataReader[0x1a] is DBNull) && Convert.ToBoolean(dataReader.GetValue(0x1a));
                        item.FormatoCartaoProxId = dataReader[0x1b] is DBNull ? 0 : dataReader.GetInt32(0x1b);
                        item.TipoConexao = dataReader[0x1c] is DBNull ? 0 : dataReader.GetInt32(0x1c);
                        item.Host = dataReader[0x1d] is DBNull ? "" : dataReader.GetString(0x1d);
                        item.ConfiguracaoLeitorCpf = dataReader[30] is DBNull ? "" : dataReader.GetString(30);
                        // The date column is found by name. Here it sits at 31, just before
                        // UltimoNSR.
                        item.ConfiguracaoLeitorDataHora = dataReader[dataReader.GetOrdinal("ConfiguracaoLeitorDataHora")] is DBNull ? DateTime.MinValue : dataReader.GetDateTime(dataReader.GetOrdinal("ConfiguracaoLeitorDataHora"));
                        // UltimoNSR comes after the date column in this SELECT (0x20 is 32),
                        // whereas in PesquisarReps it comes right after posMem at 30.
                        item.UltimoNSR = dataReader[0x20] is DBNull ? 0 : dataReader.GetInt32(0x20);
                        item.DNS = dataReader[0x21] is DBNull ? "" : dataReader.GetString(0x21);
                        item.TipoConexaoDNS = dataReader[0x22] is DBNull ? 0 : dataReader.GetInt32(0x22);
                        item.NomeRep = dataReader[0x23] is DBNull ? "" : dataReader.GetString(0x23);
                        list.Add(item);
                    }
                    return list;
                }
            }
            catch (OleDbException exception)
            {
                // If the handler returns instead of throwing, the partly filled list is returned
                // by the last statement.
                TratarOleExcepTion(exception);
            }
            catch (Exception exception2)
            {
                TratarExceptionBase(exception2);
            }
            finally
            {
                if (dataReader != null)
                {
                    // Closed on every path. The command was already disposed when its using block
                    // ended.
                    dataReader.Close();
                }
            }
            // Reached only after a handled exception, with whatever rows were added before it.
            return list;
        }
    }
}
