using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using BrimeNo.Framework;

namespace BrimeNo.GerenciadorRep.Da
{
    public class TipoTerminal : Conexao.AcessoBanco
    {
        public TipoTerminal()
        {
        }

        /// <summary>
        /// Pesquisa o Tipo de Terminal no Banco de Dados
        /// </summary>
        /// <returns></returns>
        public Bi.Entidade.TipoTerminal PesquisarTipoTerminal()
        {
            string query = "";
            DbDataReader leitor = null;
            Bi.Entidade.TipoTerminal TipoTerminalEnt = new Bi.Entidade.TipoTerminal();
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            query = "SELECT terminalId,ip,porta,numero,repId,sincronizado FROM Rep";
            // Only the first Rep row is read; with an empty table the entity stays blank.
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    leitor = ExecuteDataReader(comando);
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    if (!leitor.Read())
                        return TipoTerminalEnt;
                    TipoTerminalEnt.TerminalId = leitor[0] is DBNull ? 0 : leitor.GetInt32(0);
                    TipoTerminalEnt.Ip = leitor[1] is DBNull ? "" : leitor.GetString(1);
                    TipoTerminalEnt.Porta = leitor[2] is DBNull ? 0 : leitor.GetInt32(2);
                    // The number is cast to ushort with no range check; values outside 0 to 65535
                    // wrap around.
                    TipoTerminalEnt.Numero = leitor[3] is DBNull ? (ushort)0 : (ushort)leitor.GetInt32(3);
                    // Columns 4 and 5 are read by position, so changing the column order of the
                    // SELECT breaks these reads.
                    TipoTerminalEnt.RepId = leitor.GetInt32(4);
                    TipoTerminalEnt.Sincronizado = Convert.ToBoolean(leitor.GetValue(5));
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
                // The reader is opened outside a using block, so this finally is what closes it
                // whether the reads succeed or fail.
                if (leitor != null)
                {
                    leitor.Close();
                }
            }
            return TipoTerminalEnt;
        }

        /// <summary>
        /// Pesquisa a Configuração da Biometria por ConfiguraçãoId
        /// </summary>
        /// <param name="ConfiguracaoId"></param>
        /// <returns></returns>
        public Bi.Entidade.ConfiguracoesBio PesquisarConfiguracaoBioPorRep(Int32 ConfiguracaoId)
        {
            string query = "";
            DbDataReader leitor = null;
            Bi.Entidade.ConfiguracoesBio TipoConfiguracaoEnt = new Bi.Entidade.ConfiguracoesBio();
           
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            query = "SELECT ajusteBiometricoId,configuracaoBioId,cpfResponsavel,DataHoraEnvio FROM ConfiguracaoBio WHERE configuracaoBioId = @configuracaoBioId";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    comando.Parameters.Add(ValidaInteiro("@configuracaoBioId", ConfiguracaoId));
                    
                    leitor = ExecuteDataReader(comando);
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    while (leitor.Read())
                    {
                        TipoConfiguracaoEnt.AjusteBiometricoId = leitor.GetInt32(0);
                        TipoConfiguracaoEnt.ConfiguracaoBioId = leitor[1] is DBNull ? 0: leitor.GetInt32(1);
                        TipoConfiguracaoEnt.CpfResponsavel = leitor[2] is DBNull ? "" : leitor.GetString(2);
                        // A NULL send time becomes DateTime.MaxValue, which callers can test for
                        // to mean the configuration was never sent.
                        TipoConfiguracaoEnt.DataHoraEnvio = leitor[3] is DBNull ? DateTime.MaxValue : leitor.GetDateTime(3);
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
                if (leitor != null)
                {
                    leitor.Close();
                }
            }
            return TipoConfiguracaoEnt;
        }

        /// <summary>
        /// Pesquisa a Descrição do Tipo de Terminal
        /// </summary>
        /// <returns></returns>
        public List<Bi.Entidade.TipoTerminal> PesquisarDescricaoTipoTerminal()
        {
            string query = "";
            DbDataReader leitor = null;
            List<Bi.Entidade.TipoTerminal> ListaTipoTerminalMetaDado = new List<Bi.Entidade.TipoTerminal>();
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            query = "SELECT terminalId, descricao FROM TipoTerminalMetaDado";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(query))
                {
                    leitor = ExecuteDataReader(comando);
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    while (leitor.Read())
                    {
                        // A new entity is built for each row so that the list never holds several
                        // references to one object.
                        Bi.Entidade.TipoTerminal TipoTerminalEnt = new Bi.Entidade.TipoTerminal();
                        TipoTerminalEnt.TerminalId = leitor[0] is DBNull ? 0 : leitor.GetInt32(0);
                        TipoTerminalEnt.Descricao = leitor[1] is DBNull ? "" : leitor.GetString(1);
                        ListaTipoTerminalMetaDado.Add(TipoTerminalEnt);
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
                if (leitor != null)
                {
                    leitor.Close();
                }
            }
            return ListaTipoTerminalMetaDado;
        }

        /// <summary>
        /// Atualiza Rep
        /// </summary>
        /// <param name="RepBaseEnt">Entidade a ser Atualizado no Banco de Dados</param>
        /// <returns>Quantidade de registros Atualizada</returns>
        public Int32 AtualizarTipoTerminal(Bi.Entidade.RepBase RepBaseEnt)
        {
            int rowsAffect = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "UPDATE Rep SET terminalId = @terminalId WHERE repId = @repId";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaInteiro("@terminalId", RepBaseEnt.TerminalId));
                    comando.Parameters.Add(ValidaInteiro("@repId", RepBaseEnt.RepId));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    rowsAffect = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            // Returns 0 when no Rep has that repId or when a handler swallowed an error.
            return rowsAffect;
        }

        /// <summary>
        /// Atualiza o Status do Rep no Cliente
        /// </summary>
        /// <param name="tipoTerminalEnt">Entidade a ser Atualizado no Banco de Dados</param>
        /// <returns>Quantidade de registros Atualizada</returns>
        public Int32 AtualizarSincronizado(Bi.Entidade.TipoTerminal tipoTerminalEnt)
        {
            int rowsAffect = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "UPDATE Rep SET sincronizado = @sincronizado  WHERE repId = @repId";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // ValidaBIT maps the bool to a bit parameter; this writes the sincronizado
                    // column, not RepAtualizado.
                    comando.Parameters.Add(ValidaBIT("@sincronizado", tipoTerminalEnt.Sincronizado));
                    comando.Parameters.Add(ValidaInteiro("@repId", tipoTerminalEnt.RepId));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    rowsAffect = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return rowsAffect;
        }

        /// <summary>
        /// Atualiza o Status de todos os Reps no banco do Cliente, zerando status de sincronizado
        /// </summary>
        /// <returns>Quantidade de registros Atualizada</returns>
        public Int32 AtualizarStatusSincronizadoReps()
        {
            int rowsAffect = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            ///
            string sql = "UPDATE Rep SET sincronizado = 0";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    rowsAffect = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return rowsAffect;
        }

        /// <summary>
        /// Insere os tipos de terminal na tabela TipoTerminalMetaDado
        /// </summary>
        /// <param name="ListaTipoTerminal">Lista de tipos de terminal a serem incluidos no Banco de Dados</param>
        /// <returns>Quantidade de registros processados</returns>
        public Int32 InserirTipoTerminalMetaDado(List<Bi.Entidade.TipoTerminal> ListaTipoTerminal)
        {

            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "", sqlDbCC = "", sqlAutonumeracao = "", strSelect = "", strDbCC = "DBCC CHECKIDENT (TipoTerminalMetaDado, RESEED, ";
            Int32 i = 0, seed = 0;
            DbTransaction transacao = null;
            DbDataReader registro = null;
            sql = "INSERT INTO TipoTerminalMetaDado (terminalId,descricao) VALUES (@terminalId,@descricao)";
            strSelect = "SELECT MAX(terminalId) FROM TipoTerminalMetaDado";
            strDbCC = "DBCC CHECKIDENT (TipoTerminalMetaDado, RESEED, ";

            // A single transaction covers all inserts; if one item fails it is rolled back, yet
            // the loop goes on with the next items.
            transacao = IniciarTransacao();
            foreach (Bi.Entidade.TipoTerminal TipoTerminalEnt in ListaTipoTerminal)
            {
                try
                {
                    // Automatic numbering is turned off around each insert so that the terminalId
                    // supplied is stored as given, then turned back on after it.
                    sqlAutonumeracao = Conexao.ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("TipoTerminalMetaDado");
                    using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sqlAutonumeracao))
                    {
                        ExecuteNonQuery(comando);
                    }

                    using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
                    {
                        comando.Parameters.Add(ValidaInteiro("@terminalId", TipoTerminalEnt.TerminalId));
                        comando.Parameters.Add(ValidaString("@descricao", TipoTerminalEnt.Descricao, 45));
                        ///
                        /// Validar a operaçaõ no banco de dados
                        /// 
                        ExecuteNonQuery(comando);
                    }

                    sqlAutonumeracao = Conexao.ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("TipoTerminalMetaDado");
                    using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sqlAutonumeracao))
                    {
                        ExecuteNonQuery(comando);
                    }
                }
                catch (OleDbException ex)
                {
                    transacao.Rollback();
                    TratarOleExcepTion(ex);
                }
                catch (Exception ex)
                {
                    transacao.Rollback();
                    TratarExceptionBase(ex);
                }
                // The counter rises even for items whose insert failed, so the return value is the
                // number of items handled, not rows inserted.
                i++;
            }
            ///
            ///Persiste operações na base de dados
            ///
            ComitarTransacao();

            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(strSelect))
                {
                    // MAX(terminalId) becomes the new identity seed; on an empty table MAX is
                    // NULL, GetInt32 throws and seed stays 0.
                    registro = ExecuteDataReader(comando);

                    while (registro.Read())
                    {
                        seed = registro.GetInt32(0);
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
                if (registro != null)
                {
                    registro.Close();
                }
            }

            // Example: with a largest terminalId of 12 this builds DBCC CHECKIDENT
            // (TipoTerminalMetaDado, RESEED, 12), and the next automatic value is 13.
            sqlDbCC = strDbCC + seed.ToString() + ")";


            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sqlDbCC))
                {
                    ExecuteNonQuery(comando);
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


            return i; 
        }

        /// <summary>
        /// Atualiza Rep
        /// </summary>
        /// <param name="tipoTerminalEnt">Entidade a ser Atualizado no Banco de Dados</param>
        /// <returns>Quantidade de registros Atualizada</returns>
        public Int32 AtualizarRepSincronizacao(Bi.Entidade.TipoTerminal tipoTerminalEnt)
        {
            int rowsAffect = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "UPDATE Rep SET RepAtualizado = @sincronizado  WHERE repId = @repId";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    comando.Parameters.Add(ValidaBIT("@sincronizado", tipoTerminalEnt.Sincronizado));
                    comando.Parameters.Add(ValidaInteiro("@repId", tipoTerminalEnt.RepId));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    rowsAffect = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return rowsAffect;
        }

        /// <summary>
        /// Atualiza o Status Online do Rep
        /// </summary>
        /// <param name="tipoTerminalEnt">Entidade a ser Atualizado no Banco de Dados</param>
        /// <param name="statusOnline">Status online a ser gravado</param>
        /// <returns>Quantidade de registros Atualizada</returns>
        public Int32 AtualizarRepStatusOnline(Bi.Entidade.TipoTerminal tipoTerminalEnt, Int32 statusOnline)
        {
            int rowsAffect = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "UPDATE Rep SET StatusOnline = @StatusOnline  WHERE repId = @repId";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // StatusOnline takes any integer; this method places no limit on its range.
                    comando.Parameters.Add(ValidaInteiro("@StatusOnline", statusOnline));
                    comando.Parameters.Add(ValidaInteiro("@repId", tipoTerminalEnt.RepId));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    rowsAffect = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return rowsAffect;
        }

        /// <summary>
        /// Atualiza Rep
        /// </summary>
        /// <param name="empregadorId">Empregador dos Reps a serem Atualizados no Banco de Dados</param>
        /// <returns>Quantidade de registros Atualizada</returns>
        public Int32 AtualizarRepsPorEmpregadorSenior(Int32 empregadorId)
        {
            int rowsAffect = 0;
            ///
            /// Cria comando para executar operação no banco de dados
            /// 
            string sql = "UPDATE Rep SET RepAtualizado = @sincronizado  WHERE EmpregadorId = @EmpregadorId";
            try
            {
                using (DbCommand comando = Conexao.ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // Sets RepAtualizado to 0 for every Rep of the employer, so the next run
                    // treats them all as out of date.
                    comando.Parameters.Add(ValidaObjeto("@sincronizado", 0));
                    comando.Parameters.Add(ValidaInteiro("@EmpregadorId", empregadorId));
                    ///
                    /// Validar a operaçaõ no banco de dados
                    /// 
                    rowsAffect = ExecuteNonQuery(comando);
                }
            }
            catch (OleDbException oleEx)
            {
                TratarOleExcepTion(oleEx);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return rowsAffect;
        }
    }
}
