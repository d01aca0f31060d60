/*
 * Keeps printer paper status for each Rep in the StatusPapel table: two message columns, two
 * status columns, the time and date of the check, and a group id. Every read and insert looks the
 * Rep up with RepBase.PesquisarRepPorID and uses its TerminalId to decide whether the status
 * columns hold STATUS_IMPRESSORA or STATUS_IMPRESSORA_REP_PLUS values. PesquisarStatusPapel,
 * PesquisarStatusPapelById and InserirStatusPapel test TerminalId against an explicit list of ids.
 * PesquisarStatusPapelSemPapel and InserirListaStatusPapel compare it with 13 instead. The two
 * tests agree for ids below 13 and for listed ids, but differ for ids such as 14 or 30. For Rep
 * Plus terminals, inserts build the message text from the first status with ValidarPapelRepPlus.
 * Commands come from the ConexaoDao singleton, and errors go to the AcessoBanco handlers, except
 * in InserirStatusPapel, which rethrows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.Common;
namespace BrimeNo.GerenciadorRep.Da
{
    public class StatusPapelDAO : AcessoBanco
    {
        /// <summary>
        /// These constants are TerminalId values. The list-based checks below compare against all
        /// eleven of them (13, 16 to 21, and 26 to 29) to pick the Rep Plus status enum.
        /// </summary>
        private const int INNER_REP_PLUS_LFD = 13;
        private const int INNER_REP_PLUS_DEMO_LFD = 16;
        private const int INNER_REP_PLUS_LC = 17;
        private const int INNER_REP_PLUS_DEMO_LC = 18;
        private const int INNER_REP_PLUS = 19;
        private const int INNER_REP_PLUS_DEMO = 20;
        private const int TASK_INOVA3 = 21;
        /// <summary>
        /// Unlike the other ids, these two are public.
        /// </summary>
        public const int Inner_Rep_Plus_LM = 26;
        public const int Inner_Rep_Plus_Demo_LM = 27;
        private const int TASK_INOVA4_LM = 28;
        private const int TASK_INOVA4_LFD = 29;

        public StatusPapelDAO()
        {

        }

        //Para fazer o relatorio pra saber se tem algum rep sem papel

        #region  PesquisarStatusPapelSemPapel

        public ResultadoStatusImpressora PesquisarStatusPapelSemPapel(Int32 RepId)
        {
            String StrSql = "";
            DbDataReader DbrStatusPapel = null;
            List<ResultadoStatusImpressora> ListEmp = new List<ResultadoStatusImpressora>();

            // A row is returned only when at least one status column equals 0. For a Rep whose
            // statuses are all non-zero, or with no row, the method returns null.
            StrSql = " SELECT RepId, RepDesc, MsgImpressora1, MsgImpressora2, StatusImpressora1, StatusImpressora2, HorarioVerificacao, GrupoId FROM StatusPapel where (StatusImpressora1 = 0 or StatusImpressora2 = 0) and RepId = @RepId";



            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(StrSql))
                {
                    Dbc.Parameters.Add(ValidaInteiro("@RepId", RepId));
                    DbrStatusPapel = this.ExecuteDataReader(Dbc);
                    // Only the first matching row is used. Returning from inside the using and try
                    // blocks still disposes the command and runs the finally block that closes the
                    // reader.
                    if (DbrStatusPapel.Read())
                    {
                        RepBase rep = new RepBase();
                        // The Rep's TerminalId selects the enum pair filled below. For example,
                        // TerminalId 5 fills StatusImpressora1 and StatusImpressora2, while 19
                        // fills StatusImpressoraRepPlus1 and StatusImpressoraRepPlus2. The pair
                        // that is not chosen keeps its default value.
                        Bi.Entidade.RepBase repEntidade = rep.PesquisarRepPorID(DbrStatusPapel.GetInt32(0));

                        ResultadoStatusImpressora StatusEntidade = new ResultadoStatusImpressora();
                        StatusEntidade.RepID = (DbrStatusPapel[0] is System.DBNull ? 0 : DbrStatusPapel.GetInt32(0));
                        StatusEntidade.Rep_desc = (DbrStatusPapel[1] is System.DBNull ? "" : DbrStatusPapel.GetString(1));
                        StatusEntidade.MsgImpressora1 = (DbrStatusPapel[2] is System.DBNull ? "" : DbrStatusPapel.GetString(2));
                        StatusEntidade.MsgImpressora2 = (DbrStatusPapel[3] is System.DBNull ? "" : DbrStatusPapel.GetString(3));

                        //Valida o tipo do terminal, fazendo as devidas validações
                        if (repEntidade.TerminalId < INNER_REP_PLUS_LFD)
                        {
                            //Antiga
                            StatusEntidade.StatusImpressora1 = (Constantes.STATUS_IMPRESSORA)(DbrStatusPapel[4] is System.DBNull ? 3 : DbrStatusPapel.GetInt32(4));
                            // A NULL status column becomes 3 in this legacy branch and 13 in the
                            // Rep Plus branch.
                            StatusEntidade.StatusImpressora2 = (Constantes.STATUS_IMPRESSORA)(DbrStatusPapel[5] is System.DBNull ? 3 : DbrStatusPapel.GetInt32(5));
                        }
                        else
                        {
                            //Rep Plus
                            StatusEntidade.StatusImpressoraRepPlus1 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)(DbrStatusPapel[4] is System.DBNull ? 13 : DbrStatusPapel.GetInt32(4));
                            StatusEntidade.StatusImpressoraRepPlus2 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)(DbrStatusPapel[5] is System.DBNull ? 13 : DbrStatusPapel.GetInt32(5));
                        }

                        StatusEntidade.HorarioVerificacao = (DbrStatusPapel[6] is System.DBNull ? "" : DbrStatusPapel.GetString(6));
                        StatusEntidade.grupoRepId = (DbrStatusPapel[7] is System.DBNull ? 0 : DbrStatusPapel.GetInt32(7));
                        // The process status is set to _SUCESSO for every row that is read,
                        // whatever the printer status values are.
                        StatusEntidade.StatusProcesso = Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA._SUCESSO;

                        return StatusEntidade;
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }
            finally
            {
                if (DbrStatusPapel != null)
                    DbrStatusPapel.Close();
            }
            // This is reached when no row matched, or when an exception was handled and the
            // handler returned.
            return null;
        }

        #endregion

        #region PesquisarStatusPapel
        /// <summary>
        /// Busca na tabela de StatusPapel os dados de RepID , RepDesc e Status, 
        /// trata os dados e retorna um lista com os mesmos
        /// </summary>
        /// <returns></returns>
        public List<ResultadoStatusImpressora> PesquisarStatusPapel()
        {
            String StrSql = "";
            DbDataReader DbrStatusPapel = null;
            List<ResultadoStatusImpressora> ListEmp = new List<ResultadoStatusImpressora>();

            // There is no filter, so every stored status row is returned.
            StrSql = " SELECT RepId, RepDesc, MsgImpressora1, MsgImpressora2, StatusImpressora1, StatusImpressora2, HorarioVerificacao, GrupoId FROM StatusPapel";


            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(StrSql))
                {


                    DbrStatusPapel = this.ExecuteDataReader(Dbc);
                    // Each row triggers its own PesquisarRepPorID call, so N status rows cost N
                    // extra Rep lookups.
                    while (DbrStatusPapel.Read())
                    {
                        RepBase rep = new RepBase();
                        // The Rep id is read here without a DBNull test, before the guarded read
                        // of the same column just below.
                        Bi.Entidade.RepBase repEntidade = rep.PesquisarRepPorID(DbrStatusPapel.GetInt32(0));

                        ResultadoStatusImpressora StatusEntidade = new ResultadoStatusImpressora();
                        StatusEntidade.RepID = (DbrStatusPapel[0] is System.DBNull ? 0 : DbrStatusPapel.GetInt32(0));
                        StatusEntidade.Rep_desc = (DbrStatusPapel[1] is System.DBNull ? "" : DbrStatusPapel.GetString(1));
                        StatusEntidade.MsgImpressora1 = (DbrStatusPapel[2] is System.DBNull ? "" : DbrStatusPapel.GetString(2));
                        StatusEntidade.MsgImpressora2 = (DbrStatusPapel[3] is System.DBNull ? "" : DbrStatusPapel.GetString(3));

                        //Valida o tipo do terminal, fazendo as devidas validações
                        if (repEntidade.TerminalId != INNER_REP_PLUS &&
                            repEntidade.TerminalId != INNER_REP_PLUS_DEMO &&
                            repEntidade.TerminalId != INNER_REP_PLUS_LFD &&
                            repEntidade.TerminalId != INNER_REP_PLUS_DEMO_LFD &&
                            repEntidade.TerminalId != INNER_REP_PLUS_LC &&
                            repEntidade.TerminalId != INNER_REP_PLUS_DEMO_LC &&
                            repEntidade.TerminalId != Inner_Rep_Plus_LM &&
                            repEntidade.TerminalId != Inner_Rep_Plus_Demo_LM &&
                            repEntidade.TerminalId != TASK_INOVA3 &&
                            repEntidade.TerminalId != TASK_INOVA4_LFD &&
                            repEntidade.TerminalId != TASK_INOVA4_LM)
                        {
                            //Antiga
                            StatusEntidade.StatusImpressora1 = (Constantes.STATUS_IMPRESSORA)(DbrStatusPapel[4] is System.DBNull ? 3 : DbrStatusPapel.GetInt32(4));
                            // A NULL column maps to 3 here and to 13 in the Rep Plus branch, the
                            // same defaults as PesquisarStatusPapelSemPapel.
                            StatusEntidade.StatusImpressora2 = (Constantes.STATUS_IMPRESSORA)(DbrStatusPapel[5] is System.DBNull ? 3 : DbrStatusPapel.GetInt32(5));
                        }
                        else
                        {
                            //Rep Plus
                            StatusEntidade.StatusImpressoraRepPlus1 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)(DbrStatusPapel[4] is System.DBNull ? 13 : DbrStatusPapel.GetInt32(4));
                            StatusEntidade.StatusImpressoraRepPlus2 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)(DbrStatusPapel[5] is System.DBNull ? 13 : DbrStatusPapel.GetInt32(5));
                        }

                        StatusEntidade.HorarioVerificacao = (DbrStatusPapel[6] is System.DBNull ? "" : DbrStatusPapel.GetString(6));
                        StatusEntidade.grupoRepId = (DbrStatusPapel[7] is System.DBNull ? 0 : DbrStatusPapel.GetInt32(7));
                        StatusEntidade.StatusProcesso = Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA._SUCESSO;




                        // A new entity is added for each row, so the list can hold several entries
                        // for one Rep if the table has them.
                        ListEmp.Add(StatusEntidade);
                    }

                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }
            finally
            {
                if (DbrStatusPapel != null)
                    DbrStatusPapel.Close();
            }
            // With no rows the list is empty, never null. If an exception was handled partway
            // through, it holds the rows read before the failure.
            return ListEmp;

        }
        #endregion
        #region InserirStatusPapel
        /// <summary>
        /// Converte a bi em sql , mandando inserir no banco.
        /// </summary>
        /// <param name="StatusPapelEnt">Entidade de Status papel</param>
        /// <returns></returns>
        public Int32 InserirStatusPapel(ResultadoStatusImpressora StatusPapelEnt)
        {
            string CmdSql = "";
            int CmdRetorno = 0;
            //Montar instrução sql
            CmdSql = "INSERT INTO StatusPapel (RepId, RepDesc, MsgImpressora1, MsgImpressora2, StatusImpressora1, StatusImpressora2, HorarioVerificacao, DataVerificacao, GrupoId) VALUES(@RepId, @RepDesc, @MsgImpressora1, @MsgImpressora2, @StatusImpressora1, @StatusImpressora2, @HorarioVerificacao, @DataVerificacao, @GrupoId)";

            RepBase repBase = new RepBase();
            // The Rep lookup runs outside the try block. Its exceptions reach the caller directly,
            // just as the rethrowing catch below lets command errors through.
            Bi.Entidade.RepBase repEntidade = repBase.PesquisarRepPorID(StatusPapelEnt.RepID);

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(CmdSql))
                {
                    //Montar o comando sql
                    Dbc.Parameters.Add(ValidaInteiro("@RepId", StatusPapelEnt.RepID));
                    // ValidaString receives 50 as its size argument for every text column in this
                    // insert.
                    Dbc.Parameters.Add(ValidaString("@RepDesc", StatusPapelEnt.Rep_desc, 50));

                    //Valida o tipo do terminal, fazendo as devidas validações
                    if (repEntidade.TerminalId == INNER_REP_PLUS ||
                        repEntidade.TerminalId == INNER_REP_PLUS_DEMO ||
                        repEntidade.TerminalId == INNER_REP_PLUS_LFD ||
                        repEntidade.TerminalId == INNER_REP_PLUS_DEMO_LFD ||
                        repEntidade.TerminalId == INNER_REP_PLUS_LC ||
                        repEntidade.TerminalId == INNER_REP_PLUS_DEMO_LC ||
                        repEntidade.TerminalId == Inner_Rep_Plus_LM ||
                        repEntidade.TerminalId == Inner_Rep_Plus_Demo_LM ||
                        repEntidade.TerminalId == TASK_INOVA3 ||
                        repEntidade.TerminalId == TASK_INOVA4_LM ||
                        repEntidade.TerminalId == TASK_INOVA4_LFD)
                    {
                        //Rep Plus
                        Dbc.Parameters.Add(ValidaObjeto("@MsgImpressora1", ValidarPapelRepPlus((Int32)StatusPapelEnt.StatusImpressoraRepPlus1)));
                        // For Rep Plus terminals the entity's MsgImpressora fields are ignored.
                        // The first message comes from the first status, and the second is a fixed
                        // text. For example, status _SEM_PAPEL stores "Impressora sem papel" with
                        // "Não instalada" beside it.
                        Dbc.Parameters.Add(ValidaString("@MsgImpressora2", "Não instalada", 50));
                        Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora1", (Int32)StatusPapelEnt.StatusImpressoraRepPlus1));
                        // The second Rep Plus status is stored as given, although no message is
                        // derived from it.
                        Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora2", (Int32)StatusPapelEnt.StatusImpressoraRepPlus2));

                    }
                    else
                    {
                        // Antiga
                        Dbc.Parameters.Add(ValidaObjeto("@MsgImpressora1", StatusPapelEnt.MsgImpressora1));
                        // Legacy terminals store both messages and both statuses exactly as the
                        // entity carries them.
                        Dbc.Parameters.Add(ValidaObjeto("@MsgImpressora2", StatusPapelEnt.MsgImpressora2));
                        Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora1", (Int32)StatusPapelEnt.StatusImpressora1));
                        Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora2", (Int32)StatusPapelEnt.StatusImpressora2));

                    }
                    // A null time is replaced by the current time in the current culture's short
                    // format. An empty string is kept as it is.
                    Dbc.Parameters.Add(ValidaString("@HorarioVerificacao", StatusPapelEnt.HorarioVerificacao == null ? System.DateTime.Now.ToShortTimeString() : StatusPapelEnt.HorarioVerificacao, 50));
                    // The date column always gets today's date as short-date text in the current
                    // culture, whatever the entity holds.
                    Dbc.Parameters.Add(ValidaString("@DataVerificacao", System.DateTime.Now.ToShortDateString(), 50));
                    Dbc.Parameters.Add(ValidaInteiro("@GrupoId", StatusPapelEnt.grupoRepId));


                    CmdRetorno = ExecuteNonQuery(Dbc);

                }
            }
            catch
            {

                // A bare throw rethrows the exception with its original stack trace. Unlike the
                // other methods, this one never calls the AcessoBanco handlers.
                throw;

            }


            return CmdRetorno;

        }
        #endregion
        #region InserirListaStatusPapel
        /// <summary>
        /// Converte a lista Bi em uma Sql, posteriormente inserindo a lista completa no  banco.
        /// </summary>
        /// <param name="LstStatusPapelEnt">Lista com entidades de Status de Papel</param>
        /// <returns>Int32 CmdRetorno</returns>
        public Int32 InserirListaStatusPapel(List<ResultadoStatusImpressora> LstStatusPapelEnt)
        {
            // This counter adds up the affected rows from every insert that completes.
            int CmdRetorno = 0;

            //Montar instrução sql
            string CmdSql = "INSERT INTO StatusPapel (RepId, RepDesc, MsgImpressora1, MsgImpressora2, StatusImpressora1, StatusImpressora2, HorarioVerificacao, DataVerificacao, GrupoId) VALUES(@RepId, @RepDesc, @MsgImpressora1, @MsgImpressora2, @StatusImpressora1, @StatusImpressora2, @HorarioVerificacao, @DataVerificacao, @GrupoId)";

            try
            {
                // A null list throws when enumeration starts, and the outer general catch passes
                // that exception to TratarExceptionBase.
                foreach (ResultadoStatusImpressora StatusPapelEnt in LstStatusPapelEnt)
                {
                    RepBase repBase = new RepBase();
                    // One Rep lookup is made per item. It sits outside the inner try, so its
                    // failures end the whole loop through the outer catch.
                    Bi.Entidade.RepBase repEntidade = repBase.PesquisarRepPorID(StatusPapelEnt.RepID);


                    try
                    {


                        using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(CmdSql))
                        {
                            //Montar o comando sql
                            Dbc.Parameters.Add(ValidaInteiro("@RepId", StatusPapelEnt.RepID));
                            Dbc.Parameters.Add(ValidaString("@RepDesc", StatusPapelEnt.Rep_desc, 50));

                            // This branch compares TerminalId with 13 instead of the explicit list
                            // used by InserirStatusPapel. An id such as 14 is written with the Rep
                            // Plus fields here but with the legacy fields there.
                            if (repEntidade.TerminalId >= INNER_REP_PLUS_LFD)
                            {
                                //Rep Plus
                                Dbc.Parameters.Add(ValidaObjeto("@MsgImpressora1", ValidarPapelRepPlus((Int32)StatusPapelEnt.StatusImpressoraRepPlus1)));
                                Dbc.Parameters.Add(ValidaString("@MsgImpressora2", "Não instalada", 50));
                                Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora1", (Int32)StatusPapelEnt.StatusImpressoraRepPlus1));
                                Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora2", (Int32)StatusPapelEnt.StatusImpressoraRepPlus2));
                            }
                            else
                            {
                                // Antiga
                                Dbc.Parameters.Add(ValidaObjeto("@MsgImpressora1", StatusPapelEnt.MsgImpressora1));
                                Dbc.Parameters.Add(ValidaObjeto("@MsgImpressora2", StatusPapelEnt.MsgImpressora2));
                                Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora1", (Int32)StatusPapelEnt.StatusImpressora1));
                                Dbc.Parameters.Add(ValidaInteiro("@StatusImpressora2", (Int32)StatusPapelEnt.StatusImpressora2));

                            }
                            Dbc.Parameters.Add(ValidaString("@HorarioVerificacao", StatusPapelEnt.HorarioVerificacao == null ? System.DateTime.Now.ToShortTimeString() : StatusPapelEnt.HorarioVerificacao, 50));
                            Dbc.Parameters.Add(ValidaString("@DataVerificacao", System.DateTime.Now.ToShortDateString(), 50));
                            Dbc.Parameters.Add(ValidaInteiro("@GrupoId", StatusPapelEnt.grupoRepId));


                            // Counts accumulate across items. For example, inserting three items
                            // where the second raises the ignored error code below returns 2.
                            CmdRetorno += ExecuteNonQuery(Dbc);

                        }
                        // ComitarTransacao is called after each successful insert, before the next
                        // item is processed, and is skipped for an item whose insert threw.
                        ComitarTransacao();

                    }
                    catch (System.Data.OleDb.OleDbException OleDbException)
                    {
                        // Only an OleDbException whose ErrorCode has exactly this value is
                        // swallowed. That item is skipped, and the loop moves on to the next one.
                        if (OleDbException.ErrorCode.ToString() != "-2147467259")
                        {
                            // Any other OLE DB error leaves the loop and reaches the outer catch,
                            // so the items after it are not inserted.
                            throw OleDbException;
                        }
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }

            // The return value is the running total at the point the loop ended, whether it
            // finished normally or stopped on a handled exception.
            return CmdRetorno;


        }
        #endregion

        /// <summary>
        /// Maps a Rep Plus status code to a Portuguese message by casting the int back to the enum.
        /// Any value without a case, including ones the enum does not define, gives "-".
        /// </summary>
        private static string ValidarPapelRepPlus(Int32 status)
        {
            Constantes.STATUS_IMPRESSORA_REP_PLUS statusImpressora = (Constantes.STATUS_IMPRESSORA_REP_PLUS)status;
            switch (statusImpressora)
            {
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._SEM_PAPEL:
                    return "Impressora sem papel";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._NAO_INSTALADA:
                    return "impressora não instalada";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._OCUPADO:
                    return "Impressora Ocupada";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._PAPEL_ENROSCADO:
                    return "Papel Enroscado";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._PAPEL_NIVEL_1:
                    return "Impressora com papel nível 1";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._PAPEL_NIVEL_2:
                    return "Impressora com papel nível 2";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._PAPEL_NIVEL_3:
                    return "Impressora com papel nível 3";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._PAPEL_NIVEL_4:
                    return "Impressora com papel nível 4 (máximo)";
                // Both _USANDO_SCOPE and STATUS_LFD produce the short text "Ocupado", while
                // _OCUPADO produces "Impressora Ocupada".
                case Constantes.STATUS_IMPRESSORA_REP_PLUS._USANDO_SCOPE:
                    return "Ocupado";
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.STATUS_LFD:
                    return "Ocupado";
                default:
                    return "-";
            }
        }

        #region ExcluirStatusPapel
        /// <summary>
        /// Excluir todo o StatusPapel do Rep do banco de dados.
        /// </summary>
        /// <returns>A quantidade de Status excluido</returns>
        public Int32 ExcluirStatusPapel()
        {
            string CmdSql = "";
            int CmdRetorno = 0;
            //Montar instrução sql
            CmdSql = "DELETE FROM StatusPapel";

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(CmdSql))
                {

                    // Every row in StatusPapel is deleted. The return value is the deleted row
                    // count: 0 for an empty table or when an exception was handled.
                    CmdRetorno = ExecuteNonQuery(Dbc);

                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }


            return CmdRetorno;

        }

        /// <summary>
        /// Excluir StatusPapel de um determinado Rep do banco de dados.
        /// </summary>
        /// <returns>A quantidade de Status excluido</returns>
        public Int32 ExcluirStatusPapel(Int32 repId)
        {
            Int32 CmdRetorno = 0;
            //Montar instrução sql
            string CmdSql = "DELETE FROM StatusPapel WHERE RepId = @RepId";

            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(CmdSql))
                {
                    Dbc.Parameters.Add(ValidaInteiro("@RepId", repId));
                    // Only the given Rep's rows are removed. An id with no rows returns 0.
                    CmdRetorno = ExecuteNonQuery(Dbc);

                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }


            return CmdRetorno;

        }
        #endregion

        #region PesquisarStatusPapel
        /// <summary>
        /// Busca na tabela de StatusPapel os dados de RepID , RepDesc e Status de um Rep, 
        /// trata os dados e retorna a entidade com os mesmos
        /// </summary>
        /// <returns></returns>
        public ResultadoStatusImpressora PesquisarStatusPapelById(Int32 repId)
        {
            String StrSql = "";
            DbDataReader DbrStatusPapel = null;
            // The entity is created up front, so a Rep with no row gets an empty entity rather
            // than null, unlike PesquisarStatusPapelSemPapel.
            ResultadoStatusImpressora StatusEntidade = new ResultadoStatusImpressora();

            StrSql = " SELECT RepId, RepDesc, MsgImpressora1, MsgImpressora2, StatusImpressora1, StatusImpressora2, HorarioVerificacao, GrupoId FROM StatusPapel where RepId = @RepId";


            try
            {
                using (DbCommand Dbc = ConexaoDao.getInstance().Provedor.Comando(StrSql))
                {
                    Dbc.Parameters.Add(ValidaInteiro("@RepId", repId));

                    DbrStatusPapel = this.ExecuteDataReader(Dbc);
                    // Every matching row is written into the same object, so when a Rep has
                    // several rows, the values of the last row read win.
                    while (DbrStatusPapel.Read())
                    {
                        RepBase rep = new RepBase();
                        // The Rep is looked up again for each row, although the WHERE clause gives
                        // every row the same RepId.
                        Bi.Entidade.RepBase repEntidade = rep.PesquisarRepPorID(DbrStatusPapel.GetInt32(0));

                        StatusEntidade.RepID = (DbrStatusPapel[0] is System.DBNull ? 0 : DbrStatusPapel.GetInt32(0));
                        StatusEntidade.Rep_desc = (DbrStatusPapel[1] is System.DBNull ? "" : DbrStatusPapel.GetString(1));
                        StatusEntidade.MsgImpressora1 = (DbrStatusPapel[2] is System.DBNull ? "" : DbrStatusPapel.GetString(2));
                        StatusEntidade.MsgImpressora2 = (DbrStatusPapel[3] is System.DBNull ? "" : DbrStatusPapel.GetString(3));

                        //Valida o tipo do terminal, fazendo as devidas validações
                        if (repEntidade.TerminalId != INNER_REP_PLUS &&
                            repEntidade.TerminalId != INNER_REP_PLUS_DEMO &&
                            repEntidade.TerminalId != INNER_REP_PLUS_LFD &&
                            repEntidade.TerminalId != INNER_REP_PLUS_DEMO_LFD &&
                            repEntidade.TerminalId != INNER_REP_PLUS_LC &&
                            repEntidade.TerminalId != INNER_REP_PLUS_DEMO_LC &&
                            repEntidade.TerminalId != Inner_Rep_Plus_LM &&
                            repEntidade.TerminalId != Inner_Rep_Plus_Demo_LM &&
                            repEntidade.TerminalId != TASK_INOVA3 &&
                            repEntidade.TerminalId != TASK_INOVA4_LM &&
                            repEntidade.TerminalId != TASK_INOVA4_LFD)
                        {
                            //Antiga
                            StatusEntidade.StatusImpressora1 = (Constantes.STATUS_IMPRESSORA)(DbrStatusPapel[4] is System.DBNull ? 3 : DbrStatusPapel.GetInt32(4));
                            // NULL maps to 3 here and to 13 in the Rep Plus branch. Only the pair
                            // chosen by TerminalId is overwritten on each row.
                            StatusEntidade.StatusImpressora2 = (Constantes.STATUS_IMPRESSORA)(DbrStatusPapel[5] is System.DBNull ? 3 : DbrStatusPapel.GetInt32(5));
                        }
                        else
                        {
                            //Rep Plus
                            StatusEntidade.StatusImpressoraRepPlus1 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)(DbrStatusPapel[4] is System.DBNull ? 13 : DbrStatusPapel.GetInt32(4));
                            StatusEntidade.StatusImpressoraRepPlus2 = (Constantes.STATUS_IMPRESSORA_REP_PLUS)(DbrStatusPapel[5] is System.DBNull ? 13 : DbrStatusPapel.GetInt32(5));
                        }

                        StatusEntidade.HorarioVerificacao = (DbrStatusPapel[6] is System.DBNull ? "" : DbrStatusPapel.GetString(6));
                        StatusEntidade.grupoRepId = (DbrStatusPapel[7] is System.DBNull ? 0 : DbrStatusPapel.GetInt32(7));
                        StatusEntidade.StatusProcesso = Constantes.STATUS_PROCESSO_VERIFICA_IMPRESSORA._SUCESSO;
                    }

                }
            }
            catch (System.Data.OleDb.OleDbException OleDbException)
            {
                this.TratarOleExcepTion(OleDbException);
            }
            catch (Exception ErroBase)
            {
                this.TratarExceptionBase(ErroBase);
            }
            finally
            {
                if (DbrStatusPapel != null)
                    DbrStatusPapel.Close();
            }
            // The same object is returned whether zero, one or many rows were read, and also after
            // a handled exception.
            return StatusEntidade;

        }
        #endregion
    }
}
