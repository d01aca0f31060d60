/*
 * Reads and writes export settings for REP devices in three places: ArquivoAFD rows holding
 * folder, type, format, period, date flag and server login; RepsArquivo links from a setting to
 * devices; and employer-level ArquivoBilhete rows. Most methods build one SQL text, add parameters
 * made by the inherited Valida helpers, run it on a command from ConexaoDao's provider and pass
 * any exception to TratarOleExcepTion or TratarExceptionBase. When a handler returns instead of
 * throwing, the method returns its starting value: 0, false, null, or an empty or partly filled
 * collection. InserirArquivoBilheteAFDPorEmpregador has to run before InserirRepsDoArquivo for the
 * same folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Declares no fields, so each call works only from its arguments, the database and what the
    /// AcessoBanco base and the ConexaoDao instance keep between calls, such as the transaction
    /// opened and committed by InserirListaArquivoAFD.
    /// </summary>
    public class ArquivoBilhete : AcessoBanco
    {
        public ArquivoBilhete()
        { }

        /// <summary>
        /// Updates one ArquivoAFD row chosen by arquivoBilheteId. Returns the number of rows
        /// changed, and 0 if nothing matched or an error was handled.
        /// </summary>
        public int AtualizarArquivoAFDPorEmpregador(Bi.Entidade.ArquivoBilhete arquivoBilhete)
        {
            int retorno = 0;
            // The SET list leaves tokenAtual and urlColeta out, so editing a setting keeps the
            // token stored by atualizaTokenAtual.
            string script = @"UPDATE ArquivoAFD
                                SET
                                localArquivo = @localArquivo, 
                                repID=@repID, 
                                tipoArquivo=@tipoArquivo, 
                                formato=@formato, 
                                diasPeriodo=@diasPeriodo, 
                                AdicionarData=@AdicionarData, 
                                urlServidor=@urlServidor, 
                                usuarioServidor=@usuarioServidor, 
                                senhaServidor=@senhaServidor 
                                WHERE arquivoBilheteId = @arquivoBilheteId ";

            try
            {
                // The using block disposes the command when the statement finishes or throws,
                // before the catch blocks below run.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    // Parameters are added in the order their placeholders appear in the script,
                    // with localArquivo first and the WHERE id last. Reordering either side would
                    // pair values with the wrong columns when they are bound by position.
                    MontarParametrosCadastro(arquivoBilhete, Comando);
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                // If the handler returns instead of throwing, control reaches the return with
                // retorno still 0. The same pattern recurs in the methods below.
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        private void MontarParametrosCadastro(Bi.Entidade.ArquivoBilhete arquivoBilheteEnt, DbCommand Comando)
        {
            // The lengths passed here (255, 80, 50) are the sizes given to ValidaString, and they
            // are kept the same in every insert and update of ArquivoAFD.
            Comando.Parameters.Add(ValidaString("@localArquivo", arquivoBilheteEnt.LocalBilhete,255));
            // tipoExportacao is stored as its integer value, and the readers cast it back to
            // Constantes.TIPO_ARQUIVO, so renumbering the enum would change what existing rows
            // mean.
            Comando.Parameters.Add(ValidaInteiro("@repID", arquivoBilheteEnt.repID));
            Comando.Parameters.Add(ValidaInteiro("@tipoArquivo", (int)arquivoBilheteEnt.tipoExportacao));
            Comando.Parameters.Add(ValidaString("@formato", arquivoBilheteEnt.Formato,255));
            Comando.Parameters.Add(ValidaInteiro("@diasPeriodo", arquivoBilheteEnt.diasPeriodo));
            // The bool goes through ValidaBIT, and the readers turn the stored value back into a
            // bool with Convert.ToBoolean.
            Comando.Parameters.Add(ValidaBIT("@AdicionarData", arquivoBilheteEnt.adicionarData));
            Comando.Parameters.Add(ValidaString("@urlServidor", arquivoBilheteEnt.UrlServidor,80));
            Comando.Parameters.Add(ValidaString("@usuarioServidor", arquivoBilheteEnt.UsuarioServidor,50));
            // The password is passed as the entity holds it. Nothing in this class changes it on
            // the way in or out.
            Comando.Parameters.Add(ValidaString("@senhaServidor", arquivoBilheteEnt.SenhaServidor,50));
            Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoBilheteEnt.ArquivoBilheteId));
        }


        /// <summary>
        /// Inserts a new setting and lets the table number it. The parameters are added in the same
        /// order as the columns in the VALUES list.
        /// </summary>
        public int InserirArquivoBilheteAFDPorEmpregador(Bi.Entidade.ArquivoBilhete arquivoBilhete)
        {
            int retorno = 0;
            // The column list omits arquivoBilheteId, tokenAtual and urlColeta, so those columns
            // take whatever the table gives a new row.
            string script = @"INSERT INTO ArquivoAFD
                            (localArquivo,repID,tipoArquivo,formato,diasPeriodo,AdicionarData,urlServidor,usuarioServidor,senhaServidor)
                            VALUES(@localArquivo,@repID,@tipoArquivo,@formato,@diasPeriodo,@AdicionarData,@urlServidor,@usuarioServidor,@senhaServidor)";
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    // These are the same nine values and sizes as MontarParametrosCadastro, added
                    // in VALUES order.
                    Comando.Parameters.Add(ValidaString("@localArquivo", arquivoBilhete.LocalBilhete,255));
                    Comando.Parameters.Add(ValidaInteiro("@repID", arquivoBilhete.repID));
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivo", (int)arquivoBilhete.tipoExportacao));
                    Comando.Parameters.Add(ValidaString("@formato", arquivoBilhete.Formato,255));
                    Comando.Parameters.Add(ValidaInteiro("@diasPeriodo", arquivoBilhete.diasPeriodo));
                    Comando.Parameters.Add(ValidaBIT("@AdicionarData", arquivoBilhete.adicionarData));
                    Comando.Parameters.Add(ValidaString("@urlServidor", arquivoBilhete.UrlServidor,80));
                    Comando.Parameters.Add(ValidaString("@usuarioServidor", arquivoBilhete.UsuarioServidor,50));
                    Comando.Parameters.Add(ValidaString("@senhaServidor", arquivoBilhete.SenhaServidor,50));

                    // No new id comes back here. InserirRepsDoArquivo finds the new row afterwards
                    // by taking MAX(arquivoBilheteID) for the same folder.
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Links a device to the setting most recently stored for this folder. It takes the highest
        /// arquivoBilheteID with the same localArquivo, so it has to run after
        /// InserirArquivoBilheteAFDPorEmpregador and before any other insert with the same folder.
        /// </summary>
        public int InserirRepsDoArquivo(Bi.Entidade.ArquivoBilhete arquivoBilhete, int repId)
        {
            int retorno = 0;
            // repId is concatenated straight into the SQL text. It is an int, so only digits and a
            // sign can end up in the statement.
            string script = " insert into RepsArquivo " +
                            " Select " + repId + ", max(arquivoBilheteID)" +
                            " from ArquivoAFD" +
                            " Where localArquivo = @Arquivo";
            // The INSERT has no column list, so the first two columns of RepsArquivo must be the
            // device id and the setting id, in that order. The SELECT always yields one row: if no
            // ArquivoAFD row has this folder, MAX gives NULL and a link with a NULL setting id is
            // attempted.
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    // ValidaString gets no size here, unlike the 255 used when the folder is
                    // written. The value must still match the stored localArquivo for MAX to find
                    // the row.
                    Comando.Parameters.Add(ValidaString("@Arquivo", arquivoBilhete.LocalBilhete));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            return retorno;
        }

        /// <summary>
        /// Lists the devices linked to a setting, along with their description and place. The empty
        /// "Excluir" column is only a placeholder for the grid.
        /// </summary>
        public DataTable PesquisarRepsDoArquivo(Bi.Entidade.ArquivoBilhete arquivoBilhete)
        {
            // dt stays null when an error is handled, whereas the list readers below return an
            // empty collection. Callers of this method must check for null.
            DataTable dt = null;
            StringBuilder sSql = new StringBuilder();

            // All joins are inner joins, so a linked device without a RepConfiguracaoGeral row, or
            // without a matching ConfiguracaoGeral row, is left out of the result even though its
            // link exists. The aliases become the DataTable's column names.
            sSql.Append(@" Select Rep.Repid, Descricao 'Descrição', ConfiguracaoGeral.Local, '' Excluir from RepsArquivo 
                             inner join Rep 
                             On rep.Repid = RepsArquivo.repId 
                             Inner Join RepConfiguracaoGeral 
                             On rep.Repid = RepConfiguracaoGeral.repId 
                             Inner join ConfiguracaoGeral 
                             On ConfiguracaoGeral.ConfiguracaoId = RepConfiguracaoGeral.ConfiguracaoId 
                             Where RepsArquivo.ArquivoBilheteId = @Arquivo ");
            try
            {
                List<DbParameter> parametros = new List<DbParameter>();
                // The parameter goes into a list because RetornaDataTable takes the SQL text and
                // its parameters rather than a prepared command.
                parametros.Add(ValidaInteiro("@Arquivo", arquivoBilhete.ArquivoBilheteId));
                dt = RetornaDataTable(sSql.ToString(), parametros);

            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            return dt;
        }
        
        /// <summary>
        /// Imports a list of settings and keeps each item's own arquivoBilheteId instead of letting
        /// the table number it. Each item gets its own transaction, so items already committed stay
        /// in place if a later one fails. Returns how many items were processed, failed ones
        /// included.
        /// </summary>
        public int InserirListaArquivoAFD(List<Bi.Entidade.ArquivoBilhete> listaArquivo)
        {
            string script = "";
            string scriptLast = "";
            string scriptCordeAutonumerao = "";
            // Declared outside the loop so the finally blocks after the MAX query can close it.
            DbDataReader dr = null;
            // Stays 0 unless the MAX query yields a non-NULL value, so a failed or empty read
            // reseeds to 0.
            int codigoAutonumeracao = 0;
            int Auxiliar = 0;
            script = @"INSERT INTO ArquivoAFD
                        (localArquivo,repID, arquivoBilheteId, formato, tipoArquivo, diasPeriodo, AdicionarData, urlServidor, usuarioServidor, senhaServidor)
                        VALUES(@localArquivo,@repID, @arquivoBilheteId, @formato, @tipoArquivo, @diasPeriodo, @AdicionarData, @urlServidor, @usuarioServidor, @senhaServidor)";

            scriptLast = @"SELECT MAX(arquivoBilheteId) FROM ArquivoAFD";

            // The closing parenthesis and the seed value are added after the maximum id is known.
            scriptCordeAutonumerao = @"DBCC CHECKIDENT (ArquivoAFD, RESEED, ";

            // The foreach sits outside any try, so a null list throws NullReferenceException to
            // the caller before anything is written. An empty list goes straight to the MAX query
            // and the reseed.
            foreach (Bi.Entidade.ArquivoBilhete arquivo in listaArquivo)
            {
                try
                {
                    // If IniciarTransacao itself throws, the catch handles it and the loop still
                    // counts the item and calls ComitarTransacao for it.
                    IniciarTransacao();

                    // Numbering is switched off before the insert so the explicit
                    // @arquivoBilheteId is accepted, and switched back on right after. The pair
                    // must stay inside the same transaction as the insert.
                    DesabilitarAutonumeracao("ArquivoAFD");

                    using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                    {
                        Comando.Parameters.Add(ValidaString("@localArquivo", arquivo.LocalBilhete,255));
                        Comando.Parameters.Add(ValidaInteiro("@repID", arquivo.repID));
                        // Parameter order follows this script's VALUES list. That list puts
                        // arquivoBilheteId third and formato before tipoArquivo, unlike the other
                        // ArquivoAFD insert.
                        Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivo.ArquivoBilheteId));
                        Comando.Parameters.Add(ValidaString("@formato", arquivo.Formato,255));
                        Comando.Parameters.Add(ValidaInteiro("@tipoArquivo", (int)arquivo.tipoExportacao));
                        Comando.Parameters.Add(ValidaInteiro("@diasPeriodo", arquivo.diasPeriodo));
                        Comando.Parameters.Add(ValidaBIT("@AdicionarData", arquivo.adicionarData));
                        Comando.Parameters.Add(ValidaString("@urlServidor", arquivo.UrlServidor,80));
                        Comando.Parameters.Add(ValidaString("@usuarioServidor", arquivo.UsuarioServidor,50));
                        Comando.Parameters.Add(ValidaString("@senhaServidor", arquivo.SenhaServidor,50));

                        try
                        {
                            // The row count is discarded. Whether each item succeeded is reported
                            // only through the handlers.
                            ExecuteNonQuery(Comando);
                        }
                        finally
                        {
                            HabilitarAutonumeracao("ArquivoAFD");
                        }
                    }
                }
                catch (OleDbException err)
                {
                    TratarOleExcepTion(err);
                }
                catch (Exception err)
                {
                    TratarExceptionBase(err);
                }
                // The counter and the commit run after the try/catch, so they happen whether or
                // not the insert went through.
                Auxiliar++;
                // ComitarTransacao is outside the try, so an exception from it leaves the loop and
                // the method, and the reseed below does not run.
                ComitarTransacao();
            }
            // After the loop, the highest id in the table is read so the automatic numbering can
            // carry on above the imported ids.
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(scriptLast))
                {
                    // The MAX query runs after every item's transaction is committed, so it sees
                    // all imported ids.
                    dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        // GetInt32 throws on a NULL value. With an empty table, control therefore
                        // goes to the catch, codigoAutonumeracao stays 0 and the command becomes
                        // RESEED, 0.
                        codigoAutonumeracao = dr.GetInt32(0);
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                // The reader is closed here, even when the query failed, so the same connection
                // can run the reseed command next.
                if (dr != null)
                    dr.Close();
            }

            // The reseed value is the current maximum. For example, after importing ids 4, 9 and
            // 12, the command becomes "DBCC CHECKIDENT (ArquivoAFD, RESEED, 12)", so the next
            // automatic insert gets 13. If the table is empty, MAX returns NULL and
            // codigoAutonumeracao is read from that.
            scriptCordeAutonumerao = scriptCordeAutonumerao + codigoAutonumeracao.ToString() + ")";

            try
            {
                // The reseed runs outside the per-item transactions. A failure here is handled,
                // and the imported rows stay as committed.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(scriptCordeAutonumerao))
                {
                    ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                // dr is the reader from the MAX query, already closed by the previous finally. No
                // new reader is opened in this block.
                if (dr != null)
                    dr.Close();
            }
            // For example, three items where the second fails return 3, not 2.
            return Auxiliar;
        }

        /// <summary>
        /// Verifica se o arquivo enviado ja existe no banco
        /// </summary>
        /// <param name="arquivoEnt">arquivo que sera verificado se ja existe no banco</param>
        public int VerificarSeExisteArquivoAFD(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            string script = "";
            int Auxiliar = 0;

            // Counts rows other than the entity's own that match folder, type, device and date
            // flag together, so a result above zero means the setting would repeat a stored one.
            // An entity whose ArquivoBilheteId is still 0 excludes nothing unless a row with id 0
            // exists.
            script = @"SELECT COUNT (localArquivo) AS Qtde 
                       FROM ArquivoAFD 
                       WHERE localArquivo = @localBilhete 
                       AND arquivoBilheteId <> @arquivoBilheteId 
                       AND tipoArquivo = @tipoArquivo 
                       AND repId = @repId 
                       AND AdicionarData = @AdicionarData ";
           
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaString("@localBilhete", arquivoEnt.LocalBilhete,255));
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoEnt.ArquivoBilheteId));
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivo", (int)arquivoEnt.tipoExportacao));
                    // The parameter is named @repID while the script uses @repId. Binding by
                    // position keeps them matched, because this is the fourth placeholder.
                    Comando.Parameters.Add(ValidaInteiro("@repID", arquivoEnt.repID));
                    Comando.Parameters.Add(ValidaBIT("@AdicionarData", arquivoEnt.adicionarData));

                    // RetornarPrimeiroCampo supplies the count as an int. After a handled error,
                    // Auxiliar stays 0, which reads the same as no duplicate.
                    Auxiliar = RetornarPrimeiroCampo(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return Auxiliar;
        }

        /// <summary>
        /// Verificar se o arquivo enviado para alteração ja existe no banco desconsiderando o tipo de arquivo
        /// </summary>
        /// <param name="arquivoEnt">arquivo que sera verificado se ja existe no banco</param>
        public int VerificarSeExisteArquivoAFDMesmoDiretorio(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            string script = "";
            int Auxiliar = 0;

            // Same check as VerificarSeExisteArquivoAFD without the tipoArquivo filter, so a
            // setting of any type in the same folder, for the same device and date flag, counts.
            script = @"SELECT COUNT (localArquivo) AS Qtde 
                       FROM ArquivoAFD 
                       WHERE localArquivo = @localBilhete 
                       AND arquivoBilheteId <> @arquivoBilheteId 
                       AND repId = @repId 
                       AND AdicionarData = @AdicionarData ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaString("@localBilhete", arquivoEnt.LocalBilhete, 255));
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoEnt.ArquivoBilheteId));
                    Comando.Parameters.Add(ValidaInteiro("@repID", arquivoEnt.repID));
                    Comando.Parameters.Add(ValidaBIT("@AdicionarData", arquivoEnt.adicionarData));

                    Auxiliar = RetornarPrimeiroCampo(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return Auxiliar;
        }

        /// <summary>
        /// Checks for a duplicate folder with the same type and date flag across all devices, since
        /// no repId filter is applied.
        /// </summary>
        public int VerificarSeExisteArquivoCustom(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            int Auxiliar = 0;
            string script = @"SELECT COUNT (localArquivo) AS Qtde FROM ArquivoAFD  
                              WHERE localArquivo = @localBilhete  
                              AND arquivoBilheteId <> @arquivoBilheteId  
                              AND tipoArquivo = @tipoArquivo  
                              AND AdicionarData = @AdicionarData ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaString("@localBilhete", arquivoEnt.LocalBilhete,255));
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoEnt.ArquivoBilheteId));
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivo", (int)arquivoEnt.tipoExportacao));
                    Comando.Parameters.Add(ValidaBIT("@AdicionarData", arquivoEnt.adicionarData));

                    Auxiliar = RetornarPrimeiroCampo(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return Auxiliar;
        }

        /// <summary>
        /// Cloud settings are compared by type and device only. The folder plays no part, so a
        /// device can have only one setting of a given type.
        /// </summary>
        public int VerificarSeExisteArquivoNuvem(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            int Auxiliar = 0;
            // COUNT(localArquivo) skips rows whose folder is NULL, so a cloud setting stored
            // without a folder is not counted, even though this query does not filter on the
            // folder.
            string script = @"SELECT COUNT (localArquivo) AS Qtde FROM ArquivoAFD  
                              WHERE arquivoBilheteId <> @arquivoBilheteId  
                              AND tipoArquivo = @tipoArquivo  
                              AND repId = @repID ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoEnt.ArquivoBilheteId));
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivo", (int)arquivoEnt.tipoExportacao));
                    Comando.Parameters.Add(ValidaInteiro("@repID", arquivoEnt.repID));

                    Auxiliar = RetornarPrimeiroCampo(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return Auxiliar;
        }

        /// <summary>
        /// Unlike the checks above, this one does not exclude the current id. The row being edited
        /// counts as well.
        /// </summary>
        public bool VerificarSeExisteTipoArquivo(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            // The (int) cast below unboxes this value, which works only while the boxed value is
            // an Int32. Elsewhere in this class, RetornarPrimeiroCampo's result is assigned
            // straight to int.
            object Auxiliar = null;
            bool retorno = false;
            // Counting localArquivo means rows with a NULL folder are skipped here as well.
            string script = @"SELECT COUNT (localArquivo) AS Qtde FROM ArquivoAFD  
                              WHERE tipoArquivo = @tipoArquivo  
                              AND repId = @repId ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivo", (int)arquivoEnt.tipoExportacao));
                    Comando.Parameters.Add(ValidaInteiro("@repId", arquivoEnt.repID));

                    Auxiliar = RetornarPrimeiroCampo(Comando);

                    // The count comes back boxed in an object. Any value above zero means the type
                    // already exists for the device.
                    retorno = (int)Auxiliar > 0 ? true : false;
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            // Returns false after a handled error, the same as when the type is absent.
            return retorno;
        }

        /// <summary>
        /// Pesquisar todos os tipos de arquivos AFD por empregador
        /// </summary>
        public SortableBindingList<Bi.Entidade.ArquivoBilhete> PesquisarArquivosAFDPorEmpregador(int idEmpregador)
        {
            string script = "";
            DbDataReader dr = null;
            // Created before the try, so callers get an empty list rather than null when the query
            // fails.
            SortableBindingList<Bi.Entidade.ArquivoBilhete> colecao = new SortableBindingList<Bi.Entidade.ArquivoBilhete>();

            // The inner join with Rep filters by the device's employer, so settings whose repId
            // has no Rep row are not returned. tokenAtual and urlColeta are not read.
            script = @"SELECT arquivoBilheteId,ArquivoAFD.repId,ArquivoAFD.localArquivo,rep.descricao,ArquivoAFD.tipoArquivo, 
                    ArquivoAFD.formato, ArquivoAFD.diasPeriodo, ArquivoAFD.AdicionarData, 
                    ArquivoAFD.urlServidor, ArquivoAFD.usuarioServidor, ArquivoAFD.senhaServidor
                    FROM ArquivoAFD INNER JOIN Rep ON ArquivoAFD.repId = Rep.repId where Rep.empregadorId=@empregadorId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", idEmpregador));
                    dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.ArquivoBilhete arquivoEnt = new Bi.Entidade.ArquivoBilhete();
                        arquivoEnt.ArquivoBilheteId = dr.GetInt32(0);
                        arquivoEnt.repID = dr.GetInt32(1);
                        // A NULL column becomes "", 0 or false, so callers never receive DBNull.
                        // The id columns are read without this check.
                        arquivoEnt.LocalBilhete = dr[2] is DBNull ? "" : dr.GetString(2);
                        // descricaoREP comes from the joined Rep row. Only this method and
                        // PesquisarArquivosAFDNuvem fill it.
                        arquivoEnt.descricaoREP = dr[3] is DBNull ? "" : dr.GetString(3);
                        // A NULL type is turned into enum value 0.
                        arquivoEnt.tipoExportacao = (Constantes.TIPO_ARQUIVO)(dr[4] is DBNull ? 0 : dr.GetInt32(4));
                        arquivoEnt.Formato = dr[5] is DBNull ? "" : dr.GetString(5);
                        arquivoEnt.diasPeriodo = dr[6] is DBNull ? 0 : dr.GetInt32(6);
                        // The flag goes through Convert.ToBoolean because the provider may return
                        // it as a bit, a byte or an integer.
                        arquivoEnt.adicionarData = dr[7] is DBNull ? false : Convert.ToBoolean(dr.GetValue(7));
                        arquivoEnt.UrlServidor = dr[8] is DBNull ? "" : dr.GetString(8);
                        arquivoEnt.UsuarioServidor = dr[9] is DBNull ? "" : dr.GetString(9);
                        arquivoEnt.SenhaServidor = dr[10] is DBNull ? "" : dr.GetString(10);
                        colecao.Add(arquivoEnt);
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                // The reader is closed here, after the command's using block has ended, whether
                // reading finished or failed.
                if (dr != null)
                    dr.Close();
            }
            // If an error is handled part-way through reading, the rows added before it are still
            // returned, so a short list does not prove there are no more rows.
            return colecao;
        }

        /// <summary>
        /// Pesquisar os tipos de arquivos customizado do arquivo AFD
        /// </summary>
        public SortableBindingList<Bi.Entidade.ArquivoBilhete> PesquisarArquivosCustomizado()
        {
            string script = "";
            DbDataReader dr = null;
            SortableBindingList<Bi.Entidade.ArquivoBilhete> colecao = new SortableBindingList<Bi.Entidade.ArquivoBilhete>();

            // Reads every ArquivoAFD row for all devices, with six columns only. repID,
            // descricaoREP and the server fields are not set on the returned entities.
            script = @"SELECT arquivoBilheteId, ArquivoAFD.localArquivo,  ArquivoAFD.tipoArquivo, ArquivoAFD.formato, ArquivoAFD.diasPeriodo, 
                        ArquivoAFD.AdicionarData FROM ArquivoAFD ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.ArquivoBilhete arquivoEnt = new Bi.Entidade.ArquivoBilhete();
                        arquivoEnt.ArquivoBilheteId = dr.GetInt32(0);
                        // The column indexes are one lower than in the other readers because this
                        // query has no repId column.
                        arquivoEnt.LocalBilhete = dr[1] is DBNull ? "" : dr.GetString(1);
                        arquivoEnt.tipoExportacao = (Constantes.TIPO_ARQUIVO)(dr[2] is DBNull ? 0 : dr.GetInt32(2));
                        arquivoEnt.Formato = dr[3] is DBNull ? "" : dr.GetString(3);
                        arquivoEnt.diasPeriodo = dr[4] is DBNull ? 0 : dr.GetInt32(4);
                        arquivoEnt.adicionarData = dr[5] is DBNull ? false : Convert.ToBoolean(dr.GetValue(5));
                        colecao.Add(arquivoEnt);
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return colecao;
        }

        /// <summary>
        /// Pesquisar todos os tipos de arquivos AFD por REP
        /// </summary>
        public SortableBindingList<Bi.Entidade.ArquivoBilhete> PesquisarArquivosAFDPorREP(int repId)
        {
            string script = "";
            DbDataReader dr = null;
            SortableBindingList<Bi.Entidade.ArquivoBilhete> colecao = new SortableBindingList<Bi.Entidade.ArquivoBilhete>();

            // There is no join with Rep, so descricaoREP is not filled, and rows come back even if
            // the device id has no Rep row.
            script = @"SELECT arquivoBilheteId,repId,localArquivo,tipoArquivo,formato,diasPeriodo,AdicionarData, 
                    urlServidor, usuarioServidor, senhaServidor
                    FROM ArquivoAFD  where repId=@repId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@repId", repId));
                    dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.ArquivoBilhete arquivoEnt = new Bi.Entidade.ArquivoBilhete();
                        arquivoEnt.ArquivoBilheteId = dr.GetInt32(0);
                        arquivoEnt.repID = dr.GetInt32(1);
                        arquivoEnt.LocalBilhete = dr[2] is DBNull ? "" : dr.GetString(2);
                        arquivoEnt.tipoExportacao = (Constantes.TIPO_ARQUIVO)(dr[3] is DBNull ? 0 : dr.GetInt32(3));
                        arquivoEnt.Formato = dr[4] is DBNull ? "" : dr.GetString(4);
                        arquivoEnt.diasPeriodo = dr[5] is DBNull ? 0 : dr.GetInt32(5);
                        arquivoEnt.adicionarData = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        arquivoEnt.UrlServidor = dr[7] is DBNull ? "" : dr.GetString(7);
                        arquivoEnt.UsuarioServidor = dr[8] is DBNull ? "" : dr.GetString(8);
                        arquivoEnt.SenhaServidor = dr[9] is DBNull ? "" : dr.GetString(9);
                        colecao.Add(arquivoEnt);
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return colecao;
        }

        /// <summary>
        /// Pesquisar todos os arquivos AFD dos REPs
        /// </summary>
        public SortableBindingList<Bi.Entidade.ArquivoBilhete> PesquisarArquivosAFDsREPs()
        {
            string script = "";
            DbDataReader dr = null;
            SortableBindingList<Bi.Entidade.ArquivoBilhete> colecao = new SortableBindingList<Bi.Entidade.ArquivoBilhete>();

            // Reads every row with the first seven columns only. Unlike PesquisarArquivosAFD, it
            // does not load the server URL, login and password. The spaces at the joins keep the
            // two concatenated parts apart.
            script = @"SELECT arquivoBilheteId,repId,localArquivo,tipoArquivo,formato,diasPeriodo,AdicionarData ";
            script += " FROM ArquivoAFD ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.ArquivoBilhete arquivoEnt = new Bi.Entidade.ArquivoBilhete();
                        arquivoEnt.ArquivoBilheteId = dr.GetInt32(0);
                        arquivoEnt.repID = dr.GetInt32(1);
                        arquivoEnt.LocalBilhete = dr[2] is DBNull ? "" : dr.GetString(2);
                        arquivoEnt.tipoExportacao = (Constantes.TIPO_ARQUIVO)(dr[3] is DBNull ? 0 : dr.GetInt32(3));
                        arquivoEnt.Formato = dr[4] is DBNull ? "" : dr.GetString(4);
                        arquivoEnt.diasPeriodo = dr[5] is DBNull ? 0 : dr.GetInt32(5);
                        arquivoEnt.adicionarData = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        colecao.Add(arquivoEnt);
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return colecao;
        }

        /// <summary>
        /// Counts settings with tipoArquivo 3, the same value used as the cloud filter in
        /// PesquisarArquivosAFDNuvem. A result above zero means at least one exists.
        /// </summary>
        public int VerificarPeloMenosUmaComunicacaoNuvem()
        {
            string script = "";
            int retorno = 0;
            script = @"Select COUNT(arquivoBilheteId) As Qtde from ArquivoAFD where tipoArquivo = 3";
            try
            {

                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {

                    // COUNT always returns one row, so the result is 0 when no cloud setting
                    // exists.
                    retorno = RetornarPrimeiroCampo(Comando);

                }

            }
            catch (OleDbException err)
            {
                // Unlike the other methods, errors here are passed to the "Politica Da" policy
                // directly, with the message stored under the "mensagem" key. The exception is
                // thrown again only when the policy asks for it.
                string mensagem = Properties.Resources.errACONTECEU_ERRO_DB;
                err.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(err, "Politica Da");
                // A bare throw rethrows the same exception with its original stack trace.
                if (rethrow)
                    throw;
            }
            catch (Exception err)
            {
                string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
                err.Data.Add("mensagem", mensagem);
                bool rethrow = ExceptionPolicy.HandleException(err, "Politica Da");
                if (rethrow)
                    throw;
            }

            // When the policy does not ask for a rethrow, the method returns 0, which callers
            // cannot tell apart from having no cloud setting.
            return retorno;
        }

        /// <summary>
        /// Pesquisar arquivos AFD
        /// </summary>
        public List<Bi.Entidade.ArquivoBilhete> PesquisarArquivosAFD()
        {
            string script = "";
            DbDataReader dr = null;
            // Returns a plain List rather than the SortableBindingList used by the other readers.
            // It reads the same columns as PesquisarArquivosAFDPorREP, without the repId filter.
            List<Bi.Entidade.ArquivoBilhete> colecao = new List<Bi.Entidade.ArquivoBilhete>();

            script = @"SELECT arquivoBilheteId,repId,localArquivo,tipoArquivo,formato,diasPeriodo,AdicionarData, urlServidor, usuarioServidor, senhaServidor ";
            script += " FROM ArquivoAFD";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    dr = dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.ArquivoBilhete arquivoEnt = new Bi.Entidade.ArquivoBilhete();
                        arquivoEnt.ArquivoBilheteId = dr.GetInt32(0);
                        arquivoEnt.repID = dr.GetInt32(1);
                        arquivoEnt.LocalBilhete = dr[2] is DBNull ? "" : dr.GetString(2);
                        arquivoEnt.tipoExportacao = (Constantes.TIPO_ARQUIVO)(dr[3] is DBNull ? 0 : dr.GetInt32(3));
                        arquivoEnt.Formato = dr[4] is DBNull ? "" : dr.GetString(4);
                        arquivoEnt.diasPeriodo = dr[5] is DBNull ? 0 : dr.GetInt32(5);
                        arquivoEnt.adicionarData = dr[6] is DBNull ? false : Convert.ToBoolean(dr.GetValue(6));
                        arquivoEnt.UrlServidor = dr[7] is DBNull ? "" : dr.GetString(7);
                        arquivoEnt.UsuarioServidor = dr[8] is DBNull ? "" : dr.GetString(8);
                        arquivoEnt.SenhaServidor = dr[9] is DBNull ? "" : dr.GetString(9);
                        colecao.Add(arquivoEnt);
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return colecao;
        }

        /// <summary>
        /// Excluir um arquivo do tipo AFD
        /// </summary>
        public int ExcluirArquivoAFDPorEmpregador(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            int retorno = 0;
            // Removes only the ArquivoAFD row. Links in RepsArquivo for the same id are removed
            // separately by ExcluirRepsDoArquivo.
            string script = @"DELETE FROM ArquivoAFD WHERE arquivoBilheteId = @arquivoBilheteId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoEnt.ArquivoBilheteId));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Removes all device links of one setting. Returns how many links were deleted.
        /// </summary>
        public int ExcluirRepsDoArquivo(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            int retorno = 0;
            // A setting with no links gives 0, so 0 is not by itself a sign of an error.
            string script = @"Delete RepsArquivo Where ArquivoBilheteId = @arquivoBilheteId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoEnt.ArquivoBilheteId));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Excluir um arquivo do tipo AFD a partir do id de um REP
        /// </summary>
        public int ExcluirArquivoAFDPorRepId(int repId)
        {
            int retorno = 0;
            // Deletes every setting of the device at once and returns how many were removed.
            // RepsArquivo rows pointing at them are not touched here.
            string script = @"DELETE FROM ArquivoAFD WHERE repId = @repId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@repId", repId));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Metodo utilizado para atualizar um tipo de arquivo do empregador.
        /// </summary>
        public int AtualizarArquivoBilhetePorEmpregador(Bi.Entidade.ArquivoBilhete arquivoBilhete)
        {
            int retorno = 0;
            // Works on the employer-level ArquivoBilhete table, not ArquivoAFD. The type comes
            // from the integer TipoArquivo property, and empregadorId is left unchanged.
            string script = @"UPDATE ArquivoBilhete
                                SET
                                tipoArquivoId = @tipoArquivoId, 
                                formato=@formato, 
                                localBilhete = @localBilhete 
                                WHERE arquivoBilheteId = @arquivoBilheteId ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivoId", arquivoBilhete.TipoArquivo));
                    Comando.Parameters.Add(ValidaString("@formato", arquivoBilhete.Formato, 255));
                    Comando.Parameters.Add(ValidaString("@localBilhete", arquivoBilhete.LocalBilhete, 255));
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoBilhete.ArquivoBilheteId));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Same table as above, but the format is left unchanged and the type comes from the
        /// tipoExportacao enum.
        /// </summary>
        public int AtualizarArquivoBilhete(Bi.Entidade.ArquivoBilhete arquivoBilhete)
        {
            int retorno = 0;
            string script = @"UPDATE ArquivoBilhete
                                SET
                                tipoArquivoId = @tipoArquivoId, 
                                localBilhete = @localBilhete 
                                WHERE arquivoBilheteId = @arquivoBilheteId ";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    // The enum's integer goes into tipoArquivoId, which
                    // PesquisarArquivosPorEmpregador reads back into TipoArquivo, so both
                    // properties must share the same numbering.
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivoId", (int)arquivoBilhete.tipoExportacao));
                    Comando.Parameters.Add(ValidaString("@localBilhete", arquivoBilhete.LocalBilhete, 255));
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoBilhete.ArquivoBilheteId));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Creates an ArquivoBilhete row owned by an employer. Returns the number of rows inserted.
        /// </summary>
        public int InserirArquivoBilhetePorEmpregador(Bi.Entidade.ArquivoBilhete arquivoBilhete)
        {
            int retorno = 0;
            // Takes the type from TipoArquivo and leaves arquivoBilheteId out of the column list.
            string script = @"INSERT INTO ArquivoBilhete
                            (tipoArquivoId,formato,localBilhete,empregadorId)
                            VALUES(@tipoArquivoId,@formato,@localBilhete,@empregadorId)";
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@tipoArquivoId", arquivoBilhete.TipoArquivo));
                    Comando.Parameters.Add(ValidaString("@formato", arquivoBilhete.Formato, 255));
                    Comando.Parameters.Add(ValidaString("@localBilhete", arquivoBilhete.LocalBilhete, 255));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", arquivoBilhete.EmpregadorId));

                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// There is no WHERE clause, so every row of ArquivoBilhete is given the same format.
        /// </summary>
        public int AtualizarFormatoArquivoBilheteCustomiz(Bi.Entidade.ArquivoBilhete arquivoBilhete)
        {
            int retorno = 0;
            string script = @"UPDATE ArquivoBilhete
                                SET
                                formato = @formato";
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaString("@formato", arquivoBilhete.Formato, 255));
                    // With no WHERE, every row is updated, so retorno is the number of rows in the
                    // table.
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Fills a single entity from the first three joined rows. Row one supplies the id, type,
        /// format and folder. Rows two and three supply only the second and third id and folder.
        /// The order depends on the order the database returns the rows in, since there is no ORDER
        /// BY.
        /// </summary>
        public Bi.Entidade.ArquivoBilhete PesquisarArquivoBilhete()
        {
            DbDataReader dr = null;
            // Returned even when the query finds nothing; it then holds only the values a new
            // entity starts with.
            Bi.Entidade.ArquivoBilhete arquivoBilhetes = new Bi.Entidade.ArquivoBilhete();

            // Only ArquivoBilhete rows linked to some Rep through RepArquivoBilhete appear, once
            // per link. A file linked to two devices comes back twice, so rows two and three can
            // repeat row one's id and folder.
            string script = @"SELECT ArquivoBilhete.arquivoBilheteId, tipoArquivoId, formato, localBilhete 
                            FROM (ArquivoBilhete 
                            INNER JOIN RepArquivoBilhete ON ArquivoBilhete.arquivoBilheteId = RepArquivoBilhete.arquivoBilheteId) 
                            INNER JOIN Rep ON RepArquivoBilhete.repId = Rep.repId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    dr = ExecuteDataReader(Comando);
                    // Each row's fields are read only when Read found that row; missing rows
                    // leave the remaining fields at their defaults.
                    if (dr.Read())
                    {
                        // Unlike the list readers, this one checks the id for DBNull too.
                        arquivoBilhetes.ArquivoBilheteId = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                        arquivoBilhetes.TipoArquivo = dr[1] is DBNull ? 0 : dr.GetInt32(1);
                        arquivoBilhetes.Formato = dr[2] is DBNull ? "" : dr.GetString(2);
                        arquivoBilhetes.LocalBilhete = dr[3] is DBNull ? "" : dr.GetString(3);

                        if (dr.Read())
                        {
                            arquivoBilhetes.Arquivo2BilheteId = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                            arquivoBilhetes.LocalBilhete2 = dr[3] is DBNull ? "" : dr.GetString(3);

                            if (dr.Read())
                            {
                                arquivoBilhetes.Arquivo3BilheteId = dr[0] is DBNull ? 0 : dr.GetInt32(0);
                                arquivoBilhetes.LocalBilhete3 = dr[3] is DBNull ? "" : dr.GetString(3);
                            }
                        }
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }

            return arquivoBilhetes;
        }

        /// <summary>
        /// Pesquisa todos os tipos de arquivos cadastrado pelo empregador.
        /// </summary>
        public SortableBindingList<Bi.Entidade.ArquivoBilhete> PesquisarArquivosPorEmpregador(int idEmpregador)
        {
            DbDataReader dr = null;
            SortableBindingList<Bi.Entidade.ArquivoBilhete> colecao = new SortableBindingList<Bi.Entidade.ArquivoBilhete>();

            // The inner join with TipoArquivoMetaDado drops files whose tipoArquivoId has no
            // metadata row, and it supplies the description read into DescricaoTipo.
            string script = @"SELECT arquivoBilheteId,ArquivoBilhete.tipoArquivoId,formato,localBilhete,descricao ";
            script += " FROM ArquivoBilhete INNER JOIN TipoArquivoMetaDado ON ArquivoBilhete.tipoArquivoId=TipoArquivoMetaDado.tipoArquivoId";
            script += " where empregadorId=@empregadorId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", idEmpregador));
                    dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        Bi.Entidade.ArquivoBilhete arquivoEnt = new Bi.Entidade.ArquivoBilhete();
                        arquivoEnt.ArquivoBilheteId = dr.GetInt32(0);
                        // No DBNull check is needed here: the equality join cannot match a NULL
                        // tipoArquivoId, so every returned row has one.
                        arquivoEnt.TipoArquivo = dr.GetInt32(1);
                        arquivoEnt.Formato = dr[2] is DBNull ? "" : dr.GetString(2);
                        arquivoEnt.LocalBilhete = dr[3] is DBNull ? "" : dr.GetString(3);
                        arquivoEnt.DescricaoTipo = dr[4] is DBNull ? "" : dr.GetString(4);
                        colecao.Add(arquivoEnt);
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return colecao;
        }
        /// <summary>
        /// Metodo utilizado para excluir um arquivo de bilhete a partir do identificador da entidade arquivobilheteEnt
        /// </summary>
        public int ExcluirArquivoPorEmpregador(Bi.Entidade.ArquivoBilhete arquivoEnt)
        {
            int retorno = 0;
            // Removes only the employer-level row. RepArquivoBilhete links for the id are not
            // touched here.
            string script = @"DELETE FROM ArquivoBilhete WHERE arquivoBilheteId = @arquivoBilheteId";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@arquivoBilheteId", arquivoEnt.ArquivoBilheteId));
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }

        /// <summary>
        /// Pesquisar arquivos AFD na nuvem
        /// </summary>
        public Bi.Entidade.ArquivoBilhete PesquisarArquivosAFDNuvem(int RepID)
        {
            string script = "";
            DbDataReader dr = null;
            // Only one entity is filled. The while loop overwrites it for each matching row, so if
            // the device has several cloud settings the last one read wins. If it has none, the
            // entity keeps its starting values.
            Bi.Entidade.ArquivoBilhete arquivoEnt = new Bi.Entidade.ArquivoBilhete();

            // This is the only reader that loads tokenAtual and urlColeta. It uses the literal
            // tipoArquivo = 3, the same filter as VerificarPeloMenosUmaComunicacaoNuvem.
            script = @"SELECT arquivoBilheteId,ArquivoAFD.repId,ArquivoAFD.localArquivo,rep.descricao,ArquivoAFD.tipoArquivo, 
                     ArquivoAFD.formato, ArquivoAFD.diasPeriodo, ArquivoAFD.AdicionarData, 
                     ArquivoAFD.urlServidor, ArquivoAFD.usuarioServidor, ArquivoAFD.senhaServidor, 
                     ArquivoAFD.tokenAtual, ArquivoAFD.urlColeta 
                     FROM ArquivoAFD INNER JOIN Rep ON ArquivoAFD.repId = Rep.repId where Rep.repId=@repID and ArquivoAFD.tipoArquivo = 3";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(script))
                {
                    Comando.Parameters.Add(ValidaInteiro("@repID", RepID));
                    dr = ExecuteDataReader(Comando);
                    while (dr.Read())
                    {
                        arquivoEnt.ArquivoBilheteId = dr.GetInt32(0);
                        arquivoEnt.repID = dr.GetInt32(1);
                        arquivoEnt.LocalBilhete = dr[2] is DBNull ? "" : dr.GetString(2);
                        arquivoEnt.descricaoREP = dr[3] is DBNull ? "" : dr.GetString(3);
                        arquivoEnt.tipoExportacao = (Constantes.TIPO_ARQUIVO)(dr[4] is DBNull ? 0 : dr.GetInt32(4));
                        arquivoEnt.Formato = dr[5] is DBNull ? "" : dr.GetString(5);
                        arquivoEnt.diasPeriodo = dr[6] is DBNull ? 0 : dr.GetInt32(6);
                        arquivoEnt.adicionarData = dr[7] is DBNull ? false : Convert.ToBoolean(dr.GetValue(7));

                        arquivoEnt.UrlServidor = dr[8] is DBNull ? "" : dr.GetString(8);
                        arquivoEnt.UsuarioServidor = dr[9] is DBNull ? "" : dr.GetString(9);
                        arquivoEnt.SenhaServidor = dr[10] is DBNull ? "" : dr.GetString(10);

                        arquivoEnt.TokenAtual = dr[11] is DBNull ? "" : dr.GetString(11);
                        arquivoEnt.UrlColeta = dr[12] is DBNull ? "" : dr.GetString(12);
                       
                    }
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return arquivoEnt;
        }

        /// <summary>
        /// Stores the token and the collection URL on every ArquivoAFD row that has this server
        /// login and URL. Several devices that share one account therefore get the same token at
        /// once.
        /// </summary>
        public int atualizaTokenAtual
        (
         string tokenAtual,
         string urlColeta,
         string usuarioServidor,
         string urlServidor
        )
        {
            int retorno = 0;

            string sql = "";

            // The WHERE clause matches on login and URL, not on the row id.
            sql = @"UPDATE ArquivoAFD SET tokenAtual = @tokenAtual,  urlColeta = @urlColeta WHERE usuarioServidor = @usuarioServidor AND urlServidor = @urlServidor";

            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // ValidaString is called without a size for all four values, unlike the sized
                    // calls used when settings are written.
                    Comando.Parameters.Add(ValidaString("@tokenAtual", tokenAtual));
                    Comando.Parameters.Add(ValidaString("@urlColeta", urlColeta));
                    Comando.Parameters.Add(ValidaString("@usuarioServidor", usuarioServidor));
                    Comando.Parameters.Add(ValidaString("@urlServidor", urlServidor));

                    // Returns how many rows took the token, so 0 means no setting has this login
                    // and URL. A row whose usuarioServidor or urlServidor is NULL never passes the
                    // equality test.
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException err)
            {
                TratarOleExcepTion(err);
            }
            catch (Exception err)
            {
                TratarExceptionBase(err);
            }

            return retorno;
        }
    }
}
