/*
 * Stores, deletes and reads biometric templates in the TemplatesNitgen, TemplatesCama and
 * TemplatesSagem tables, using the AcessoBanco base helpers and the command factory of the
 * ConexaoDao singleton. Each method builds one statement, binds values from an entity, runs it,
 * and passes OleDbException or other exceptions to TratarOleExcepTion or TratarExceptionBase; if
 * those return, the method returns whatever was set before the failure. The card searches treat a
 * non-zero CartaoSemEmpregado as a template with no employee, and InserirTemplates and
 * InserirTemplateBio store the card there only when EmpregadoID is 0.
 * PesquisarTemplateSemEmpregado and then VincularTemplateSemEmpregado link such a row to an
 * employee. Whole-table readers pair with bulk writers that keep templatesId and reseed the
 * identity, and inserts raise OnNotificarImportacaoTemplate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;
using BrimeNo.GerenciadorRep.Ferramentas;
using System.Data;
using BrimeNo.Framework.Core.EventArgsCustomizados;
using System.Data.Common;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Derives from AcessoBanco, which supplies the parameter builders (ValidaInteiro,
    /// ValidaString, ValidaObjeto, ValidaData), the execute helpers, the transaction calls and
    /// configBD used throughout. Apart from the event, the class holds no state of its own. Every
    /// method asks ConexaoDao.getInstance().Provedor for a fresh command, so instances can be
    /// created freely and calls do not depend on one another, except the bulk pairs and the
    /// find-then-link pair described on those methods.
    /// </summary>
    public class TemplateBio : AcessoBanco
    {
        #region Handlers
        /// <summary>
        /// Evento OnNotificarImportacaoTemplate, disparado a cada 1000 templates importados, para o caso da importação ser feita na thread da aplicação e a tela radar
        /// ficar paralizada, este evento fica responsável para avisar que o processo de importação esta em andamento
        /// </summary>
        public event EventHandler<NotificarImportacaoTemplate> OnNotificarImportacaoTemplate;

        #endregion

        #region Construtor
        /// <summary>
        /// Construtor do TemplateBio da camada banco
        /// </summary>
        public TemplateBio()
        { }
        #endregion

        #region Metodos

        /// <summary>   
        /// Cadastrar os templates biometricos no banco de dados.
        /// </summary>
        /// <param name="templateBio">Template biometrico que sera inserido no sistema.</param>
        public int InserirTemplates(TemplatesBio templateBio, string tabela)
        {
            // Starts at 0, so a statement that affects nothing returns 0, and so does a failure
            // whose exception handler returns. On success, the row count from ExecuteNonQuery
            // replaces it, normally 1 for this single-row INSERT.
            int retorno = 0;

            // Descobre comando de inserção e seus campos que serão ignorados
            string strComando = "";
            // tabela is concatenated into the text because a table name cannot be bound as a
            // parameter. It must name a template table that has all ten listed columns, including
            // DataHoraCadastroTemplate. InserirTemplateBio and the CAMA inserts leave that column
            // out.
            strComando = "INSERT INTO " + tabela + " (EmpregadoId,senha, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca,CartaoSemEmpregado, DataHoraCadastroTemplate) VALUES(@empregadoId,@senha, @template1, @template2,@tipoTemplate,@empregadorID,@infoNivelSeguranca,@nivelSeguranca,@CartaoSemEmpregado, @DataHoraCadastroTemplate)";
            
            // Termina a montagem do comando de inserção
            try
            {
                // The command comes from the provider held by the ConexaoDao singleton. The using
                // block disposes it whether ExecuteNonQuery returns normally or throws into the
                // catch blocks below.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", templateBio.EmpregadoID));
                    // Senha gets 50 as the extra ValidaString argument. The two template strings
                    // below are passed without that argument, whereas the table-specific inserts
                    // pass 900, 1000 or 512.
                    Comando.Parameters.Add(ValidaString("@senha", templateBio.Senha, 50));
                    Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1));
                    Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2));
                    // TipoTemplate is stored as given. Several delete and search methods later
                    // filter on this column, so a template's type decides which of those calls can
                    // reach it.
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@infoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@nivelSeguranca", templateBio.NivelSeguranca));
                    // The registration time is taken from the local clock when the call runs, not
                    // from templateBio, so inserting the same template again records a new time.
                    Comando.Parameters.Add(ValidaData("@DataHoraCadastroTemplate", DateTime.Now));
                    // An EmpregadoID of 0 marks a template with no employee. Its card number from
                    // IdBiometrico goes into CartaoSemEmpregado, where
                    // PesquisarTemplateSemEmpregado can later find it by card. Example:
                    // EmpregadoID 0 and IdBiometrico 4521 store CartaoSemEmpregado 4521, while
                    // EmpregadoID 37 stores 0 whatever IdBiometrico holds.
                    if (templateBio.EmpregadoID == 0)
                    {
                        // IdBiometrico goes through ValidaObjeto rather than ValidaInteiro, as in
                        // every other place where this file binds a card number.
                        Comando.Parameters.Add(ValidaObjeto("@CartaoSemEmpregado", templateBio.IdBiometrico));
                    }
                    else
                    {
                        // A zero card keeps employee rows out of the CartaoSemEmpregado <> 0
                        // filters, which are used by PesquisarTemplateSemEmpregado and by the
                        // card-only halves of the company queries.
                        Comando.Parameters.Add(ValidaInteiro("@CartaoSemEmpregado", 0));
                    }
                    
                    // The affected-row count reported by ExecuteNonQuery becomes the method's
                    // result.
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (OleDbException ex)
            {
                // Whether control returns here depends on TratarOleExcepTion in the base class. If
                // it returns, the method falls through to return the count set so far, which is 0
                // when the insert itself failed.
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Any other exception type goes to TratarExceptionBase. As above, if it returns,
                // the caller gets 0.
                TratarExceptionBase(ex);
            }
            // A 0 result cannot tell the caller whether nothing was inserted or an error was
            // handled, because both paths leave retorno untouched.
            return retorno;
        }

        /// <summary>   
        /// Cadastrar os templates biometricos no banco de dados.
        /// </summary>
        /// <param name="templateBio">Template biometrico que sera inserido no sistema.</param>
        public int InserirTemplatesCAMA(TemplatesBio templateBio)
        {
            // The table is fixed to TemplatesCama. Unlike InserirTemplates, no registration time
            // is written and CartaoSemEmpregado is always 0, so even an EmpregadoID of 0 gives a
            // row that the card searches skip.
            int retorno = 0;

            // Descobre comando de inserção e seus campos que serão ignorados
            string strComando = "INSERT INTO TemplatesCama (EmpregadoId,senha, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca, CartaoSemEmpregado) VALUES(@empregadoId,@senha, @template1, @template2,@tipoTemplate,@empregadorID,@infoNivelSeguranca,@nivelSeguranca, @CartaoSemEmpregado)";
            // Termina a montagem do comando de inserção
            try
            {
                // Same command lifetime as in InserirTemplates: created from the singleton
                // provider and disposed when the block ends.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaString("@senha", templateBio.Senha, 50));
                    // Both templates pass 1000 to ValidaString, the value used for TemplatesCama
                    // rows by InserirTemplateBio, InserirTemplateBioCAMA and the CAMA bulk insert.
                    Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 1000));
                    Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 1000));
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@infoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@nivelSeguranca", templateBio.NivelSeguranca));
                    // The 0 is hard-coded here; there is no branch on EmpregadoID as in
                    // InserirTemplates.
                    Comando.Parameters.Add(ValidaInteiro("@CartaoSemEmpregado", 0));
                    // The row count from ExecuteNonQuery is the return value, 0 if the handled
                    // path was taken.
                    retorno = ExecuteNonQuery(Comando);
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
            return retorno;
        }

        /// <summary>   
        /// Excluir um template biometrico no banco.
        /// </summary>
        /// <param name="templateBio">Template biometrico que sera excluido, o identificador é o empregadoId.</param>
        /// <param name="empregadorID">Id da empresa.</param>
        /// <param name="tabela">tabela onde será realizada praticamente a exclusão.</param>
        /// <returns></returns>
        public int ExcluirTemplates(TemplatesBio templateBio, int empregadorID, string tabela)
        {
            // Holds the number of rows deleted. It can exceed 1 when several rows share the
            // employee, employer and template type, and it stays 0 when none match or the delete
            // fails and the handler returns.
            int retorno = 0;

            // The statement below concatenates tabela, so this overload serves any template table
            // that has EmpregadoId, empregadorId and tipoTemplate columns.
            string strComando;
            
            // Monta o comando sql
            strComando = "DELETE FROM " + tabela + " where EmpregadoId=@EmpregadoId and empregadorId = @empregadorID and tipoTemplate = @tipoTemplate";            

            // Termina a montagem do comando
            try
            {
                // The three values come from two sources: employee and type from templateBio,
                // employer from the separate argument.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // Parametriza o comando
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadoId", templateBio.EmpregadoID));
                    // The employer is taken from the argument, not from templateBio.EmpregadorID,
                    // so the filter uses whatever employer the caller passes even if the object
                    // holds another.
                    Comando.Parameters.Add(ValidaInteiro("@empregadorID", empregadorID));
                    // The tipoTemplate filter removes only templates of that type and leaves the
                    // employee's other types in place. ExcluirTemplate, by contrast, removes every
                    // type for the employee.
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));

                    // Executa o comando
                    retorno = ExecuteNonQuery(Comando);
                }
            }            
            catch (OleDbException ex)
            {
                // If TratarOleExcepTion returns, the count stays 0 and the caller sees the same
                // result as for no match.
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna o total de registros excluidos
            return retorno;
        }

        /// <summary>
        /// Deletes card-only TemplatesNitgen rows for one employer and template type, matching
        /// CartaoSemEmpregado against templateBio.IdBiometrico instead of an employee id. The table
        /// is fixed here, whereas ExcluirTemplateIdBiometrico takes it as an argument and reads the
        /// employer from the object. With an IdBiometrico of 0 the filter would match that
        /// employer's employee rows of the same type, because those store 0 in CartaoSemEmpregado.
        /// </summary>
        public int ExcluirTemplatesIdBiometria(TemplatesBio templateBio, int empregadorID)
        {
            // Returns the number of rows removed, 0 for no match or for a handled failure.
            int retorno = 0;

            string strComando;


            // Monta o comando sql
            strComando = "DELETE FROM TemplatesNitgen where CartaoSemEmpregado=@CartaoSemEmpregado and empregadorId = @empregadorID and tipoTemplate = @tipoTemplate";

            // Termina a montagem do comando
            try
            {
                // A fresh command is made for this statement and disposed when the block ends.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // Parametriza o comando
                    Comando.Parameters.Add(ValidaObjeto("@CartaoSemEmpregado", templateBio.IdBiometrico));
                    // The employer comes from the argument, as in the tabela overload of
                    // ExcluirTemplates.
                    Comando.Parameters.Add(ValidaInteiro("@empregadorID", empregadorID));
                    // The TipoTemplate filter limits the delete to the card's templates of this
                    // one type.
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));

                    // Executa o comando
                    retorno = ExecuteNonQuery(Comando);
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
            // Retorna o total de registros excluidos
            return retorno;
        }

        /// <summary>   
        /// Excluir um template biometrico no banco.
        /// </summary>
        /// <param name="templateBio">Template biometrico que sera excluido, o identificador é o empregadoId.</param>
        /// <param name="empregadorID">Id da empresa.</param>
        /// <returns></returns>
        public int ExcluirTemplatesCAMA(TemplatesBio templateBio, int empregadorID)
        {
            // Same filter as the tabela overload of ExcluirTemplates, but fixed to TemplatesCama.
            // The count of removed rows is returned.
            int retorno = 0;

            string strComando;

            // Monta o comando sql
            strComando = "DELETE FROM TemplatesCama where EmpregadoId=@EmpregadoId and empregadorId = @empregadorID and tipoTemplate = @tipoTemplate";

            // Termina a montagem do comando
            try
            {
                // The parameters are bound to the command and run once; nothing is kept between
                // calls.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // Parametriza o comando
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadoId", templateBio.EmpregadoID));
                    // The employer comes from the argument, not from templateBio.
                    Comando.Parameters.Add(ValidaInteiro("@empregadorID", empregadorID));
                    // Only rows of this template type are deleted; other types for the employee
                    // remain.
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));

                    // Executa o comando
                    retorno = ExecuteNonQuery(Comando);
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
            // Retorna o total de registros excluidos
            return retorno;
        }

        /// <summary>   
        /// Excluir um template biometrico no banco.
        /// </summary>
        /// <param name="idBiometrico">Template biometrico que sera excluido, o identificador é o id biometrico.</param>
        /// <param name="tabela">tabela onde será realizada praticamente a exclusão.</param>
        public int ExcluirTemplates(int idBiometrico, string tabela)
        {
            // Stays 0 if anything fails, because the catch below has no body and runs no handler.
            // A failed delete therefore returns the same 0 as a key that does not exist.
            int retorno = 0;


            // The statement is built from tabela, so it can target any template table that has a
            // templatesId column.
            string strComando;     // Monta o comando sql

            // Matches the row key templatesId. No employer filter applies, so the row goes
            // whichever employer owns it, and at most one row is removed when templatesId is
            // unique in that table.
            strComando = "DELETE FROM " + tabela + " where templatesId=@idBiometrico ";

            // Termina a montagem do comando
            try
            {
                // The parameter is bound with ValidaInteiro, so the value passed is treated as an
                // int key.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // Parametriza o comando
                    Comando.Parameters.Add(ValidaInteiro("@idBiometrico", idBiometrico));
                    // Executa o comando
                    retorno = ExecuteNonQuery(Comando);
                }
            }
            catch (Exception)
            {

            }
            // Retorna o total de registros excluidos
            return retorno;

        }

        /// <summary>   
        /// Pesquisar os templates biometricos no banco.
        /// </summary>
        /// <returns>Lista preenchida pesquisa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplates()
        {
            // Declared outside the try so that the finally block can close it, whether the loop
            // ends normally or through an exception.
            DbDataReader Leitor = null;
            // A data-access object used only to look up the employee behind each row through
            // AssociarEmpregadoBio.
            Empregado EmpregadoPD = new Empregado();
            // The result is a sortable binding list, filled one row at a time; if the query fails,
            // it is returned empty or partly filled.
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // The LEFT JOIN keeps templates whose EmpregadoId has no Empregado row, such as
            // card-only rows; for those, numero (column 7) is NULL. The whole table is read with
            // no employer filter, so templates of every employer come back together.
            string strComando = "SELECT TemplatesNitgen.empregadorId,TemplatesNitgen.senha,template1,template2,TemplatesId,TemplatesNitgen.EmpregadoId,CartaoSemEmpregado,numero FROM TemplatesNitgen LEFT JOIN Empregado ON Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId ";

            // Termina a montagem do comando
            try
            {
                // The command lives only inside the using block; the reader it opens is closed
                // separately in finally.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // The reader stays open through the whole loop, and AssociarEmpregadoBio is
                    // called once per row while it is open.
                    Leitor = ExecuteDataReader(Comando);
                    // Each Read advances one row, and the loop ends when the rows run out or an
                    // exception leaves it.
                    while (Leitor.Read())
                    {
                        // Column 5 is EmpregadoId, passed as the employee key with the employer
                        // from column 0. IdBiometria is the pending card in column 6, else the
                        // employee's card in column 7.
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor[5] is DBNull ? 0 : Leitor.GetInt32(5)), Leitor[0] is DBNull ? 0 : Leitor.GetInt32(0));
                        // Worked cases: CartaoSemEmpregado 0 with numero 12345 gives 12345;
                        // CartaoSemEmpregado 4521 gives 4521 whatever numero holds; both NULL give
                        // 0. The decimal goes through Convert.ToUInt64, so a negative stored value
                        // would throw and end the loop.
                        usuarioBio.IdBiometria = Leitor[6] is DBNull || Leitor.GetDecimal(6) == 0 ? (Leitor[7] is DBNull ? 0 : Convert.ToUInt64(Leitor.GetDecimal(7))) : Convert.ToUInt64(Leitor.GetDecimal(6));

                        // When the object from AssociarEmpregadoBio has an empty Nome, as for a
                        // template with no registered employee, the resource text replaces it so
                        // the list does not show a blank name.
                        if (usuarioBio.Nome == "")
                        {
                            // The replacement text comes from the project resources, so its
                            // wording can change without touching this query.
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO; 
                        }

                        // Sets IdBiometria again with the same expression as above, after the Nome
                        // check, so the final value comes from columns 6 and 7 whatever the
                        // earlier steps left there.
                        usuarioBio.IdBiometria = Leitor[6] is DBNull || Leitor.GetDecimal(6) == 0 ? (Leitor[7] is DBNull ? 0 : Convert.ToUInt64(Leitor.GetDecimal(7))) : Convert.ToUInt64(Leitor.GetDecimal(6));
                        // senha is read with GetString and no DBNull test, so every
                        // TemplatesNitgen row must have a non-NULL senha. A NULL throws and ends
                        // the loop through the catch blocks, keeping the rows already added.
                        usuarioBio.Senha = Leitor.GetString(1);
                        // Missing templates become empty strings rather than null, so later code
                        // can test them with string comparisons.
                        usuarioBio.Template1 = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        usuarioBio.Template2 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        // Id is the templatesId key; 0 stands for a NULL key.
                        usuarioBio.Id = Leitor[4] is DBNull ? 0 : Leitor.GetInt32(4);
                        // EmpregadoId is set from column 5, the same value that was passed to
                        // AssociarEmpregadoBio; 0 stands for NULL.
                        usuarioBio.EmpregadoId = Leitor[5] is DBNull ? 0 : Leitor.GetInt32(5);

                        // Rows are added in reader order; there is no ORDER BY, so the order is
                        // whatever the database returns.
                        colecao.Add(usuarioBio);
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
                // Closes the reader even when an exception left the loop midway. Rows added before
                // the exception remain in colecao and are returned.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco para um empregado especifico.
        /// </summary>
        /// <returns>Lista preenchida pesquisa</returns>
        public List<TemplatesBio> PesquisarTemplatesPorEmpregado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            // Declared outside the try so that the finally block can close it after a failure.
            DbDataReader Leitor = null;
            // An employee with no templates yields an empty list, the same as a failed query whose
            // handler returns.
            List<TemplatesBio> lstTemplatesEnt = new List<TemplatesBio>();

            // Both the employer and the employee must match. The column order here fixes the
            // ordinals 0 to 6 used in the mapping below.
            string strComando = "SELECT empregadoId,senha,template1,template2,TipoTemplate,EmpregadorId,TemplatesId FROM TemplatesNitgen " +
            "WHERE EmpregadorID = @EmpregadorID and EmpregadoId = @empregadoId ";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // The two ids come from the entity passed in, so it must have both
                    // EmpregadorId and EmpregadoId filled.
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", empregadoEnt.EmpregadorId));
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", empregadoEnt.EmpregadoId));
                    // The reader is closed in finally, not by the using block, since it is
                    // declared outside it.
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        // A new TemplatesBio is made for each row, so the list holds one
                        // independent entry per stored template.
                        TemplatesBio templatesEnt = new TemplatesBio();
                        // EmpregadoId is read with no DBNull test; the WHERE clause compares it
                        // with the parameter, and a NULL never matches, so every returned row has
                        // a value.
                        templatesEnt.EmpregadoID = Leitor.GetInt32(0);
                        // senha is read without a DBNull test, so a NULL senha throws and ends the
                        // loop.
                        templatesEnt.Senha = Leitor.GetString(1);
                        templatesEnt.Template1 = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        templatesEnt.Template2 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        // Here int.MinValue, not 0, stands for a NULL TipoTemplate or
                        // EmpregadorId, while a NULL templatesId below becomes 0.
                        templatesEnt.TipoTemplate = Leitor[4] is DBNull ? int.MinValue : Leitor.GetInt32(4);
                        templatesEnt.EmpregadorID = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        templatesEnt.Id = Leitor[6] is DBNull ? 0 : Leitor.GetInt32(6);
                        lstTemplatesEnt.Add(templatesEnt);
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
                // The reader is closed here even if the mapping threw partway through the rows.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return lstTemplatesEnt;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco para um empregado especifico.
        /// </summary>
        /// <returns>Lista preenchida pesquisa</returns>
        public List<TemplatesBio> PesquisarTemplatesCAMAPorEmpregado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            List<TemplatesBio> lstTemplatesEnt = new List<TemplatesBio>();

            // Same query and mapping as PesquisarTemplatesPorEmpregado, run against TemplatesCama.
            string strComando = "SELECT empregadoId,senha,template1,template2,TipoTemplate,EmpregadorId,TemplatesId FROM TemplatesCama " +
            "WHERE EmpregadorID = @EmpregadorID and EmpregadoId = @empregadoId ";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", empregadoEnt.EmpregadorId));
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", empregadoEnt.EmpregadoId));
                    // The open reader feeds the loop below, and Close in finally releases it.
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        TemplatesBio templatesEnt = new TemplatesBio();
                        // EmpregadoId needs no DBNull test, because the WHERE equality excludes
                        // NULLs.
                        templatesEnt.EmpregadoID = Leitor.GetInt32(0);
                        // senha is read without a DBNull test, as in the TemplatesNitgen version.
                        templatesEnt.Senha = Leitor.GetString(1);
                        templatesEnt.Template1 = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        templatesEnt.Template2 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        // int.MinValue stands for a NULL type or employer; a NULL key becomes 0.
                        templatesEnt.TipoTemplate = Leitor[4] is DBNull ? int.MinValue : Leitor.GetInt32(4);
                        templatesEnt.EmpregadorID = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        templatesEnt.Id = Leitor[6] is DBNull ? 0 : Leitor.GetInt32(6);
                        lstTemplatesEnt.Add(templatesEnt);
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
                // Closes the reader on both the normal and the exception path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return lstTemplatesEnt;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco para um empregado especifico.
        /// </summary>
        /// <returns>Lista preenchida pesquisa</returns>
        public List<TemplatesBio> PesquisarTemplatesSAGEMPorEmpregado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregadoEnt)
        {
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            List<TemplatesBio> lstTemplatesEnt = new List<TemplatesBio>();

            // Same shape for TemplatesSagem. The mapping differs in one place: a NULL senha
            // becomes an empty string, which matches InserirTemplateBioSagem, whose INSERT leaves
            // senha out.
            string strComando = "SELECT empregadoId,senha,template1,template2,TipoTemplate,EmpregadorId,TemplatesId FROM TemplatesSagem " +
            "WHERE EmpregadorID = @EmpregadorID and EmpregadoId = @empregadoId ";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", empregadoEnt.EmpregadorId));
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", empregadoEnt.EmpregadoId));
                    // The reader stays open for the loop and is closed in finally.
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        TemplatesBio templatesEnt = new TemplatesBio();
                        templatesEnt.EmpregadoID = Leitor.GetInt32(0);
                        // senha is NULL-safe here, unlike the Nitgen and Cama versions.
                        templatesEnt.Senha = Leitor[1] is DBNull ? "" : Leitor.GetString(1);
                        templatesEnt.Template1 = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        templatesEnt.Template2 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        // A NULL TipoTemplate becomes int.MinValue, the same marker used by the
                        // other per-employee readers.
                        templatesEnt.TipoTemplate = Leitor[4] is DBNull ? int.MinValue : Leitor.GetInt32(4);
                        templatesEnt.EmpregadorID = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        templatesEnt.Id = Leitor[6] is DBNull ? 0 : Leitor.GetInt32(6);
                        lstTemplatesEnt.Add(templatesEnt);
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
                // Closes the reader whether the loop finished or not.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return lstTemplatesEnt;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesPorEmpresa(Bi.Entidade.Empregador objEmpregador, int modeloBIO)
        {
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            // Used once per row to fill the name and other employee data from the EmpregadoId.
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // Two halves joined by UNION ALL, each capped at 5000 rows, so up to 10000 rows come
            // back. The first half takes templates whose EmpregadoId has an Empregado and reports
            // that employee's numero. The second takes card-only rows and reports the card under
            // the same numero alias, so both halves share one column layout. Both halves filter by
            // employer and by TipoTemplate = modeloBIO.
            string strComando = "SELECT TOP 5000 TemplatesNitgen.EmpregadoId,numero,TemplatesNitgen.senha,template1,template2,TipoTemplate,TemplatesId FROM TemplatesNitgen inner join Empregado ON Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId " +
                " WHERE TemplatesNitgen.EmpregadorID = @EmpregadorID and TipoTemplate = @modeloBIO" +
                " UNION ALL " +
                "SELECT TOP 5000 TemplatesNitgen.EmpregadoId,CartaoSemEmpregado as numero,TemplatesNitgen.senha,template1,template2,TipoTemplate,TemplatesId FROM TemplatesNitgen" +
                " WHERE TemplatesNitgen.EmpregadorID = @EmpregadorID and TipoTemplate = @modeloBIO and CartaoSemEmpregado <> 0";


            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // The employer id comes from the Empregador entity; the same id is also
                    // written into every result's EmpregadorID below.
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    // modeloBIO is compared with TipoTemplate, so only templates of the requested
                    // type are listed.
                    Comando.Parameters.Add(ValidaInteiro("@modeloBIO", modeloBIO));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        // Column 0 is read with GetInt32 and no DBNull test, and the value is
                        // widened to ulong; a NULL or negative EmpregadoId would throw and end the
                        // loop. The employer passed is the argument's, not a column value.
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        // Card-only rows usually find no employee, so this check gives them the
                        // resource placeholder name.
                        if (usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // Column 1 is numero or CartaoSemEmpregado, depending on the half the row
                        // came from. It is read as a decimal with no DBNull test, so a matched
                        // employee with a NULL numero would throw.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetDecimal(1));
                        // senha is read without a DBNull test, so a NULL senha stops the loop.
                        usuarioBio.Senha = Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        // A NULL type becomes int.MinValue, but the WHERE filter on modeloBIO
                        // already excludes NULL types.
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        // The employer is set from the argument rather than read from the row; the
                        // WHERE clause guarantees they are equal.
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        // Here a NULL templatesId becomes int.MinValue, not the 0 used by
                        // PesquisarTemplates.
                        usuarioBio.Id = Leitor[6] is DBNull ? int.MinValue : Leitor.GetInt32(6);

                        colecao.Add(usuarioBio);
                        // Sleeps at least 1 ms per row while the reader is open; at the 10000-row
                        // ceiling, this adds at least 10 seconds to a full read.
                        System.Threading.Thread.Sleep(1);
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
                // Closes the reader opened before the loop, on every exit path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }


        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesPorEmpresaSenior(Bi.Entidade.Empregador objEmpregador, int modeloBIO)
        {
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // Only the employee half, under a single cap of 10000 rows; card-only templates are
            // not returned, since the inner join needs an Empregado row.
            string strComando = "SELECT TOP 10000 TemplatesNitgen.EmpregadoId,numero,TemplatesNitgen.senha,template1,template2,TipoTemplate,TemplatesId FROM TemplatesNitgen inner join Empregado ON Empregado.EmpregadoId = TemplatesNitgen.EmpregadoId " +
                " WHERE TemplatesNitgen.EmpregadorID = @EmpregadorID and TipoTemplate = @modeloBIO";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // The employer filter applies to the template's EmpregadorID, not to the
                    // employee's.
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    Comando.Parameters.Add(ValidaInteiro("@modeloBIO", modeloBIO));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        // As in PesquisarTemplatesPorEmpresa, EmpregadoId must be non-NULL and
                        // non-negative for the ulong conversion.
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        if(usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // numero is read as a decimal with no DBNull test; an employee with a NULL
                        // numero would throw.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetDecimal(1));
                        usuarioBio.Senha = Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        // A NULL templatesId becomes int.MinValue.
                        usuarioBio.Id = Leitor[6] is DBNull ? int.MinValue : Leitor.GetInt32(6);

                        colecao.Add(usuarioBio);
                        // The same per-row pause of at least 1 ms, up to 10000 times.
                        System.Threading.Thread.Sleep(1);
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
                // Closes the reader on both the normal and the exception path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public DataTable PesquisarTemplatesPorEmpresaDataSource(Bi.Entidade.Empregador objEmpregador, int modeloBIO)
        {
            // Built across several statements below, then handed to RetornaDataTable.
            string strComando = "";
            // Stays null when RetornaDataTable throws and the handler returns, so callers must
            // check for null before binding.
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();


            // The DataTable columns take the alias names: nome, pis, idBiometria, senha,
            // template1, template2, TipoTemplate, EmpregadorId, TemplatesId, EmpregadoId. For
            // UNION ALL to line up, the second SELECT must list the same number of columns in the
            // same order.
            strComando = "SELECT TOP 5000 nome,pis,numero as idBiometria,TemplatesNitgen.senha,template1,template2,TipoTemplate,TemplatesNitgen.EmpregadorId,TemplatesNitgen.TemplatesId,TemplatesNitgen.EmpregadoId "; 
            // The join is a LEFT JOIN, but the WHERE test on Empregado.EmpregadorId discards rows
            // with no matching employee, because NULL never equals the parameter. Such rows reach
            // the result only through the second half, and only when they carry a card.
            strComando += " FROM (TemplatesNitgen left join Empregado on Empregado.empregadoId = TemplatesNitgen.empregadoId) ";
            // Both the employee's employer and the template's employer must equal the argument,
            // and the template type must equal modeloBIO.
            strComando += " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesNitgen.EmpregadorID = @EmpregadorID and TipoTemplate = @modeloBIO ";
            // Card-only rows get the literal 'Nome não cadastrado.' and an empty pis, since this
            // half joins no Empregado. The name is fixed in the SQL rather than taken from
            // Resources as in the list methods.
            strComando += " UNION ALL SELECT TOP 5000 'Nome não cadastrado.' as nome,'' as pis,CartaoSemEmpregado as idBiometria,TemplatesNitgen.senha,template1,template2,TipoTemplate,TemplatesNitgen.EmpregadorId,TemplatesNitgen.TemplatesId,TemplatesNitgen.EmpregadoId ";
            strComando += " FROM TemplatesNitgen ";
            // The card test excludes employee rows, which store 0 in CartaoSemEmpregado.
            strComando += " WHERE TemplatesNitgen.EmpregadorID = @EmpregadorID and TipoTemplate = @modeloBIO and CartaoSemEmpregado <> 0 ";


            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                listaParametros.Add(ValidaInteiro("@modeloBIO", modeloBIO));
                // RetornaDataTable runs the text with the parameter list and returns the filled
                // table.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }
        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public DataTable PesquisarTemplatesPorRepSourceSenior(int repIdGrupo, bool cpf)
        {
            // Stays null if the query fails and the handler returns.
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();


            // The cpf flag only chooses which Empregado column fills the pis alias: true yields '
            // cpf  as pis', false yields ' pis  as pis'. Rows are templates of the employees in
            // GrupoRepXusuario for the group, capped at 5000, with templatesId renamed to Id. No
            // employer or template-type filter applies, and an employee listed in the group more
            // than once appears more than once.
            string strComando = "SELECT TOP 5000 nome, "+ (cpf ? " cpf " : " pis ") +" as pis, numero as idBiometria,TemplatesNitgen.senha,template1,template2, TipoTemplate,TemplatesNitgen.EmpregadorId,TemplatesNitgen.TemplatesId as Id, TemplatesNitgen.EmpregadoId " +
                               " FROM TemplatesNitgen INNER JOIN Empregado ON (TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId) INNER JOIN GrupoRepXusuario ON (GrupoRepXusuario.EmpregadoID =  Empregado.EmpregadoId) WHERE GrupoRepXusuario.GrupoRepID = @GrupoRepID ";


            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                // The group id is the only value bound; the cpf choice is already part of the
                // text.
                listaParametros.Add(ValidaInteiro("@GrupoRepID", repIdGrupo));
                // The result comes back as a DataTable whose column names follow the aliases
                // above.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }


        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesPorEmpresaRepPlus(Bi.Entidade.Empregador objEmpregador)
        {
            // Filled once with the employer query below.
            string strComando = "";
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // A comma join with the link in WHERE, equivalent to an inner join: only templates of
            // this employer's employees, with no row cap and no template-type filter. Pis takes
            // the place that numero has in PesquisarTemplatesPorEmpresa.
            strComando = "SELECT TemplatesNitgen.EmpregadoId,Pis,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesId " +
                " FROM TemplatesNitgen,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesNitgen.EmpregadorID = @EmpregadorID" +
                " AND TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // One parameter filters both the Empregado and the template employer.
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        // AssociarEmpregadoBio fills the employee data; the fields below then
                        // overwrite the template-specific values.
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        if (usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // Pis is a string turned into the numeric IdBiometria, so it must contain
                        // digits only: '12345678901' becomes 12345678901. An empty or punctuated
                        // Pis makes Convert.ToUInt64 throw, which leaves the loop, and the rows
                        // gathered so far are returned if TratarExceptionBase returns.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetString(1));
                        // senha is read without a DBNull test.
                        usuarioBio.Senha = Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        // A NULL InfoNivelSeguranca reads as 5 and a NULL NivelSeguranca as 8, the
                        // same defaults used by every RepPlus list method in this class.
                        usuarioBio.InfoNivelSeguranca = Leitor[6] is DBNull ? 5 : Leitor.GetInt32(6);
                        usuarioBio.NivelSeguranca = Leitor[7] is DBNull ? 8 : Leitor.GetInt32(7);
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        // A NULL templatesId becomes int.MinValue in this Nitgen variant.
                        usuarioBio.Id = Leitor[8] is DBNull ? int.MinValue : Leitor.GetInt32(8);

                        colecao.Add(usuarioBio);
                        // Pauses at least 1 ms per row; with no row cap, the delay grows with the
                        // employer's template count.
                        System.Threading.Thread.Sleep(1);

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
                // Closes the reader on every exit path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesPorEmpresaRepPlusCpf(Bi.Entidade.Empregador objEmpregador)
        {
            string strComando = "";
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // Identical to PesquisarTemplatesPorEmpresaRepPlus, except that Cpf fills IdBiometria.
            strComando = "SELECT TemplatesNitgen.EmpregadoId,Cpf,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesId " +
                " FROM TemplatesNitgen,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesNitgen.EmpregadorID = @EmpregadorID" +
                " AND TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        if (usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // A Cpf that is empty or contains punctuation fails the UInt64 conversion
                        // in the same way a bad Pis does.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetString(1));
                        usuarioBio.Senha = Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        // The same 5 and 8 defaults for NULL security columns.
                        usuarioBio.InfoNivelSeguranca = Leitor[6] is DBNull ? 5 : Leitor.GetInt32(6);
                        usuarioBio.NivelSeguranca = Leitor[7] is DBNull ? 8 : Leitor.GetInt32(7);
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        usuarioBio.Id = Leitor[8] is DBNull ? int.MinValue : Leitor.GetInt32(8);

                        colecao.Add(usuarioBio);
                        // The same per-row pause of at least 1 ms.
                        System.Threading.Thread.Sleep(1);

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
                // Closes the reader whether or not the loop finished.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }


        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesCAMAPorEmpresaRepPlus(Bi.Entidade.Empregador objEmpregador)
        {
            string strComando = "";
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // TemplatesCama version of the RepPlus list, with Pis as the identifier.
            strComando = "SELECT TemplatesCama.EmpregadoId,Pis,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesCama.TemplatesId " +
                " FROM TemplatesCama,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesCama.EmpregadorID = @EmpregadorID" +
                " AND TemplatesCama.EmpregadoId = Empregado.EmpregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        if (usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // Pis must be all digits for the conversion to succeed.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetString(1));
                        usuarioBio.Senha = Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        usuarioBio.InfoNivelSeguranca = Leitor[6] is DBNull ? 5 : Leitor.GetInt32(6);
                        usuarioBio.NivelSeguranca = Leitor[7] is DBNull ? 8 : Leitor.GetInt32(7);
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        // The only mapping change from the Nitgen list: a NULL templatesId becomes
                        // 0 instead of int.MinValue.
                        usuarioBio.Id = Leitor[8] is DBNull ? 0 : Leitor.GetInt32(8);

                        colecao.Add(usuarioBio);
                        // Pauses at least 1 ms per row.
                        System.Threading.Thread.Sleep(1);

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
                // Closes the reader on every exit path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesCAMAPorEmpresaRepPlusCpf(Bi.Entidade.Empregador objEmpregador)
        {
            string strComando = "";
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // TemplatesCama with Cpf as the identifier; otherwise the same as
            // PesquisarTemplatesCAMAPorEmpresaRepPlus.
            strComando = "SELECT TemplatesCama.EmpregadoId,Cpf,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesCama.TemplatesId " +
                " FROM TemplatesCama,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesCama.EmpregadorID = @EmpregadorID" +
                " AND TemplatesCama.EmpregadoId = Empregado.EmpregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        if (usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // Cpf must be all digits for the conversion to succeed.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetString(1));
                        usuarioBio.Senha = Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        usuarioBio.InfoNivelSeguranca = Leitor[6] is DBNull ? 5 : Leitor.GetInt32(6);
                        usuarioBio.NivelSeguranca = Leitor[7] is DBNull ? 8 : Leitor.GetInt32(7);
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        // A NULL templatesId becomes 0, as in the other TemplatesCama list.
                        usuarioBio.Id = Leitor[8] is DBNull ? 0 : Leitor.GetInt32(8);

                        colecao.Add(usuarioBio);
                        System.Threading.Thread.Sleep(1);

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
                // Closes the reader on every exit path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesSAGEMPorEmpresaRepPlus(Bi.Entidade.Empregador objEmpregador)
        {
            string strComando = "";
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // TemplatesSagem version of the RepPlus list, with Pis as the identifier.
            strComando = "SELECT TemplatesSagem.EmpregadoId,Pis,TemplatesSagem.senha,template1,template2, TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesSagem.TemplatesId " +
                " FROM TemplatesSagem,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesSagem.EmpregadorID = @EmpregadorID" +
                " AND TemplatesSagem.EmpregadoId = Empregado.EmpregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        if (usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // Pis must be all digits for the conversion to succeed.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetString(1));
                        // Unlike the Nitgen and Cama lists, senha is NULL-safe here and becomes an
                        // empty string, which matches Sagem rows inserted without a senha.
                        usuarioBio.Senha = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        usuarioBio.InfoNivelSeguranca = Leitor[6] is DBNull ? 5 : Leitor.GetInt32(6);
                        usuarioBio.NivelSeguranca = Leitor[7] is DBNull ? 8 : Leitor.GetInt32(7);
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        // A NULL templatesId becomes 0.
                        usuarioBio.Id = Leitor[8] is DBNull ? 0 : Leitor.GetInt32(8);

                        colecao.Add(usuarioBio);
                        System.Threading.Thread.Sleep(1);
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
                // Closes the reader on every exit path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// Pesquisar os templates biometricos no banco por empresa.
        /// </summary>
        /// <returns>Lista preenchida com pesquisa por empresa</returns>
        public SortableBindingList<UsuarioBio> PesquisarTemplatesSAGEMPorEmpresaRepPlusCpf(Bi.Entidade.Empregador objEmpregador)
        {
            string strComando = "";
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            SortableBindingList<UsuarioBio> colecao = new SortableBindingList<UsuarioBio>();

            // TemplatesSagem with Cpf as the identifier; senha is again NULL-safe.
            strComando = "SELECT TemplatesSagem.EmpregadoId,Cpf,TemplatesSagem.senha,template1,template2, TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesSagem.TemplatesId " +
                " FROM TemplatesSagem,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesSagem.EmpregadorID = @EmpregadorID" +
                " AND TemplatesSagem.EmpregadoId = Empregado.EmpregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = EmpregadoPD.AssociarEmpregadoBio(Convert.ToUInt64(Leitor.GetInt32(0)), objEmpregador.EmpregadorId);

                        if (usuarioBio.Nome == "")
                        {
                            usuarioBio.Nome = Resources.msgNOME_NAO_CADASTRADO;
                        }

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // Cpf must be all digits for the conversion to succeed.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor.GetString(1));
                        usuarioBio.Senha = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        usuarioBio.Template1 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Template2 = Leitor[4] is DBNull ? "" : Leitor.GetString(4);
                        usuarioBio.TipoTemplate = Leitor[5] is DBNull ? int.MinValue : Leitor.GetInt32(5);
                        usuarioBio.InfoNivelSeguranca = Leitor[6] is DBNull ? 5 : Leitor.GetInt32(6);
                        usuarioBio.NivelSeguranca = Leitor[7] is DBNull ? 8 : Leitor.GetInt32(7);
                        usuarioBio.EmpregadorID = objEmpregador.EmpregadorId;
                        usuarioBio.Id = Leitor[8] is DBNull ? 0 : Leitor.GetInt32(8);

                        colecao.Add(usuarioBio);
                        System.Threading.Thread.Sleep(1);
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
                // Closes the reader on every exit path.
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }



        /// <summary>
        /// Returns a DataTable of employee TemplatesNitgen rows for one employer whose Pis is not
        /// empty, with Pis aliased as IdBiometria and the security columns included. When
        /// configBD.tipoConexao is 2, the emptiness test is LENGTH(Empregado.Pis) &gt; 0; otherwise
        /// it is Empregado.Pis &lt;&gt; ''. A NULL Pis fails both forms, so those employees are
        /// left out.
        /// </summary>
        public DataTable PesquisarTemplatesPorEmpresaRepPlusDataSource(Bi.Entidade.Empregador objEmpregador)
        {
            string strComando = "";
            // Stays null when the query fails and the handler returns.
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            strComando = "SELECT nome,Pis as IdBiometria,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesNitgen.EmpregadorId,TemplatesNitgen.TemplatesId,Empregado.EmpregadoId " +
                " FROM TemplatesNitgen,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesNitgen.EmpregadorID = @EmpregadorID" +
                " AND TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId AND " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''");

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                // The single @EmpregadorID entry serves both employer tests in the text.
                retorno = RetornaDataTable(strComando,listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// Same as PesquisarTemplatesPorEmpresaRepPlusDataSource, with Cpf both in the IdBiometria
        /// column and in the emptiness test.
        /// </summary>
        public DataTable PesquisarTemplatesPorEmpresaPonto4DataSource(Bi.Entidade.Empregador objEmpregador)
        {
            string strComando = "";
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            strComando = "SELECT nome,Cpf as IdBiometria,TemplatesNitgen.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesNitgen.EmpregadorId,TemplatesNitgen.TemplatesId,Empregado.EmpregadoId " +
                " FROM TemplatesNitgen,Empregado " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesNitgen.EmpregadorID = @EmpregadorID" +
                " AND TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId AND " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''");

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                // Returns the filled table, or leaves retorno null after a handled failure.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// Retorna um DataTable contendo os Templates de usuario de um determinado grupo de reps.
        /// </summary>
        /// <param name="RepGrupoId">Identificador do grupo de Reps.</param>
        /// <param name="cpf">CPF/PIS.</param>
        public DataTable PesquisarTemplatesPorRepPlusDataSourceSenior(int RepGrupoId, bool cpf)
        {
            string strComando = "";
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            // DataTable version for a REP group; cpf picks the column aliased as IdBiometria, and
            // templatesId is renamed to Id. Unlike the per-employer DataTables, nothing checks
            // that Pis or Cpf is non-empty, so rows with an empty identifier are returned too.
            strComando = "SELECT nome, " + (cpf ? " cpf " : " pis ") + " as IdBiometria,TemplatesNitgen.senha,template1,template2,TipoTemplate, InfoNivelSeguranca,NivelSeguranca,TemplatesNitgen.EmpregadorId,TemplatesNitgen.TemplatesId as Id, Empregado.EmpregadoId " +
                " FROM TemplatesNitgen INNER JOIN Empregado ON (TemplatesNitgen.EmpregadoId = Empregado.EmpregadoId) INNER JOIN GrupoRepXusuario ON (GrupoRepXusuario.EmpregadoID =  Empregado.EmpregadoId) WHERE GrupoRepXusuario.GrupoRepID = @GrupoRepID ";

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@GrupoRepID", RepGrupoId));
                // Only the group id is bound; the identifier column is already part of the text.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// Builds a DataTable of templatesId, EmpregadoId and EmpregadorId rows that link
        /// TemplatesNitgen to employees through Cartao. A template matches when its IdBiometrico
        /// equals the card's Numero, NumeroBarras or NumeroProx and the card's employee belongs to
        /// the template's employer. The query runs inside the transaction dbtrans passed by the
        /// caller.
        /// </summary>
        public DataTable PesquisarTemplatesIdRepPlusDataSource(DbTransaction dbtrans)
        {
            string strComando = "";
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            // The SQL depends on configBD.tipoConexao. For a value that is neither Access nor
            // SqlServer, strComando stays empty and RetornaDataTable receives an empty statement.
            switch ((TipoConexao)configBD.tipoConexao)
            {
                case TipoConexao.Access:
                    // The Access branch collects the three matches with UNION ALL inside a derived
                    // table and removes repeats with the outer SELECT DISTINCT, so a template
                    // found through two card fields appears once. Example: IdBiometrico 900 equal
                    // to both Numero and NumeroProx of one card gives two inner rows and one
                    // result row.
                    strComando = "select distinct TemplatesNitgen.templatesId,EmpregadoId,TemplatesNitgen.EmpregadorId from (";
                    strComando += "SELECT TemplatesNitgen.templatesId,Empregado.EmpregadoId,TemplatesNitgen.EmpregadorId ";
                    strComando += " FROM ((TemplatesNitgen inner join Cartao on (Cartao.Numero = TemplatesNitgen.IdBiometrico)) ";
                    strComando += " inner join Empregado on Empregado.empregadoId = Cartao.empregadoId and Empregado.empregadorId = TemplatesNitgen.empregadorId)  ";
                    strComando += "UNION ALL SELECT TemplatesNitgen.templatesId,Empregado.EmpregadoId,TemplatesNitgen.EmpregadorId ";
                    strComando += " FROM ((TemplatesNitgen inner join Cartao on (Cartao.NumeroBarras = TemplatesNitgen.IdBiometrico)) ";
                    strComando += " inner join Empregado on Empregado.empregadoId = Cartao.empregadoId and Empregado.empregadorId = TemplatesNitgen.empregadorId)  ";
                    strComando += "UNION ALL SELECT TemplatesNitgen.templatesId,Empregado.EmpregadoId,TemplatesNitgen.EmpregadorId ";
                    strComando += " FROM ((TemplatesNitgen inner join Cartao on (Cartao.NumeroProx = TemplatesNitgen.IdBiometrico)) ";
                    strComando += " inner join Empregado on Empregado.empregadoId = Cartao.empregadoId and Empregado.empregadorId = TemplatesNitgen.empregadorId)  ";
                    // Closes the derived table opened in the first line of this branch.
                    strComando += " )";

                    break;

                case TipoConexao.SqlServer:
                    // The SQL Server branch removes duplicates with plain UNION, which drops
                    // identical rows across the three selects and so gives the same result as the
                    // Access form.
                    strComando = "SELECT TemplatesNitgen.templatesId,Empregado.EmpregadoId,TemplatesNitgen.EmpregadorId ";
                    strComando += " FROM ((TemplatesNitgen inner join Cartao on (Cartao.Numero = TemplatesNitgen.IdBiometrico)) ";
                    strComando += " inner join Empregado on Empregado.empregadoId = Cartao.empregadoId and Empregado.empregadorId = TemplatesNitgen.empregadorId)  ";
                    strComando += "UNION  SELECT TemplatesNitgen.templatesId,Empregado.EmpregadoId,TemplatesNitgen.EmpregadorId ";
                    strComando += " FROM ((TemplatesNitgen inner join Cartao on (Cartao.NumeroBarras = TemplatesNitgen.IdBiometrico)) ";
                    strComando += " inner join Empregado on Empregado.empregadoId = Cartao.empregadoId and Empregado.empregadorId = TemplatesNitgen.empregadorId)  ";
                    strComando += "UNION SELECT TemplatesNitgen.templatesId,Empregado.EmpregadoId,TemplatesNitgen.EmpregadorId ";
                    strComando += " FROM ((TemplatesNitgen inner join Cartao on (Cartao.NumeroProx = TemplatesNitgen.IdBiometrico)) ";
                    strComando += " inner join Empregado on Empregado.empregadoId = Cartao.empregadoId and Empregado.empregadorId = TemplatesNitgen.empregadorId)  ";
                    break;
            }
            // Termina a montagem do comando
            try
            {
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // IniciarTransacao receives the caller's dbtrans before the query, and
                    // ComitarTransacao follows it. If RetornaDataTable throws, the commit is
                    // skipped and control goes to the catch blocks.
                    IniciarTransacao(dbtrans);
                    List<DbParameter> listaParametros = new List<DbParameter>();
                    // The statement has no placeholders, so the parameter list is empty.
                    retorno = RetornaDataTable(strComando, listaParametros);
                    ComitarTransacao();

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
            // Retorna a lista preenchida
            return retorno;
        }
        /// <summary>
        /// TemplatesCama version of PesquisarTemplatesPorEmpresaRepPlusDataSource, written with an
        /// explicit INNER JOIN. It applies the same employer filter to both tables and the same Pis
        /// emptiness test, which depends on tipoConexao.
        /// </summary>
        public DataTable PesquisarTemplatesCAMAPorEmpresaRepPlusDataSource(Bi.Entidade.Empregador objEmpregador)
        {
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            string strComando = "SELECT nome,pis as idBiometria,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesCama.EmpregadorId,TemplatesCama.TemplatesId,TemplatesCama.EmpregadoId " +
                " FROM (TemplatesCama inner join Empregado on Empregado.empregadoId = TemplatesCama.empregadoId) " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND TemplatesCama.EmpregadorID = @EmpregadorID" +
                " AND " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''");

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                // Returns the table, or leaves retorno null after a handled failure.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// TemplatesCama with Cpf. Only Empregado.EmpregadorId is tested here, so a TemplatesCama
        /// row whose own EmpregadorId differs from its employee's employer is still returned.
        /// </summary>
        public DataTable PesquisarTemplatesCAMAPorEmpresaPonto4DataSource(Bi.Entidade.Empregador objEmpregador)
        {
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            string strComando = "SELECT nome,Cpf as idBiometria,TemplatesCama.senha,template1,template2,TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesCama.EmpregadorId,TemplatesCama.TemplatesId,TemplatesCama.EmpregadoId " +
                " FROM (TemplatesCama inner join Empregado on Empregado.empregadoId = TemplatesCama.empregadoId) " +
                " WHERE Empregado.EmpregadorId = @EmpregadorID AND " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''");

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                // One parameter, used once in the text.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// Retorna um DataTable contendo os Templates de usuario de um determinado grupo de reps.
        /// </summary>
        /// <param name="GrupoRepID">Identificador do grupo de Reps.</param>
        /// <param name="cpf">CPF/PIS.</param>
        public DataTable PesquisarTemplatesCAMAPorRepPlusDataSourceSenior(int GrupoRepID, bool cpf)
        {
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            // Group version for TemplatesCama; cpf picks the identifier column, and there is no
            // employer or emptiness filter, so every template of every employee in the group is
            // listed.
            string strComando = "SELECT nome, " + (cpf ? " cpf " : " pis ") + " as idBiometria, TemplatesCama.senha,template1,template2, TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesCama.EmpregadorId, TemplatesCama.TemplatesId as Id,TemplatesCama.EmpregadoId " +
                                " FROM TemplatesCama INNER JOIN Empregado ON (TemplatesCama.EmpregadoId = Empregado.EmpregadoId) INNER JOIN GrupoRepXusuario ON (GrupoRepXusuario.EmpregadoID =  Empregado.EmpregadoId) WHERE GrupoRepXusuario.GrupoRepID = @GrupoRepID";

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@GrupoRepID", GrupoRepID));
                // Returns the table, or leaves retorno null after a handled failure.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// Retorna um DataTable contendo os Templates de usuario de um determinado grupo de reps.
        /// </summary>
        /// <param name="GrupoRepID">Identificador do grupo de Reps.</param>
        /// <param name="cpf">CPF/PIS.</param>
        public DataTable PesquisarTemplatesSagemPorRepPlusDataSourceSenior(int GrupoRepID, bool cpf)
        {
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            // Group version for TemplatesSagem, with the same column layout and the same missing
            // filters as the TemplatesCama version.
            string strComando = "SELECT nome, " + (cpf ? " cpf " : " pis ") + " as idBiometria,TemplatesSagem.senha,template1,template2, TipoTemplate,InfoNivelSeguranca,NivelSeguranca,TemplatesSagem.EmpregadorId, TemplatesSagem.TemplatesId as Id,TemplatesSagem.EmpregadoId " +
                                " FROM TemplatesSagem INNER JOIN Empregado ON (TemplatesSagem.EmpregadoId = Empregado.EmpregadoId) INNER JOIN GrupoRepXusuario ON (GrupoRepXusuario.EmpregadoID =  Empregado.EmpregadoId) WHERE GrupoRepXusuario.GrupoRepID = @GrupoRepID";

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@GrupoRepID", GrupoRepID));
                // Returns the table, or leaves retorno null after a handled failure.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// Returns the Sagem templates of one employer's employees that either belong to REP group
        /// grupoId or belong to no group at all. Both halves require a non-empty Pis, tested in the
        /// form chosen by tipoConexao.
        /// </summary>
        public DataTable PesquisarTemplatesSagemPorEmpresaRepPlusDataSource(Bi.Entidade.Empregador objEmpregador, int grupoId)
        {
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            string strComando = "SELECT Nome, Pis as idBiometria,template.senha,template1,template2,";
            strComando += "TipoTemplate,InfoNivelSeguranca,NivelSeguranca, template.EmpregadorId, template.TemplatesId , template.EmpregadoId ";
            // First half: employees listed in GrupoRepXusuario under the requested group.
            strComando += "FROM ((Empregado Inner join GrupoRepXusuario on empregado.empregadoId = GrupoRepXusuario.EmpregadoID) ";
            strComando += "Inner Join TemplatesSagem template on template.EmpregadoId = Empregado.empregadoId) ";
            strComando += "WHERE  GrupoRepId=@GrupoRepID  AND Empregado.EmpregadorId = @EmpregadorID AND ";
            strComando += (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0  " : "Empregado.Pis <> ''  ");
            strComando += "UNION ALL ";
            strComando += "SELECT Nome, Pis as idBiometria,template.senha,template1,template2, ";
            strComando += "TipoTemplate,InfoNivelSeguranca,NivelSeguranca, template.EmpregadorId, template.TemplatesId , template.EmpregadoId ";
            // Second half: a LEFT JOIN with 'GrupoRepXusuario.EmpregadoID is null' keeps only
            // employees that have no group row of any kind. An employee assigned to a different
            // group is therefore in neither half.
            strComando += "FROM ((Empregado left join GrupoRepXusuario on ";
            strComando += "empregado.empregadoId = GrupoRepXusuario.EmpregadoID) ";
            strComando += "Inner Join TemplatesSagem template on template.EmpregadoId = Empregado.empregadoId) ";
            strComando += "WHERE GrupoRepXusuario.EmpregadoID is null  and Empregado.EmpregadorId = @EmpregadorID AND ";
            strComando += (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Pis) > 0" : "Empregado.Pis <> ''");

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@GrupoRepID", grupoId));
                listaParametros.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));                
                // Returns the combined table, or leaves retorno null after a handled failure.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>
        /// Cpf version of PesquisarTemplatesSagemPorEmpresaRepPlusDataSource: group members plus
        /// ungrouped employees of the employer, with a non-empty Cpf.
        /// </summary>
        public DataTable PesquisarTemplatesSagemPorEmpresaPonto4DataSource(Bi.Entidade.Empregador objEmpregador, int grupoId)
        {
            DataTable retorno = null;
            Empregado EmpregadoPD = new Empregado();

            string strComando = "SELECT Nome, Cpf as idBiometria,template.senha,template1,template2,";
            strComando += "TipoTemplate,InfoNivelSeguranca,NivelSeguranca, template.EmpregadorId, template.TemplatesId , template.EmpregadoId ";
            strComando += "FROM ((Empregado Inner join GrupoRepXusuario on empregado.empregadoId = GrupoRepXusuario.EmpregadoID) ";
            strComando += "Inner Join TemplatesSagem template on template.EmpregadoId = Empregado.empregadoId) ";
            // The emptiness test is appended to the first half here, and the UNION ALL text starts
            // with a space, so the two fragments stay separated.
            strComando += "WHERE  GrupoRepId=@GrupoRepID  AND Empregado.EmpregadorId = @EmpregadorID AND " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''"); 
            strComando += " UNION ALL ";
            strComando += "SELECT Nome, Cpf as idBiometria,template.senha,template1,template2, ";
            strComando += "TipoTemplate,InfoNivelSeguranca,NivelSeguranca, template.EmpregadorId, template.TemplatesId , template.EmpregadoId ";
            strComando += "FROM ((Empregado left join GrupoRepXusuario on ";
            strComando += "empregado.empregadoId = GrupoRepXusuario.EmpregadoID) ";
            strComando += "Inner Join TemplatesSagem template on template.EmpregadoId = Empregado.empregadoId) ";
            strComando += "WHERE GrupoRepXusuario.EmpregadoID is null  and Empregado.EmpregadorId = @EmpregadorID AND " + (configBD.tipoConexao == 2 ? "LENGTH(Empregado.Cpf) > 0" : "Empregado.Cpf <> ''");

            // Termina a montagem do comando
            try
            {
                List<DbParameter> listaParametros = new List<DbParameter>();
                listaParametros.Add(ValidaInteiro("@GrupoRepID", grupoId));
                listaParametros.Add(ValidaInteiro("@EmpregadorID", objEmpregador.EmpregadorId));
                // Returns the combined table, or leaves retorno null after a handled failure.
                retorno = RetornaDataTable(strComando, listaParametros);
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                TratarExceptionBase(ex);
            }
            // Retorna a lista preenchida
            return retorno;
        }

        /// <summary>   
        /// Pesquisa template pelo idCartao e empregador, usado no caso do rep 3030
        /// </summary>
        /// <param name="empregado">Empregado que deve estar preenchido os numeros dos cartoes</param>
        /// <returns>Empregado com template 0 preenchido, se não encontrar campo vem 0(retorno)</returns>
        public TemplatesBio PesquisarTemplateSemEmpregado(BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado, string tabela)
        {
            // Declared outside the try so that finally can close it.
            DbDataReader Leitor = null;

            // Instanncia os objetos
            TemplatesBio _templateEnt = new TemplatesBio();
            // Comando sql

            string strComando = "SELECT TemplatesId FROM "+ tabela +" WHERE EmpregadorId = @empregadorId " +
            "AND  CartaoSemEmpregado <> 0 AND (CartaoSemEmpregado = @CartaoProx or CartaoSemEmpregado = @CartaoBarras or CartaoSemEmpregado = @teclado)";

            // Termina a montagem do comando
            try
            {
                // The CartaoSemEmpregado <> 0 test keeps employee rows out, since the inserts
                // store 0 there. Without it, an Empregado whose CartaoProx, CartaoBarras or
                // Teclado is 0 would match every such row of the employer. A match on any of the
                // three card numbers is enough.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", empregado.EmpregadorId));
                    // Each card field is cast to long before ValidaObjeto, so the three parameters
                    // carry 64-bit values whatever type the entity properties have.
                    Comando.Parameters.Add(ValidaObjeto("@CartaoProx", (long)empregado.CartaoProx));
                    Comando.Parameters.Add(ValidaObjeto("@CartaoBarras", (long)empregado.CartaoBarras));
                    Comando.Parameters.Add(ValidaObjeto("@teclado", (long)empregado.Teclado));


                    Leitor = ExecuteDataReader(Comando);
                    // Only the first matching row is read. There is no ORDER BY, so when several
                    // card-only templates match, the database decides which one is returned.
                    if (Leitor.Read())
                    {
                        // Only Id and EmpregadorID are set. With no match, the returned object
                        // keeps what the TemplatesBio constructor gave it, which is what callers
                        // test to tell found from not found.
                        _templateEnt.Id = Leitor[0] is DBNull ? 0 : Leitor.GetInt32(0);
                        _templateEnt.EmpregadorID = empregado.EmpregadorId;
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a entidade preenchida
            return _templateEnt;
        }

        /// <summary>   
        /// Vincula os templates a empregado, só devera se empregado com codigo = 0 e InfoSeguracaoNivel = 5
        /// </summary>
        /// <param name="templateBio">Template com o identificador e o empregado a vincular.</param>
        /// <param name="tabela">Tabela onde sera realizada a vinculação.</param>
        public int VincularTemplateSemEmpregado(TemplatesBio templateBio, string tabela)
        {
            // Turns a card-only row into an employee row by setting EmpregadoId and zeroing
            // CartaoSemEmpregado in one statement, keyed by templatesId. templateBio.Id can come
            // from PesquisarTemplateSemEmpregado, and the caller sets templateBio.EmpregadoID.
            // Returns the number of rows changed: normally 1 when the key exists and 0 otherwise.
            int retorno = 0;

            // Monta o comando sql
            string strComando = "UPDATE " + tabela + " SET  EmpregadoId = @empregadoId , CartaoSemEmpregado = 0 WHERE templatesId = @templatesId";

            // Termina a montagem do comando
            try
            {
                // The table name is concatenated into the text, so the same update works on any
                // template table with these columns.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // Parametriza o comando
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", templateBio.EmpregadoID));
                    // The key alone selects the row; the employer is not checked.
                    Comando.Parameters.Add(ValidaInteiro("@templatesId", templateBio.Id));
                   
                    // Executa o comando
                    retorno = ExecuteNonQuery(Comando);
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
            // Retorna o total de registros alterados
            return retorno;
        }

        /// <summary>   
        /// Cadastrar os templates biometicas no banco de dados.
        /// </summary>
        /// <param name="templateBio">Template biometrico que sera inserido no sistema.</param>
        public int InserirTemplateBio(TemplatesBio templateBio, string tabela)
        {
            // Stays 0 when nothing is inserted or a handled error occurs, and the notification
            // below uses that to report failure.
            int retorno = 0;
            // Descobre comando de inserção e seus campos que serão ignorados
            string strComando = "INSERT INTO " + tabela + " (EmpregadoId,senha, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca,CartaoSemEmpregado) VALUES(@empregadoId,@senha, @template1, @template2,@tipoTemplate,@empregadorID,@InfoNivelSeguranca,@NivelSeguranca,@CartaoSemEmpregado)";

            // Termina a montagem do comando de inserção
            try
            {
                // The command comes from the singleton provider and is disposed when the block
                // ends.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaString("@senha", templateBio.Senha, 50));
                    if (tabela.Equals("TemplatesNitgen")) // Modelo Nitgen possui templates menores
                    {
                        // Example: a tabela of 'TemplatesNitgen' passes 900 for each template, and
                        // any other table passes 1000. The test is an exact, case-sensitive
                        // comparison, so 'templatesnitgen' takes the 1000 branch.
                        Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 900));
                        Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 900));
                    }
                    else
                    {
                        Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 1000));
                        Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 1000));
                    }
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@InfoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@NivelSeguranca", templateBio.NivelSeguranca));
                    // Mirrors the branch in InserirTemplates: a non-zero EmpregadoID stores card
                    // 0, and an EmpregadoID of 0 stores IdBiometrico as the card.
                    if (templateBio.EmpregadoID != 0)
                    {
                        Comando.Parameters.Add(ValidaInteiro("@CartaoSemEmpregado", 0));
                    }
                    else
                    {
                        Comando.Parameters.Add(ValidaObjeto("@CartaoSemEmpregado", templateBio.IdBiometrico));
                    }
                    retorno = ExecuteNonQuery(Comando);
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
            // The notification is raised after the insert, whether it succeeded or failed, and
            // only when a handler is attached. It is outside the try, so an exception thrown by a
            // handler goes to the caller.
            if (OnNotificarImportacaoTemplate != null)
            {
                NotificarImportacaoTemplate notificacao = null;
                // Success is judged by the row count: retorno > 0 sends true, while 0 (nothing
                // inserted, or a handled error) sends false. Both carry IdBiometrico as text and
                // the template type.
                if (retorno > 0)
                {
                    long valorConvertido;
                    valorConvertido = templateBio.IdBiometrico;
                    notificacao = new NotificarImportacaoTemplate(valorConvertido.ToString(), templateBio.TipoTemplate, true);
                }
                else
                {
                    notificacao = new NotificarImportacaoTemplate(templateBio.IdBiometrico.ToString(), templateBio.TipoTemplate, false);
                }

                // The handler runs on the calling thread, before this method returns.
                OnNotificarImportacaoTemplate(this, notificacao);
            }
            // Retorna retorno
            return retorno;
        }

        /// <summary>
        /// Inserts one TemplatesCama row, passing 1000 to ValidaString for both templates and
        /// storing CartaoSemEmpregado 0. It then raises the same success or failure notification as
        /// InserirTemplateBio.
        /// </summary>
        public int InserirTemplateBioCAMA(TemplatesBio templateBio)
        {
            // Used both as the return value and to choose the success flag of the notification.
            int retorno = 0;

            // Descobre comando de inserção e seus campos que serão ignorados
            string strComando = "INSERT INTO TemplatesCama (EmpregadoId,senha, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca, CartaoSemEmpregado) VALUES(@empregadoId,@senha, @template1, @template2,@tipoTemplate,@empregadorID,@InfoNivelSeguranca,@NivelSeguranca, @CartaoSemEmpregado)";
            // Termina a montagem do comando de inserção
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaString("@senha", templateBio.Senha, 50));
                    Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 1000));
                    Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 1000));
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@InfoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@NivelSeguranca", templateBio.NivelSeguranca));
                    // Always 0, so a row inserted here is never found by the card searches.
                    Comando.Parameters.Add(ValidaInteiro("@CartaoSemEmpregado", 0));
                    retorno = ExecuteNonQuery(Comando);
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
            // Raised only when a handler is attached, after the insert has finished or failed.
            if (OnNotificarImportacaoTemplate != null)
            {
                NotificarImportacaoTemplate notificacao = null;
                // A positive row count means success; otherwise the notification carries false.
                if (retorno > 0)
                {
                    long valorConvertido;
                    valorConvertido = templateBio.IdBiometrico;
                    notificacao = new NotificarImportacaoTemplate(valorConvertido.ToString(), templateBio.TipoTemplate, true);
                }
                else
                {
                    notificacao = new NotificarImportacaoTemplate(templateBio.IdBiometrico.ToString(), templateBio.TipoTemplate, false);
                }

                OnNotificarImportacaoTemplate(this, notificacao);
            }
            // Retorna retorno
            return retorno;
        }

        /// <summary>
        /// Inserts into TemplatesSagem without a senha column, so the stored senha is left to the
        /// table's default. The Sagem readers map a NULL senha to an empty string.
        /// </summary>
        public int InserirTemplateBioSagem(TemplatesBio templateBio)
        {
            // Controls both the return value and the notification flag.
            int retorno = 0;

            // Descobre comando de inserção e seus campos que serão ignorados
            string strComando = "INSERT INTO TemplatesSagem (EmpregadoId, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca, CartaoSemEmpregado) VALUES(@empregadoId, @template1, @template2,@tipoTemplate,@empregadorID,@InfoNivelSeguranca,@NivelSeguranca, @CartaoSemEmpregado)";
            // Termina a montagem do comando de inserção
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", templateBio.EmpregadoID));
                    // Both templates pass 1000 to ValidaString, the value the Sagem bulk insert
                    // uses as well.
                    Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 1000));
                    Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 1000));
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@InfoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@NivelSeguranca", templateBio.NivelSeguranca));
                    // Always 0, so the row is never found by the card searches.
                    Comando.Parameters.Add(ValidaInteiro("@CartaoSemEmpregado", 0));
                    retorno = ExecuteNonQuery(Comando);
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
            // Raised only when a handler is attached; a handler's exception goes to the caller.
            if (OnNotificarImportacaoTemplate != null)
            {
                NotificarImportacaoTemplate notificacao = null;
                // A positive row count selects the success notification.
                if (retorno > 0)
                {
                    long valorConvertido;
                    valorConvertido = templateBio.IdBiometrico;
                    notificacao = new NotificarImportacaoTemplate(valorConvertido.ToString(), templateBio.TipoTemplate, true);
                }
                else
                {
                    notificacao = new NotificarImportacaoTemplate(templateBio.IdBiometrico.ToString(), templateBio.TipoTemplate, false);
                }

                OnNotificarImportacaoTemplate(this, notificacao);
            }
            // Retorna retorno
            return retorno;
        }

        /// <summary>   
        /// Exclui um template biometrico no sistema.
        /// </summary>
        /// <param name="_templateEnt">Template biometrico que sera excluido no sistema, o identificador é o empregadoId.</param>
        /// <param name="_tabela">Tabela onde sera realizada a exclusão.</param>
        public int ExcluirTemplate(TemplatesBio _templateEnt, string _tabela)
        {
            DbDataReader Leitor = null;

            int retornoExclusao = 0;

            // Comando sql
            string strComando = "Delete FROM " + _tabela + " WHERE EmpregadorID = @EmpregadorID and empregadoId = @empregadoId";

            // Termina a montagem do comando
            try
            {
                // Deletes every template of the employee under that employer in the given table,
                // whatever its TipoTemplate; both ids come from _templateEnt.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {                   // comando
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", _templateEnt.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", _templateEnt.EmpregadoID));

                    // The count may be larger than 1, one for each template type stored for the
                    // employee.
                    retornoExclusao = ExecuteNonQuery(Comando);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna o total de registros excluidos
            return retornoExclusao;
        }

        /// <summary>
        /// Like ExcluirTemplate, but limited to rows whose TipoTemplate is 1, so templates of other
        /// types for the same employee stay.
        /// </summary>
        public int ExcluirTemplate3030(TemplatesBio _templateEnt, string _tabela)
        {
            DbDataReader Leitor = null;

            int retornoExclusao = 0;

            // Comando sql
            string strComando = "Delete FROM " + _tabela + " WHERE EmpregadorID = @EmpregadorID and empregadoId = @empregadoId and TipoTemplate = 1";

            // Termina a montagem do comando
            try
            {
                // Both ids are taken from _templateEnt, and the type is fixed in the text.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {// comando
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", _templateEnt.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", _templateEnt.EmpregadoID));

                    // Returns how many rows of type 1 were removed, 0 if none or after a handled
                    // failure.
                    retornoExclusao = ExecuteNonQuery(Comando);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna o total de registros excluidos
            return retornoExclusao;
        }


        /// <summary>   
        /// Exclui um template biometrico no sistema.
        /// </summary>
        /// <param name="_templateEnt">Template biometrico que sera excluido no sistema, o identificador é o empregadoId.</param>
        public int ExcluirTemplateCAMA(TemplatesBio _templateEnt)
        {
            // ExcluirTemplate fixed to TemplatesCama: removes all template types of the employee
            // under the employer.
            DbDataReader Leitor = null;

            int retornoExclusao = 0;

            // Comando sql
            string strComando = "Delete FROM TemplatesCama WHERE EmpregadorID = @EmpregadorID and empregadoId = @empregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {// comando
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", _templateEnt.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", _templateEnt.EmpregadoID));

                    // Returns how many rows were removed.
                    retornoExclusao = ExecuteNonQuery(Comando);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna o total de registros excluidos
            return retornoExclusao;
        }

        /// <summary>   
        /// Exclui um template biometrico no sistema.
        /// </summary>
        /// <param name="_templateEnt">Template biometrico que sera excluido no sistema, o identificador é o empregadoId.</param>
        public int ExcluirTemplateSagem(TemplatesBio _templateEnt)
        {
            // ExcluirTemplate fixed to TemplatesSagem.
            DbDataReader Leitor = null;

            int retornoExclusao = 0;

            // Comando sql
            string strComando = "Delete FROM TemplatesSagem WHERE EmpregadorID = @EmpregadorID and empregadoId = @empregadoId";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {// comando
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", _templateEnt.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@empregadoId", _templateEnt.EmpregadoID));

                    // Returns how many rows were removed.
                    retornoExclusao = ExecuteNonQuery(Comando);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna o total de registros excluidos
            return retornoExclusao;
        }

        /// <summary>   
        /// Exclui um template biometrico no sistema.
        /// </summary>
        /// <param name="_templateEnt">Template biometrico que sera excluido no sistema, o identificador é o IdBiometrico.</param>
        /// <param name="_tabela">Tabela onde sera realizada a exclusão.</param>
        public int ExcluirTemplateIdBiometrico(TemplatesBio _templateEnt, string _tabela)
        {
            // Built once below with the table name concatenated in.
            string strComando = "";
            DbDataReader Leitor = null;

            int retornoExclusao = 0;

            // Comando sql
            strComando = "Delete FROM " + _tabela + " WHERE EmpregadorID = @EmpregadorID and CartaoSemEmpregado = @CartaoSemEmpregado and TipoTemplate = @tipoTemplate";

            // Termina a montagem do comando
            try
            {
                // Matches card-only rows by card, employer and type. An IdBiometrico of 0 would
                // match the employer's employee rows of that type, which hold 0 in
                // CartaoSemEmpregado.
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {

                    // Parametriza o comando
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadorID", _templateEnt.EmpregadorID));
                    // The card is bound with ValidaObjeto, the same way the inserts store it.
                    Comando.Parameters.Add(ValidaObjeto("@CartaoSemEmpregado", _templateEnt.IdBiometrico));
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", _templateEnt.TipoTemplate));

                    retornoExclusao = ExecuteNonQuery(Comando);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna o total de registros excluidos
            return retornoExclusao;
        }

        /// <summary>   
        /// Exclui template biometrico duplicado.
        /// </summary>
        /// <param name="templateIdBiometrico">idEmpregado que deve ter um template duplicado.</param>
        public int ExcluirTemplateIdBiometricoDuplicado(long templateIdBiometrico)
        {
            // Deletes at most one row per call: the template of EmpregadoId with the highest
            // templatesId. Example: employee 42 with templatesId 10 and 15 loses 15, and a second
            // call removes 10 as well.
            DbDataReader Leitor = null;

            int retornoExclusao = 0;
            // Comando sql
            string strComando = " Delete FROM TemplatesNitgen  WHERE EmpregadoId = @EmpregadoId " +
                                " AND templatesId in (SELECT MAX(templatesId)" +
                                "                     FROM TemplatesNitgen" +
                                "                     WHERE EmpregadoId = @EmpregadoId) ";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {// comando
                    // The long argument is cast to int for EmpregadoId. The cast is unchecked by
                    // default, so values outside the int range do not keep their value.
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadoId", (int)templateIdBiometrico));

                    retornoExclusao = ExecuteNonQuery(Comando);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna o total de registros excluidos
            return retornoExclusao;
        }

        /// <summary>
        /// Reads the whole TemplatesNitgen table into UsuarioBio objects that carry the row key, so
        /// InserirListaTemplatesID can write them back with the same templatesId values. No
        /// Empregado lookup is made, and OnNotificarImportacaoTemplate is raised with a null
        /// argument every 1001 rows.
        /// </summary>
        public List<UsuarioBio> PesquisarTemplatesID()
        {
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            List<UsuarioBio> colecao = new List<UsuarioBio>();
            // Counts the rows read since the last notification.
            int cont = 0;

            // templatesId is selected twice (columns 4 and 7), and CartaoSemEmpregado comes last,
            // at 8; the mapping below relies on these positions.
            string strComando = "SELECT EmpregadoId,senha,template1,template2, templatesId, EmpregadorId, TipoTemplate,TemplatesId,CartaoSemEmpregado FROM TemplatesNitgen ";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = new UsuarioBio();

                        // EmpregadoId is read without a DBNull test; card-only rows must hold 0
                        // there, not NULL.
                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // senha is read without a DBNull test, so a NULL ends the read.
                        usuarioBio.Senha = Leitor.GetString(1);
                        usuarioBio.Template1 = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        usuarioBio.Template2 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Id = Leitor[4] is DBNull ? 0 : Leitor.GetInt32(4);
                        usuarioBio.EmpregadorID = Leitor[5] is DBNull ? 0 : Leitor.GetInt32(5);
                        usuarioBio.TipoTemplate = Leitor[6] is DBNull ? 0 : Leitor.GetInt32(6);
                        // Column 7 is templatesId again and overwrites Id, so a NULL key ends as
                        // int.MinValue, not the 0 set from column 4.
                        usuarioBio.Id = Leitor[7] is DBNull ? int.MinValue : Leitor.GetInt32(7);
                        // CartaoSemEmpregado is kept in IdBiometria, with 0 for NULL, so the bulk
                        // insert can put it back.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor[8] is DBNull ? 0 : Leitor.GetDecimal(8));
                        colecao.Add(usuarioBio);

                        // cont climbs 0, 1, ..., 1000. The handler runs when cont is 1000, and
                        // cont then returns to 0. With 2500 rows it fires on rows 1001 and 2002.
                        if (cont == 1000)
                        {
                            if (OnNotificarImportacaoTemplate != null)
                            {
                                NotificarImportacaoTemplate notificacao = null;
                                // Handlers get a null event argument here, so they must not read
                                // its fields.
                                OnNotificarImportacaoTemplate(this, notificacao);
                            }
                            cont = 0;
                        }
                        else
                        {
                            cont++;
                        }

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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// Writes a list of UsuarioBio back into TemplatesNitgen, keeping each item's templatesId,
        /// then moves the table's identity seed to the highest key. It is the write half of
        /// PesquisarTemplatesID: Id goes to templatesId and IdBiometria goes back to
        /// CartaoSemEmpregado. Returns the number of items processed.
        /// </summary>
        public int InserirListaTemplatesID(List<UsuarioBio> ListaTemplates)
        {
            string comandoInsert = "";
            string comandoDesReasset = "";
            string comandoReseed = "";
            int inseridos = 0;
            // Receives MAX(templatesId) after the loop and is used for the reseed.
            int ultimoLid = 0;
            DbDataReader Leitor = null;

            // Progress counter, with the same 1001-row cadence as the reader.
            int cont = 0;


            // templatesId is supplied explicitly instead of being generated, which is why
            // autonumbering is toggled around each insert.
            comandoInsert = "INSERT INTO TemplatesNitgen (templatesId, empregadoId, senha, EmpregadorId, TipoTemplate, template1, template2,CartaoSemEmpregado) VALUES (@templatesId, @empregadoId, @senha, @EmpregadorId, @TipoTemplate, @template1, @template2,@CartaoSemEmpregado)";
            // Read after the commit so that the maximum includes every row just inserted.
            comandoDesReasset = "SELECT MAX(templatesId) FROM TemplatesNitgen";
            // DBCC CHECKIDENT is a SQL Server command. The value and closing parenthesis are
            // appended once the maximum key is known.
            comandoReseed = "DBCC CHECKIDENT (TemplatesNitgen, RESEED, ";

            // All inserts run between IniciarTransacao and ComitarTransacao; the two reseed steps
            // come after the commit.
            IniciarTransacao();


            foreach (UsuarioBio item in ListaTemplates)
            {
                // Termina a montagem do comando
                try
                {
                    // For each item, the SQL returned by DesabilitarAutonumeracao runs before the
                    // insert, and the SQL from HabilitarAutonumeracao runs after it. The pair is
                    // repeated for every item rather than once around the loop.
                    string textoSql = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("TemplatesNitgen");
                    using (DbCommand ComandoDesabilitar = ConexaoDao.getInstance().Provedor.Comando(textoSql))
                    {
                        ExecuteNonQuery(ComandoDesabilitar);
                    }
                    using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(comandoInsert))
                    {
                        // item.Id becomes the stored key, so duplicate Ids in the list meet the
                        // same key twice.
                        Comando.Parameters.Add(ValidaInteiro("@templatesId", item.Id));
                        Comando.Parameters.Add(ValidaInteiro("@empregadoId", item.EmpregadoId));
                        Comando.Parameters.Add(ValidaString("@senha", item.Senha, 50));
                        Comando.Parameters.Add(ValidaInteiro("@EmpregadorId", item.EmpregadorID));
                        Comando.Parameters.Add(ValidaInteiro("@TipoTemplate", item.TipoTemplate));
                        // Nitgen templates pass 900 to ValidaString, as InserirTemplateBio does
                        // for this table.
                        Comando.Parameters.Add(ValidaString("@template1", item.Template1, 900));
                        Comando.Parameters.Add(ValidaString("@template2", item.Template2, 900));
                        // IdBiometria is cast to long before ValidaObjeto.
                        Comando.Parameters.Add(ValidaObjeto("@CartaoSemEmpregado", (long)item.IdBiometria));
                        ExecuteNonQuery(Comando);
                    }
                    textoSql = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("TemplatesNitgen");
                    using (DbCommand ComandoHabilitar = ConexaoDao.getInstance().Provedor.Comando(textoSql))
                    {
                        ExecuteNonQuery(ComandoHabilitar);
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

                // Incremented after the try/catch, so an item whose insert threw still counts when
                // the handlers return. The return value is the number of items processed, not the
                // number of rows confirmed.
                inseridos++;

                // The same 1001-item cadence as PesquisarTemplatesID, again with a null argument.
                if (cont == 1000)
                {
                    if (OnNotificarImportacaoTemplate != null)
                    {
                        NotificarImportacaoTemplate notificacao = null;
                        OnNotificarImportacaoTemplate(this, notificacao);
                    } 
                    cont = 0;
                }
                else
                {
                    cont++;
                }

            }
            #region Reset do Auto Number
            // Commits the inserts before the identity is read and reset.
            ComitarTransacao();
            // Termina a montagem do comando 
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(comandoDesReasset))
                {
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        // MAX returns a single row. On an empty table it is NULL, GetInt32 then
                        // throws into the catch blocks, and ultimoLid stays 0.
                        ultimoLid = Leitor.GetInt32(0);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Example: if MAX(templatesId) is 250, the command becomes 'DBCC CHECKIDENT
            // (TemplatesNitgen, RESEED, 250)', and with an increment of 1 the next generated key
            // is 251.
            comandoReseed += (ultimoLid).ToString() + ")";
            // Termina a montagem do comando 
            try
            {
                using (DbCommand ComandoReseed = ConexaoDao.getInstance().Provedor.Comando(comandoReseed))
                {
                    // Runs outside the transaction, after the commit above.
                    ExecuteNonQuery(ComandoReseed);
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
            #endregion

            return inseridos;
        }

        /// <summary>
        /// Same full-table read as PesquisarTemplatesID, for TemplatesCAMA. Here a NULL key becomes
        /// 0 from both column 4 and column 7.
        /// </summary>
        public List<UsuarioBio> PesquisarTemplatesIDCama()
        {
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            List<UsuarioBio> colecao = new List<UsuarioBio>();
            // Counts the rows read since the last progress notification.
            int cont = 0;

            string strComando = "SELECT EmpregadoId,senha,template1,template2, templatesId, EmpregadorId, TipoTemplate,TemplatesId, CartaoSemEmpregado FROM TemplatesCAMA ";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = new UsuarioBio();

                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        // senha is read without a DBNull test, so a NULL ends the read.
                        usuarioBio.Senha = Leitor.GetString(1);
                        usuarioBio.Template1 = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        usuarioBio.Template2 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        usuarioBio.Id = Leitor[4] is DBNull ? 0 : Leitor.GetInt32(4);
                        usuarioBio.EmpregadorID = Leitor[5] is DBNull ? 0 : Leitor.GetInt32(5);
                        usuarioBio.TipoTemplate = Leitor[6] is DBNull ? 0 : Leitor.GetInt32(6);
                        usuarioBio.Id = Leitor[7] is DBNull ? 0 : Leitor.GetInt32(7);
                        // CartaoSemEmpregado is kept in IdBiometria, with 0 for NULL, for the bulk
                        // insert.
                        usuarioBio.IdBiometria = Convert.ToUInt64(Leitor[8] is DBNull ? 0 : Leitor.GetDecimal(8));
                        colecao.Add(usuarioBio);

                        // Fires on rows 1001, 2002 and so on, with a null event argument.
                        if (cont == 1000)
                        {
                            if (OnNotificarImportacaoTemplate != null)
                            {
                                NotificarImportacaoTemplate notificacao = null;
                                OnNotificarImportacaoTemplate(this, notificacao);
                            }
                            cont = 0;
                        }
                        else
                        {
                            cont++;
                        }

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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// TemplatesCAMA version of InserirListaTemplatesID: keeps templatesId, passes 1000 to
        /// ValidaString for the templates, and reseeds to the highest key after the commit.
        /// </summary>
        public int InserirListaTemplatesIDCama(List<UsuarioBio> ListaTemplates)
        {
            string comandoInsert = "";
            string comandoDesReasset = "";
            string comandoReseed = "";
            int inseridos = 0;
            int ultimoLid = 0;
            DbDataReader Leitor = null;

            int cont = 0;


            comandoInsert = "INSERT INTO TemplatesCAMA (templatesId, empregadoId, senha, EmpregadorId, TipoTemplate, template1, template2, CartaoSemEmpregado) VALUES (@templatesId, @empregadoId, @senha, @EmpregadorId, @TipoTemplate, @template1, @template2, @CartaoSemEmpregado)";
            comandoDesReasset = "SELECT MAX(templatesId) FROM TemplatesCAMA";
            comandoReseed = "DBCC CHECKIDENT (TemplatesCAMA, RESEED, ";

            // The inserts share one transaction, which is committed before the reseed.
            IniciarTransacao();
            

            foreach (UsuarioBio item in ListaTemplates)
            {
                // Termina a montagem do comando
                try
                {
                    // Runs the provider's SQL for TemplatesCAMA around each explicit-key insert,
                    // the same way as the Nitgen version.
                    string textoSql = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("TemplatesCAMA");
                    using (DbCommand ComandoDesabilitar = ConexaoDao.getInstance().Provedor.Comando(textoSql))
                    {
                        ExecuteNonQuery(ComandoDesabilitar);
                    }
                    using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(comandoInsert))
                    {
                        Comando.Parameters.Add(ValidaInteiro("@templatesId", item.Id));
                        Comando.Parameters.Add(ValidaInteiro("@empregadoId", item.EmpregadoId));
                        Comando.Parameters.Add(ValidaString("@senha", item.Senha, 50));
                        Comando.Parameters.Add(ValidaInteiro("@EmpregadorId", item.EmpregadorID));
                        Comando.Parameters.Add(ValidaInteiro("@TipoTemplate", item.TipoTemplate));
                        // Cama templates pass 1000 to ValidaString.
                        Comando.Parameters.Add(ValidaString("@template1", item.Template1, 1000));
                        Comando.Parameters.Add(ValidaString("@template2", item.Template2, 1000));
                        Comando.Parameters.Add(ValidaObjeto("@CartaoSemEmpregado", (long)item.IdBiometria));
                        ExecuteNonQuery(Comando);
                    }
                    textoSql = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("TemplatesCAMA");
                    using (DbCommand ComandoHabilitar = ConexaoDao.getInstance().Provedor.Comando(textoSql))
                    {
                        ExecuteNonQuery(ComandoHabilitar);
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

                // Counts items processed, including any whose insert was handled as an error.
                inseridos++;

                if (cont == 1000)
                {
                    if (OnNotificarImportacaoTemplate != null)
                    {
                        NotificarImportacaoTemplate notificacao = null;
                        OnNotificarImportacaoTemplate(this, notificacao);
                    }
                    cont = 0;
                }
                else
                {
                    cont++;
                }

            }
            #region Reset do Auto Number
            // Commits before MAX(templatesId) is read.
            ComitarTransacao();
            // Termina a montagem do comando 
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(comandoDesReasset))
                {
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        // A NULL maximum from an empty table throws here, and ultimoLid stays 0.
                        ultimoLid = Leitor.GetInt32(0);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Example: a maximum of 250 gives 'DBCC CHECKIDENT (TemplatesCAMA, RESEED, 250)'.
            comandoReseed += (ultimoLid).ToString() + ")";
            // Termina a montagem do comando 
            try
            {
                using (DbCommand ComandoReseed = ConexaoDao.getInstance().Provedor.Comando(comandoReseed))
                {
                    ExecuteNonQuery(ComandoReseed);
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
            #endregion

            return inseridos;
        }

        /// <summary>
        /// Reads every TemplatesSagem row into UsuarioBio objects with Id, employer, type and a
        /// NULL-safe senha, raising the null-argument progress event every 1001 rows; it is the
        /// read half for InserirListaTemplatesIDLM.
        /// </summary>
        public List<UsuarioBio> PesquisarTemplatesIDLM()
        {
            string strComando = "";
            DbDataReader Leitor = null;
            Empregado EmpregadoPD = new Empregado();
            List<UsuarioBio> colecao = new List<UsuarioBio>();
            // Counts the rows read since the last progress notification.
            int cont = 0;

            strComando = "SELECT EmpregadoId,senha,template1,template2, templatesId, EmpregadorId, TipoTemplate,  CartaoSemEmpregado FROM TemplatesSagem ";

            // Termina a montagem do comando
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    Leitor = ExecuteDataReader(Comando);

                    while (Leitor.Read())
                    {
                        UsuarioBio usuarioBio = new UsuarioBio();

                        // EmpregadoId is read without a DBNull test.
                        usuarioBio.EmpregadoId = Leitor.GetInt32(0);
                        usuarioBio.Senha = Leitor[1] is DBNull ? "" : Leitor.GetString(1);
                        usuarioBio.Template1 = Leitor[2] is DBNull ? "" : Leitor.GetString(2);
                        usuarioBio.Template2 = Leitor[3] is DBNull ? "" : Leitor.GetString(3);
                        // Id is taken from templatesId, 0 when NULL.
                        usuarioBio.Id = Leitor[4] is DBNull ? 0 : Leitor.GetInt32(4);
                        usuarioBio.EmpregadorID = Leitor[5] is DBNull ? 0 : Leitor.GetInt32(5);
                        usuarioBio.TipoTemplate = Leitor[6] is DBNull ? 0 : Leitor.GetInt32(6);
                        colecao.Add(usuarioBio);

                        // Fires on rows 1001, 2002 and so on.
                        if (cont == 1000)
                        {
                            if (OnNotificarImportacaoTemplate != null)
                            {
                                NotificarImportacaoTemplate notificacao = null;
                                OnNotificarImportacaoTemplate(this, notificacao);
                            }
                            cont = 0;
                        }
                        else
                        {
                            cont++;
                        }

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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Retorna a lista preenchida
            return colecao;
        }

        /// <summary>
        /// TemplatesSagem version of InserirListaTemplatesID, passing 1000 to ValidaString for the
        /// templates. Unlike InserirTemplateBioSagem, it writes senha.
        /// </summary>
        public int InserirListaTemplatesIDLM(List<UsuarioBio> ListaTemplates)
        {
            string comandoInsert = "";
            string comandoDesReasset = "";
            string comandoReseed = "";
            int inseridos = 0;
            int ultimoLid = 0;
            DbDataReader Leitor = null;

            int cont = 0;


            comandoInsert = "INSERT INTO TemplatesSagem (templatesId, empregadoId, senha, EmpregadorId, TipoTemplate, template1, template2,CartaoSemEmpregado) VALUES (@templatesId, @empregadoId, @senha, @EmpregadorId, @TipoTemplate, @template1, @template2, @CartaoSemEmpregado)";
            comandoDesReasset = "SELECT MAX(templatesId) FROM TemplatesSagem";
            comandoReseed = "DBCC CHECKIDENT (TemplatesSagem, RESEED, ";

            // The inserts share one transaction, which is committed before the reseed.
            IniciarTransacao();
            

            foreach (UsuarioBio item in ListaTemplates)
            {
                // Termina a montagem do comando
                try
                {
                    // Runs the provider's SQL for TemplatesSagem around each explicit-key insert.
                    string textoSql = ConexaoDao.getInstance().Provedor.DesabilitarAutonumeracao("TemplatesSagem");
                    using (DbCommand ComandoDesabilitar = ConexaoDao.getInstance().Provedor.Comando(textoSql))
                    {
                        ExecuteNonQuery(ComandoDesabilitar);
                    }
                    using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(comandoInsert))
                    {
                        Comando.Parameters.Add(ValidaInteiro("@templatesId", item.Id));
                        Comando.Parameters.Add(ValidaInteiro("@empregadoId", item.EmpregadoId));
                        // senha is written here, so an empty string read from a NULL is stored as
                        // empty rather than NULL.
                        Comando.Parameters.Add(ValidaString("@senha", item.Senha, 50));
                        Comando.Parameters.Add(ValidaInteiro("@EmpregadorId", item.EmpregadorID));
                        Comando.Parameters.Add(ValidaInteiro("@TipoTemplate", item.TipoTemplate));
                        Comando.Parameters.Add(ValidaString("@template1", item.Template1, 1000));
                        Comando.Parameters.Add(ValidaString("@template2", item.Template2, 1000));
                        Comando.Parameters.Add(ValidaObjeto("@CartaoSemEmpregado", (long)item.IdBiometria));
                        ExecuteNonQuery(Comando);
                    }

                    textoSql = ConexaoDao.getInstance().Provedor.HabilitarAutonumeracao("TemplatesSagem");
                    using (DbCommand ComandoHabilitar = ConexaoDao.getInstance().Provedor.Comando(textoSql))
                    {
                        ExecuteNonQuery(ComandoHabilitar);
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

                // Counts items processed, including any whose insert was handled as an error.
                inseridos++;

                if (cont == 1000)
                {
                    if (OnNotificarImportacaoTemplate != null)
                    {
                        NotificarImportacaoTemplate notificacao = null;
                        OnNotificarImportacaoTemplate(this, notificacao);
                    }
                    cont = 0;
                }
                else
                {
                    cont++;
                }

            }
            #region Reset do Auto Number
            // Commits before MAX(templatesId) is read.
            ComitarTransacao();
            // Termina a montagem do comando 
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(comandoDesReasset))
                {
                    Leitor = ExecuteDataReader(Comando);
                    while (Leitor.Read())
                    {
                        // A NULL maximum from an empty table throws here, and ultimoLid stays 0.
                        ultimoLid = Leitor.GetInt32(0);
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
                if (Leitor != null)
                    Leitor.Close();
            }
            // Example: a maximum of 250 gives 'DBCC CHECKIDENT (TemplatesSagem, RESEED, 250)'.
            comandoReseed += (ultimoLid).ToString() + ")";
            // Termina a montagem do comando 
            try
            {
                using (DbCommand ComandoReseed = ConexaoDao.getInstance().Provedor.Comando(comandoReseed))
                {
                    ExecuteNonQuery(ComandoReseed);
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
            #endregion

            return inseridos;
        }

        /// <summary>
        /// Inserts a TemplatesNitgen row that fills both IdBiometrico and EmpregadoId from
        /// templateBio.EmpregadoID, passes 900 to ValidaString for the templates, and stamps the
        /// current time; CartaoSemEmpregado is not written. The notification afterwards still
        /// reports templateBio.IdBiometrico, which can differ from the IdBiometrico stored.
        /// </summary>
        public int InserirTemplateBioNitgenSenior(TemplatesBio templateBio)
        {
            int retorno = 0;
                        
            string strComando = "INSERT INTO TemplatesNitgen (IdBiometrico,senha, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca, EmpregadoId, DataHoraCadastroTemplate) VALUES(@IdBiometrico,@senha, @template1, @template2,@tipoTemplate,@empregadorID,@InfoNivelSeguranca,@NivelSeguranca, @EmpregadoId, @DataHoraCadastroTemplate)";
            // Termina a montagem do comando de inserção
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // Example: an EmpregadoID of 37 stores IdBiometrico 37 and EmpregadoId 37.
                    Comando.Parameters.Add(ValidaInteiro("@IdBiometrico", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaString("@senha", templateBio.Senha, 50));
                    Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 900));
                    Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 900));
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@InfoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@NivelSeguranca", templateBio.NivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadoId", templateBio.EmpregadoID));
                    // The registration time is taken from the local clock at the call.
                    Comando.Parameters.Add(ValidaData("@DataHoraCadastroTemplate", DateTime.Now));

                    retorno = ExecuteNonQuery(Comando);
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
            // Raised only when a handler is attached; a positive row count reports success.
            if (OnNotificarImportacaoTemplate != null)
            {
                NotificarImportacaoTemplate notificacao = null;
                if (retorno > 0)
                {
                    long valorConvertido;
                    valorConvertido = templateBio.IdBiometrico;
                    notificacao = new NotificarImportacaoTemplate(valorConvertido.ToString(), templateBio.TipoTemplate, true);
                }
                else
                {
                    notificacao = new NotificarImportacaoTemplate(templateBio.IdBiometrico.ToString(), templateBio.TipoTemplate, false);
                }

                OnNotificarImportacaoTemplate(this, notificacao);
            }
            // Retorna retorno
            return retorno;
        }

        /// <summary>
        /// TemplatesCama version of InserirTemplateBioNitgenSenior: EmpregadoID fills both
        /// IdBiometrico and EmpregadoId, 1000 is passed for the templates, and the current time is
        /// stamped.
        /// </summary>
        public int InserirTemplateCamaBioSenior(TemplatesBio templateBio)
        {
            int retorno = 0;

            string strComando = "INSERT INTO TemplatesCama (IdBiometrico,senha, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca, EmpregadoId, DataHoraCadastroTemplate) VALUES(@IdBiometrico,@senha, @template1, @template2,@tipoTemplate,@empregadorID,@InfoNivelSeguranca,@NivelSeguranca, @EmpregadoId, @DataHoraCadastroTemplate)";
            // Termina a montagem do comando de inserção
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // The same EmpregadoID is bound to IdBiometrico and to EmpregadoId.
                    Comando.Parameters.Add(ValidaInteiro("@IdBiometrico", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaString("@senha", templateBio.Senha, 50));
                    Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 1000));
                    Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 1000));
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@InfoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@NivelSeguranca", templateBio.NivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadoId", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaData("@DataHoraCadastroTemplate", DateTime.Now));
                    retorno = ExecuteNonQuery(Comando);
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
            // The same success or failure notification, carrying templateBio.IdBiometrico.
            if (OnNotificarImportacaoTemplate != null)
            {
                NotificarImportacaoTemplate notificacao = null;
                if (retorno > 0)
                {
                    long valorConvertido;
                    valorConvertido = templateBio.IdBiometrico;
                    notificacao = new NotificarImportacaoTemplate(valorConvertido.ToString(), templateBio.TipoTemplate, true);
                }
                else
                {
                    notificacao = new NotificarImportacaoTemplate(templateBio.IdBiometrico.ToString(), templateBio.TipoTemplate, false);
                }

                OnNotificarImportacaoTemplate(this, notificacao);
            }
            // Retorna retorno
            return retorno;
        }

        /// <summary>
        /// TemplatesSagem version of the Senior insert, passing 512 to ValidaString for the
        /// templates. Unlike InserirTemplateBioSagem, it writes senha.
        /// </summary>
        public int InserirTemplateSagemBioSenior(TemplatesBio templateBio)
        {
            int retorno = 0;

            string strComando = "INSERT INTO TemplatesSagem (IdBiometrico,senha, template1, template2,tipoTemplate,EmpregadorId,InfoNivelSeguranca,NivelSeguranca, EmpregadoId, DataHoraCadastroTemplate) VALUES(@IdBiometrico,@senha, @template1, @template2,@tipoTemplate,@empregadorID,@InfoNivelSeguranca,@NivelSeguranca, @EmpregadoId, @DataHoraCadastroTemplate)";
            // Termina a montagem do comando de inserção
            try
            {
                using (DbCommand Comando = ConexaoDao.getInstance().Provedor.Comando(strComando))
                {
                    // The same EmpregadoID is bound to IdBiometrico and to EmpregadoId.
                    Comando.Parameters.Add(ValidaInteiro("@IdBiometrico", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaString("@senha", templateBio.Senha, 50));
                    // Sagem templates here pass 512 rather than the 1000 used by the other Sagem
                    // writers.
                    Comando.Parameters.Add(ValidaString("@template1", templateBio.Template1, 512));
                    Comando.Parameters.Add(ValidaString("@template2", templateBio.Template2, 512));
                    Comando.Parameters.Add(ValidaInteiro("@tipoTemplate", templateBio.TipoTemplate));
                    Comando.Parameters.Add(ValidaInteiro("@empregadorId", templateBio.EmpregadorID));
                    Comando.Parameters.Add(ValidaInteiro("@InfoNivelSeguranca", templateBio.InfoNivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@NivelSeguranca", templateBio.NivelSeguranca));
                    Comando.Parameters.Add(ValidaInteiro("@EmpregadoId", templateBio.EmpregadoID));
                    Comando.Parameters.Add(ValidaData("@DataHoraCadastroTemplate", DateTime.Now));
                    retorno = ExecuteNonQuery(Comando);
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
            // Raised only when a handler is attached, after the insert has finished or failed.
            if (OnNotificarImportacaoTemplate != null)
            {
                NotificarImportacaoTemplate notificacao = null;
                if (retorno > 0)
                {
                    long valorConvertido;
                    valorConvertido = templateBio.IdBiometrico;
                    notificacao = new NotificarImportacaoTemplate(valorConvertido.ToString(), templateBio.TipoTemplate, true);
                }
                else
                {
                    notificacao = new NotificarImportacaoTemplate(templateBio.IdBiometrico.ToString(), templateBio.TipoTemplate, false);
                }

                OnNotificarImportacaoTemplate(this, notificacao);
            }
            // Retorna retorno
            return retorno;
        }

        #endregion
    }
}
