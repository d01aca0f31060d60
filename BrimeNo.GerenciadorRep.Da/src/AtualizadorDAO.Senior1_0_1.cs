/*
 * Upgrades the database schema and seed data to numbered versions by running fixed sequences of
 * T-SQL statements, then records the reached version through UpdateVersaoDB and
 * UpdateVersaoProduto. Each public Atualizar method runs one version's steps in order. Most
 * private 1_0_1_0 steps are wrappers that call a routine with a 3_0_x suffix and discard any
 * exception, so a step that fails on an already upgraded database does not stop the rest. Each SQL
 * step gets its command from the shared ConexaoDao singleton's Provedor and runs it through
 * ExecuteNonQuery or ExecuteDataReader, which the class inherits from AcessoBanco. The order of
 * the TemplatesNitgen steps matters, because later statements change or remove columns and
 * constraints that earlier ones need.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Da.Properties;

using BrimeNo.Framework.Core;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BrimeNo.GerenciadorRep.Da
{
    /// <summary>
    /// Esta classe tem como objetivo atualizar o banco de dados
    /// </summary>
    public partial class AtualizadorDAO : AcessoBanco
    {
        #region métodos públicos

        #region Senior

        #region Atualizar 1.0.1.0

        /// <summary>
        /// Este método tem como finalidade atualizar o Banco de Dados
        /// para a Versão 1.0.1.0 do Gerenciador para o Relógio
        /// </summary>
        public void AtualizarPara1_0_1_0Senior()
        {
            try
            {
                // The trigger is dropped before any table it may depend on is changed. Each step
                // below except the EmpregadoId copy wraps its own work, so one that fails does not
                // stop the ones after it.
                RemoverTrigger1_0_1_0();                
                // The template table is created ahead of the ajuste bio updates. Every one of
                // these ten calls goes through a wrapper that swallows its exceptions, so their
                // relative order only matters if one routine relies on another's changes.
                CriarTabelaTemplates1_0_1_0();                
                AtualizarAjusteBioTimeOut1_0_1_0();
                AtualizarAjusteBioDedoDuplicado1_0_1_0();
                AtualizarAjusteBioIdentCama1_0_1_0();
                AtualizarAjusteBio1_0_1_0();
                AtualizarAjusteBioIdentCamaAlto1_0_1_0();
                AtualizarAjusteBioIdentCamaMedio1_0_1_0();
                AtualizarAjusteBioTimeoutCama1_0_1_0();
                AtualizarAjusteBioTimeoutCamaDefault1_0_1_0();
                AtualizarAjusteBioLFD3_1_0_1_0();
                AtualizarAjusteBioLFDDefault_1_0_1_0();

                AtualizarREPMetaDatosDMP2De5Mod11_1_0_1_0();
                AtualizarREPHostDNS1_0_1_0();
                AtualizarREPDNS_1_0_1_0();
                AtualizarREPTipoConexaoDNS_1_0_1_0();
                AtualizarEmpregadosTamanhoNomeExibicao1_0_1_0();
                AtualizarREPNomeRep1_0_1_0();

                // The template steps run in this order for a reason. The rename to TemplatesNitgen
                // and the new EmpregadoId column must both exist before idBiometrico is copied
                // into EmpregadoId. The copy must finish before the primary key, the default and
                // finally the IdBiometrico column itself are dropped and recreated, because that
                // recreation empties every IdBiometrico value.
                AlterarTabelaTemplatesCAMA1_0_1_0();
                ExcluirHostDNSTabelaRep1_0_1_0();
                AlterarNomeTabelaTemplates1_0_1_0();
                CriarColunaEmpregadoIdTemplatesNitgen1_0_1_0();
                // An exception here propagates to the outer catch and ends the whole update. In
                // that case IdBiometrico is never dropped and recreated, and no version is
                // recorded.
                UpdateTemplatesNitgenEmpregadoID();
                RemoverChavePrimariaTabelaTemplatesNitgen1_0_1_0();
                RemoverDefaultIdBioTabelaTemplatesNitgen1_0_1_0();
                TemplatesNitgenPermitirIdBiometricoNulo1_0_1_0();
                TempoEnvioStatusPapel1_0_1_0();
                DiferenciarSmartDeProxTabelaRep1_0_1_0();
                CriarColunaEmpregadoIdTemplatesCama1_0_1_0();
                CriaColunaCartaoSemEmpregadoTemplatesNitgen1_0_1_0();
                MigrarIdBiometriaParaEmpregadoIdTemplatesNitgen1_0_1_0();
                MigrarIdBiometriaParaCartaoSemEmpregadoTemplatesNitgen1_0_1_0();
                AtualizarCartaoSemEmpregadoSemEmpregadoZeradoTemplatesNitgen1_0_1_0();
                CriarColunaNumeroEmpregado1_0_1_0();
                CriarColunaNumeroProxEmpregado1_0_1_0();
                CriarColunaNumeroBarrasEmpregado1_0_1_0();
                // The Cartao data is migrated into the new Empregado number columns, which are
                // created just above. Only then is ExcluirTabelaCartao1_0_1_0 run, further down.
                MigrarTabelaCartaoParaEmpregado1_0_1_0();                
                CriarConstraintTemplatesCama1_0_1_0();
                // This call is not wrapped. If the exception policy chooses to rethrow a failure
                // in dropping or creating TemplatesEnvioREP, the rest of the sequence is skipped.
                AlterarTabelaTemplatesEnvioREP1_0_1_0();
                AlterarTabelaTemplatesREPAtualizado1_0_1_0();
                CriarColunaModeloTemplateEnvioRep1_0_1_0();
                CriarColunaChamadaClientEnvioRep1_0_1_0();
                AtualizarRepTamanhoNomeServidor1_0_1_0();
                ExcluirTabelaCartao1_0_1_0();
                AlterarTabelaAjusteBiometricoDedoDuplicadoDefault1_0_1_0();
                AtualizarAjusteBioIdentCamaMedio_1_0_1_0();
                AtualizarAjusteBioIdentCamaAlto_1_0_1_0();
                AtualizarAjusteBioRepsPlus1_0_1_0();                
                AlterarTabelaRepModeloBio1_0_1_0();
                // The base and product versions are stamped last. A version is only recorded once
                // every earlier call has returned without throwing out of this try block.
                UpdateBase1_0_1_0();
                UpdateProduto1_0_1_0();
            }
            catch (Exception)
            {
                // This rethrow keeps the original stack trace, so the caller sees exactly which
                // step escaped. The version-stamping calls after it are not reached.
                throw;
            }

        }

        #endregion

        #region Atualizar 1.0.1.1

        /// <summary>
        /// Este método tem como finalidade atualizar o Banco de Dados
        /// para a Versão 1.0.1.1 do Gerenciador
        /// </summary>
        public void AtualizarPara1_0_1_1Senior()
        {
            // The empty catch discards any exception that reaches it. For example, if
            // AlterarTabelaConfiguracoesTempoSolicitacaoStatusPapel3_0_3_0 throws, both version
            // stamps are skipped and the caller gets no signal.
            try
            {

                // Inserts one demonstration row with only the descricao column filled. No
                // existence check is made first.
                UpdateTemplatesVersaoDemo();
                AlterarTabelaConfiguracoesTempoSolicitacaoStatusPapel3_0_3_0();
                UpdateBase1_0_1_1();
                UpdateProduto1_0_1_1();                
            }
            catch (Exception)
            {
                
            }

        }
        #endregion

        #region Atualizar 1.0.1.2

        /// <summary>
        /// Este método tem como finalidade atualizar o Banco de Dados
        /// para a Versão 1.0.1.2 do Gerenciador
        /// </summary>
        public void AtualizarPara1_0_1_2Senior()
        {
            try
            {
                UpdateBase1_0_1_2();
                UpdateProduto1_0_1_2();
            }
            catch (Exception)
            {

            }

        }
        #endregion

        #endregion

        #endregion

        #region métodos privados

        #region Senior

        #region Atualizar 1.0.1.0

        /// <summary>
        /// Adds the TempoEnvioStatusPapel column to ColetaAutomatica and then sets it to 2 on every
        /// row.
        /// </summary>
        private void TempoEnvioStatusPapel1_0_1_0()
        {
            String SQL = "";
            String sqlAux = String.Empty;
            CommandType cmdType = CommandType.Text;

            // cmdType is fixed to Text, so the switch always takes the Text branch. The
            // StoredProcedure branch would leave SQL empty.
            switch (cmdType)
            {
                case CommandType.Text:
                    SQL = "Alter Table ColetaAutomatica add TempoEnvioStatusPapel int";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch (Exception) { }//ERRO - já existe 
            // This update runs even when the ALTER above failed, for example because the column
            // already exists. Rerunning the step therefore resets every row back to 2, overwriting
            // values changed since.
            try
            {
                // The UPDATE is sent as a separate command from the ALTER. SQL Server compiles a
                // whole batch before running it, so an UPDATE in the same batch could not
                // reference a column the batch itself adds.
                SQL = "Update ColetaAutomatica set TempoEnvioStatusPapel = 2";
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch (Exception) { }//ERRO - já existe 

        }

        /// <summary>
        /// Adds a nullable TecnologiaProx int column to Rep. Existing rows get NULL.
        /// </summary>
        private void DiferenciarSmartDeProxTabelaRep1_0_1_0()
        {
            String SQL = "";
            String sqlAux = String.Empty;
            CommandType cmdType = CommandType.Text;

            switch (cmdType)
            {
                case CommandType.Text:
                    SQL = "Alter Table Rep add [TecnologiaProx] int";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch (Exception) { }//ERRO - já existe 

        }

        /// <summary>
        /// Drops IdBiometrico and re-adds it as a nullable int, so every existing value becomes
        /// NULL. SQL Server refuses to drop a column that a constraint still references, which is
        /// why the primary key and default removals run before this step.
        /// </summary>
        private void TemplatesNitgenPermitirIdBiometricoNulo1_0_1_0()
        {
            String sqlAux = String.Empty;
            String SQL = "Alter table TemplatesNitgen Drop Column IdBiometrico";
            //Cria o comando
            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch
            { }
            // The ADD runs even if the DROP failed. In that case it fails because the column still
            // exists, the error is discarded, and the original column remains.
            try
            {
                SQL = "Alter Table TemplatesNitgen add IdBiometrico int null";

                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch (Exception) { }//ERRO - já existe 

        }

        /// <summary>
        /// Finds the name of the primary key constraint on TemplatesNitgen and drops it. The query
        /// builds the full ALTER statement as text, and that text is then executed as the second
        /// command.
        /// </summary>
        private void RemoverChavePrimariaTabelaTemplatesNitgen1_0_1_0()
        {
            String SQL = "";
            String sqlAux = String.Empty;
            DbDataReader reader = null;
            CommandType cmdType = CommandType.Text;

            switch (cmdType)
            {
                case CommandType.Text:
                    // KEY_COLUMN_USAGE has one row per key column, and all of a composite key's
                    // rows share the constraint name, so Top 1 is enough. LIKE 'TemplatesNitgen'
                    // has no wildcard and acts as an equality test, while 'PK%' matches constraint
                    // names by prefix. If the constraint is named PK_X, the text returned is
                    // "Alter Table TemplatesNitgen Drop Constraint PK_X".
                    SQL = " SELECT Top 1 'Alter Table TemplatesNitgen Drop Constraint ' + information_schema.KEY_COLUMN_USAGE.CONSTRAINT_NAME " +
                          " FROM information_schema.KEY_COLUMN_USAGE " +
                          " WHERE information_schema.KEY_COLUMN_USAGE.CONSTRAINT_NAME LIKE 'PK%' "+ 
                          " AND  information_schema.KEY_COLUMN_USAGE.TABLE_NAME LIKE 'TemplatesNitgen' ";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    reader = ExecuteDataReader(dbCommand);
                    try
                    {
                        // When no primary key row is found, SQL still holds the SELECT text. The
                        // second command then just runs the lookup again and drops nothing.
                        if ((reader.Read()))
                        {
                            SQL = reader.GetString(0);
                        }                        
                    }
                    catch (Exception){}
                    finally
                    {
                        // The reader is closed in finally, so it is closed before the DROP command
                        // is built and run, even if reading failed.
                        if (reader != null)
                            reader.Close();
                    }
                }

                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {              
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch (Exception) { }//ERRO - já existe 
              
        }

        /// <summary>
        /// Finds the default constraint on TemplatesNitgen.idBiometrico through the sys catalog
        /// views and drops it by name. It follows the same read-then-execute pattern as the primary
        /// key removal.
        /// </summary>
        private void RemoverDefaultIdBioTabelaTemplatesNitgen1_0_1_0()
        {
            String SQL = "";
            String sqlAux = String.Empty;
            DbDataReader reader = null;
            CommandType cmdType = CommandType.Text;

            switch (cmdType)
            {
                case CommandType.Text:
                    // The join on parent_object_id and parent_column_id ties each default
                    // constraint to its column. SQL Server allows at most one default per column,
                    // so reading only the first row is enough.
                    SQL = " SELECT 'Alter Table ' + t.Name + ' Drop Constraint ' + " +
                          " dc.Name " +
                          " FROM sys.schemas s " +
                          " JOIN sys.tables t ON t.schema_id = s.schema_id " +
                          " JOIN sys.default_constraints dc ON dc.parent_object_id = t.object_id " +
                          " JOIN sys.columns c ON c.object_id = dc.parent_object_id " +
                          " AND c.column_id = dc.parent_column_id " +
                          " WHERE t.Name = 'TemplatesNitgen' and c.name = 'idBiometrico'";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    reader = ExecuteDataReader(dbCommand);
                    try
                    {
                        // If the column has no default, SQL keeps the SELECT text, and the execute
                        // below repeats the query without changing the schema.
                        if ((reader.Read()))
                        {
                            SQL = reader.GetString(0);
                        }
                    }
                    catch (Exception){}
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }
                }

                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception) { }//ERRO - já existe 
            
        }

        private void UpdateProduto1_0_1_0()
        {
            try
            {
                UpdateVersaoProduto("1.0.1.0");
            }
            catch (Exception) { }
        }

        private void UpdateBase1_0_1_0()
        {
            try
            {
                UpdateVersaoDB("1.0.1.0");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Records the product version for 1.0.1.1. The empty catch leaves that version's outer
        /// catch nothing to handle from this call.
        /// </summary>
        private void UpdateProduto1_0_1_1()
        {
            try
            {
                UpdateVersaoProduto("1.0.1.1");
            }
            catch (Exception) { }
        }

        private void UpdateBase1_0_1_1()
        {
            try
            {
                UpdateVersaoDB("1.0.1.1");
            }
            catch (Exception) { }
        }

        private void UpdateProduto1_0_1_2()
        {
            try
            {
                UpdateVersaoProduto("1.0.1.2");
            }
            catch (Exception) { }
        }

        private void UpdateBase1_0_1_2()
        {
            try
            {
                UpdateVersaoDB("1.0.1.2");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reuses the 3_0_2_0 routine for this upgrade path. Like every wrapper below it, this one
        /// discards any exception, so the calling sequence goes on to its next step.
        /// </summary>
        private void AtualizarAjusteBioRepsPlus1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioRepsPlus3_0_2_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioIdentCamaAlto_1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioIdentCamaAlto3_0_2_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioIdentCamaMedio_1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioIdentCamaMedio3_0_2_0();
            }
            catch (Exception) { }
        }

        private void AlterarTabelaAjusteBiometricoDedoDuplicadoDefault1_0_1_0()
        {
            try
            {
                AlterarTabelaAjusteBiometricoDedoDuplicadoDefault3_0_2_0();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Removes the Cartao table through the 3_0_1_0 routine. The calling sequence invokes it
        /// only after MigrarTabelaCartaoParaEmpregado1_0_1_0.
        /// </summary>
        private void ExcluirTabelaCartao1_0_1_0()
        {
            try
            {
                ExcluirTabelaCartao3_0_1_0();
            }
            catch (Exception) { }
        }

        private void AtualizarRepTamanhoNomeServidor1_0_1_0()
        {
            try
            {
                AtualizarRepTamanhoNomeServidor3_0_1_0();
            }
            catch (Exception) { }
        }

        private void CriarColunaChamadaClientEnvioRep1_0_1_0()
        {
            try
            {
                CriarColunaChamadaClientEnvioRep3_0_1_0();
            }
            catch (Exception) { }
        }

        private void CriarColunaModeloTemplateEnvioRep1_0_1_0()
        {
            try
            {
                CriarColunaModeloTemplateEnvioRep3_0_1_0();
            }
            catch (Exception) {}
        }

        private void AlterarTabelaTemplatesREPAtualizado1_0_1_0()
        {
            try
            {
                AlterarTabelaTemplatesREPAtualizado3_0_1_0();
            }
            catch (Exception) { }
        }

        private void CriarConstraintTemplatesCama1_0_1_0()
        {
            try
            {
                CriarConstraintTemplatesCama3_0_1_0();
            }
            catch (Exception) { }
        }

        private void ExcluirIdBiometriaTemplatesNitgen1_0_1_0()
        {
            try
            {
                ExcluirIdBiometriaTemplatesNitgen3_0_1_0();
            }
            catch (Exception) { }
        }

        private void ExcluirIdBiometriaTemplatesCama1_0_1_0()
        {
            try
            {
                ExcluirIdBiometriaTemplatesCama3_0_1_0();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Moves Cartao data into Empregado through the 3_0_1_0 routine. A failure is discarded,
        /// and the Cartao table is still removed later in the sequence.
        /// </summary>
        private void MigrarTabelaCartaoParaEmpregado1_0_1_0()
        {
            try
            {
                MigrarTabelaCartaoParaEmpregado3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void CriarColunaNumeroBarrasEmpregado1_0_1_0()
        { 
            try
            {
                CriarColunaNumeroBarrasEmpregado3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void CriarColunaNumeroProxEmpregado1_0_1_0()
        {
            try
            {
                CriarColunaNumeroProxEmpregado3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void CriarColunaNumeroEmpregado1_0_1_0()
        {
            try
            {
                CriarColunaNumeroEmpregado3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void AtualizarCartaoSemEmpregadoSemEmpregadoZeradoTemplatesNitgen1_0_1_0()
        {
            try
            {
                AtualizarCartaoSemEmpregadoSemEmpregadoZeradoTemplatesNitgen3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void MigrarIdBiometriaParaCartaoSemEmpregadoTemplatesNitgen1_0_1_0()
        {
            try
            {
                MigrarIdBiometriaParaCartaoSemEmpregadoTemplatesNitgen3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void MigrarIdBiometriaParaEmpregadoIdTemplatesNitgen1_0_1_0()
        {
            try
            {
                MigrarIdBiometriaParaEmpregadoIdTemplatesNitgen3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void CriaColunaCartaoSemEmpregadoTemplatesNitgen1_0_1_0()
        {
            try
            {
                CriaColunaCartaoSemEmpregadoTemplatesNitgen3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void CriarColunaEmpregadoIdTemplatesCama1_0_1_0()
        {
            try
            {
                CriarColunaEmpregadoIdTemplatesCama3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void CriarColunaEmpregadoIdTemplatesNitgen1_0_1_0()
        {
            try
            {
                CriarColunaEmpregadoIdTemplatesNitgen3_0_1_0();
            }
            catch (Exception) { }            
        }

        /// <summary>
        /// AlterarNomeTabelaTemplatesSenior1_0_1_0 already swallows its own errors, so this catch
        /// is a second layer that does not change behaviour.
        /// </summary>
        private void AlterarNomeTabelaTemplates1_0_1_0()
        {
            try
            {
                AlterarNomeTabelaTemplatesSenior1_0_1_0();
            }
            catch (Exception) { }            
        }

        private void ExcluirHostDNSTabelaRep1_0_1_0()
        {
            try
            {
                ExcluirHostDNSTabelaRep3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void AlterarTabelaTemplatesCAMA1_0_1_0()
        {
            try
            {
                AlterarTabelaTemplatesCAMA3_0_1_0();
            }
            catch (Exception) { }            
        }

        private void AtualizarREPNomeRep1_0_1_0()
        {
            try
            {
                AtualizarREPNomeRep();
            }
            catch (Exception) { }            
        }

        private void AtualizarEmpregadosTamanhoNomeExibicao1_0_1_0()
        {
            try
            {
                AtualizarEmpregadosTamanhoNomeExibicao();
            }
            catch (Exception) { }            
        }

        private void AtualizarREPTipoConexaoDNS_1_0_1_0()
        {
            try
            {
                AtualizarREPTipoConexaoDNS();
            }
            catch (Exception) { }
        }

        private void AtualizarREPDNS_1_0_1_0()
        {
            try
            {
                AtualizarREPDNS();
            }
            catch (Exception) { }            
        }

        private void AtualizarREPHostDNS1_0_1_0()
        {
            try
            {
                AtualizarREPHostDNS();
            }
            catch (Exception) { }            
        }

        private void AtualizarREPMetaDatosDMP2De5Mod11_1_0_1_0()
        {
            try
            {
                AtualizarREPMetaDatosDMP2De5Mod11();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This and the wrappers that follow, down to CriarTabelaTemplates1_0_1_0, reuse the
        /// 3_0_0_0 routines. Each discards any exception.
        /// </summary>
        private void AtualizarAjusteBioLFDDefault_1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioLFDDefault3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioLFD3_1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioLFD3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioTimeoutCamaDefault1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioTimeoutCamaDefault3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioTimeoutCama1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioTimeoutCama3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioIdentCamaMedio1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioIdentCamaMedio3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioIdentCamaAlto1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioIdentCamaAlto3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBio1_0_1_0()
        {
            try
            {
                AtualizarAjusteBio3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioIdentCama1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioIdentCama3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioDedoDuplicado1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioDedoDuplicado3_0_0_0();
            }
            catch (Exception) { }
        }

        private void AtualizarAjusteBioTimeOut1_0_1_0()
        {
            try
            {
                AtualizarAjusteBioTimeOut3_0_0_0();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The first step after the trigger removal. It reuses the 3_0_0_0 routine that creates the
        /// CAMA template table.
        /// </summary>
        private void CriarTabelaTemplates1_0_1_0()
        {
            try
            {
                CriarTabelaTemplatesCAMA3_0_0_0();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Tem por objetivo Adicionar a coluna Ativo na tabela Rep do banco de dados, caso a mesma não exista.
        /// </summary>
        public void AlterarTabelaRepAtivo()
        {
            // Adds an Ativo bit column with default 1 to Rep. In SQL Server, adding a nullable
            // column with a DEFAULT but without WITH VALUES leaves existing rows NULL, so only
            // rows inserted later get 1.
            String sql = "";

            sql = "Alter table Rep add Ativo Bit Default 1";
            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    ExecuteNonQuery(dbCommand);
                }
            }
            catch (OleDbException ex)
            {
                // OleDb errors go to the inherited TratarOleExcepTion handler and not to the
                // exception policy.
                this.TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                // Any other exception gets the localized unexpected-error message attached under
                // the "mensagem" key. It is then passed to the Enterprise Library policy "Politica
                // Da", which decides through its return value whether the exception is rethrown.
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                Boolean rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        /// <summary>
        /// Tem por objetivo alterar o nome da tabela de Templates
        /// </summary>
        public void AlterarNomeTabelaTemplatesSenior1_0_1_0()
        {
            String sql = "";

            // SQL Server treats a stored procedure named as the first statement of a batch as if
            // EXEC had been written. So this text alone renames the table Templates to
            // TemplatesNitgen.
            sql = "SP_Rename Templates, TemplatesNitgen";
            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(sql))
                {
                    // On a rerun, Templates no longer exists and the rename fails. That error is
                    // discarded, which lets this step run more than once.
                    ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Atualiza a tabela TemplatesNitgen para que a coluna EmpregadoId fique igual a IdBiometrico
        /// </summary>
        private void UpdateTemplatesNitgenEmpregadoID()
        {
            // Copies idBiometrico into EmpregadoId row by row. Rows with a NULL idBiometrico end
            // up with a NULL EmpregadoId.
            String SQL = "";
            CommandType cmdType = CommandType.Text;

            switch (cmdType)
            {
                case CommandType.Text:
                    SQL = "Update TemplatesNitgen set EmpregadoId = idBiometrico";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    // This runs before IdBiometrico is recreated empty, which makes it the only
                    // point at which those values can be carried into EmpregadoId.
                    ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Insere o terminal de demonstração na tabela TipoTerminalMetaDado
        /// </summary>
        private void UpdateTemplatesVersaoDemo()
        {
            String SQL = "";
            DbDataReader reader = null;
            CommandType cmdType = CommandType.Text;

            switch (cmdType)
            {
                case CommandType.Text:
                    // Only descricao is supplied, so every other column of TipoTerminalMetaDado
                    // takes its default or identity value.
                    SQL = "INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inner Rep Plus Demonstração')";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (reader != null) 
                    reader.Close();
            }
        }

        /// <summary>
        /// Adiciona a coluna ModeloBio na tabela rep
        /// </summary>
        public void AlterarTabelaRepModeloBio1_0_1_0()
        {
            String SQL = "";
            String sqlAux = String.Empty;
            CommandType cmdType = CommandType.Text;

            switch (cmdType)
            {
                case CommandType.Text:
                    // Adds a nullable ModeloBio int column to Rep. If the column already exists,
                    // the resulting error is discarded.
                    SQL = " Alter Table Rep Add ModeloBio int ";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception) { }//ERRO - já existe 

        }

        public void RemoverTrigger1_0_1_0()
        {
            String SQL = "";
            String sqlAux = String.Empty;
            CommandType cmdType = CommandType.Text;

            switch (cmdType)
            {
                case CommandType.Text:
                    // Drops the CartaoSmart trigger. If the trigger does not exist, the error is
                    // discarded, so the step can be rerun.
                    SQL = " DROP TRIGGER CartaoSmart";
                    break;
                case CommandType.StoredProcedure:
                    break;
            }

            try
            {
                //Cria o comando
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception) { }

        }

        public void AlterarTabelaTemplatesEnvioREP1_0_1_0()
        {
            String sqlAux = String.Empty;
            String SQL = "";
            ConfigBD_BI config = ConfigBD_BI.getInstance();
            
            // Drops and recreates TemplatesEnvioREP, so every row in it is lost each time this
            // method runs.
            SQL = "DROP TABLE TemplatesEnvioREP";
            //Cria o comando
            try
            {
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch (OleDbException ex)
            {
                // A failed drop, for example of a missing table, is handled here. The CREATE below
                // is still attempted unless the handler throws.
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                Boolean rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }

            // Recreates the table with an identity id starting at 1 and increasing by 1.
            // EmpregadoId, a numeric(18,0), is the only NOT NULL column. No primary key is
            // declared, and the table is placed on the PRIMARY filegroup.
            SQL = " CREATE TABLE [dbo].[TemplatesEnvioREP](  ";
            SQL += " [id] [int] Identity(1,1), ";
            SQL += " [TemplatesId] [int] NULL, ";
            SQL += " [Rep] [int] NULL, ";
            SQL += " [EmpregadoId] [numeric](18,0) NOT NULL, ";
            SQL += " [TipoTemplate] [int] NULL, ";
            SQL += " [Enviado] [bit] NULL, ";
            SQL += " [Acao] [nvarchar](1) NULL ";
            SQL += " ) ON [PRIMARY] ";

            //Cria o comando
            try
            {
                // If the drop above failed but was not rethrown, this CREATE fails because the
                // table still exists. That failure then goes through the same handlers.
                using (DbCommand dbCommand = ConexaoDao.getInstance().Provedor.Comando(SQL))
                {
                    ExecuteNonQuery(dbCommand);

                }
            }
            catch (OleDbException ex)
            {
                TratarOleExcepTion(ex);
            }
            catch (Exception ex)
            {
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                ex.Data.Add("mensagem", msg);
                Boolean rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
                if (rethrow)
                    throw;
            }
        }

        #endregion

        #region Atualizar 1.0.1.4

        /// <summary>
        /// Unlike the earlier versions, this method has no try block and the calls are not wrapped.
        /// Any exception from a reused routine propagates to the caller and skips the version
        /// stamps.
        /// </summary>
        public void AtualizaPara1_0_1_4Senior()
        {
            #region 1.0.1.4            

            //LFD
            AtualizarTabelaTerminalInnerRepPlusLC3_0_2_13();
            // The terminal and LFD configuration updates reuse the 3_0_2_13 routines, in the order
            // shown.
            AtualizarTabelaTerminalInnerRepPlusDemonstracaoLC3_0_2_13();
            AtualizarConfiguracoesBioLFD3_0_2_13();
            AtualizarConfiguracoesBioLFDDefault3_0_2_13();
            
            //4.0.0.1 - Atualização de ajustes biométricos
            AtualizarAjusteBiometricoNivelAlto4_0_0_1();
            // The biometric level, template overwrite and terminal metadata updates reuse the
            // 4_0_0_1 routines.
            AtualizarAjusteBiometricoNivelMedio4_0_0_1();
            AtualizarConfiguracoesSobrescreveTemplates4_0_0_1();
            AtualizarTipotermianlmetadadoInnerRepPlusparaLFD4_0_0_1();
            AtualizarTipotermianlmetadadoInnerRepPlusDemoparaLFD4_0_0_1();
            AtualizarTabelaTerminalInnerRepPlus4_0_0_1();
            AtualizarTabelaTerminalInnerRepPlusDemonstracao4_0_0_1();
            
            //4.0.0.5
            AtualizarExportacaoArquivosCustomizados4_0_0_1();
            // Customised export, AFD file and responsible-CPF updates, followed by the
            // CartaoSemEmpregado column on the updated-templates table.
            AtualizarArquivoAFDCustomizados4_0_0_1();
            AtualizarAFDCPFResponsavel4_0_0_1();
            AtualizarColetaAFDCPFResponsavel4_0_0_1();
            CriaColunaCartaoSemEmpregadoTemplatesRepAtualizado4_0_0_1();
            
            //5.0.2.2
            RenomearCampoOnlineTabelaRep1_0_1_4();

            // Both version stamps are written only after every step above has returned, so a
            // failed step leaves the recorded versions unchanged.
            UpdateVersaoDB("1.0.1.4");
            UpdateVersaoProduto("1.0.1.4");
            #endregion
        }
        #endregion

        #region Atualizar Driver

        /// <summary>
        /// Asks the provider to update the database driver to the given version, then stamps the
        /// same string as the database version. The product version is not touched.
        /// </summary>
        public void AtualizarDriverPara1_0_2_00()
        {
            // If AtualizarBancoDriver throws, UpdateVersaoDB is not reached, so the database
            // version only advances after a completed driver update.
            ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.2.00");
            UpdateVersaoDB("1.0.2.00");
        }

        public void AtualizarDriverPara2_0_0_00()
        {
            ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("2.0.0.00");
            UpdateVersaoDB("2.0.0.00");
        }

        public void AtualizarDriverPara2_0_1_00()
        {
            ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("2.0.1.00");
            UpdateVersaoDB("2.0.1.00");
        }

        /// <summary>
        /// Each driver method uses one string literal for both calls. Changing only one of them
        /// would record a version that does not match the driver update applied.
        /// </summary>
        public void AtualizarDriverPara2_0_3_12()
        {
            ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("2.0.3.12");
            UpdateVersaoDB("2.0.3.12");
        }

        public void AtualizarDriverPara2_0_4_00()
        {
            ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("2.0.4.00");
            UpdateVersaoDB("2.0.4.00");
        }

        public void AtualizarDriverPara2_0_4_02()
        {
            ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("2.0.4.02");
            UpdateVersaoDB("2.0.4.02");
        }
        #endregion

        #endregion

        #endregion    
    }
}
