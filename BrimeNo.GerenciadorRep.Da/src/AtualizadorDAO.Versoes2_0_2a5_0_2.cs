using System;
using System.Data.OracleClient;
using System.Data.Common;
using System.Text;

using BrimeNo.GerenciadorRep.Da.Conexao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Ferramentas;
using JRO;

namespace BrimeNo.GerenciadorRep.Da
{
    public partial class AtualizadorDAO : AcessoBanco
    {
        #region 2.0.2.15

        /// <summary>
        /// Only records the version. UpdateVersaoDB runs first; if it throws, UpdateVersaoProduto
        /// is not attempted and the exception reaches the caller.
        /// </summary>
        public void AtualizarPara2_0_2_15()
        {
            try
            {
                UpdateVersaoDB("2.0.2.15");
                UpdateVersaoProduto("2.0.2.15");
            }
            catch
            {
                // A bare throw; passes the caught exception on with its original stack trace, so
                // this try/catch behaves as if it were not there.
                throw;
            }
        }

        #endregion

        #region 3.0.0.0 - Somente coloca as atualizações aqui à medida que atualiza o schema para refletir na liberacao.

        public void AtualizarPara3_0_0_0()
        {
            try
            {
                // The steps run strictly in the listed order, and nothing between them checks the
                // result of the previous one. The first one that throws leaves every following
                // step and both version stamps unexecuted.
                CriarTabelaTemplatesCAMA3_0_0_0();
                AtualizarAjusteBioTimeOut3_0_0_0();
                AtualizarAjusteBioDedoDuplicado3_0_0_0();
                AtualizarAjusteBioIdentCama3_0_0_0();
                AtualizarAjusteBio3_0_0_0();
                AtualizarAjusteBioIdentCamaAlto3_0_0_0();
                AtualizarAjusteBioIdentCamaMedio3_0_0_0();
                AtualizarAjusteBioTimeoutCama3_0_0_0();
                AtualizarAjusteBioTimeoutCamaDefault3_0_0_0();
                AtualizarAjusteBioLFD3_0_0_0();
                AtualizarAjusteBioLFDDefault3_0_0_0();
                AtualizarREPMetaDatosDMP2De5Mod11();
                AtualizarREPHostDNS();
                AtualizarREPDNS();
                AtualizarREPTipoConexaoDNS();
                AtualizarEmpregadosTamanhoNomeExibicao();
                AtualizarREPNomeRep();
            }
            catch (Exception)
            {

                throw;
            }

            try
            {
                UpdateVersaoDB("3.0.0.0");
                UpdateVersaoProduto("3.0.0.0");
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 3.0.0.1

        public void AtualizarPara3_0_0_1()
        {
            try
            {
                UpdateVersaoDB("3.0.0.1");
                UpdateVersaoProduto("3.0.0.1");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.0.2

        public void AtualizarPara3_0_0_2()
        {
            try
            {
                UpdateVersaoDB("3.0.0.2");
                UpdateVersaoProduto("3.0.0.2");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.0.3

        public void AtualizarPara3_0_0_3()
        {
            try
            {
                UpdateVersaoDB("3.0.0.3");
                UpdateVersaoProduto("3.0.0.3");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.0.4

        public void AtualizarPara3_0_0_4()
        {
            try
            {
                UpdateVersaoDB("3.0.0.4");
                UpdateVersaoProduto("3.0.0.4");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.1.0

        /// <summary>
        /// Twenty-two schema calls run first, then the version stamps, then a compaction whose
        /// failure is ignored. Because the calls never check one another's results, a later call
        /// can rely on an earlier one only through this order.
        /// </summary>
        public void AtualizarPara3_0_1_0()
        {
            try
            {
                AlterarTabelaTemplatesCAMA3_0_1_0();
                ExcluirHostDNSTabelaRep3_0_1_0();
                AlterarNomeTabelaTemplates3_0_1_0();
                CriarColunaEmpregadoIdTemplatesNitgen3_0_1_0();
                CriarColunaEmpregadoIdTemplatesCama3_0_1_0();
                CriaColunaCartaoSemEmpregadoTemplatesNitgen3_0_1_0();
                // The two Migrar calls for TemplatesNitgen come after the EmpregadoId and
                // CartaoSemEmpregado column calls above and before the IdBiometria exclusions
                // further down. Moving them past those exclusions changes the schema they run
                // against.
                MigrarIdBiometriaParaEmpregadoIdTemplatesNitgen3_0_1_0();
                MigrarIdBiometriaParaCartaoSemEmpregadoTemplatesNitgen3_0_1_0();
                AtualizarCartaoSemEmpregadoSemEmpregadoZeradoTemplatesNitgen3_0_1_0();
                CriarColunaNumeroEmpregado3_0_1_0();
                CriarColunaNumeroProxEmpregado3_0_1_0();
                CriarColunaNumeroBarrasEmpregado3_0_1_0();
                // MigrarTabelaCartaoParaEmpregado runs after the three Numero column calls and
                // well before ExcluirTabelaCartao3_0_1_0, which is the last call in the list.
                MigrarTabelaCartaoParaEmpregado3_0_1_0();
                ExcluirIdBiometriaTemplatesCama3_0_1_0();
                ExcluirIdBiometriaTemplatesNitgen3_0_1_0();
                CriarConstraintTemplatesCama3_0_1_0();
                AlterarTabelaTemplatesEnvioREP3_0_1_0();
                AlterarTabelaTemplatesREPAtualizado3_0_1_0();
                CriarColunaModeloTemplateEnvioRep3_0_1_0();
                CriarColunaChamadaClientEnvioRep3_0_1_0();
                AtualizarRepTamanhoNomeServidor3_0_1_0();
                ExcluirTabelaCartao3_0_1_0();
            }
            catch (Exception)
            {
                throw;
            }

            try
            {
                // Reached only if all twenty-two calls above returned. A failure in either stamp
                // call propagates to the caller and skips the compaction below.
                UpdateVersaoDB("3.0.1.0");
                UpdateVersaoProduto("3.0.1.0");
            }
            catch
            {
                throw;
            }
            try	
            {
                CompactarERepararAcces3_0_1_0();
            }
            catch
            {
                // An empty statement: the caught exception is dropped and the method returns
                // normally.
                ;
            }
        }
        #endregion

        #region 3.0.1.1

        public void AtualizarPara3_0_1_1()
        {
            try
            {
                UpdateVersaoDB("3.0.1.1");
                UpdateVersaoProduto("3.0.1.1");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.1.2

        public void AtualizarPara3_0_1_2_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("3.0.1.2");
                UpdateVersaoProduto("3.0.1.2");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.1.3

        public void AtualizarPara3_0_1_3()
        {
            try
            {
                UpdateVersaoDB("3.0.1.3");
                UpdateVersaoProduto("3.0.1.3");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.1.4

        public void AtualizarPara3_0_1_4()
        {
            try
            {
                UpdateVersaoDB("3.0.1.4");
                UpdateVersaoProduto("3.0.1.4");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.1.5

        public void AtualizarPara3_0_1_5_Liberacao_Producao()
        {
            try
            {
                UpdateVersaoDB("3.0.1.5");
                UpdateVersaoProduto("3.0.1.5");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.0

        public void AtualizarPara3_0_2_0()
        {
            try
            {
                AlterarTabelaAjusteBiometricoDedoDuplicadoDefault3_0_2_0();
                AtualizarAjusteBioIdentCamaMedio3_0_2_0();
                AtualizarAjusteBioIdentCamaAlto3_0_2_0();
                AtualizarAjusteBioRepsPlus3_0_2_0();
            }catch(Exception)
            {
                throw;
            }
            try
            {
                UpdateVersaoDB("3.0.2.0");
                UpdateVersaoProduto("3.0.2.0");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.1

        public void AtualizarPara3_0_2_1()
        {
            try
            {
                UpdateVersaoDB("3.0.2.1");
                UpdateVersaoProduto("3.0.2.1");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.2

        public void AtualizarPara3_0_2_2_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("3.0.2.2");
                UpdateVersaoProduto("3.0.2.2");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.3

        public void AtualizarPara3_0_2_3()
        {
            try
            {
                UpdateVersaoDB("3.0.2.3");
                UpdateVersaoProduto("3.0.2.3");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.4

        public void AtualizarPara3_0_2_4()
        {
            try
            {
                UpdateVersaoDB("3.0.2.4");
                UpdateVersaoProduto("3.0.2.4");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.5

        public void AtualizarPara3_0_2_5()
        {
            try
            {
                UpdateVersaoDB("3.0.2.5");
                UpdateVersaoProduto("3.0.2.5");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.6

        public void AtualizarPara3_0_2_6()
        {
            try
            {
                UpdateVersaoDB("3.0.2.6");
                UpdateVersaoProduto("3.0.2.6");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.7

        public void AtualizarPara3_0_2_7()
        {
            try
            {
                UpdateVersaoDB("3.0.2.7");
                UpdateVersaoProduto("3.0.2.7");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.8

        public void AtualizarPara3_0_2_8()
        {
            try
            {
                UpdateVersaoDB("3.0.2.8");
                UpdateVersaoProduto("3.0.2.8");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.9

        public void AtualizarPara3_0_2_9()
        {
            try
            {
                UpdateVersaoDB("3.0.2.9");
                UpdateVersaoProduto("3.0.2.9");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.10

        public void AtualizarPara3_0_2_10()
        {
            try
            {
                UpdateVersaoDB("3.0.2.10");
                UpdateVersaoProduto("3.0.2.10");
            }
            catch
            {
                throw;
            }
        }
        #endregion        

        #region 3.0.2.11

        public void AtualizarPara3_0_2_11()
        {
            try
            {
                UpdateVersaoDB("3.0.2.11");
                UpdateVersaoProduto("3.0.2.11");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.12

        public void AtualizarPara3_0_2_12()
        {
            try
            {
                UpdateVersaoDB("3.0.2.12");
                UpdateVersaoProduto("3.0.2.12");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.2.13

        public void AtualizarPara3_0_2_13()
        {
            try
            {
                AtualizarTabelaTerminalInnerRepPlusLC3_0_2_13();
                AtualizarTabelaTerminalInnerRepPlusDemonstracaoLC3_0_2_13();
                ApagarColunaLFDAjusteBiometrico3_0_2_13();
                AtualizarConfiguracoesBioLFD3_0_2_13();
                AtualizarConfiguracoesBioLFDDefault3_0_2_13();
            }
            catch (Exception)
            {
                throw;
            }
            try
            {
                UpdateVersaoDB("3.0.2.13");
                UpdateVersaoProduto("3.0.2.13");
            }
            catch
            {
                throw;
            }
            _veioVersao3_0_2_13 = true;
        }
        #endregion

        #region 3.0.3.0

        public void AtualizarPara3_0_3_0()
        {
            try
            {
                AtualizarAjusteBiometricoNivelAlto3_0_3_0();
                AtualizarAjusteBiometricoNivelMedio3_0_3_0();
                AlterarTabelaConfiguracoesTempoSolicitacaoStatusPapel3_0_3_0();
                AtualizarConfiguracoesTempoSolicitacaoStatusPapel3_0_3_0();
            }
            catch (Exception)
            {
                throw;
            }
            try
            {
                UpdateVersaoDB("3.0.3.0");
                UpdateVersaoProduto("3.0.3.0");
            }
            catch
            {
                throw;
            }
            _veioVersao3_0_2_13 = true;
        }
        #endregion

        #region 3.0.3.1

        public void AtualizarPara3_0_3_1()
        {
            try
            {
                UpdateVersaoDB("3.0.3.1");
                UpdateVersaoProduto("3.0.3.1");
            }
            catch
            {
                throw;
            }
        }
        #endregion        

        #region 3.0.3.2

        public void AtualizarPara3_0_3_2()
        {
            try
            {
                UpdateVersaoDB("3.0.3.2");
                UpdateVersaoProduto("3.0.3.2");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.3.3

        public void AtualizarPara3_0_3_3_LiberacaoProducao()
        {
            try
            {
                UpdateVersaoDB("3.0.3.3");
                UpdateVersaoProduto("3.0.3.3");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.3.4

        public void AtualizarPara3_0_3_4()
        {
            try
            {
                UpdateVersaoDB("3.0.3.4");
                UpdateVersaoProduto("3.0.3.4");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.3.5

        public void AtualizarPara3_0_3_5()
        {
            try
            {
                UpdateVersaoDB("3.0.3.5");
                UpdateVersaoProduto("3.0.3.5");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.3.6

        public void AtualizarPara3_0_3_6()
        {
            try
            {
                UpdateVersaoDB("3.0.3.6");
                UpdateVersaoProduto("3.0.3.6");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 3.0.3.7

        public void AtualizarPara3_0_3_7()
        {
            try
            {
                UpdateVersaoDB("3.0.3.7");
                UpdateVersaoProduto("3.0.3.7");
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 4.0.0.0 - Somente coloca as atualizações aqui à medida que atualiza o schema para refletir na liberacao.

        public void AtualizarPara4_0_0_0()
        {
            try
            {
                UpdateVersaoDB("4.0.0.0");
                UpdateVersaoProduto("4.0.0.0");
            }
            catch
            {
                throw;
            }

        }

        #endregion

        public void AtualizarPara4_0_0_1()
        {
            try
            {
                if (!_veioVersao3_0_2_13)
                {
                    AtualizarTabelaTerminalInnerRepPlusLC3_0_2_13();
                    AtualizarTabelaTerminalInnerRepPlusDemonstracaoLC3_0_2_13();
                    ApagarColunaLFDAjusteBiometrico3_0_2_13();
                    AtualizarConfiguracoesBioLFD3_0_2_13();
                    AtualizarConfiguracoesBioLFDDefault3_0_2_13();
                }
                // From here down, the calls run on every invocation regardless of the flag,
                // starting with the high and medium biometric levels.
                AtualizarAjusteBiometricoNivelAlto4_0_0_1();
                AtualizarAjusteBiometricoNivelMedio4_0_0_1();
                AtualizarConfiguracoesSobrescreveTemplates4_0_0_1();
                AtualizarTipotermianlmetadadoInnerRepPlusparaLFD4_0_0_1();
                AtualizarTipotermianlmetadadoInnerRepPlusDemoparaLFD4_0_0_1();
                AtualizarTabelaTerminalInnerRepPlus4_0_0_1();
                AtualizarTabelaTerminalInnerRepPlusDemonstracao4_0_0_1();
                AtualizarExportacaoArquivosCustomizados4_0_0_1();
                AtualizarArquivoAFDCustomizados4_0_0_1();
                AtualizarAFDCPFResponsavel4_0_0_1();
                AtualizarColetaAFDCPFResponsavel4_0_0_1();
                CriaColunaCartaoSemEmpregadoTemplatesRepAtualizado4_0_0_1();
                AlterarColunaNomeEmpregado4_0_0_1();
                AlterarColunaPisEmpregado4_0_0_1();
                UpdateVersaoDB("4.0.0.1");
                UpdateVersaoProduto("4.0.0.1");
            }
            catch
            {
                throw;
            }

        }

        public void AtualizarPara4_0_0_5()
        {
            try
            {
                CorrigirBancoDeDados4_0_0_5();
                
                UpdateVersaoDB("4.0.0.5");
                UpdateVersaoProduto("4.0.0.5");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Stamp-only: no schema step comes before the two version calls.
        /// </summary>
        public void AtualizarPara4_0_0_6()
        {
            try
            {

                UpdateVersaoDB("4.0.0.6");
                UpdateVersaoProduto("4.0.0.6");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// From here on, no method in this class calls UpdateVersaoDB or UpdateVersaoProduto. Each
        /// one passes its version string to AtualizarBanco on the provider held by the ConexaoDao
        /// singleton, and everything that version needs is done inside that call.
        /// </summary>
        public void AtualizarPara4_0_0_8()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.0.0.8");
            }
            catch (Exception er)
            {
                // The caught exception object is thrown again, so the caller sees the provider's
                // exception type and message.
                throw er;
            }
        }
        
        /// <summary>
        /// Driver upgrades use their own 1.0.1.x numbers and go to AtualizarBancoDriver instead of
        /// AtualizarBanco. Each of these methods passes only its number and rethrows whatever the
        /// provider raises.
        /// </summary>
        public void AtualizarDriverPara1_0_1_7()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.7");
            }
            catch (Exception er)
            {
                throw er;
            }

        }

        public void AtualizarDriverPara1_0_1_9()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.9");
            }
            catch (Exception er)
            {
                throw er;
            }

        }

        public void AtualizarDriverPara1_0_1_13()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.13");
            }
            catch (Exception er)
            {
                throw er;
            }

        }

        public void AtualizarDriverPara1_0_1_18()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.18");
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        public void AtualizarDriverPara1_0_1_25()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.25");
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        public void AtualizarDriverPara1_0_1_26()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.26");
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        public void AtualizarDriverPara1_0_1_29()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.29");
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        public void AtualizarDriverPara1_0_1_34()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.34");
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        public void AtualizarDriverPara1_0_1_37()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.37");
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        public void AtualizarDriverPara1_0_1_42()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.42");
            }
            catch (Exception er)
            {
                throw er;
            }

        }
		public void AtualizarDriverPara1_0_1_45()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBancoDriver("1.0.1.45");
            }
            catch (Exception er)
            {
                throw er;
            }

        }

        /// <summary>
        /// The methods from here to AtualizarPara5_0_2_0 differ only in the version string handed
        /// to AtualizarBanco, apart from the console write in AtualizarPara5_0_0_21. They rethrow
        /// with throw; instead of throw er.
        /// </summary>
        public void AtualizarPara4_0_0_10()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.0.0.10");
            }
            catch(Exception)
            {
                throw;
            }

            
        }

        public void AtualizarPara4_0_0_11()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.0.0.11");
            }
            catch (Exception)
            {
                throw;
            }

        }


        public void AtualizarPara4_1_0_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.1.0.0");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_1_0_4()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.1.0.4");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_2_0_4()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.2.0.4");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_2_0_9()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.2.0.9");
            }
            catch (Exception)
            {
                throw;
            }

        }
        public void AtualizarPara4_2_0_10()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.2.0.10");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_2_0_21()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.2.0.21");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_2_0_25()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.2.0.25");
            }
            catch (Exception)
            {
                throw;
            }

        }
        public void AtualizarPara4_2_0_26()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.2.0.26");
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// The provider receives the string exactly as written. Nothing in this class checks that
        /// the version is newer than the one the database currently holds.
        /// </summary>
        public void AtualizarPara4_4_0_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.0");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_4_0_4()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.4");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_4_0_10()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.10");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_15()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.15");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_4_0_17()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.17");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_25()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.25");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_26()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.26");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_33()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.33");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_34()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.34");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_40()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.40");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_43()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.43");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AtualizarPara4_4_0_48()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.0.48");
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void AtualizarPara4_4_1_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.1.0");
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// catch (Exception) followed by throw; catches anything derived from Exception and passes
        /// it on untouched to the caller.
        /// </summary>
        public void AtualizarPara4_4_1_16()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.1.16");

            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_4_1_23()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.1.23");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_4_2_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.2.0");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_4_2_2()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.2.2");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara4_4_3_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.3.0");
            }
            catch (Exception)
            {
                throw;
            }

        }
        public void AtualizarPara4_4_3_3()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.4.3.3");
            }
            catch (Exception)
            {
                throw;
            }

        }
        public void AtualizarPara4_5_0_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("4.5.0.0");
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// This is the first of the 5.x steps. As with the 4.x ones, its outcome depends entirely
        /// on the provider's AtualizarBanco call.
        /// </summary>
        public void AtualizarPara5_0_0_1()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("5.0.0.1");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara5_0_0_13()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("5.0.0.13");
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// A failure in this provider step is written to the console and then rethrown to the
        /// caller.
        /// </summary>
        public void AtualizarPara5_0_0_21()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("5.0.0.21");
            }
            catch (Exception er)
            {
                Console.WriteLine(er.Message);
                throw;
            }

        }

        public void AtualizarPara5_0_1_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("5.0.1.0");
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void AtualizarPara5_0_2_0()
        {
            try
            {
                ConexaoDao.getInstance().Provedor.AtualizarBanco("5.0.2.0");
            }
            catch (Exception)
            {
                throw;
            }

        }

        #region 4.0.0.01 - Somente coloca as atualizações aqui à medida que atualiza o schema para refletir na liberacao.

        /// <summary>
        /// Runs two independent tasks: a schema change driven by the table list from
        /// RecuperarTabelasUSR_GERENCIADOR, then a check of the configuration table. Each has its
        /// own try with an empty catch, so a failure in the first does not stop the second, and
        /// neither failure reaches the caller.
        /// </summary>
        public void AtualizacoesGerais()
        {
            try
            {
                // RecuperarTabelasUSR_GERENCIADOR runs first and its result goes straight into
                // AlteraSchema. If either call throws, control jumps to the empty catch and
                // AlteraSchema may never run.
                AlteraSchema(RecuperarTabelasUSR_GERENCIADOR());
            }
            catch (Exception)
            {
            }
            try
            {
                ValidarTabelaConfiguracoes();
            }
            catch (Exception)
            {
            }


        }

        #endregion

        #region 4.0.0.01 - Somente coloca as atualizações aqui à medida que atualiza o schema para refletir na liberacao.

        /// <summary>
        /// Handles failures in two ways: an exception from the three template steps propagates,
        /// while each stamp sits in its own try that drops its exception.
        /// </summary>
        public void AtualizarPara1_0_0_12Senior()
        {
            try
            {
                AtualizarIDBiometricoTemplates();
                AtualizarEmpregadorIDTemplates();
                AtualizarChavePrimariaTemplates();
                // Because UpdateVersaoDB has its own try, UpdateVersaoProduto below is still
                // called even when UpdateVersaoDB fails.
                try
                {
                    UpdateVersaoDB("1.0.0.12");
                }
                catch (Exception)
                {
                    ;
                }
                try
                {
                    UpdateVersaoProduto("1.0.0.12");
                }
                catch (Exception)
                {
                    ;
                }
            }
            catch
            {
                // Reached only by exceptions from the three template steps, since both stamp
                // failures are caught inside.
                throw;
            }

        }

        /// <summary>
        /// Both stamps share one inner try. If UpdateVersaoDB throws, UpdateVersaoProduto is
        /// skipped and the exception is dropped, so the outer catch never sees it and the method
        /// returns normally.
        /// </summary>
        public void AtualizarPara1_0_0_13Senior()
        {
            try
            {
                try
                {
                    UpdateVersaoDB("1.0.0.13");
                    UpdateVersaoProduto("1.0.0.13");
                }
                catch (Exception)
                {
                    ;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Behaves the same way as AtualizarPara1_0_0_13Senior, with the string 1.0.0.14.
        /// </summary>
        public void AtualizarPara1_0_0_14Senior()
        {
            try
            {
                try
                {
                    UpdateVersaoDB("1.0.0.14");
                    UpdateVersaoProduto("1.0.0.14");
                }
                catch (Exception)
                {
                    ;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Has no outer wrapper, but the result matches the two methods above: if UpdateVersaoDB
        /// throws, the product stamp is skipped, the exception is dropped, and the method returns.
        /// </summary>
        public void AtualizarPara1_0_0_15Senior()
        {
            try
            {
                UpdateVersaoDB("1.0.0.15");
                UpdateVersaoProduto("1.0.0.15");
            }
            catch (Exception)
            {
                ;
            }
        }

        #endregion

        /// <summary>
        /// Runs the Build15 script one statement at a time, each in its own try. A statement that
        /// fails is skipped silently and the next one still runs, so the caller never learns which
        /// statements took effect.
        /// </summary>
        public void AtualizacoesBuild15()
        {
            // Split on ';' yields eight pieces: seven statements that ended with a semicolon, plus
            // the final foreign-key statement, which has none. The pieces are not trimmed, so each
            // keeps the leading spaces from the appended text.
            string[] teste = ScriptBuild15().ToString().Split(';');
            foreach (var script in teste)
            {
                try
                {
                    // A new command is built from the provider for each piece, and the using block
                    // disposes it as soon as ExecuteNonQuery returns or throws.
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(script))
                    {
                        ExecuteNonQuery(cmd);
                    }
                }
                catch (Exception)
                {

                }
            }

        }

        /// <summary>
        /// Builds the Build15 script as one string. Statements are separated only by the semicolons
        /// inside the appended text, which AtualizacoesBuild15 relies on when it splits the string.
        /// </summary>
        private StringBuilder ScriptBuild15()
        {
            StringBuilder builder = new StringBuilder();
            // Deletes Templates rows whose subquery yields null: no cartao row with the same
            // EmpregadorId has Numero, NumeroBarras or NumeroProx equal to Idbiometrico, or the
            // matching row's EmpregadoId is null.
            builder.Append(" Delete from Templates where ");
            builder.Append("    (Select EmpregadoId from cartao ");
            builder.Append("        WHERE Cartao.EmpregadorId = Templates.EmpregadorId and ");
            builder.Append("              (Numero = templates.Idbiometrico Or NumeroBarras = templates.Idbiometrico Or NumeroProx = templates.Idbiometrico)) is null;");
            // Runs after the delete and overwrites Idbiometrico with the matching cartao row's
            // EmpregadoId. For example, a template with Idbiometrico 1234 whose cartao row has
            // NumeroProx 1234 and EmpregadoId 7 ends up with Idbiometrico 7.
            builder.Append(" Update Templates set Idbiometrico = ");
            builder.Append("                  (Select EmpregadoId from cartao ");
            builder.Append("        WHERE Cartao.EmpregadorId = Templates.EmpregadorId and  ");
            builder.Append("              (Numero = templates.Idbiometrico Or NumeroBarras = templates.Idbiometrico Or NumeroProx = templates.Idbiometrico)); ");
            builder.Append(" Alter Table TEmplatesRepAtualizado ");
            builder.Append("       add EmpregadoId int; ");
            // The inner joins list an employee once for each matching combination of
            // GrupoRepXusuario row, Rep in that group, and Cartao row whose EmpregadorId equals
            // the Rep's.
            builder.Append(" Create View EmpregadosPermissaoRep ");
            builder.Append("        as  ");
            builder.Append("        Select Empregado.EmpregadoId, Empregado.EmpregadorId, Empregado.Pis, GrupoRepXusuario.GrupoRepId, RepId, ");
            builder.Append("               TerminalId, Cartao.Numero, Cartao.NumeroProx, Cartao.NumeroBarras ");
            builder.Append("        FROM Empregado Inner Join dbo.GrupoRepXusuario On Empregado.EmpregadoId = GrupoRepXusuario.EmpregadoId  ");
            builder.Append("                       Inner Join Rep on GrupoRepXusuario.GrupoRepId = Rep.GrupoRepId ");
            builder.Append("                       Inner Join Cartao on Cartao.EmpregadorId = Rep.EmpregadorId And Cartao.EmpregadoId = Empregado.EmpregadoId;  ");
            // A primary key column cannot hold nulls, so EmpregadoId is made not null here before
            // PK_GrupoRepXusuario is added. If that change fails, the key statement that follows
            // also fails.
            builder.Append(" Alter Table GrupoRepXusuario ");
            builder.Append("       alter column EmpregadoId int not null; ");
            builder.Append(" Alter Table GrupoRepXusuario ");
            builder.Append("       Add CONSTRAINT PK_GrupoRepXusuario Primary KEY (GrupoRepId, EmpregadoID); ");
            // PK_GrupoRep must exist before the foreign key below, because a foreign key has to
            // reference a primary or unique key on GrupoRep.
            builder.Append(" Alter Table GrupoRep ");
            builder.Append("       Add CONSTRAINT PK_GrupoRep Primary KEY (GrupoRepId); ");
            builder.Append(" Alter Table GrupoRepXusuario ");
            builder.Append("       Add CONSTRAINT FK_GrupoRep_GrupoRepXusuario FOREIGN KEY (GrupoRepId)  ");
            builder.Append("       REFERENCES GrupoRep (GrupoRepId)  ");
            // ON DELETE CASCADE removes GrupoRepXusuario rows when their GrupoRep row is deleted.
            // This last statement has no trailing semicolon, so it becomes the eighth piece of the
            // split.
            builder.Append("       ON DELETE CASCADE ");

            // The builder is returned instead of a string; AtualizacoesBuild15 converts it with
            // ToString before splitting.
            return builder;

        }
    }
}
