/*
 * Reads and writes the database tables behind REP collection: the posMem and ultimoNSR pointer
 * columns of Rep, the RepAFD rows that tie a rep to its collection table, the shared ColetaAFD
 * table, and the per-rep tables whose records feed custom files. Each method builds a command
 * through ConexaoDao's provider, binds values with the inherited ValidaInteiro and ValidaString,
 * runs it with ExecuteNonQuery or ExecuteDataReader, and then either passes errors to the
 * inherited handlers or swallows them. Schema methods such as CriaColunasRepColetaAFD,
 * CriaTabelaColetaAFD and ApagaECriaTabelaREPAFD must run before the updates and reads that use
 * the columns and tables they create. Two list lookups read all rows first and then keep only the
 * rows whose table ExisteTabelaREPAFD finds. For custom files, MontarPesquisaRepCustomizado
 * assembles a UNION query over the linked tables, PesquisarArquivoCustomizado maps its rows, and
 * ProcessaArquivoCustomizado marks rows as processed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// This data-access class has the same name as the entity GerenciadorRep.Bi.Entidade.RepAFD
    /// that it takes and returns, which is why each signature spells out the entity's full
    /// namespace. All database work goes through members inherited from AcessoBanco.
    /// </summary>
    public class RepAFD : AcessoBanco
    {
     
        #region Construtor
        /// <summary>
        /// The constructor does nothing and the class declares no fields, so each method depends
        /// only on its arguments and on the database.
        /// </summary>
        public RepAFD()
        { 
         
        }
        #endregion


        #region MetodosConsulta 


        /// <summary>
        /// Returns true when the Rep row for _repAFD.repID holds a serial equal to _serialNoREP. It
        /// returns false when no row matches, when the serial differs, or when an exception reaches
        /// a handler that returns.
        /// </summary>
        public Boolean VerificaSerialREP(GerenciadorRep.Bi.Entidade.RepAFD _repAFD, String _serialNoREP)
        {
            DbDataReader oDataReader = null;
            Boolean valoResult = false;

            // Only repID is read from the entity; its other properties play no part in this check.
            String sSQL = @"SELECT serial FROM Rep where repId = @repId";
            try
            {
                 // Locks on this instance, the same monitor PesquisarRegistroRepAFD takes, so
                 // those two reads do not overlap on a shared instance. The other methods in the
                 // class take no lock.
                 lock (this)
                {
                    using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                    {
                        oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));

                        oDataReader = ExecuteDataReader(oDbCommand);

                        // Every returned row is checked, so the result is true if any row matches.
                        // String.Equals compares ordinally and is case-sensitive, so "ab12" and
                        // "AB12" count as different serials.
                        while (oDataReader.Read())
                        {
                            // A DBNull serial becomes an empty string instead of going to
                            // GetString, which would throw on a null column.
                            String _strSerial = (oDataReader[0] is DBNull) ? "" : oDataReader.GetString(0);

                            if (_strSerial.Equals(_serialNoREP))
                            {
                                valoResult = true;
                            }
                        }
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                // Whether the handler rethrows is decided in the base class; if it returns,
                // execution continues and the method returns false.
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {

                // The reader is closed here rather than by the using block, which disposes only
                // the command. The null check covers failures that happen before ExecuteDataReader
                // returned.
                if (oDataReader != null) { oDataReader.Close(); }

            }
            return valoResult;
        }

        /// <summary>
        /// Writes _serialNoREP into the serial column of the Rep row with _repAFD.repID. It returns
        /// the count from ExecuteNonQuery: 1 for one matching rep, and 0 when the id is absent or
        /// when a handler returns after an error.
        /// </summary>
        public Int32 AtualizarSerialREP(GerenciadorRep.Bi.Entidade.RepAFD _repAFD,  string _serialNoREP)
        {
            Int32 valoResult = 0;

            // Parameters below are added in the order their placeholders appear in this text; keep
            // that order when editing, in case the provider binds by position.
            String sSQL = "UPDATE rep set serial  = @serial " +
                         " WHERE repId = @repId ";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaString("@serial", _serialNoREP, 17));
                    // repId goes through ValidaInteiro after the serial, which was given 17 as its
                    // length argument to ValidaString.
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));

                    valoResult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // No reader is opened, so there is no finally block; the using block disposes the
            // command on every path.
            return valoResult; 
        }

        /// <summary>
        /// Inserir os registros para o tratamento
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>

        public Boolean InserirRegistroRepAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Inserts one RepAFD row linking repID to nomeTabela and returns true only when
            // ExecuteNonQuery reports at least one row. RepAFDId is not sent, so the database
            // assigns it; a handled exception leaves the result false.
            int iReg = 0;
            bool blResult = false;
            String sSQL = "INSERT INTO RepAFD (repId,nomeTabela) " +
                          "VALUES(@repId,@nomeTabela)";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaInteiro("@repID", _repAFD.repID));
                    // nomeTabela is sent with 10 as its length argument, the same value
                    // AtualizarRegistroRepAFD and InsereListaRepAFD use for this column.
                    oDbCommand.Parameters.Add(ValidaString("@nomeTabela", _repAFD.nomeTabela, 10));
                    iReg = ExecuteNonQuery(oDbCommand);
                }
                // If ExecuteNonQuery threw, control jumps into a catch and never reaches this
                // test, so blResult stays false.
                if (iReg > 0)
                {
                    blResult = true;
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return blResult;
        }
        /// <summary>
        /// Atualiza o rsg da tabela Rep
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public bool AtualizarRegistroRepColetaAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Writes posMem and ultimoNSR for one rep and returns true when at least one Rep row
            // changed. It runs the same UPDATE as AtualizarUltimaMemoriaNsrTabelaREP; the
            // difference is that errors here go to the base-class handlers instead of becoming
            // false.
            int _inreg; // quantidade de registros afetados

            string sSQL = "";

            bool boResult = false; // retornar se o registro foi inserido

            // posMem and ultimoNSR exist only after CriaColunasRepColetaAFD has run; before that,
            // this statement fails and the handlers receive the error.
            sSQL = "UPDATE Rep SET posMem = @posMem," +
                             "ultimoNSR = @ultimoNSR WHERE repID = @repId";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // posMem is passed with 15 as its length argument, matching the varchar(15)
                    // that CriaColunasRepColetaAFD creates. The reset pattern "000 000 000 000" is
                    // four groups of three digits plus three spaces, 15 characters in all.
                    oDbCommand.Parameters.Add(ValidaString("@posMem", _repAFD.posMem, 15));
                    oDbCommand.Parameters.Add(ValidaInteiro("@ultimoNSR", _repAFD.ultimoNSR));
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));
                    _inreg = ExecuteNonQuery(oDbCommand);


                    if (_inreg > 0)
                    {
                        boResult = true;
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            return boResult;
        }
        /// <summary>
        /// Verifica a existencia do aquivo de coleta do repAFD
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public bool ExisteTabelaREPAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Tests whether the table named by nomeTabela exists by running a select on its nsr
            // column. True means the command executed and false means an exception occurred; no
            // rows are read, so an empty table still counts as existing.
            DbDataReader oDataReader = null;

            bool blresult = false; // indica a existencia da tabela no banco de dados
            string nomeTabela = _repAFD.nomeTabela; // nomeda tabela a ser consultada
            // The table name is placed directly into the SQL text because identifiers cannot be
            // bound as parameters. A table without an nsr column, or an empty or null name, makes
            // the statement fail and yields false, the same as a missing table.
            string sSQL = "Select nsr FROM " + nomeTabela; // instrucao sql a ser executada
            
            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    blresult = true;
                }
            }
            catch (Exception)
            {
                // Every exception lands here without reaching the handlers, because a failure is
                // the expected answer for an absent table; PesquisarRegistrosRepAFD and
                // RecuperaListaRepAFD use this to filter their rows.
                blresult = false;
            }
            finally
            {

                if (oDataReader != null) { oDataReader.Close(); }

            }
            return blresult;
        }
        /// <summary>
        /// Exclui ou apaga a tabela AFD
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public bool ExcluirTabelaREPAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Drops the table named by nomeTabela and returns true if the statement ran without
            // error. A table that does not exist gives false with no error reported; the rows of a
            // dropped table are gone.
            DbDataReader oDataReader = null;

            bool blresult = false; // indica a exclusao da tabela no banco de dados
            string nomeTabela = _repAFD.nomeTabela; // nomeda tabela a ser consultada
            string sSQL = "DROP TABLE " + nomeTabela; // instrucao sql a ser executada

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    blresult = true;
                }
            }
            catch
            {
                blresult = false;
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            return blresult;
        }

        /// <summary>
        /// Removes every row from RepAFD for all reps. The result is true whenever the statement
        /// runs, including when the table was already empty; only an exception gives false.
        /// </summary>
        public bool ExcluirTodosRegistrosRepAFD()
        {
            DbDataReader oDataReader = null;

            bool blreturn = false; // indica a exclusao todos os registros da tabela RepAFD

            string sSQL = "DELETE FROM REPAFD"; // instrucao sql a ser executada

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    blreturn = true;
                }
            }
            catch
            {
                blreturn = false;
            }
            finally
            {

                if (oDataReader != null)
                { oDataReader.Close(); }
            }

            return blreturn;
        }

        /// <summary>
        /// Atualizar a ultima posicao recuperada da memoria REP para a tabela REP
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public bool AtualizarUltimaMemoriaNsrTabelaREP(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Saves one rep's last memory position and last NSR into Rep. It returns true when a
            // row changed, and false both for an unknown repId and for any exception, which is
            // swallowed without reaching the handlers.
            string sSQL = "";
            int iReg = 0; // quantidade de registros afetados

            sSQL = "UPDATE REP Set posMem = @posMem,ultimoNSR = @ultimoNSR " +
                   "WHERE repId = @RepID";

            try
            {
                // cria o comando
                using (DbCommand oDbComm = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbComm.Parameters.Add(ValidaString("@posMem", _repAFD.posMem, 15));
                    oDbComm.Parameters.Add(ValidaInteiro("@ultimoNSR", _repAFD.ultimoNSR));
                    oDbComm.Parameters.Add(ValidaInteiro("@RepId", _repAFD.repID));
                    iReg = ExecuteNonQuery(oDbComm);

                    // Returning from inside the using block still disposes the command before the
                    // method exits.
                    if (iReg > 0) { return true; }else{ return false; }
                }
            }
            catch
            {
                return false;
            }
        }

         /// <summary>
        /// Criar a tabela ColetaAFD para tratamento de multi coleta
        /// </summary>
        /// <returns></returns>
        public bool CriaTabelaColetaAFD()
        {
            // The CREATE statement comes from the provider's CriarTabelaColetaAFD, so the table
            // layout is defined by the active provider, not by this class.
            DbDataReader oDataReader = null;

            bool blResult = false; // indica a criacao da tabela no banco de dados

            string sSQL = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.CriarTabelaColetaAFD(); // instrucao sql a ser executada

            try
            {
                using (DbCommand oDbCommand = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // The result is true only when ExecuteNonQuery reports a count above zero; any
                    // exception gives false.
                    blResult = ExecuteNonQuery(oDbCommand) > 0;
                }

            }
            catch
            {
                blResult = false;
            }
            finally
            {

                if (oDataReader != null) { oDataReader.Close(); }

            }

            return blResult;
        }
        

        /// <summary>
        /// Adds the posMem and ultimoNSR columns to Rep and then sets ultimoNSR to 0 for every rep.
        /// Each of the three steps has its own try, so a column that already exists does not stop
        /// the remaining steps, and the method can be called again.
        /// </summary>
        public void CriaColunasRepColetaAFD()
        {
            String _strSql = "ALTER TABLE Rep ADD COLUMN  posMem varchar(15) null";

            try
            {
                using (DbCommand _oCommand = ConexaoDao.getInstance().Provedor.Comando(_strSql)) 
                {
                    ExecuteNonQuery(_oCommand);
                } 
            }
            catch
            {
                // mesmo que gere erro, deve-se continuar em frente
            }

            try
            {
                // ultimoNSR is added as a nullable integer. The readers in this class map a null
                // value to 0, but the next step stores 0 in the column explicitly.
                _strSql = "ALTER TABLE Rep ADD COLUMN ultimoNSR Integer null";

                using (DbCommand _oCommand = ConexaoDao.getInstance().Provedor.Comando(_strSql))
                {
                    ExecuteNonQuery(_oCommand);
                } 
            }
            catch
            {
                // mesmo que gere erro, deve-se continuar em frente
            }

            try
            {
                // como o campo foi criado sem valor padrão ele fica setado como nulo 
                // o que pode gerar problemas de falta de sequência. Logo ele é setado
                // como zero, o que não gera problemas de sequência.

                _strSql = "UPDATE Rep SET ultimoNSR = 0";

                // The UPDATE it runs has no WHERE clause and executes on every call, so calling
                // this method again resets ultimoNSR to 0 for all reps and discards stored
                // positions.
                using (DbCommand _oCommand = ConexaoDao.getInstance().Provedor.Comando(_strSql))
                {
                    ExecuteNonQuery(_oCommand);
                }
            }
            catch
            {
                // mesmo que gere erro, deve-se continuar em frente
            }
            
        }

        /// <summary>
        /// Excluir colunas da tabela REP no campo da coleta
        /// </summary>
        public void ExcluirColunasRepColetaAFD()
        {
            // Removes posMem and ultimoNSR from Rep, reversing CriaColunasRepColetaAFD. Each drop
            // is independent and its errors are ignored, so one column already being missing does
            // not prevent the other from being dropped.
            DbDataReader oDataReader = null;

            String _strSql = "ALTER TABLE Rep DROP COLUMN posMem ";

            try
            {
                using (DbCommand _oCommand = ConexaoDao.getInstance().Provedor.Comando(_strSql))
                {
                    oDataReader = ExecuteDataReader(_oCommand);
                } 
            }
            catch
            {
                // mesmo que gere erro, deve-se continuar em frente
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            // The reader variable is reused; the first finally block has already closed it if it
            // was opened, and it is assigned again below.
            _strSql = "ALTER TABLE Rep DROP COLUMN ultimoNSR";
            try
            {
                using (DbCommand _oCommand = ConexaoDao.getInstance().Provedor.Comando(_strSql))
                {
                    oDataReader = ExecuteDataReader(_oCommand);
                } 
            }
            catch
            {
                // mesmo que gere erro, deve-se continuar em frente
            }
            finally
            {
                if (oDataReader != null)
                {
                    oDataReader.Close();
                }
            }
        }


        /// <summary>
        /// Exclui a tabela de coleta REP
        /// </summary>
        public void ExcluirTabelaColetaAFD()
        {

            // Drops the ColetaAFD table. Errors are ignored, so calling this when the table does
            // not exist has no visible effect.
            DbDataReader oDataReader = null;

            String _strSql = "DROP TABLE ColetaAFD ";

            try
            {
                DbCommand _oCommand = ConexaoDao.getInstance().Provedor.Comando(_strSql);
                oDataReader = ExecuteDataReader(_oCommand);
            }
            catch
            {
                // mesmo que gere erro, deve-se continuar em frente
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }
        }

        /// <summary>
        /// Retorna o RepAFD para o processo de tratamento
        /// NOTA: as informações da memória não se referem a tabela RepAFD, e sim a tabela REP.
        /// A tabela usada nesta pesquisa é a tabela Rep; trata-se de um método somente para
        /// a coleta de AFD.
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public GerenciadorRep.Bi.Entidade.RepAFD PesquisarRegistroRepColetaAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Builds an entity from the Rep row for _repAFD.repID only. A new object is returned
            // in every case; when no row matches, or a handler returns after an error, its fields
            // keep the entity's defaults.
            DbDataReader oDataReader = null;
            GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD = new GerenciadorRep.Bi.Entidade.RepAFD();

            String sSQL = " SELECT repId,posMem ,ultimoNSR ,envioNSR  FROM  Rep " +
                           "WHERE repId = @repId ";
            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    //define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));

                    oDataReader = ExecuteDataReader(oDbCommand);

                    // Only the first row is read, on the expectation that repId selects a single
                    // rep.
                    if (oDataReader.Read())
                    {
                        // No RepAFD row is read, so RepAFDId is set to 0 and nomeTabela to the
                        // fixed name "ColetaAFD". Callers therefore get the shared collection
                        // table rather than a per-rep table.
                        _objrepAFD.RepAFDId = 0;
                        _objrepAFD.repID = (oDataReader[0] is DBNull) ? 0 : oDataReader.GetInt32(0);
                        _objrepAFD.nomeTabela = "ColetaAFD";
                        // Null columns become "" or 0 so callers can compare and format the values
                        // without null checks. For example, a rep whose columns were just added
                        // has a null posMem, which is returned here as "".
                        _objrepAFD.posMem = (oDataReader[1] is DBNull) ? "" : oDataReader.GetString(1);
                        _objrepAFD.ultimoNSR =(oDataReader[2] is DBNull) ? 0 : oDataReader.GetInt32(2);
                        _objrepAFD.envioNSR = (oDataReader[3] is DBNull) ? 0 : oDataReader.GetInt32(3);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }
            
            return _objrepAFD;
        }

        /// <summary>
        /// Apaga todos os registros da tabela de coleta AFD
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public Int32 ExcluirRegistrosColetaAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD) 
        {
            // Deletes one rep's rows from ColetaAFD and returns how many were removed, 0 when that
            // rep had none.
            DbDataReader oDataReader = null;

            int valoResult = 0;

            String sSQL = "DELETE FROM ColetaAFD WHERE repId = @repId ";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));
                    valoResult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {

                if (oDataReader != null) { oDataReader.Close(); }

            }
            return valoResult;

        }

        /// <summary>
        /// Zera o ponteiro do NSR da REP informada. Da Coleta com AFD
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public Int32 ZerarNsrColetaAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Resets one rep's collection pointer: posMem becomes the all-zero pattern and
            // ultimoNsr becomes 0. It returns the number of rows updated, 1 for an existing rep
            // and 0 otherwise.
            DbDataReader oDataReader = null;

            int valoResult = 0;

            String sSQL = "UPDATE Rep Set posMem = @posMem,ultimoNsr = 0 WHERE repId = @repId ";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaString("@posMem", "000 000 000 000", 16));
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));
                    valoResult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {

                if (oDataReader != null) { oDataReader.Close(); }

            }

            return valoResult;
        }


        /// <summary>
        /// Zerar Nsr de todos os reps.
        /// </summary>
        /// <returns></returns>
        public Int32 ZerarNsrTodosReps()
        {
            // Applies the same reset as ZerarNsrColetaAFD but without a WHERE clause, so every Rep
            // row changes. The return value is the number of reps reset, for example 5 for a table
            // of five reps.
            DbDataReader oDataReader = null;

            int valoResult = 0;

            String sSQL = "UPDATE Rep Set posMem = @posMem,ultimoNsr = 0";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    oDbCommand.Parameters.Add(ValidaString("@posMem", "000 000 000 000", 16));

                    valoResult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            return valoResult; 
        }

        /// <summary>
        /// Recupera a posição atual do ponteiro da REP
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public GerenciadorRep.Bi.Entidade.RepAFD PesquisarRegistroRepAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Reads a rep's RepAFD row joined to its Rep row, so the entity carries both the
            // collection table name and the fields posMem, ultimoNSR and envioNSR. When the rep
            // has no RepAFD row, the inner join returns nothing and an entity with default fields
            // comes back.
            DbDataReader oDataReader = null;
            GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD = new GerenciadorRep.Bi.Entidade.RepAFD();

            String sSQL = " SELECT repAFDId, RepAFD.repId, nomeTabela, posMem , ultimoNSR, " +
                          " envioNSR  FROM  RepAFD INNER JOIN REP on RepAFD.RepID = rep.RepId WHERE RepAFD.repId = @repId ";
            try
            {
                // Takes the same instance lock as VerificaSerialREP.
                lock (this)
                {
                    // cria o comando
                    using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                    {
                        // define os parâmetros do comando
                        oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));

                        oDataReader = ExecuteDataReader(oDbCommand);

                        // Only the first joined row is used. If a rep has several RepAFD rows,
                        // which one comes first depends on the database, since the query has no
                        // ORDER BY.
                        if (oDataReader.Read())
                        {
                            _objrepAFD.RepAFDId = (oDataReader[0] is DBNull) ? 0 : oDataReader.GetInt32(0);
                            _objrepAFD.repID = (oDataReader[1] is DBNull) ? 0 : oDataReader.GetInt32(1);
                            _objrepAFD.nomeTabela = (oDataReader[2] is DBNull) ? "" : oDataReader.GetString(2);
                            _objrepAFD.posMem = (oDataReader[3] is DBNull) ? "" : oDataReader.GetString(3);
                            _objrepAFD.ultimoNSR = (oDataReader[4] is DBNull) ? 0 : oDataReader.GetInt32(4);
                            _objrepAFD.envioNSR = (oDataReader[5] is DBNull) ? 0 : oDataReader.GetInt32(5);
                                
                        }
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }
           
            return _objrepAFD;
        }

        /// <summary>
        /// Retorna uma lista com todos os registros da tabela RepAFD cuja tabela de coleta existe
        /// </summary>
        /// <returns></returns>
        public List<GerenciadorRep.Bi.Entidade.RepAFD> PesquisarRegistrosRepAFD()
        {
            // Returns the RepAFD rows joined to Rep whose collection table exists. It reads all
            // rows into a temporary list, then calls ExisteTabelaREPAFD once per row; for example,
            // three rows where one table was dropped yield a list of two.
            String _strSQL = "";
            DbDataReader oDataReader = null;
            List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDLista = new List<GerenciadorRep.Bi.Entidade.RepAFD>();
            List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDListaResult = new List<GerenciadorRep.Bi.Entidade.RepAFD>();

            // envioNSR is not selected, so entities in this list keep the default value for it.
            _strSQL = " SELECT repAFDId, RepAFD.repId, nomeTabela, posMem , ultimoNSR "+
                      " FROM  RepAFD INNER JOIN REP on RepAFD.repID = REP.RepID ";
            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    while (oDataReader.Read())
                    {
                        GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD = new GerenciadorRep.Bi.Entidade.RepAFD();

                        _objrepAFD.RepAFDId = (oDataReader[0] is DBNull) ? 0 : oDataReader.GetInt32(0);
                        _objrepAFD.repID = (oDataReader[1] is DBNull) ? 0 : oDataReader.GetInt32(1);
                        _objrepAFD.nomeTabela = (oDataReader[2] is DBNull) ? "" : oDataReader.GetString(2);
                        _objrepAFD.posMem = (oDataReader[3] is DBNull) ? "" : oDataReader.GetString(3);
                        _objrepAFD.ultimoNSR = (oDataReader[4] is DBNull) ? 0 : oDataReader.GetInt32(4);

                        _objrepAFDLista.Add(_objrepAFD);
                    }
                }

                if (oDataReader != null) { oDataReader.Close(); }

                foreach (GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD in _objrepAFDLista)
                {
                    if (ExisteTabelaREPAFD(_objrepAFD))
                    {
                        _objrepAFDListaResult.Add(_objrepAFD);
                    }
                }


            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                // This second close covers an exception raised while reading, which skips the
                // early close above.
                if (oDataReader != null) 
                { 
                    oDataReader.Close(); 
                }
            }

            return _objrepAFDListaResult;
        }

        /// <summary>
        /// Recuperar os registros de arquivos customizados
        /// 
        /// NOTA: Sempre usa arquivos do tipo afd, mais o mesmo pode ser usado para futuros arquivos.
        /// </summary>
        /// <returns>Registros do arquivo</returns>
        public List<ArquivoCustomizadoEnt> PesquisarArquivoCustomizado(int arquivoID)
        {
            // Returns the records of custom file arquivoID, taken from the collection tables of
            // every rep linked to that file. MontarPesquisaRepCustomizado assembles the SQL text,
            // and each result row becomes one ArquivoCustomizadoEnt.
            StringBuilder novaString = new StringBuilder();

            DbDataReader oDataReader = null;
            List<ArquivoCustomizadoEnt> _listresult = new List<ArquivoCustomizadoEnt>();

            // montar aqui o sql
            novaString = MontarPesquisaRepCustomizado(arquivoID);

            try
            {
                // When no table is linked to the file, the builder comes back empty and the
                // command receives that empty text.
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(novaString.ToString()))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    while (oDataReader.Read())
                    {
                        ArquivoCustomizadoEnt _entity = new ArquivoCustomizadoEnt();
                        // Columns are read by position and must follow the select list in
                        // MontarPesquisaRepCustomizado: NSR, Matricula, Pis, Ano, Mes, Dia, Hora,
                        // Minuto, Relogio, Fabrica, Empresa, Tabela. A null Matricula becomes "0",
                        // while other null strings become "".
                        _entity.NSR =  (oDataReader.GetValue(0) is DBNull) ? 0 :  oDataReader.GetInt32(0);
                        _entity.Matricula = (oDataReader.GetValue(1) is DBNull) ? "0" : oDataReader.GetString(1);
                        _entity.Pis = (oDataReader.GetValue(2) is DBNull) ? "" : oDataReader.GetString(2);
                        // The date is rebuilt from the year, month, day, hour and minute
                        // substrings with seconds set to 0; Convert.ToInt32 turns text such as
                        // "07" into 7. These parts have no DBNull check, so a null or non-numeric
                        // part throws; if the handlers then return, only the rows mapped before it
                        // come back.
                        _entity.DataRegistro = new DateTime(Convert.ToInt32(oDataReader.GetValue(3)),
                                                            Convert.ToInt32(oDataReader.GetValue(4)),
                                                            Convert.ToInt32(oDataReader.GetValue(5)),
                                                            Convert.ToInt32(oDataReader.GetValue(6)),
                                                            Convert.ToInt32(oDataReader.GetValue(7)),
                                                            0);
                        _entity.Relogio = (oDataReader.GetValue(8) is DBNull) ? "" : oDataReader.GetString(8);
                        _entity.Fabrica = (oDataReader.GetValue(9) is DBNull) ? "" : oDataReader.GetString(9);
                        // Empresa goes through Convert.ToInt32 instead of GetInt32, so any numeric
                        // column type is accepted.
                        _entity.Empresa = (oDataReader.GetValue(10) is DBNull) ? 0 : Convert.ToInt32(oDataReader.GetValue(10));
                        // Tabela is the table name written into the query as a literal, so each
                        // record knows which table it came from; ProcessaArquivoCustomizado uses
                        // it to mark rows in that table.
                        _entity.Tabela = (oDataReader.GetValue(11) is DBNull) ? "" : oDataReader.GetString(11);

                        _listresult.Add(_entity);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            return _listresult;
        }

        /// <summary>
        /// Works like the one-argument overload, but the SQL limits rows to dataRegistro between
        /// inicio and fim instead of filtering on processado, so records already processed are
        /// included.
        /// </summary>
        public List<ArquivoCustomizadoEnt> PesquisarArquivoCustomizado(int arquivoID, DateTime inicio ,DateTime fim)
        {
            StringBuilder novaString = new StringBuilder();

            DbDataReader oDataReader = null;
            List<ArquivoCustomizadoEnt> _listresult = new List<ArquivoCustomizadoEnt>();

            // montar aqui o sql
            novaString = MontarPesquisaRepCustomizado(arquivoID,inicio,fim);

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(novaString.ToString()))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    while (oDataReader.Read())
                    {
                        ArquivoCustomizadoEnt _entity = new ArquivoCustomizadoEnt();
                        // Column order and null handling are identical to the other overload;
                        // change both together.
                        _entity.NSR = (oDataReader.GetValue(0) is DBNull) ? 0 : oDataReader.GetInt32(0);
                        _entity.Matricula = (oDataReader.GetValue(1) is DBNull) ? "0" : oDataReader.GetString(1);
                        _entity.Pis = (oDataReader.GetValue(2) is DBNull) ? "" : oDataReader.GetString(2);
                        _entity.DataRegistro = new DateTime(Convert.ToInt32(oDataReader.GetValue(3)),
                                                            Convert.ToInt32(oDataReader.GetValue(4)),
                                                            Convert.ToInt32(oDataReader.GetValue(5)),
                                                            Convert.ToInt32(oDataReader.GetValue(6)),
                                                            Convert.ToInt32(oDataReader.GetValue(7)),
                                                            0);
                        _entity.Relogio = (oDataReader.GetValue(8) is DBNull) ? "" : oDataReader.GetString(8);
                        _entity.Fabrica = (oDataReader.GetValue(9) is DBNull) ? "" : oDataReader.GetString(9);
                        _entity.Empresa = (oDataReader.GetValue(10) is DBNull) ? 0 : Convert.ToInt32(oDataReader.GetValue(10));
                        _entity.Tabela = (oDataReader.GetValue(11) is DBNull) ? "" : oDataReader.GetString(11);

                        _listresult.Add(_entity);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            return _listresult;
        }

        /// <summary>
        /// Returns the collection table names of the reps linked to file arquivo through
        /// RepsArquivo. The rep id is selected but only column 0 is read, and it is read with
        /// GetString, so a null nomeTabela throws.
        /// </summary>
        public List<string> ListarTabelasRepAfdArquivo(int arquivo)
        {
            List<string> lstTabelsaRetorno = new List<string>();

            string _strSQL = "";

            DbDataReader oDataReader = null;

            List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDLista = new List<GerenciadorRep.Bi.Entidade.RepAFD>();

            _strSQL = "SELECT nomeTabela,  rep.RepId " +
                      "  FROM RepAFD INNER JOIN REP on RepAFD.RepID = rep.RepId " +
                      "WHERE RepAFD.repId in ";
            
            _strSQL += " (Select RepID from RepsArquivo Where ArquivoBilheteID = @Arquivo)";

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDbCommand.Parameters.Add(ValidaInteiro("@Arquivo", arquivo));

                    oDataReader = ExecuteDataReader(oDbCommand);

                    while (oDataReader.Read())
                    {
                        lstTabelsaRetorno.Add(oDataReader.GetString(0));
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            finally
            {
                if (oDataReader != null)
                {
                    oDataReader.Close();
                }
            }

            return lstTabelsaRetorno;
        }


        /// <summary>
        /// Montar a string de consulta para a tabela das reps
        /// </summary>
        /// <returns></returns>
        private StringBuilder MontarPesquisaRepCustomizado(int arquivoID)
        {
            // Builds the full query for a custom file. It first reads the table name and rep id of
            // each rep linked to arquivoID, then formats one select per table and joins them with
            // UNION. The command here runs only to fetch those pairs; PesquisarArquivoCustomizado
            // runs the returned text later.
            StringBuilder _strsql = new StringBuilder();

            string _strSQL = "";

          DbDataReader oDataReader = null;

          List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDLista = new List<GerenciadorRep.Bi.Entidade.RepAFD>();

          _strSQL = "SELECT nomeTabela,  rep.RepId " +
                    "  FROM RepAFD INNER JOIN REP on RepAFD.RepID = rep.RepId " +
                    "WHERE RepAFD.repId in ";
          _strSQL += " (Select RepID from RepsArquivo Where ArquivoBilheteID = @Arquivo)";

          // In this template {0} is the collection table, quoted once to become the Tabela column,
          // and {1} is the rep id. It keeps type-3 records with a Matricula and with processado
          // null or not 1, and finds the employee by PIS. The 1-based substrings of dadosRegistro
          // are day 11-12, month 13-14, year 15-18, hour 19-20, minute 21-22 and PIS 24-34.
          string _base = "Select NSR, Matricula, "+
                         " substring(dadosRegistro, 24, 11) Pis, "+
                         " substring(dadosRegistro, 15, 4) as Ano, "+
                         " substring(dadosRegistro, 13, 2) As Mes, "+
                         " substring(dadosRegistro, 11, 2) as Dia, "+
                         " substring(dadosRegistro, 19, 2) as Hora, "+
                         " substring(dadosRegistro, 21, 2) as Minuto, "+
                         " Rep.Descricao as Relogio, Local as Fabrica, Empresa,"+
                         " '{0}' as Tabela, dataRegistro from {0}" +
                         " Inner Join Empregado " +
                         " On Empregado.Pis = substring(dadosRegistro, 24, 11) " +
                         " , "+
                         " Rep " +
                         " Inner Join dbo.RepConfiguracaoGeral " +
                         " On Rep.Repid = RepConfiguracaoGeral.RepId " +
                         " Inner Join dbo.ConfiguracaoGeral " +
                         " On ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId " +
                         " Inner Join Empregador " +
                         " On Rep.EmpregadorID = Empregador.EmpregadorID " +
                         " Where (processado is null or processado <> 1) And Rep.RepId = {1} and " +
                         " TipoRegistro = 3 And  " +
                         " not Matricula is null ";

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDbCommand.Parameters.Add(ValidaInteiro("@Arquivo", arquivoID));

                    oDataReader = ExecuteDataReader(oDbCommand);

                    // Each row adds one select. For example, rows (AFD_0001, 1) and (AFD_0002, 2)
                    // produce "Select ... from AFD_0001 ... Rep.RepId = 1 ... Union Select ...
                    // from AFD_0002 ... Rep.RepId = 2 ... order by dataRegistro".
                    while (oDataReader.Read())
                    {
                        string _strTabela = oDataReader.GetString(0);
                        string _strRepid = Convert.ToString(oDataReader.GetValue(1));

                        // The separator is added only when the builder already holds text, so the
                        // query never begins with Union.
                        if (_strsql.ToString() != "")
                        {
                            // UNION also removes duplicate rows. Because each row carries its
                            // Tabela, only identical rows from the same table can merge.
                            _strsql.Append(" Union ");
                        }

                        _strsql.Append(string.Format(_base, _strTabela, _strRepid));
                    }

                    // ORDER BY is appended once, after the last select, so it sorts the combined
                    // result. With no tables, the builder stays empty.
                    if (_strsql.ToString() != "")
                    {
                        _strsql.Append(" order by dataRegistro ");
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            finally
            {
                if (oDataReader != null)
                { 
                    oDataReader.Close();
                }
            }

            // If a handler returns after an error, whatever has been appended so far is returned.
            return _strsql;
        }

        /// <summary>
        /// Assembles the query in the same way as the other overload, but uses a date range in
        /// place of the processado filter.
        /// </summary>
        private StringBuilder MontarPesquisaRepCustomizado(int arquivoID , DateTime inicio, DateTime fim)
        {
            StringBuilder _strsql = new StringBuilder();

            string _strSQL = "";

            DbDataReader oDataReader = null;

            List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDLista = new List<GerenciadorRep.Bi.Entidade.RepAFD>();

            _strSQL = "SELECT nomeTabela,  rep.RepId " +
                      "  FROM RepAFD INNER JOIN REP on RepAFD.RepID = rep.RepId " +
                      "WHERE RepAFD.repId in ";
            _strSQL += " (Select RepID from RepsArquivo Where ArquivoBilheteID = @Arquivo)";

            // inicio and fim are formatted as yyMMddHHmm, ten digits for two-digit year, month,
            // day, hour and minute, and written unquoted into the text. Seconds are dropped, and
            // BETWEEN includes both ends.
            string _base = "Select NSR, Matricula, " +
                           " substring(dadosRegistro, 24, 11) Pis, " +
                           " substring(dadosRegistro, 15, 4) as Ano, " +
                           " substring(dadosRegistro, 13, 2) As Mes, " +
                           " substring(dadosRegistro, 11, 2) as Dia, " +
                           " substring(dadosRegistro, 19, 2) as Hora, " +
                           " substring(dadosRegistro, 21, 2) as Minuto, " +
                           " Rep.Descricao as Relogio, Local as Fabrica, Empresa," +
                           " '{0}' as Tabela, dataRegistro from {0}" +
                           " Inner Join Empregado " +
                           " On Empregado.Pis = substring(dadosRegistro, 24, 11) " +
                           " , " +
                           " Rep " +
                           " Inner Join dbo.RepConfiguracaoGeral " +
                           " On Rep.Repid = RepConfiguracaoGeral.RepId " +
                           " Inner Join dbo.ConfiguracaoGeral " +
                           " On ConfiguracaoGeral.configuracaoId = RepConfiguracaoGeral.configuracaoId " +
                           " Inner Join Empregador " +
                           " On Rep.EmpregadorID = Empregador.EmpregadorID " +
                           " Where (dataRegistro between " + inicio.ToString("yyMMddHHmm") + " and " + fim.ToString("yyMMddHHmm") + ") And Rep.RepId = {1} and " +
                           " TipoRegistro = 3 And  " +
                           " not Matricula is null ";

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDbCommand.Parameters.Add(ValidaInteiro("@Arquivo", arquivoID));

                    oDataReader = ExecuteDataReader(oDbCommand);

                    while (oDataReader.Read())
                    {
                        string _strTabela = oDataReader.GetString(0);
                        string _strRepid = Convert.ToString(oDataReader.GetValue(1));

                        if (_strsql.ToString() != "")
                        {
                            _strsql.Append(" Union ");
                        }

                        _strsql.Append(string.Format(_base, _strTabela, _strRepid));
                    }

                    if (_strsql.ToString() != "")
                    {
                        _strsql.Append(" order by dataRegistro ");
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null)
                    {
                        oDataReader.Close();
                    }
                }

            return _strsql;
        }

        /// <summary>
        /// Recreates the collection table named by nomeTabela: it drops the table, ignoring the
        /// error when it is absent, then runs the CREATE text from the provider's
        /// CriarTabelaRepAfd. Any rows the table held are lost, and errors in either step are not
        /// reported.
        /// </summary>
        public void ApagaECriaTabelaREPAFD(GerenciadorRep.Bi.Entidade.RepAFD _objRepAFD)
        {
            DbDataReader _oResult = null;

            string nomeTabela = _objRepAFD.nomeTabela; // nome da tabela a ser criada
            string _sqlTable = "DROP TABLE " + nomeTabela; // sql da tabela

            try
            {
                using (DbCommand oDbCommandn = ConexaoDao.getInstance().Provedor.Comando(_sqlTable))
                {
                    ExecuteNonQuery(oDbCommandn);
                }
            }
            catch
            {
            }

            // The create runs whether or not the drop succeeded; its text comes from the provider,
            // built for nomeTabela.
            try
            {
                _sqlTable = ConexaoDao.getInstance().Provedor.CriarTabelaRepAfd(nomeTabela);

                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_sqlTable))
                {
                    ExecuteNonQuery(oDbCommand);
                }
            }
            catch
            {
            }
            finally
            {
                if (_oResult != null) { _oResult.Close(); }
            }
        }

        /// <summary>
        /// Apagar os registros da tabela RepAFD para não subir essa infomação
        /// na tabela incremental
        /// </summary>
        /// <param name="_repAFD"></param>
        /// <returns></returns>
        public Int32 ExcluirRegistrosRepAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            // Deletes one rep's RepAFD rows and returns how many were removed; the rep's
            // collection table itself is left untouched.
            DbDataReader oDataReader = null;

            int valoResult = 0;

            String sSQL = "DELETE FROM repAFD  WHERE repId = @repId ";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));
                    valoResult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {

                if (oDataReader != null) { oDataReader.Close(); }

            }
            return valoResult;

        }

        /// <summary>
        /// Rewrites repID and nomeTabela of the RepAFD row identified by RepAFDId and returns the
        /// count, which is 0 when no row has that id.
        /// </summary>
        public Int32 AtualizarRegistroRepAFD(GerenciadorRep.Bi.Entidade.RepAFD _repAFD)
        {
            DbDataReader oDataReader = null;

            Int32 valoResult = 0;

            String sSQL = "UPDATE RepAFD set repID  = @repID, " +
                         " nomeTabela = @nomeTabela WHERE repAFDId = @repAFDId";

            try
            {
               // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", _repAFD.repID));
                    oDbCommand.Parameters.Add(ValidaString("@nomeTabela", _repAFD.nomeTabela, 10));
                    oDbCommand.Parameters.Add(ValidaInteiro("@repAFDId", _repAFD.RepAFDId));

                    valoResult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {

                if (oDataReader != null) { oDataReader.Close(); }

            }
            return valoResult; 
        }



        /// <summary>
        /// Recupera a lista dos aquivos a serem coletados
        /// </summary>
        /// <returns></returns>
        public List<GerenciadorRep.Bi.Entidade.RepAFD> RecuperaListaRepAFD()
        {
            // Returns the RepAFD rows that have a Rep row and an existing collection table, with
            // posMem and ultimoNSR taken from Rep; the query names each Rep column explicitly.
            String _strSQL = "";
            DbDataReader oDataReader = null;
            List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDLista = new List<GerenciadorRep.Bi.Entidade.RepAFD>();
            List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDListaResult = new List<GerenciadorRep.Bi.Entidade.RepAFD>();

            _strSQL = "SELECT repAFDId, RepAFD.repID, nomeTabela, Rep.posMem, Rep.ultimoNSR  " +
                      "FROM RepAFD INNER JOIN Rep ON RepAFD.RepID = Rep.RepID ";
           
            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    while (oDataReader.Read())
                    {
                        GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD = new GerenciadorRep.Bi.Entidade.RepAFD();

                        // RepAFDId, the key of RepAFD, is read without a DBNull check.
                        _objrepAFD.RepAFDId = oDataReader.GetInt32(0);
                        _objrepAFD.repID = (oDataReader[1] is DBNull) ? 0 : oDataReader.GetInt32(1);
                        _objrepAFD.nomeTabela = (oDataReader[2] is DBNull) ? "" : oDataReader.GetString(2);
                        _objrepAFD.posMem = (oDataReader[3] is DBNull) ? "" : oDataReader.GetString(3);
                        _objrepAFD.ultimoNSR = (oDataReader[4] is DBNull) ? 0 : oDataReader.GetInt32(4);


                        _objrepAFDLista.Add(_objrepAFD);
                    }
                }

                // As in PesquisarRegistrosRepAFD, the reader is closed before the loop because
                // ExisteTabelaREPAFD opens its own reader on the same connection.
                if (oDataReader != null) { oDataReader.Close(); }

                foreach (GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD in _objrepAFDLista)
                {
                    if (ExisteTabelaREPAFD(_objrepAFD))
                    {
                        _objrepAFDListaResult.Add(_objrepAFD);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            return _objrepAFDListaResult;
        }

        /// <summary>
        /// Returns the first RepAFD row joined to the Rep with RepId, or null when none exists or
        /// when a handler returns after an error. Unlike PesquisarRegistroRepAFD, it signals
        /// absence with null rather than with a default entity.
        /// </summary>
        public GerenciadorRep.Bi.Entidade.RepAFD RecuperarRepAFD(int RepId)
        {
            DbDataReader oDataReader = null;

            String _strSQL = "SELECT repAFDId, RepAFD.repID, nomeTabela, Rep.posMem, Rep.ultimoNSR  " +
                             "FROM RepAFD INNER JOIN Rep ON RepAFD.RepID = Rep.RepID " +
                             "WHERE Rep.RepID = @repID";

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDbCommand.Parameters.Add(ValidaInteiro("@repID", RepId));
                    
                    oDataReader = ExecuteDataReader(oDbCommand);
                    
                    while (oDataReader.Read())
                    {
                        GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD = new GerenciadorRep.Bi.Entidade.RepAFD();

                        _objrepAFD.RepAFDId = oDataReader.GetInt32(0);
                        _objrepAFD.repID = (oDataReader[1] is DBNull) ? 0 : oDataReader.GetInt32(1);
                        _objrepAFD.nomeTabela = (oDataReader[2] is DBNull) ? "" : oDataReader.GetString(2);
                        _objrepAFD.posMem = (oDataReader[3] is DBNull) ? "" : oDataReader.GetString(3);
                        _objrepAFD.ultimoNSR = (oDataReader[4] is DBNull) ? 0 : oDataReader.GetInt32(4);

                        // Returning from inside the loop still runs the finally block below, which
                        // closes the reader.
                        return _objrepAFD;
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            return null;
        }

        /// <summary>
        /// Reads RepAFD alone, without joining Rep or checking that collection tables exist, and
        /// takes posMem and ultimoNSR from RepAFD's own columns; every row is returned.
        /// </summary>
        public List<GerenciadorRep.Bi.Entidade.RepAFD> RecuperaListaRepAFDAtualizacao()
        {
            DbDataReader oDataReader = null;

            List<GerenciadorRep.Bi.Entidade.RepAFD> _objrepAFDLista = new List<GerenciadorRep.Bi.Entidade.RepAFD>();

            String _strSQL = "SELECT repAFDId, repID, nomeTabela, posMem, ultimoNSR FROM RepAFD";

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    while (oDataReader.Read())
                    {
                        GerenciadorRep.Bi.Entidade.RepAFD _objrepAFD = new GerenciadorRep.Bi.Entidade.RepAFD();

                        _objrepAFD.RepAFDId = oDataReader.GetInt32(0);
                        _objrepAFD.repID = (oDataReader[1] is DBNull) ? 0 : oDataReader.GetInt32(1);
                        _objrepAFD.nomeTabela = (oDataReader[2] is DBNull) ? "" : oDataReader.GetString(2);
                        _objrepAFD.posMem = (oDataReader[3] is DBNull) ? "" : oDataReader.GetString(3);
                        _objrepAFD.ultimoNSR = (oDataReader[4] is DBNull) ? 0 : oDataReader.GetInt32(4);


                        _objrepAFDLista.Add(_objrepAFD);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            return _objrepAFDLista;
        }

        /// <summary>
        /// Copies a list of RepAFD rows while keeping their RepAFDId values, then recreates each
        /// collection table and realigns the identity seed. Each item gets its own transaction:
        /// autonumbering is switched off with provider SQL, the row is inserted with its explicit
        /// id, and autonumbering is switched back on.
        /// </summary>
        public int InsereListaRepAFD(List<GerenciadorRep.Bi.Entidade.RepAFD> listaRepAFD)
        {

            String _strSQL = "";
            String _strSqlMax = "";
            String _strSqlIdentity = "";
            String _strSqlAutonumeracao = "";
            Int32 _intAutoNumeracao = 0;

            DbTransaction oDbTransaction = null;
            DbDataReader oDataReader = null;

            int _result = 0;

            #region strings

            _strSQL = "INSERT INTO RepAFD (repAFDId, repID, nomeTabela) " +
                          "VALUES (@repAFDId, @repID, @nomeTabela)";

            // Used after the inserts to find the highest id for the reseed.
            _strSqlMax = "SELECT MAX(repAFDId) FROM RepAFD";

            // This text is completed later with the maximum id and a closing parenthesis.
            _strSqlIdentity = "DBCC CHECKIDENT (RepAFD, RESEED, ";
	        
            #endregion

            foreach (GerenciadorRep.Bi.Entidade.RepAFD repAFD in listaRepAFD)
            {
                // A transaction is opened per item, so a failure affects only the current item and
                // the loop moves on to the next one.
                oDbTransaction = IniciarTransacao();

                try
                {
                    // The provider builds the statements that switch autonumbering off and on for
                    // RepAFD; the insert must sit between them so the explicit repAFDId is
                    // accepted.
                    _strSqlAutonumeracao = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("RepAFD");

                    using (DbCommand oDbCommand = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.Comando(_strSqlAutonumeracao))
                    {
                        ExecuteNonQuery(oDbCommand);
                    }

                    using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                    {
                        oDbCommand.Parameters.Add(ValidaInteiro("@repAFDId", repAFD.RepAFDId));
                        oDbCommand.Parameters.Add(ValidaInteiro("@repID", repAFD.repID));
                        oDbCommand.Parameters.Add(ValidaString("@nomeTabela", repAFD.nomeTabela, 10));
                        ExecuteNonQuery(oDbCommand);
                    }

                    _strSqlAutonumeracao = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("RepAFD");

                    using (DbCommand oDbCommand = BrimeNo.GerenciadorRep.Da.Conexao.ConexaoDao.getInstance().Provedor.Comando(_strSqlAutonumeracao))
                    {
                        ExecuteNonQuery(oDbCommand);
                    }

                }
                catch (System.Data.OleDb.OleDbException e)
                {
                    // The transaction is rolled back before the handler is called, undoing what
                    // this item wrote.
                    oDbTransaction.Rollback();
                    TratarOleExcepTion(e);
                }
                catch (Exception ex)
                {
                    oDbTransaction.Rollback();
                    TratarExceptionBase(ex);
                }

                // _result increases after the try for each item, so it ends equal to the list
                // length whether or not each insert succeeded; an empty list returns 0.
                _result++;

                ComitarTransacao();             
            }

            // Tables are recreated only after all rows are inserted. Each goes through
            // ApagaECriaTabelaREPAFD, which first drops any existing table of that name.
            foreach (GerenciadorRep.Bi.Entidade.RepAFD repAFD in listaRepAFD)
            {
                ApagaECriaTabelaREPAFD(repAFD);
            }

            #region AutoNumeracao

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSqlMax))
                {
                    oDataReader = ExecuteDataReader(oDbCommand);

                    // MAX returns one row, so this loop reads at most one value. If nothing is
                    // read, _intAutoNumeracao stays 0 and the reseed uses 0.
                    while (oDataReader.Read())
                    {
                        _intAutoNumeracao = oDataReader.GetInt32(0);
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null) { oDataReader.Close(); }
            }

            // For example, a maximum of 9 gives "DBCC CHECKIDENT (RepAFD, RESEED, 9)". After that,
            // SQL Server assigns 10 as the next identity for a table that has rows, given an
            // increment of 1.
            _strSqlIdentity = _strSqlIdentity + _intAutoNumeracao + ")";

            //comando para identity
            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSqlIdentity))
                {
                    ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            } 

            #endregion

            return _result; 
        }

        /// <summary>
        /// Excluir todos os repAFD de determinado rep
        /// </summary>
        /// <param name="repId"></param>
        /// <returns></returns>
        public Object ExcluirRepAFDPorRep(Int32 repId)
        {
            // Runs the same DELETE as ExcluirRegistrosRepAFD but takes the rep id directly; the
            // count comes back boxed as an Object holding an int.
            DbDataReader oDataReader = null;

            int valoResult = 0;

            String sSQL = "DELETE FROM repAFD  WHERE repId = @repId ";

            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(sSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", repId));
                    valoResult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {

                if (oDataReader != null) { oDataReader.Close(); }

            }
            return valoResult;
        }

        /// <summary>
        /// Marcar no rep como registro processados
        /// </summary>
        /// <param name="arquivo"></param>
        /// <returns></returns>
        public int ProcessaArquivoCustomizado(ArquivoCustomizadoEnt arquivo)
        {
            // Sets processado = 1 on every row of the record's source table whose DataRegistro is
            // at or before the record's own time. One call therefore also marks all earlier rows,
            // not just this record. It returns the number of rows changed, or -1 when a handler
            // returns after an error.
            String _strSQL = "Update " + arquivo.Tabela + " set processado = 1 " +
                             "Where DataRegistro <= @DataRegistro";

            int iresult = -1;

            // The date is sent as yyMMddHHmm text, the same form the range overload compares;
            // DataRegistro was built with seconds set to 0, so the format loses nothing.
            try
            {
                // cria o comando
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    // define os parâmetros do comando
                    oDbCommand.Parameters.Add(ValidaString("@DataRegistro", arquivo.DataRegistro.ToString("yyMMddHHmm")));
                    iresult = ExecuteNonQuery(oDbCommand);
                }
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }

            return iresult;
        }

        /// <summary>
        /// Quanto acontece falha na coleta incremental registros de coletas anteriores
        /// se perde, assim é necessário limpar a tabela incremental antes de um coleta.
        /// Novas tabelas irão ter o mesmo comportamento
        /// </summary>
        /// <param name="repId"></param>
        /// <param name="NSR"></param>
        public void ExcluirRepAFDPorNSR(int repId, int NSR)
        {
            // Deletes from the rep's incremental table every record with NSR at or above the given
            // value. The table name is "AFD_" plus the rep id left-padded with zeros to four
            // digits: repId 7 gives AFD_0007, and 12345 stays AFD_12345 because PadLeft never
            // truncates.
            DbDataReader oDataReader = null;
            
            String _strSQL = "DELETE FROM  AFD_" + repId.ToString().PadLeft(4,'0') + " WHERE  NSR >= @nsr";

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDbCommand.Parameters.Add(ValidaInteiro("@nsr", NSR));
                    ExecuteNonQuery(oDbCommand);
                } 
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null)
                { oDataReader.Close(); }
            }
        }

        /// <summary>
        /// metodo para atualizar nsr e memoria ponteiro quando é apagado dados de rep.
        /// </summary>
        /// <param name="repId"></param>
        /// <param name="NSR"></param>
        public void atualizaPosicaoNsr(int repId, int NSR)
        {
            // Resets the rep's pointer to zero and stores NSR - 1 as nsrInicial: NSR 150 stores
            // 149 and NSR 1 stores 0. When given the same NSR as ExcluirRepAFDPorNSR, nsrInicial
            // becomes the highest NSR that the deletion keeps.
            DbDataReader oDataReader = null;

            String _strSQL = "Update Rep Set ultimoNSR = 0, " +
                             " posMem = '000 000 000 000', nsrInicial = @nsr where repId = @repId ";

            try
            {
                using (DbCommand oDbCommand = ConexaoDao.getInstance().Provedor.Comando(_strSQL))
                {
                    oDbCommand.Parameters.Add(ValidaInteiro("@nsr", NSR - 1));
                    oDbCommand.Parameters.Add(ValidaInteiro("@repId", repId));

                    ExecuteNonQuery(oDbCommand);
                } 
            }
            catch (System.Data.OleDb.OleDbException e)
            {
                TratarOleExcepTion(e);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            finally
            {
                if (oDataReader != null)
                { oDataReader.Close(); }
            }

        } 
        #endregion

    }
}
