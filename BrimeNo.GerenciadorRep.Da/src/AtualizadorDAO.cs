using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using BrimeNo.GerenciadorRep.Da.Conexao;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Da
{
	public partial class AtualizadorDAO : AcessoBanco
    {
	  #region Contrutor

	  /// <summary>
	  /// Needs no setup, because every method fetches its connection provider from
	  /// ConexaoDao.getInstance() at the moment it builds a command.
	  /// </summary>
	  public AtualizadorDAO(
	  )
	  {
	  }

	  #endregion Contrutor

	  /// <summary>
	  /// Reads VersaoDB from every row of Versao and returns the value from the last row read, so
	  /// with several rows the final one wins. A NULL column yields "", and an empty table leaves
	  /// the initial String.Empty. If an error is handled without being rethrown, whatever was read
	  /// so far is returned.
	  /// </summary>
	  public string GetVersaoDB()
	  {
	    string strSQL = "";
	    string retorno = String.Empty;
	    DbDataReader dr = null;

	    strSQL = "Select VersaoDB from Versao";
	    using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
	      {
	        try
	          {
				dr = ExecuteDataReader(dbcomm);

	            while (dr.Read())
	            {
				  // The DBNull test comes first because GetString does no conversion and throws on
				  // a NULL column.
				  retorno = dr[0] is DBNull ? "" : dr.GetString(0);                             
	            }            }
	        catch (OleDbException e)
	          {
	            // OleDbException goes to TratarOleExcepTion instead of the policy below, so
	            // whether the caller sees an error depends on that method.
	            TratarOleExcepTion(e);   
	          }
	        catch (Exception ex)
	          {
	            // Other errors get the generic message resource stored under the "mensagem" key of
	            // Exception.Data. They then pass through the Enterprise Library policy "Politica
	            // Da", whose HandleException returns true when the policy asks for a rethrow.
	            // throw; keeps the original stack trace. The same pattern repeats in the
	            // single-statement methods below.
	            string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
	            ex.Data.Add("mensagem", mensagem);
	            bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
	            if (rethrow)
	              {
				  throw;
	              }
	          }
	        finally
	          {
				// dr is still null if ExecuteDataReader threw, hence the check before Close.
				if (dr != null)
					dr.Close();
	          }
	      }

	    return retorno;
	  }

	  /// <summary>
	  /// Writes the given version into VersaoEXE. The UPDATE has no WHERE clause, so every row of
	  /// Versao receives the value. The value is embedded as a literal: null becomes empty and each
	  /// single quote is doubled, so 1'0 becomes '1''0' and the quote cannot end the literal early.
	  /// </summary>
	  public void UpdateVersaoProduto(string versao)
	  {
	    string strSQL = "UPDATE Versao SET VersaoEXE = '" + (versao ?? String.Empty).Replace("'", "''") + "'";
	    try
	    {
	      // The using block disposes the command even when ExecuteNonQuery throws.
	      using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
	      {
	        ExecuteNonQuery(dbcomm);
	      }
	    }
	    catch (OleDbException e)
	    {
	      TratarOleExcepTion(e);
	    }
	    catch (Exception ex)
	    {
	      string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
	      ex.Data.Add("mensagem", mensagem);
	      bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
	      if (rethrow)
	      {
	        throw;
	      }
	    }
	  }

	  /// <summary>
	  /// Same as UpdateVersaoProduto, but for the versaoDB column that GetVersaoDB reads back. The
	  /// upgrade methods call it first, so if it throws, VersaoEXE is not touched.
	  /// </summary>
	  public void UpdateVersaoDB(string versao)
	  {
	    string strSQL = "UPDATE Versao SET versaoDB = '" + (versao ?? String.Empty).Replace("'", "''") + "'";
	    try
	    {
	      using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
	      {
	        ExecuteNonQuery(dbcomm);
	      }
	    }
	    catch (OleDbException e)
	    {
	      TratarOleExcepTion(e);
	    }
	    catch (Exception ex)
	    {
	      string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
	      ex.Data.Add("mensagem", mensagem);
	      bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
	      if (rethrow)
	      {
	        throw;
	      }
	    }
	  }

	  /// <summary>
	  /// There is no per-step guard here. Any exception that escapes the ALTER, the UPDATE or a
	  /// version write reaches the catch and is thrown again, which skips every step after it.
	  /// </summary>
	  public void AtualizarPara1_0_1_0()
	  {
	    try
	    {
	      
			// Must precede the UPDATE, which copies RazaoSocial into the Descricao column this
			// ALTER creates.
			this.AlteraTabelaEmpregador1_0_1_0();
	      

	      //O programador colocou intencionalmente um parametro Razao social
	      this.UpdateTabelaEmpregador1_0_1_0();

			 
	      this.UpdateVersaoDB("1.0.1.0");
	      // The version writes come last, so they happen only when the earlier steps did not
	      // throw.
	      this.UpdateVersaoProduto("1.0.1.0");
	    }
		catch (Exception ex)
		{
			throw ex;
		}//catch
	  }

	  /// <summary>
	  /// Table creation and the default insert share one try whose empty catch drops any error, and
	  /// the version is then written regardless. CriaTabelaConfiguracoes1_0_2_0 drops its own
	  /// errors too, so the insert is attempted even when the table already existed.
	  /// </summary>
	  public void AtualizarPara1_0_2_0()
	  {   
			try
			{
		   CriaTabelaConfiguracoes1_0_2_0();
		   this.InsereConfiguracoes1_0_2_0();
			}
			catch (Exception)            
			{
			}
	      
		   this.UpdateVersaoDB("1.0.2.0");
	       this.UpdateVersaoProduto("1.0.2.0");
	  }

		public void AtualizarPara1_0_3_0()
		{
			try
			{
				AlteraConfiguracoes1_0_3_0();
			}
			catch (Exception)
			{ }
			try
			{
				AlteraEmpregador1_0_3_0();
			}
			catch (Exception)
			{ }
			try
			{
				AlteraRep1_0_3_0_1();
			}
			catch (Exception)
			{ }
			try
			{
				AlteraRep1_0_3_0_2();
			}
			catch (Exception)
			{ }
			try
			{
				IncluiFormatoCartaoDMP_1_0_3_0();
			}
			catch (Exception)
			{ }
			try
			{
				IncluiFormatoCartaoTLM_1_0_3_0();
			}
			catch (Exception)
			{ }
			try
			{
				AlteraEmpregado1_0_3_0();
			}
			catch (Exception)
			{ }
			try
			{
				// Creation and insert share one try. Because CriarTabelaSenior1_0_3_0 discards its
				// own errors, the insert still runs when the table already exists, and each pass
				// through here adds another row.
				CriarTabelaSenior1_0_3_0();
				InserirConfiguracaoSenior1_0_3_0();
			}
			catch (Exception)
			{ }
			try
			{
				AlteraTabelasAFD1_0_3_0();
			}
			catch (Exception)
			{ }
			try
			{
				CriarTabelaArquivoCFG_1_0_3_0();
			}
			catch (Exception)
			{ }

			this.UpdateVersaoDB("1.0.3.0");
			this.UpdateVersaoProduto("1.0.3.0");
		}//AtualizarPara1_0_3_0()

        /// <summary>
        /// No schema change for this release, only the version stamp.
        /// </summary>
        public void AtualizarPara1_0_4_0()
        {         
            this.UpdateVersaoDB("1.0.4.0");
            this.UpdateVersaoProduto("1.0.4.0");
        }//AtualizarPara1_0_4_0()

        /// <summary>
        /// Six independent steps, each with an empty catch, followed by the stamp. A failing step
        /// is ignored and does not block the version writes.
        /// </summary>
        public void AtualizarPara1_0_5_0()
        {
            try
            {
                AlteraTabelaArquivoAFD1_0_5_1();
            }
            catch (Exception ex)
            { }

            try
            {
                AlteraTabelaArquivoAFD1_0_5_2();
            }
            catch (Exception ex)
            { }

            try
            {
                AlteraTabelaArquivoAFD1_0_5_3();
            }
            catch (Exception ex)
            { }

            try
            {
                AlteraTabelaColetaAutomatica1_0_5_1();
            }
            catch (Exception ex)
            { }

            try
            {
                CriaTabelaRepComunicacao1_0_5_0();
            }
            catch (Exception ex)
            { }

            try
            {
                CriaTabelaCriaTabelaMultiGerenciador1_0_5_0();
            }
            catch (Exception ex)
            { }

            this.UpdateVersaoDB("1.0.5.0");
            this.UpdateVersaoProduto("1.0.5.0");
        }

        /// <summary>
        /// The nine AlteraTabelaRepBase steps each swallow their own failures. Only an exception
        /// from the version writes reaches the outer catch, which rethrows it unchanged.
        /// </summary>
        public void AtualizarPara1_0_6_0()
        {
            try
            {
                #region Correção Erros Base de dados corrompida após atualização do sistema.
                try
                {
                    AlteraTabelaRepBase1_0_6_0();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_1();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_2();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_3();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_4();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_5();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_6();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_7();
                }
                catch (Exception ex)
                { }

                try
                {
                    AlteraTabelaRepBase1_0_6_8();
                }
                catch (Exception ex)
                { }
                #endregion Correção Erros Base de dados corrompida após atualização do sistema.

                UpdateVersaoDB("1.0.6.0");
                UpdateVersaoProduto("1.0.6.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Five steps, each in a one-line try with an empty catch, run in order. Only the version
        /// writes can make this method throw.
        /// </summary>
        public void AtualizarPara1_0_7_0()
        {
            try
            {
                try { InsereTipoTerminalMetaDado1_0_7_0_0(); }
                catch (Exception ex) { }

                try { InsereTipoTerminalMetaDado1_0_7_0_1(); }
                catch (Exception ex) { }

                try { CriaExportacaoArquivos1_0_7_0_2(); }
                catch (Exception ex) { }

                try { AlteraTabelaArquivoAFD1_0_7_0_3(); }
                catch (Exception ex) { }

                try { CriaTabelaStatusPapel1_0_7_0_4(); }
                catch (Exception ex) { }

                UpdateVersaoDB("1.0.7.0");
                UpdateVersaoProduto("1.0.7.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// A catch that only rethrows behaves as if there were no try, so any failure in either
        /// version write propagates.
        /// </summary>
        public void AtualizarPara1_0_7_1()
        {
            try
            {
                this.UpdateVersaoDB("1.0.7.1");
                this.UpdateVersaoProduto("1.0.7.1");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara1_0_8_0()
        {
            try
            {
                #region Sistema Multi-Rep.

                try { CriaTabelaGrupoRep1_0_8_0_1(); }
                catch (Exception ex) { }

                try { CriaTabelaGruposRepXusuarios1_0_8_0_2(); }
                catch (Exception ex) { }

                #endregion Sistema Multi-Rep.

                #region Backup Diário.

                try { AlteraTabelaRep1_0_8_0_3(); }
                catch (Exception ex) { }

                try { AlteraConfiguracoes1_0_8_0_4(); }
                catch (Exception ex) { }

                #endregion Backup Diário.

                #region ImportarColetorAFD.

                try { AlteraStatusPapel1_0_8_0_5(); }
                catch (Exception ex) { }

                #endregion ImportarColetorAFD.

                try { UpdateRep1_0_8_0_6(); }
                catch (Exception ex) { }

                try { UpdateConfiguracoes1_0_8_0_7(); }
                catch (Exception ex) { }

                UpdateVersaoDB("1.0.8.0");
                UpdateVersaoProduto("1.0.8.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Stamp-only release, handled like AtualizarPara1_0_7_1.
        /// </summary>
        public void AtualizarPara1_0_9_0()
        {
            try
            {
                this.UpdateVersaoDB("1.0.9.0");
                this.UpdateVersaoProduto("1.0.9.0");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara1_0_10_0()
        {
            try
            {
                this.UpdateVersaoDB("1.0.10.0");
                this.UpdateVersaoProduto("1.0.10.0");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara1_0_11_0()
        {
            try
            {
                this.UpdateVersaoDB("1.0.11.0");
                this.UpdateVersaoProduto("1.0.11.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void AtualizarPara1_0_12_0()
        {
            try
            {
                this.UpdateVersaoDB("1.0.12.0");
                this.UpdateVersaoProduto("1.0.12.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void AtualizarPara1_0_13_0()
        {
            try
            {
                this.UpdateVersaoDB("1.0.13.0");
                this.UpdateVersaoProduto("1.0.13.0");
            }
            catch
            {
                throw;
            }
        }
    
        public void AtualizarPara1_0_14_0()
        {
            try
            {
                AlteraTabelaRep1_0_14_0();
                AlteraTabelaRep1_0_14_1();
            }
            catch (Exception ex)
            { }
            try
            {
                this.UpdateVersaoDB("1.0.14.0");
                this.UpdateVersaoProduto("1.0.14.0");
            }
            catch
            {
                throw;
            }
        }
		
        public void AtualizarPara1_0_15_0()
        {
            try
            {
                this.UpdateVersaoDB("1.0.15.0");
                this.UpdateVersaoProduto("1.0.15.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

		/// <summary>
		/// All six steps share one try. The first failing step skips every step after it and is
		/// rethrown, so the version is not recorded as 1.0.16.0.
		/// </summary>
		public void AtualizarPara1_0_16_0()
        {
            try
            {
                CriarTabelaEnvioRep1_0_16_0();
                CriarTabelaTemplatesREP1_0_16_0();
                CriarTabelaTemplatesREPAtualizado1_0_16_0();
                AlterarTabelaColetaAutomatica1_0_16_0();
                CriarTabelaServico1_0_16_0();
                AtualizarVerificarStatusPapelColetaAutomatica1_0_16_0();
            }
            catch (Exception ex)
            {
                throw;
            }

            try
            {
                // Reached only after all six steps have returned. A failure in either version
                // write is rethrown as well.
                this.UpdateVersaoDB("1.0.16.0");
                this.UpdateVersaoProduto("1.0.16.0");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The three steps share one try. A failure skips the remaining steps and is rethrown, so
        /// the version is not recorded.
        /// </summary>
        public void AtualizarPara1_0_17_0()
        {
            try
            {
                AlterarTabelaColetaAutomatica1_0_17_0();
                AtualizarVerificarStatusPapelColetaAutomatica1_0_17_0();
                InserirTipoTerminalMetaDado1_0_17_0();
            }
            catch (Exception ex)
            {
                throw;
            }

            try
            {
                this.UpdateVersaoDB("1.0.17.0");
                this.UpdateVersaoProduto("1.0.17.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Seven steps share one try that only rethrows, so the first failure skips the remaining
        /// steps and the version writes. The HorarioGerarAFD table is created before it is filled,
        /// and the REP table update runs before the two column drops on REPAFD.
        /// </summary>
        public void AtualizarPara1_0_18_0()
        {
            try
            {
                AtualizarGerarArquivoAFDColetaAuto1_0_18_0();
                AtualizarConfiguracoesUnificarAFD1_0_18_0();
                CriarTabelaHorarioGerarAFD1_0_18_0();
                InserirTabelaHorarioGerarAFD1_0_18_0();

                AtualizarTabelaREP1_0_18_0();
                ExcluirColunaPosMemTabelaREPAFD1_0_18_0();
                ExcluirColunaultimoNSRTabelaREPAFD1_0_18_0();
            }
            catch (Exception ex)
            {
                throw;
            }

            try
            {
                this.UpdateVersaoDB("1.0.18.0");
                this.UpdateVersaoProduto("1.0.18.0");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Two steps, then the stamp. If either step throws, the exception propagates and Versao
        /// keeps its previous values.
        /// </summary>
        public void AtualizarPara1_0_19_0()
        {
            try
            {
                AtualizarRepTipoConexaoHostOuIp1_0_19_0();
                AtualizarRepHost1_0_19_0();
            }
            catch
            {
                throw;
            }

            try
            {
                this.UpdateVersaoDB("1.0.19.0");
                this.UpdateVersaoProduto("1.0.19.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens a transaction into _dbtransaction and runs the steps in the listed order.
        /// ComitarTransacao is reached only if every step returns without throwing; an exception
        /// jumps to the rethrow and skips both the commit and the version writes. The stamp is
        /// written after the commit in a separate try, so a failing version write after a
        /// successful commit leaves the schema changed while Versao still holds the old value.
        /// </summary>
        public void AtualizarPara2_0_0_0()
        {
            try
            {
                _dbtransaction = IniciarTransacao();

                AtualizarTabelaRep_ConfiguracaoLeitorCpf_plus();
                AtualizarTabelaRepConfiguracaoLeitorDataHora_plus();
                CriaTabelaLogsAtualizacaoEmpregados();
                CriarSobrescreveTemplates();
                AtualizarEmpregadosTeclado_plus();

                AtualizarREPFormatoCartaoProx_plus();
                AtualizarCartaoProx_plus();
                AtualizarCartaoBarras_plus();
                
                AtualizarTemplatesNaoEmulado_plus();

                AtualizarTabelaTerminal_plus();
                AtualizarTabelaTerminalRepBioProx_plus();
                AtualizarTabelaTerminalRepBioBarras_plus();
                AtualizarTabelaTerminalRepBioBarrasProxDemo_plus();

                AtualizarTabelaREPNumDigitosFixos();
                AtualizarREPMetaDatosAbatrack_plus();
                AtualizarTabelaOperadores_plus();

                CriarConfiguracaoGeral_FormatoCartoesLivreAbatrack();
                CriarConfiguracaoGeral_FormatoCartoesIdBarrasProx();

                AtualizarTabelaConfiguracaoGeral_FormatoCartoesLivreAbatrack();

                AtualizarTabelaEnvioRep_CpfResponsavel();
                AtualizarTabelaEnvioRep_ChavePublicaRepPlus();
                MigrarTabelaConfiguracaoGeral_FormatoCartoesLivre();

                AtualizarCartoesRepPlus();

                ComitarTransacao();
            }
            catch (Exception ex)
            {
                throw;
            }

            try
            {
                this.UpdateVersaoDB("2.0.0.0");
                this.UpdateVersaoProduto("2.0.0.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void AtualizarPara2_0_0_2_LiberacaoProducao()
        {
            try
            {
                this.UpdateVersaoDB("2.0.0.2");
                this.UpdateVersaoProduto("2.0.0.2");
            }
            catch
            {
                throw;
            }
        }

		public void AtualizarPara2_0_0_3_LiberacaoProducao()
		{
			try
			{
				this.UpdateVersaoDB("2.0.0.3");
				this.UpdateVersaoProduto("2.0.0.3");
			}
			catch
			{
				throw;
			}
		}

        public void AtualizarPara2_0_0_4_LiberacaoProducao()
        {
            try
            {
                this.UpdateVersaoDB("2.0.0.4");
                this.UpdateVersaoProduto("2.0.0.4");
            }
            catch
            {
                throw;
            }
        }

        public void AtualizarPara2_0_1_0()
        {
            try
            {
                AtualizarREPMetaDatosDMP2De5();               
            }
            catch (Exception ex)
            {
                throw;
            }

            try
            {
                UpdateVersaoDB("2.0.1.0");
                UpdateVersaoProduto("2.0.1.0");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void AtualizarPara2_0_1_1()
        {
            try
            {
                this.UpdateVersaoDB("2.0.1.1");
                this.UpdateVersaoProduto("2.0.1.1");
            }
            catch(Exception ex)
            {
                throw;
            }
        }

        public void AtualizarPara2_0_1_2_LiberacaoProducao()
        {
            try
            {
                this.UpdateVersaoDB("2.0.1.2");
                this.UpdateVersaoProduto("2.0.1.2");
            }
            catch (Exception ex)
            {
                throw;
            }
        }

	  #region MétodosDbEspecificos

	    /// <summary>
	    /// Adds the Descricao column that UpdateTabelaEmpregador1_0_1_0 fills. A failure reaches
	    /// AtualizarPara1_0_1_0 only if TratarOleExcepTion or the policy rethrows it.
	    /// </summary>
	    public void AlteraTabelaEmpregador1_0_1_0()
	    {
	      string strSQL = "ALTER TABLE Empregador ADD COLUMN Descricao TEXT(255)";

	      try
	      {
	        using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
	          {
	            ExecuteNonQuery(dbcomm);
	          }
	      }
	      catch (OleDbException e)
	        {
	          TratarOleExcepTion(e);   
	        }
	      catch (Exception ex)
	        {
	          string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
	          ex.Data.Add("mensagem", mensagem);
	          bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
	          if (rethrow)
	            {
	              throw;
	            }
	        }
	    }

	    private void UpdateTabelaEmpregador1_0_1_0()
	    {
	      // Copies RazaoSocial into Descricao on every Empregador row, because there is no WHERE
	      // clause.
	      string strSQL = "UPDATE Empregador SET Descricao = RazaoSocial";

	      try
	      {
	        using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
	          {
	            ExecuteNonQuery(dbcomm);
	          }
	      }
	      catch (OleDbException e)
	        {
	          TratarOleExcepTion(e);   
	        }
	      catch (Exception ex)
	        {
	          string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
	          ex.Data.Add("mensagem", mensagem);
	          bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
	          if (rethrow)
	          {
	            throw;
	          }
	        }
	    }

	    private void InsereConfiguracoes1_0_2_0()
	    {
	      // Inserts one Configuracoes row with TIMEOUT_BASE set to 5000. Nothing checks for an
	      // existing row, so each call adds one.
	      string strSQL = "INSERT INTO Configuracoes (TIMEOUT_BASE) " +      
			"VALUES(5000)";

	      try
	      {
	        using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
	        {
	          ExecuteNonQuery(dbcomm);
			}

	      }
	      catch (OleDbException e)
        {
	          TratarOleExcepTion(e);   
	        }
	      catch (Exception ex)
        {
	          string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
	          ex.Data.Add("mensagem", mensagem);
	          bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
	          if (rethrow)
	            {
	              throw;
	            }
		}
	    }

	    private void CriaTabelaConfiguracoes1_0_2_0()
	    {
	      string strSQL = "";
			// The Access and SQL Server statements differ only in the dbo. schema prefix. If
			// tipoConexao matches neither case, strSQL stays empty.
			switch (configBD.tipoConexao)
		    {
				case (int)TipoConexao.Access:
		          strSQL = "CREATE TABLE Configuracoes " +
		                   " (TIMEOUT_BASE INT NULL)";
		          break;

		        case (int)TipoConexao.SqlServer:
		          strSQL = "CREATE TABLE dbo.Configuracoes " +
		                   " (TIMEOUT_BASE INT NULL)";
		          break;
		    }

		    // The bare catch discards every error from building or running the command, so this
		    // method reports no failure to its caller.
		    try
		    {
		      using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
		          {
					ExecuteNonQuery(dbcomm);
		          }
		    }
		    catch
		      {
		      }
		  }

		private void AlteraConfiguracoes1_0_3_0()
		{
			// YESNO is the Access boolean column type.
			string strSQL = "ALTER TABLE Configuracoes ADD COLUMN REDE_REMOTA YESNO";

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}//AlteraConfiguracoes1_0_3_0

		private void AlteraEmpregado1_0_3_0()
		{
			// Adds personId to Empregado, using the same OleDb and policy error split as the other
			// single-statement steps.
			string strSQL = "ALTER TABLE Empregado ADD COLUMN personId Varchar(50)";

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}//AlteraEmpregado

		private void IncluiFormatoCartaoTLM_1_0_3_0()
		{
			// Inserts the card format with the explicit ID 6, next to ID 5 used by
			// IncluiFormatoCartaoDMP_1_0_3_0. The format text is stored exactly as written.
			string strSQL = "INSERT INTO FormatoCartaoMetaDado(FormatoCartaoID,FormatoCartao,descricaoFormato) " +
		   "VALUES( 6,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 02','Formato Padrão TLM')";

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);

				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}

		private void IncluiFormatoCartaoDMP_1_0_3_0()
		{
			string strSQL = "";
			// commType is fixed to Text, so the switch always selects the INSERT for format ID 5.
			CommandType commType = CommandType.Text;

			switch (commType)
			{
				case CommandType.Text:
					strSQL = "INSERT INTO FormatoCartaoMetaDado(FormatoCartaoID,FormatoCartao,descricaoFormato) " +
			   "VALUES( 5,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 01','Formato Padrão DMP')";
					break;
				case CommandType.StoredProcedure:
					break;
			}

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}//IncluiFormatoCartaoDMP_1_0_3_0

		private void AlteraEmpregador1_0_3_0()
		{
			// Adds empregadorIdSenior as an Integer column to Empregador.
			string strSQL = "ALTER TABLE Empregador ADD COLUMN empregadorIdSenior Integer";

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}//AlteraEmpregador1_0_3_0()

		private void AlteraRep1_0_3_0_1()
		{
			string strSQL = "";
			// As in IncluiFormatoCartaoDMP_1_0_3_0, commType is always Text, so this always
			// selects the ALTER that adds repIdSenior.
			CommandType commType = CommandType.Text;

			switch (commType)
			{
				case CommandType.Text:
					strSQL = "ALTER TABLE Rep ADD COLUMN repIdSenior Integer";
					break;
				case CommandType.StoredProcedure:
					break;
			}

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}//AlteraRep1_0_3_0_1(

		private void AlteraRep1_0_3_0_2()
		{
			string strSQL = "";
			// The same fixed-Text switch, here selecting the ALTER that adds repIdLeitoraSenior.
			CommandType commType = CommandType.Text;

			switch (commType)
			{
				case CommandType.Text:
					strSQL = "ALTER TABLE Rep ADD COLUMN repIdLeitoraSenior Integer";
					break;
				case CommandType.StoredProcedure:
					break;
			}

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}//AlteraRep1_0_3_0_2(

		private void CriarTabelaSenior1_0_3_0()
		{
			string strSQL = "";
			switch (configBD.tipoConexao)
			{
				case (int)TipoConexao.Access:
					// Seven columns, in the same order as the seven values that
					// InserirConfiguracaoSenior1_0_3_0 inserts.
					strSQL = "CREATE TABLE Senior " +
							 " (InterfaceHabilitada YESNO NULL, " +
							 " Porta INT NULL, " +
							 " IP TEXT(20), " +
							 " DriverID INT NULL, " +
							 " CaminhoCer TEXT(255) NULL , " +
							 " EnvioAutomatico YESNO NULL, " +
							 " GerarLogs YESNO NULL)";
					break;
				case (int)TipoConexao.SqlServer:
					strSQL = "CREATE TABLE dbo.Configuracoes " +
							 " (TIMEOUT_BASE INT NULL)";
					break;

			}

			DbDataReader dr = null;
			// Any failure is discarded, so the insert that follows in AtualizarPara1_0_3_0 runs
			// whatever happened here.
			try
			{

				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch
			{
			}
			finally
			{
				if (dr != null)
					dr.Close();
			}
		}//CriarTabelaSenior1_0_3_0()

		private void CriarTabelaArquivoCFG_1_0_3_0()
		{
			string strSQL = "";
			switch (configBD.tipoConexao)
			{
				case (int)TipoConexao.Access:
					// In Access SQL, COUNTER makes ID an auto-incrementing column, and here it is
					// also the primary key.
					strSQL = "CREATE TABLE ArquivoCFG " +
					   " (ID COUNTER PRIMARY KEY, " +
					   " RepID INT NULL, " +
					   " CFG TEXT(255), " +
					   " NomeEmpresa TEXT(255), " +
					   " tlm10Digitos YESNO NULL)";
					break;
				case (int)TipoConexao.SqlServer:
					strSQL = "CREATE TABLE dbo.ArquivoCFG " +
						 " (ID COUNTER PRIMARY KEY, " +
						 " RepID INT NULL, " +
						 " CFG TEXT(255), " +
						 " NomeEmpresa TEXT(255), " +
						 "  tlm10Digitos YESNO NULL)";
					break;

			}//switch

			DbDataReader dr = null;
			// Errors are discarded the same way as in CriarTabelaSenior1_0_3_0.
			try
			{

				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch
			{
			}
			finally
			{
				if (dr != null)
					dr.Close();
			}
		}//CriarTabelaArquivoCFG_1_0_3_0()

		private void InserirConfiguracaoSenior1_0_3_0()
		{
			// Inserts the single default Senior row. The interface is off, Porta is 61000, IP and
			// CaminhoCer are empty, DriverID is 0, and EnvioAutomatico and GerarLogs are off.
			string strSQL = "INSERT INTO Senior (InterfaceHabilitada,Porta,IP,DriverID,CaminhoCer,EnvioAutomatico,GerarLogs) " +
			"VALUES(0,61000,'',0,'',0,0)";

			try
			{
				using (DbCommand dbcomm = ConexaoDao.getInstance().Provedor.Comando(strSQL))
				{
					ExecuteNonQuery(dbcomm);
				}
			}
			catch (OleDbException e)
			{
				TratarOleExcepTion(e);
			}
			catch (Exception ex)
			{
				string mensagem = Properties.Resources.errACONTECEU_ERRO_INESPERADO;
				ex.Data.Add("mensagem", mensagem);
				bool rethrow = ExceptionPolicy.HandleException(ex, "Politica Da");
				if (rethrow)
				{
					throw;
				}
			}
		}//InserirConfiguracaoSenior1_0_3_0()
        #endregion

		#region TransaycaoBanco
		/// <summary>
		/// Holds the transaction that AtualizarPara2_0_0_0 opens through IniciarTransacao. It
		/// starts null, and AtualizarPara2_0_0_0 is the only method shown here that assigns it.
		/// </summary>
		private System.Data.Common.DbTransaction _dbtransaction = null;
		#endregion TransaycaoBanco

		/// <summary>
		/// Static, so one value starting as false is shared by every AtualizadorDAO instance.
		/// </summary>
		static bool _veioVersao3_0_2_13 = false;
	}
}
