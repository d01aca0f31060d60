/*
 * Stores the Oracle schema migrations for two version series and runs them when asked. The
 * constructor fills two string-keyed dictionaries, one loader per version: Scripts holds the
 * application series and ScriptDriver holds the driver series. Atualiza and AtualizaDriver look a
 * version up and split its script on ';'. They turn that series' escape character back into ';'
 * and run each piece in order on the shared ConexaoDao connection. BlocoOracle and AddColunaOracle
 * build PL/SQL blocks that check the data dictionary first, so newer driver versions can run again
 * without failing.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da.AtualizarBase
{
    /// <summary>
    /// Each protected override builds one script string and registers it under a dotted version
    /// key, so a version's whole migration is a single string. The only state on an instance is the
    /// two dictionaries. Loader methods write to them, and the public methods read from them or
    /// replace them.
    /// </summary>
    internal class AtualizaBaseOracle : AbstractAtualizarBase, IAtualizarBase
    {
        /// <summary>
        /// Every script string is built here, before any version is requested. Building an instance
        /// costs about the same whichever version the caller needs.
        /// </summary>
        public AtualizaBaseOracle()
        {
            // Both dictionaries must exist before the loaders run, because each loader adds to one
            // of them. Dictionary.Add throws on a duplicate key, so every version string must be
            // unique within its own dictionary.
            Scripts = new Dictionary<string, string>();
            ScriptDriver = new Dictionary<string, string>();
            // Lookups are by key, so the order of these calls does not decide which script runs.
            // If one loader repeats a key that an earlier loader used, the constructor throws and
            // no instance is created.
            CarregarVersaoDriver1_0_1_7();
            CarregarVersaoDriver1_0_1_9();
            CarregarVersaoDriver1_0_1_13();
            CarregarVersaoDriver1_0_1_18();
            CarregarVersaoDriver1_0_1_25();
            CarregarVersaoDriver1_0_1_26();
            CarregarVersaoDriver1_0_1_29();
            CarregarVersaoDriver1_0_1_34();
            CarregarVersaoDriver1_0_1_37();
            CarregarVersaoDriver1_0_1_42();
            CarregarVersaoDriver1_0_1_45();
            CarregarVersaoDriver1_0_2_00();
            CarregarVersaoDriver2_0_0_00();
            // DRIVER 2.0.1.00: migra adicionando novas tabelas de face e colunas de face
            CarregarVersaoDriver2_0_1_00();
            // DRIVER 2.0.3.12: migra adicionando coluna DataInicioRep em REP
            CarregarVersaoDriver2_0_3_12();
            // Driver 2.0.4.00
            CarregarVersaoDriver2_0_4_00();

            CarregarVersaoDriver2_0_4_02();
            CarregarVersaoDriver2_0_4_03();
            CarregarVersaoDriver2_0_4_05();
            CarregarVersaoDriver2_0_4_06();
            CarregarVersaoDriver2_0_4_08();
            CarregarVersaoDriver2_0_4_09();
            CarregarVersaoDriver2_0_6_00();
            CarregarVersaoDriver2_0_6_02();

            // From here on, the loaders fill Scripts, which Atualiza and RetornarScript read. The
            // calls above filled ScriptDriver, which only AtualizaDriver reads.
            CarregarVersao4_0_0_8();
            CarregarVersao4_0_0_10();
            CarregarVersao4_1_0_0();
            CarregarVersao4_1_0_4();
            CarregarVersao4_2_0_4();
            CarregarVersao4_2_0_9();
            CarregarVersao4_2_0_10();
            CarregarVersao4_2_0_21();
            CarregarVersao4_2_0_25();
            CarregarVersao4_4_0_0();
            CarregarVersao4_4_0_10();
            CarregarVersao4_4_0_15();
            CarregarVersao4_4_0_25();
            CarregarVersao4_4_0_26();
            CarregarVersao4_4_0_33();
            CarregarVersao4_4_0_34();
            CarregarVersao4_4_0_43();
            CarregarVersao4_4_1_0();
            CarregarVersao4_4_1_16();
            CarregarVersao4_4_1_23();
            CarregarVersao4_4_2_0();
            CarregarVersao4_4_2_2();
            CarregarVersao4_4_3_0();
            CarregarVersao4_4_3_3();
            CarregarVersao4_5_0_0();
            CarregarVersao5_0_0_1();
            CarregarVersao5_0_0_13();
            CarregarVersao5_0_0_21();
            CarregarVersao5_0_1_0();
        }

        public void Atualiza(string versao)
        {
            // Exceptions from a statement propagate to the caller, and statements already executed
            // are not rolled back here. An unknown version yields an empty script, which still
            // splits into one empty piece.
            string[] str = RetornarScript(versao).Split(';');
            // The pieces run strictly in script order. A later statement can therefore rely on an
            // earlier one, such as an ALTER TABLE ADD before the UPDATE that fills the new column.
            // A failure stops the loop, and the remaining pieces never run.
            foreach (string strSQL in str)
            {
                // App-version scripts write a literal semicolon as '&' so it survives the split on
                // ';'. For example, the piece "...FROM DUAL& END&" is sent as "...FROM DUAL;
                // END;", which keeps a trigger body in one statement. Driver scripts use '#'
                // instead, and the two escapes are not interchangeable.
                string sSQL = strSQL.Replace("&", ";");
                // A new command is built for each piece. The using block disposes it before the
                // next piece starts, even when ExecuteNonQuery throws.
                using (DbCommand comando = ConexaoDao.getInstance().Provedor.ComandoSemUpper(sSQL))
                {
                    // Whatever ExecuteNonQuery returns is discarded, so an UPDATE or DELETE that
                    // matches zero rows counts as success.
                    ExecuteNonQuery(comando);
                }                
            }
        }

        /// <summary>
        /// Runs the driver series. Unlike Atualiza, it reads ScriptDriver directly rather than
        /// through RetornarScript, so an unknown or null version throws instead of running an empty
        /// command.
        /// </summary>
        public void AtualizaDriver(string versao)
        {
            try
            {
                // Driver scripts escape inner semicolons as '#', so a whole PL/SQL block from
                // BlocoOracle reaches Oracle as one statement. Any exception stops the rest of the
                // version and goes to the caller, including an unknown version key. Statements
                // that already ran stay applied.
                string[] str = ScriptDriver[versao].Split(';');
                foreach (string strSQL in str)
                    using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(strSQL.Replace("#", ";")))
                    {
                        // Each piece is a separate round trip. A PL/SQL block that commits inside
                        // itself keeps those commits even if a later piece of the same version
                        // fails.
                        ExecuteNonQuery(comando);
                    }
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace. The caller
                // sees the same exception type, for example the dictionary's KeyNotFoundException
                // for a missing version.
                throw;
            }
        }

        public string RetornarScript(string versao)
        {
            try
            {
                // Any exception from the indexer is turned into "", whether it is a missing key or
                // a null version, which the dictionary rejects.
                return Scripts[versao];
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// RepsArquivo must be created before the ALTER that adds its constraint, and the Rep table
        /// with a RepID column must already exist for the foreign key to be accepted.
        /// </summary>
        protected override void CarregarVersao4_0_0_8()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" Alter table Empregador add Empresa  Number(10)  NULL; ");
            query.Append("Create Table RepsArquivo( ");
            query.Append("RepId Number(10)  NOT NULL, ");
            query.Append("ArquivoBilheteId Number(10)  NOT NULL); ");
            query.Append(" Alter Table RepsArquivo");
            query.Append(" ADD Constraint FK_RepsArquivo  ");
            query.Append(" FOREIGN KEY(RepID) REFERENCES Rep (RepID) ");
            // With the cascade, deleting a Rep also removes its RepsArquivo rows.
            query.Append(" ON DELETE CASCADE;");
            Scripts.Add("4.0.0.8".ToString(), query.ToString());
        }

        /// <summary>
        /// This replaces Scripts with an empty dictionary before AtualizaVersaoBD_EXE. After it
        /// runs, RetornarScript returns an empty string for every version until the scripts are
        /// loaded again.
        /// </summary>
        public void AtualizaVersao(string versao)
        {
            Scripts = new Dictionary<string, string>();
            // The reset happens before the call, so AtualizaVersaoBD_EXE and anything it calls on
            // this instance already see the empty Scripts dictionary.
            AtualizaVersaoBD_EXE(versao);
        }

        protected override void CarregarVersaoDriver1_0_1_7()
        {
            StringBuilder query = new StringBuilder();
            // With no WHERE clause, both flags are set to 1 on every Configuracoes row, whatever
            // they held before.
            query.Append(" Update  Configuracoes set SobrescreveTemplates = 1, Utiliza_Grupos = 1; ");
            // The left join with the IS NULL test selects send-queue rows with no matching
            // employee, including rows whose EmpregadoId is null.
            query.Append(" Delete from TemplatesEnvioRep Where id in "); 
            query.Append(" (Select TemplatesEnvioRep.id ");
            query.Append(" from TemplatesEnvioRep ");
            query.Append(" left Join Empregado  ");
            query.Append("    on TemplatesEnvioRep.EmpregadoId = Empregado.EmpregadoID ");
            query.Append(" Where Empregado.EmpregadoId is null); ");
            ScriptDriver.Add("1.0.1.7".ToString(), query.ToString());
        }

        /// <summary>
        /// ScriptDriver is emptied here, so later AtualizaDriver calls on this instance find no
        /// key and throw.
        /// </summary>
        public void AtualizaVersaoDriver(string versao)
        {
            ScriptDriver = new Dictionary<string, string>();
            // As in AtualizaVersao, the reset comes first, so AtualizaVersaoBD_EXE runs against an
            // empty ScriptDriver.
            AtualizaVersaoBD_EXE(versao);
        }

        protected override void CarregarVersao4_0_0_10()
        {
            StringBuilder query = new StringBuilder();
            // Only rows with EmpregadoId equal to 0 are removed from the two template tables. A
            // row with a null EmpregadoId does not satisfy "= 0" and is kept.
            query.Append(" Delete TemplatesNitgen where EmpregadoId = 0; ");
            query.Append(" Delete TemplatesCama where EmpregadoId = 0 ");
            Scripts.Add("4.0.0.10".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_1_0_0()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO AjusteBiometrico (AJUSTEBIOMETRICOID, captura, filtro, ident, verif, descricao,identCama,dedoduplicado,timeout,timeoutCama) VALUES (3, 1, 1, 9, 6, 'Nível Muito Alto',4,0,5,5) ");

            Scripts.Add("4.1.0.0".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_1_0_4()
        {
            StringBuilder query = new StringBuilder();
            // Terminal type 21 is registered with an explicit id. The driver series adds the same
            // id in 1.0.1.9.
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (21,'Inova 3')");
            Scripts.Add("4.1.0.4".ToString(), query.ToString());

        }

        protected override void CarregarVersao4_2_0_4()
        {
            StringBuilder query = new StringBuilder();
            // Terminal types 22 to 25 are inserted with explicit ids. The UPDATE at the end
            // matches by description text, so it affects every AjusteBiometrico row with that
            // exact description.
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (22,'Inova 3 Bio Prox');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (23,'Inova 3 Bio Barras');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (24,'Inner 373 LFD');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (25,'Inner 373 LC');");
            query.Append(" UPDATE AjusteBiometrico SET IdentCama = 5 where descricao = 'Nível Muito Alto'");
            Scripts.Add("4.2.0.4".ToString(), query.ToString());

        }

        protected override void CarregarVersao4_2_0_9()
        {
            StringBuilder query = new StringBuilder();
            // Only rows with no free card format get the default layout and FormatoCartaoId 0.
            // Rows that already have a layout keep it.
            query.Append("UPDATE ConfiguracaoGeral SET  FormatoCartaoPadraoLivre = '01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16' , FormatoCartaoId = 0  where FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = ''");
            // The 16 two-digit positions "01" to "16" fill the default layout string, the same
            // string used by format 10 in 4.4.0.0.
            Scripts.Add("4.2.0.9".ToString(), query.ToString());
        }
        protected override void CarregarVersao4_2_0_10()
        {
            StringBuilder query = new StringBuilder();
            query.Append("ALTER TABLE ArquivoAFD ADD (urlServidor Varchar2(50) null);");
            query.Append("ALTER TABLE ArquivoAFD ADD (usuarioServidor Varchar2(20) NULL);");
            query.Append("ALTER TABLE ArquivoAFD ADD (senhaServidor Varchar2(20) NULL);");
            // envioNSR has no default. The UPDATE sets it to 0 on rows that exist when the script
            // runs, but later inserts leave it null unless they supply a value.
            query.Append(" Alter table REP add envioNSR  Number(10)  NULL; ");
            query.Append(" UPDATE REP SET envioNSR = 0; ");
            Scripts.Add("4.2.0.10".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_9()
        {
            StringBuilder query = new StringBuilder();
            query.Append(" INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao,timeout,dedoduplicado,identCama,timeOutCama) VALUES (1,1,9,6,'Nível Muito Alto',5,0,4,5); ");
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (21,'Inova 3');");
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (22,'Inova 3 Bio Prox');");
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (23,'Inova 3 Bio Barras');");
            query.Append(" UPDATE AjusteBiometrico SET IdentCama = 5 where descricao = 'Nível Muito Alto';");
            query.Append(" ALTER TABLE ArquivoAFD ADD urlServidor Nvarchar2(50) NULL;");
            query.Append(" ALTER TABLE ArquivoAFD ADD usuarioServidor Nvarchar2(20) NULL;");
            query.Append(" ALTER TABLE ArquivoAFD ADD senhaServidor Nvarchar2(20) NULL;");
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (24,'Inner 373 LFD');");
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (25,'Inner 373 LC');");
            query.Append(" ALTER TABLE REP ADD envioNSR Number(10) NULL; ");
            query.Append(" UPDATE REP SET envioNSR = 0 ");
            ScriptDriver.Add("1.0.1.9".ToString(), query.ToString());
        }
        protected override void CarregarVersao4_2_0_21()
        {
            StringBuilder query = new StringBuilder();
            // MODIFY changes both the type and the length of columns that already exist. For
            // example, urlServidor goes from 50 characters to Nvarchar2(80), and the values
            // already stored are kept.
            query.Append("ALTER TABLE ArquivoAFD MODIFY (urlServidor Nvarchar2(80));");
            query.Append("ALTER TABLE ArquivoAFD MODIFY (usuarioServidor Nvarchar2(50));");
            query.Append("ALTER TABLE ArquivoAFD MODIFY (senhaServidor Nvarchar2(50));");
            query.Append("ALTER TABLE ArquivoAFD ADD (tokenAtual Nvarchar2(600) NULL);");
            query.Append("ALTER TABLE ArquivoAFD ADD (urlColeta Nvarchar2(80) NULL);");
            Scripts.Add("4.2.0.21".ToString(), query.ToString());
        }
        protected override void CarregarVersao4_2_0_25()
        {
            StringBuilder query = new StringBuilder();
            // The column has no NULL or NOT NULL clause, so it is added as nullable and existing
            // rows hold null in it.
            query.Append("alter table TemplatesCama ADD CartaoSemEmpregado Numeric(18,0) ");
            Scripts.Add("4.2.0.25".ToString(), query.ToString());
        }
        protected override void CarregarVersao4_4_0_0()
        {
            StringBuilder query = new StringBuilder();
            // The table, its sequence and its trigger are created in that order, because the
            // trigger refers to both the table and the sequence. The trigger text uses '&' so that
            // its END reaches Oracle inside the same piece.
            query.Append("CREATE TABLE TemplatesSagem ( templatesId Number(10)  NOT NULL, ");
            query.Append("senha Nvarchar2(50) NULL, EmpregadorId Number(10) DEFAULT 0, TipoTemplate Number(10) DEFAULT 0,");
            query.Append("template1 Nvarchar2(900) NULL, template2 Nvarchar2(900) NULL, InfoNivelSeguranca Number(10) NULL,");
            query.Append("NivelSeguranca Number(10) NULL, EmpregadoId Number(10) NULL, CartaoSemEmpregado Number(18, 0) DEFAULT 0,");
            query.Append("CONSTRAINT PK_TemplatesSagem PRIMARY KEY (templatesId));");
            query.Append("CREATE SEQUENCE TemplatesSagem_seq START WITH 1 INCREMENT BY 1;");
            // The WHEN clause means a templatesId supplied by the caller is kept, and the sequence
            // is used only when it is null. '&' stands for ';' here, as Atualiza expects.
            query.Append("CREATE OR REPLACE TRIGGER TemplatesSagem_seq_tr BEFORE INSERT ON TemplatesSagem FOR EACH ROW ");
            query.Append("WHEN (NEW.templatesId IS NULL) BEGIN ");
            query.Append("SELECT TemplatesSagem_seq.NEXTVAL INTO :NEW.templatesId FROM DUAL& END&; ");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (26,'Inner Rep Plus LM');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (27,'Inner Rep Plus LM Demonstração');");
            // The five new columns have no default, so they stay null on existing rows until the
            // UPDATEs below fill them.
            query.Append("Alter Table AjusteBiometrico ADD indentSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD VerifSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD TimeoutSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD DedoDuplicadoSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD AdvancedMadchine Number(10);");
            // The UPDATEs map by ident: ident 7 gets 5/5, ident 8 gets 6/6, and ident 9 gets 7/7
            // with AdvancedMadchine 1. Every row gets TimeoutSagem 7. A row with any other ident
            // keeps nulls in the new columns.
            query.Append("Update AjusteBiometrico Set indentSagem = 5, VerifSagem = 5,TimeoutSagem = 7, ");
            query.Append(" DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            query.Append(" where ident = 7; ");
            query.Append("Update AjusteBiometrico Set indentSagem = 6, VerifSagem = 6, ");
            query.Append(" TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            query.Append(" where ident = 8; ");
            query.Append("Update AjusteBiometrico Set indentSagem = 7, VerifSagem = 7, TimeoutSagem = 7, ");
            query.Append("DedoDuplicadoSagem = 0, AdvancedMadchine = 1 where ident = 9;");
            // ConfiguracaoBarras20 has three groups of digits read, digit count and card type
            // columns, numbered tab1 to tab3. Only RepId is NOT NULL, and no key is declared on it
            // here.
            query.Append("CREATE TABLE ConfiguracaoBarras20 (	RepId Number(10) NOT NULL,");
            query.Append("ConfiguracaoBarras20 Number(1)  DEFAULT 0, tab1DigitosLidos Varchar2(50) NULL, tab1QtdDigitos Number(10) NULL, ");
            query.Append("tab1TipoCartao Number(10) NULL, tab2DigitosLiDos Varchar2(50) NULL, tab2QtdDigitos Number(10) NULL, ");
            query.Append("tab2TipoCartao Number(10) NULL, tab3DigitosLidos Varchar2(50) NULL, tab3QtdDigitos Number(10) NULL, ");
            query.Append("tab3tipoCartao Number(10) NULL); ");
            // Each layout string has 16 two-digit positions. In these strings a position written
            // as "00" differs from the full layout of format 10, which uses every position. For
            // example, format 11 keeps only positions 10 to 16.
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            // Each guarded INSERT ... SELECT FROM DUAL adds its row only when no row with that
            // FormatoCartaoID exists. Once the plain INSERT above has run for the same id, it adds
            // nothing.
            query.Append("SELECT 10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 10); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("SELECT 11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 11); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("SELECT 12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 12); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("SELECT 13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 13); ");
            // After these statements, rows that already exist have the cloud feature turned off,
            // port 443 and interval 0. Rows inserted later get nulls, because none of the three
            // columns has a default.
            query.Append("Alter Table Rep ADD portaNuvem Number(10); ");
            query.Append("Alter Table Rep ADD intervaloNuvem Number(10);");
            query.Append("Alter Table Rep ADD habilitaNuvem Number(1); ");
            query.Append("Update Rep SET  habilitaNuvem = 0, portaNuvem = 443,  intervaloNuvem = 0; ");
            // FFD is set to 0 only on ConfiguracaoBio rows that already exist. duplaVerificacao on
            // Empregado is left null.
            query.Append("Alter Table ConfiguracaoBio ADD FFD Number(10); ");
            query.Append("Update ConfiguracaoBio SET  FFD = 0; ");
            query.Append("Alter Table Empregado ADD duplaVerificacao Number(1);");
            Scripts.Add("4.4.0.0".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_13()
        {
            StringBuilder query = new StringBuilder();
            // This is the driver copy of application version 4.4.0.0. The trigger text uses '#'
            // instead of '&', because AtualizaDriver only turns '#' into ';'.
            query.Append("CREATE TABLE TemplatesSagem ( templatesId Number(10)  NOT NULL, ");
            query.Append("senha Nvarchar2(50) NULL, EmpregadorId Number(10) DEFAULT 0, TipoTemplate Number(10) DEFAULT 0,");
            query.Append("template1 Nvarchar2(900) NULL, template2 Nvarchar2(900) NULL, InfoNivelSeguranca Number(10) NULL,");
            query.Append("NivelSeguranca Number(10) NULL, EmpregadoId Number(10) NULL, CartaoSemEmpregado Number(18, 0) DEFAULT 0,");
            query.Append("CONSTRAINT PK_TemplatesSagem PRIMARY KEY (templatesId));");
            query.Append("CREATE SEQUENCE TemplatesSagem_seq START WITH 1 INCREMENT BY 1;");
            query.Append("CREATE OR REPLACE TRIGGER TemplatesSagem_seq_tr BEFORE INSERT ON TemplatesSagem FOR EACH ROW ");
            query.Append("WHEN (NEW.templatesId IS NULL) BEGIN ");
            query.Append("SELECT TemplatesSagem_seq.NEXTVAL INTO :NEW.templatesId FROM DUAL# END#; ");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (26,'Inner Rep Plus LM');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (27,'Inner Rep Plus LM Demonstração');");
            query.Append("Alter Table AjusteBiometrico ADD indentSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD VerifSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD TimeoutSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD DedoDuplicadoSagem Number(10);");
            query.Append("Alter Table AjusteBiometrico ADD AdvancedMadchine Number(10);");
            query.Append("Update AjusteBiometrico Set indentSagem = 5, VerifSagem = 5,TimeoutSagem = 7, ");
            query.Append(" DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            query.Append(" where ident = 7; ");
            query.Append("Update AjusteBiometrico Set indentSagem = 6, VerifSagem = 6, ");
            query.Append(" TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            query.Append(" where ident = 8; ");
            query.Append("Update AjusteBiometrico Set indentSagem = 7, VerifSagem = 7, TimeoutSagem = 7, ");
            query.Append("DedoDuplicadoSagem = 0, AdvancedMadchine = 1 where ident = 9;");
            query.Append("CREATE TABLE ConfiguracaoBarras20 (	RepId Number(10) NOT NULL,");
            query.Append("ConfiguracaoBarras20 Number(1)  DEFAULT 0, tab1DigitosLidos Varchar2(50) NULL, tab1QtdDigitos Number(10) NULL, ");
            query.Append("tab1TipoCartao Number(10) NULL, tab2DigitosLiDos Varchar2(50) NULL, tab2QtdDigitos Number(10) NULL, ");
            query.Append("tab2TipoCartao Number(10) NULL, tab3DigitosLidos Varchar2(50) NULL, tab3QtdDigitos Number(10) NULL, ");
            query.Append("tab3tipoCartao Number(10) NULL); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("SELECT 10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 10); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("SELECT 11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 11); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("SELECT 12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 12); ");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append("SELECT 13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM FormatoCartaoMetaDado WHERE FormatoCartaoID = 13); ");
            query.Append("Alter Table Rep ADD portaNuvem Number(10); ");
            query.Append("Alter Table Rep ADD intervaloNuvem Number(10);");
            query.Append("Alter Table Rep ADD habilitaNuvem Number(1); ");
            query.Append("Update Rep SET  habilitaNuvem = 0, portaNuvem = 443,  intervaloNuvem = 0; ");
            query.Append("Alter Table ConfiguracaoBio ADD FFD Number(10); ");
            query.Append("Update ConfiguracaoBio SET  FFD = 0; ");
            query.Append("Alter Table Empregado ADD duplaVerificacao Number(1);");

            ScriptDriver.Add("1.0.1.13".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_18()
        {
            StringBuilder query = new StringBuilder();
            // If duplicate (EmpregadorId, personId, pis) rows already exist, this fails and the
            // constraint is not created.
            query.Append("alter table Empregado add constraint UK_Empregado unique (EmpregadorId, personId, pis) ; ");
            ScriptDriver.Add("1.0.1.18".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_0_10()
        {
            StringBuilder query = new StringBuilder();
            // Terminal types 28 and 29 get explicit ids. The driver series adds the same pair in
            // 1.0.1.25.
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (28,'Inova 4 LM'); ");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (29,'Inova 4 LFD') ");
            Scripts.Add("4.4.0.10".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_0_15()
        {
            StringBuilder query = new StringBuilder();
            // Terminal types 30 and 31 get explicit ids.
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (30,'Inova 4 373 LM'); ");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (31,'Inova 4 373 LFD') ");
            Scripts.Add("4.4.0.15".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_0_17()
        {
        }

        protected override void CarregarVersao4_4_0_25()
        {
            StringBuilder query = new StringBuilder();
            // A PIS with exactly 11 characters gets a leading zero and becomes 12 characters long.
            // For example, '12345678901' becomes '012345678901'. A null PIS has a null LENGTH and
            // is not matched. Values that are already padded no longer have length 11, so running
            // the statement again changes nothing.
            query.Append("UPDATE empregado SET pis = ('0'|| pis) WHERE LENGTH(pis) = 11");
            Scripts.Add("4.4.0.25".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_0_26()
        {
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (30,'Inova 4 373 LM'); ");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (31,'Inova 4 373 LFD') ");
            Scripts.Add("4.4.0.26".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_0_33()
        {
            StringBuilder query = new StringBuilder();
            // ValidaPis is added without a default. The UPDATE sets it to 1 only on rows that
            // exist at that moment.
            query.Append("ALTER TABLE Configuracoes ADD ValidaPis Number(1);");
            query.Append("UPDATE Configuracoes set ValidaPis = 1;");
            Scripts.Add("4.4.0.33".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_0_34()
        {
            StringBuilder query = new StringBuilder();
            // Terminal type 32 is registered. The same 11-to-12 padding follows, and it reaches
            // only values that are still 11 characters long.
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (32,'Inner 373 LM'); ");
            query.Append("UPDATE empregado SET pis = ('0'|| pis) WHERE LENGTH(pis) = 11;");
            Scripts.Add("4.4.0.34".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_0_43()
        {
            StringBuilder query = new StringBuilder();
            // Format 14 keeps positions 09 to 16 and zeroes the first eight.
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append(" VALUES (14,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (Decimal)'); ");
            Scripts.Add("4.4.0.43".ToString(), query.ToString());
        }
        
        protected override void CarregarVersao4_4_1_0()
        {
            StringBuilder query = new StringBuilder();
            // Both flags start at 0 on existing rows. The ENVIOREP id column is redefined as
            // Number(10), which keeps it within what a 32-bit value can hold.
            query.Append("ALTER TABLE Configuracoes ADD ImportarFormatoWiegandDec Number(1);");
            query.Append("UPDATE Configuracoes set ImportarFormatoWiegandDec = 0;");
            query.Append("ALTER TABLE ColetaAutomatica ADD GerarLog Number(1);");
            query.Append("UPDATE ColetaAutomatica set GerarLog = 0;");
            query.Append("ALTER TABLE ENVIOREP MODIFY (ID Number(10));");
            Scripts.Add("4.4.1.0".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_1_16()
        {
            StringBuilder query = new StringBuilder();
            // AceitoTermo starts at 0 on every existing Configuracoes row.
            query.Append("ALTER TABLE Configuracoes ADD AceitoTermo Number(1);");
            query.Append("UPDATE Configuracoes set AceitoTermo = 0;");
            Scripts.Add("4.4.1.16".ToString(), query.ToString());
        }
        protected override void CarregarVersaoDriver1_0_1_25()
        {
            StringBuilder query = new StringBuilder();
            // The three AjusteBiometrico UPDATEs find their rows by exact description text, so a
            // row whose description differs even slightly is left unchanged. For example, the row
            // described as 'Nível Alto' gets ident 8, verif 5, identCama 4 and indentSagem 6.
            query.Append("UPDATE empregado SET pis = ('0' || pis) WHERE LENGTH(pis) = 11;");
            query.Append("ALTER TABLE TemplatesSagem ADD IdBiometrico Number(18) NULL; ");
            query.Append("Update AjusteBiometrico Set captura = 1, filtro = 1, ident = 7, verif = 4, timeout = 5,");
            query.Append("dedoduplicado = 0, identCama = 3, timeOutCama = 5, indentSagem = 5, VerifSagem = 5,");
            query.Append("TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            query.Append("where descricao = 'Nível Médio (Recomendado)';");
            query.Append("Update AjusteBiometrico Set captura = 1, filtro = 1, ident = 8, verif = 5, timeout = 5, ");
            query.Append("dedoduplicado = 0, identCama = 4, timeOutCama = 5, indentSagem = 6, VerifSagem = 6,");
            query.Append("TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0");
            query.Append("where descricao = 'Nível Alto';");
            query.Append("Update AjusteBiometrico Set captura = 1, filtro = 1, ident = 9, verif = 6,");
            query.Append("timeout = 5, dedoduplicado = 0, identCama = 5, timeOutCama = 7, indentSagem = 7,");
            query.Append("VerifSagem = 7, TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 1");
            query.Append("where descricao = 'Nível Muito Alto';");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (28,'Inova 4 LM');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (29,'Inova 4 LFD');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (30,'Inova 4 373 LM');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (31,'Inova 4 373 LFD');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (32,'Inner 373 LM');");
            query.Append("ALTER TABLE TemplatesSagem ALTER COLUMN CartaoSemEmpregado Numeric(18,0)  NULL;");
            query.Append("UPDATE Configuracoes SET UTILIZA_GRUPOS = 1; ");
            ScriptDriver.Add("1.0.1.25".ToString(), query.ToString());
        }
        protected override void CarregarVersaoDriver1_0_1_26()
        {
            StringBuilder query = new StringBuilder();
            // This repeats the PIS padding and adds ValidaPis with the value 1, matching
            // application version 4.4.0.33.
            query.Append("UPDATE empregado SET pis = ('0' || pis) WHERE LENGTH(pis) = 11;");
            query.Append("ALTER TABLE Configuracoes ADD ValidaPis Number(1);");
            query.Append("UPDATE Configuracoes set ValidaPis = 1;");
            ScriptDriver.Add("1.0.1.26".ToString(), query.ToString());
        }
       protected override void CarregarVersaoDriver1_0_1_29()
        {
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            query.Append(" VALUES (14,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (Decimal)'); ");
            query.Append("ALTER TABLE Configuracoes ADD ImportarFormatoWiegandDec Number(1);");
            query.Append("UPDATE Configuracoes set ImportarFormatoWiegandDec = 0;");
            query.Append("ALTER TABLE ColetaAutomatica ADD GerarLog Number(1);");
            query.Append("UPDATE ColetaAutomatica set GerarLog = 0;");
            query.Append("Update ColetaAutomatica set TempoEnvioStatusPapel = 10;");
            query.Append("ALTER TABLE ENVIOREP MODIFY (ID Number(10));");
            ScriptDriver.Add("1.0.1.29".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_34()
        {
            StringBuilder query = new StringBuilder();
            // DuplaVerificacao is added to Rep as nullable, with no default.
            query.Append("ALTER TABLE Rep ADD DuplaVerificacao Number(1);");
            ScriptDriver.Add("1.0.1.34".ToString(), query.ToString());
        }
        protected override void CarregarVersaoDriver1_0_1_37()
        {
            StringBuilder query = new StringBuilder();

            // DuasDigitais is set to 1 on existing rows. SenhaEmpregado on Rep allows at most four
            // characters.
            query.Append("ALTER TABLE Configuracoes ADD DuasDigitais Number(1);");
            query.Append("UPDATE Configuracoes set DuasDigitais = 1;");
            query.Append("ALTER TABLE Rep ADD SenhaEmpregado Varchar2(4) NULL;");           
            ScriptDriver.Add("1.0.1.37".ToString(), query.ToString());
        }
        protected override void CarregarVersaoDriver1_0_1_42()
        {
            StringBuilder query = new StringBuilder();
            // With no WHERE clause, this sets DuasDigitais back to 1 on every row, overwriting any
            // value stored after 1.0.1.37.
            query.Append("UPDATE Configuracoes set DuasDigitais = 1;");
            ScriptDriver.Add("1.0.1.42".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_1_23()
        {
            StringBuilder query = new StringBuilder();
            query.Append("ALTER TABLE Configuracoes ADD DuasDigitais Number(1);");
            query.Append("UPDATE Configuracoes set DuasDigitais = 1;");
            Scripts.Add("4.4.1.23".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_2_0()
        {
            StringBuilder query = new StringBuilder();
            // Terminal types 33 to 35 are registered with explicit ids.
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (33,'Inner Ponto 4 LFD');");
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (34,'Inner Ponto 4 LC');");
            query.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (35,'Inner Ponto 4 LM');");
            Scripts.Add("4.4.2.0".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_2_2()
        {
            StringBuilder query = new StringBuilder();
            // Cpf is added to both Empregado and LogEmpregados with the same 14-character limit,
            // so a value copied from one table fits in the other.
            query.Append("ALTER TABLE Empregado ADD (Cpf Varchar2(14) NULL);");
            query.Append("ALTER TABLE LogEmpregados ADD (Cpf Varchar2(14) NULL);");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            // Format 15 stores the same layout string as format 14 under a different description
            // and id.
            query.Append(" VALUES (15,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand Decimal'); ");
            Scripts.Add("4.4.2.2".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_3_0()
        {
            StringBuilder query = new StringBuilder();
            // ConvencaoColetiva allows up to 17 characters and is null on existing rows.
            query.Append("ALTER TABLE Empregador ADD (ConvencaoColetiva Varchar2(17) NULL);");
            Scripts.Add("4.4.3.0".ToString(), query.ToString());
        }

        protected override void CarregarVersao4_4_3_3()
        {
            StringBuilder query = new StringBuilder();
            // GMTRepA allows three characters and is null on existing Rep rows.
            query.Append("ALTER TABLE Rep ADD (GMTRepA Varchar2(3) NULL);");
            Scripts.Add("4.4.3.3".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_45()
        {
            StringBuilder query = new StringBuilder();
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId, Descricao) VALUES (33, 'Inner Ponto 4 LFD');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId, Descricao) VALUES (34, 'Inner Ponto 4 LC');");
            query.Append("INSERT INTO TipoTerminalMetaDado (terminalId, Descricao) VALUES (35, 'Inner Ponto 4 LM');");

            query.Append("ALTER TABLE Empregado ADD Cpf varchar2(14);");
            query.Append("ALTER TABLE LogEmpregados ADD Cpf varchar2(14);");
            query.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (15, '00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand Decimal');");

            query.Append("ALTER TABLE Empregador ADD ConvencaoColetiva varchar2(17);");

            query.Append("ALTER TABLE Rep ADD GMTRepA varchar2(3);");


            ScriptDriver.Add("1.0.1.45".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver1_0_2_00()
        {
            StringBuilder query = new StringBuilder();
            // This is the driver copy of the first statement of application version 4.0.0.8. Its
            // key is passed without ToString, which makes no difference for a string.
            query.Append(" Alter table Empregador add Empresa  Number(10)  NULL; ");
            ScriptDriver.Add("1.0.2.00", query.ToString());
        }

        protected override void CarregarVersao4_5_0_0()
        {

        }

        protected override void CarregarVersao5_0_0_1()
        {
            StringBuilder query = new StringBuilder();
            // CEI is redefined as Nvarchar2(14). VersaoFWCompleto allows eight characters and is
            // null on existing Rep rows.
            query.Append("ALTER TABLE Empregador MODIFY (CEI nvarchar2(14));");
            query.Append("ALTER TABLE Rep ADD (VersaoFWCompleto nvarchar2(8) NULL);");
            Scripts.Add("5.0.0.1".ToString(), query.ToString());
        }

        protected override void CarregarVersao5_0_0_13()
        {
            StringBuilder query = new StringBuilder();

            Scripts.Add("5.0.0.13".ToString(), query.ToString());
        }

        protected override void CarregarVersao5_0_0_21()
        {
            StringBuilder query = new StringBuilder();

            Scripts.Add("5.0.0.21".ToString(), query.ToString());
        }

        protected override void CarregarVersao5_0_1_0()
        {
            StringBuilder query = new StringBuilder();
            // With no WHERE clause, both version columns are set on every Versao row.
            query.Append("Update Versao set VersaoDB = '5.0.1.0', VersaoEXE = '5.0.1.0'");

            Scripts.Add("5.0.1.0".ToString(), query.ToString());
        }

        /// <summary>
        /// Each table is created after the tables it references. LeitorFacial comes before
        /// FacesEquipamento and ProcessosPendentes, and Processos and StatusProcesso are created
        /// and filled before ProcessosPendentes declares its foreign keys.
        /// </summary>
        protected override void CarregarVersaoDriver2_0_1_00()
        {
            StringBuilder query = new StringBuilder();
            // Each sequence is created before the trigger that reads it, and each table before its
            // trigger and before any table that references it.
            query.Append("CREATE SEQUENCE LeitorFacialSeq  START WITH 1  INCREMENT BY 1;");
            query.Append("CREATE TABLE LeitorFacial (  idLeitorFacial NUMBER PRIMARY KEY,  NumeroSerial VARCHAR2(40) NOT NULL UNIQUE,  DataSincronizacao TIMESTAMP,  Descricao VARCHAR2(20) UNIQUE); ");
            // Unlike the Sagem trigger, these triggers have no WHEN clause, so every insert takes
            // the next sequence value and any id supplied by the caller is overwritten.
            query.Append(" CREATE OR REPLACE TRIGGER LeitorFacialTrigger  BEFORE INSERT ON LeitorFacial  FOR EACH ROW  BEGIN SELECT LeitorFacialSeq.NEXTVAL INTO :new.idLeitorFacial FROM dual# END# ;");

            query.Append(" CREATE SEQUENCE FacesEquipamentoSeq START WITH 1 INCREMENT BY 1;");
            // FacesEquipamento rows may leave idLeitorFacial null. A value that is given must
            // match an existing LeitorFacial row.
            query.Append(" CREATE TABLE FacesEquipamento (  idFaceEquipamento NUMBER PRIMARY KEY,  idLeitorFacial NUMBER,  idUsuario NUMBER,  cartao VARCHAR2(16),  nome VARCHAR2(50),  biometriaFacial BLOB,   macOrigemProcesso VARCHAR2(17),  admin NUMBER(1,0),  selecionado NUMBER(1,0),  FOREIGN KEY (idLeitorFacial) REFERENCES LeitorFacial(idLeitorFacial)  );");
            query.Append(" CREATE OR REPLACE TRIGGER FacesEquipamentoTrigger  BEFORE INSERT ON FacesEquipamento  FOR EACH ROW  BEGIN  SELECT FacesEquipamentoSeq.NEXTVAL INTO :new.idFaceEquipamento FROM dual#  END#;");

            query.Append(" CREATE SEQUENCE FacesBaseSeq START WITH 1 INCREMENT BY 1;");
            // Unlike FacesEquipamento, FacesBase declares no foreign key, so its idLeitorFacial
            // values are not checked against LeitorFacial.
            query.Append(" CREATE TABLE FacesBase ( idFaceBase NUMBER PRIMARY KEY, idLeitorFacial NUMBER,  idUsuario NUMBER,  cartao VARCHAR2(16),   nome VARCHAR2(50),  biometriaFacial BLOB,  macOrigemProcesso VARCHAR2(17),  admin NUMBER(1,0),  selecionado NUMBER(1,0)  );");
            query.Append("CREATE OR REPLACE TRIGGER FacesBaseTrigger  BEFORE INSERT ON FacesBase  FOR EACH ROW   BEGIN    SELECT FacesBaseSeq.NEXTVAL INTO :new.idFaceBase FROM dual#  END#; ");

            // Processos has no sequence or trigger, so ids 1 to 7 are given explicitly, and later
            // inserts must supply their own ids.
            query.Append(" CREATE TABLE Processos ( id NUMBER PRIMARY KEY, Descricao NVARCHAR2(50) );");
            query.Append("INSERT INTO Processos(ID, Descricao) VALUES (1, 'EnviarFaces'); ");
            query.Append("INSERT INTO Processos(ID, Descricao) VALUES (2, 'ExcluirFaces'); ");
            query.Append("INSERT INTO Processos(ID, Descricao) VALUES (3, 'ListarFaces'); ");
            query.Append("INSERT INTO Processos(ID, Descricao) VALUES (4, 'ListarFacesBase'); ");
            query.Append("INSERT INTO Processos(ID, Descricao) VALUES (5, 'ReceberFaces'); ");
            query.Append("INSERT INTO Processos(ID, Descricao) VALUES (6, 'ListarFacesBaseSemFacial');");
            query.Append("INSERT INTO Processos(ID, Descricao) VALUES (7, 'ListarFacesBaseVisitantes');");

            query.Append("CREATE TABLE StatusProcesso (id NUMBER PRIMARY KEY, Status NVARCHAR2(255));");
            // ProcessosPendentes.status has a foreign key to these ids, so statuses 0 to 3 are the
            // only values it accepts.
            query.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (0, 'Criado');");
            query.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (1, 'Processando');");
            query.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (2, 'Finalizado');");
            query.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (3, 'Erro');");

            query.Append("CREATE SEQUENCE ProcessosPendentesSeq START WITH 1 INCREMENT BY 1;");
            // A pending-process row may leave any of its three foreign key columns null. A value
            // that is given must match an existing row in LeitorFacial, Processos or
            // StatusProcesso.
            query.Append("CREATE TABLE ProcessosPendentes (  id NUMBER PRIMARY KEY,  idLeitorFacial NUMBER,  idProcesso NUMBER,  status NUMBER,  descricaoFinalizacao NVARCHAR2(255),  dataInicioProcessoPendente TIMESTAMP,  dataFinalProcessoPendente TIMESTAMP,  segundosMaximoEspera NUMBER,  delay NUMBER,  macOrigemProcesso VARCHAR2(17),  ultimaComunicacao TIMESTAMP,  FOREIGN KEY (idLeitorFacial) REFERENCES LeitorFacial(idLeitorFacial),  FOREIGN KEY (idProcesso) REFERENCES Processos(id),  FOREIGN KEY (status) REFERENCES StatusProcesso(id) );");
            query.Append("CREATE OR REPLACE TRIGGER ProcessosPendentesTrigger  BEFORE INSERT ON ProcessosPendentes  FOR EACH ROW  BEGIN  SELECT ProcessosPendentesSeq.NEXTVAL INTO :new.id FROM dual#    END#;");

            // No foreign key is declared here, so the default 0 does not need a matching
            // LeitorFacial row.
            query.Append("ALTER TABLE Rep ADD idLeitorFacial NUMBER DEFAULT 0;");

            // Port 7792 is written to rows that exist now. The column has no default, so rows
            // inserted later hold null.
            query.Append("ALTER TABLE Configuracoes ADD portaLeitorFacial NUMBER;");
            query.Append("UPDATE Configuracoes SET portaLeitorFacial = 7792;");

            // dataFoto is added as a nullable TIMESTAMP, and existing employees get null.
            query.Append("ALTER TABLE Empregado ADD dataFoto TIMESTAMP;");

            ScriptDriver.Add("2.0.1.00".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver2_0_0_00()
        {
            StringBuilder query = new StringBuilder();
            query.Append("ALTER TABLE Empregador MODIFY (CEI nvarchar2(14));");
            query.Append("ALTER TABLE Rep ADD (VersaoFWCompleto nvarchar2(8) NULL);");
            ScriptDriver.Add("2.0.0.00".ToString(), query.ToString());
        }
        protected override void CarregarVersaoDriver2_0_3_12()
        {
            StringBuilder query = new StringBuilder();
            // The SYSDATE default is filled into existing Rep rows at the moment the column is
            // added.
            query.Append("ALTER TABLE Rep ADD Datainiciorep DATE DEFAULT SYSDATE;");
            // The stamp is a separate piece after the ALTER. If the ALTER fails, for example
            // because the column already exists, the loop stops and the stamp is not written.
            query.Append("UPDATE Versao SET VersaoDB = '2.0.3.12', VersaoEXE = '2.0.3.12'");
            ScriptDriver.Add("2.0.3.12", query.ToString());
        }

        /// <summary>
        /// This wraps a body in an anonymous PL/SQL block with two local helpers. col_existe and
        /// obj_existe look up the current schema's dictionary views and upper-case the names passed
        /// in, because unquoted Oracle identifiers are stored in upper case. obj_existe matches any
        /// object type with that name. Every inner semicolon is written as '#', so the block holds
        /// no ';' and is only valid in driver scripts or after an explicit Replace("#", ";").
        /// </summary>
        private static string BlocoOracle(string corpo)
        {
            // The helpers are declared before the outer BEGIN, so only code inside corpo can call
            // them. For example, BlocoOracle(" NULL# ") ends in "BEGIN NULL# END#", which after
            // the Replace reads "BEGIN NULL; END;". A body with no statement would leave BEGIN
            // empty, which PL/SQL rejects.
            return " DECLARE "
                 + "   FUNCTION col_existe(p_tab VARCHAR2, p_col VARCHAR2) RETURN BOOLEAN IS n NUMBER# "
                 + "   BEGIN SELECT COUNT(*) INTO n FROM user_tab_cols "
                 + "          WHERE table_name = UPPER(p_tab) AND column_name = UPPER(p_col)# "
                 + "         RETURN n > 0# END# "
                 + "   FUNCTION obj_existe(p_nome VARCHAR2) RETURN BOOLEAN IS n NUMBER# "
                 + "   BEGIN SELECT COUNT(*) INTO n FROM user_objects WHERE object_name = UPPER(p_nome)# "
                 + "         RETURN n > 0# END# "
                 + " BEGIN "
                 + corpo
                 + " END#";
        }

        /// <summary>
        /// This makes LogEmpregados.id populated and auto-assigned, and every step checks first, so
        /// running it again changes nothing. Existing rows are numbered by ROWNUM. The sequence
        /// then starts one past the largest id, so new ids cannot collide. For example, with 120
        /// rows the ids are 1..120 and the sequence starts at 121. An empty table gives NVL(MAX, 0)
        /// + 1 = 1. The trigger fills id only when the insert leaves it null.
        /// </summary>
        private static string ScriptGarantirIdLogEmpregados()
        {
            // The ALTER and the UPDATEs run through EXECUTE IMMEDIATE because PL/SQL compiles the
            // whole block first, and static SQL naming LogEmpregados.id would fail to compile
            // while the column is missing. The '#' inside the quoted trigger text also becomes
            // ';', which gives the trigger body valid semicolons. On a fresh column ROWNUM fills
            // every row, so the NEXTVAL UPDATE only reaches ids that are still null from earlier
            // runs.
            return BlocoOracle(
                " IF NOT col_existe('LogEmpregados', 'id') THEN "
              + "   EXECUTE IMMEDIATE 'ALTER TABLE LogEmpregados ADD id NUMBER(10)'# "
              + "   EXECUTE IMMEDIATE 'UPDATE LogEmpregados SET id = ROWNUM'# "
              + "   COMMIT# "
              + " END IF# "
              + " IF NOT obj_existe('LogEmpregados_seq') THEN "
              + "   DECLARE m NUMBER# "
              + "   BEGIN "
              + "     EXECUTE IMMEDIATE 'SELECT NVL(MAX(id), 0) + 1 FROM LogEmpregados' INTO m# "
              + "     EXECUTE IMMEDIATE 'CREATE SEQUENCE LogEmpregados_seq START WITH ' || m || ' INCREMENT BY 1'# "
              + "   END# "
              + " END IF# "
              + " EXECUTE IMMEDIATE 'UPDATE LogEmpregados SET id = LogEmpregados_seq.NEXTVAL WHERE id IS NULL'# "
              + " COMMIT# "
              + " IF NOT obj_existe('LogEmpregados_seq_tr') THEN "
              + "   EXECUTE IMMEDIATE 'CREATE OR REPLACE TRIGGER LogEmpregados_seq_tr "
              + "     BEFORE INSERT ON LogEmpregados FOR EACH ROW WHEN (NEW.id IS NULL) "
              + "     BEGIN SELECT LogEmpregados_seq.NEXTVAL INTO :NEW.id FROM DUAL# END#'# "
              + " END IF# ");
        }

        /// <summary>
        /// This runs as one command without splitting on ';'. The '#' markers are turned into
        /// semicolons first, so the whole block reaches Oracle intact.
        /// </summary>
        public void GarantirIdLogEmpregados()
        {
            // No version is stamped here, and all of this block's changes are checked first. It
            // can be called before or after any driver version that includes the same block.
            using (DbCommand comando = ConexaoDao.getInstance().Provedor.Comando(
                ScriptGarantirIdLogEmpregados().Replace("#", ";")))
            {
                ExecuteNonQuery(comando);
            }
        }

        /// <summary>
        /// This produces a guarded ALTER that only runs when the column is missing, so the same
        /// column can be listed in several versions. For example, ("Rep", "ProcessandoLista",
        /// "NUMBER(1) DEFAULT 0") yields: IF NOT col_existe('Rep', 'ProcessandoLista') THEN EXECUTE
        /// IMMEDIATE 'ALTER TABLE Rep ADD ProcessandoLista NUMBER(1) DEFAULT 0'# END IF#. The
        /// definition is placed inside a quoted literal, so it must not contain a single quote. It
        /// must be concatenated into a BlocoOracle body, because col_existe exists only there.
        /// </summary>
        private static string AddColunaOracle(string tabela, string coluna, string definicao)
        {
            // tabela and coluna appear both in the col_existe check and in the ALTER text. The
            // check upper-cases them while the ALTER uses them as written, so they must be
            // unquoted identifiers for the two to refer to the same column.
            return " IF NOT col_existe('" + tabela + "', '" + coluna + "') THEN "
                 + "   EXECUTE IMMEDIATE 'ALTER TABLE " + tabela + " ADD " + coluna + " " + definicao + "'# "
                 + " END IF# ";
        }
        /// <summary>
        /// In Oracle, ADD with both DEFAULT and NOT NULL fills the default into existing rows, so
        /// these columns can be added to tables that already hold data.
        /// </summary>
        protected override void CarregarVersaoDriver2_0_4_00()
        {
            StringBuilder query = new StringBuilder();
            // Each guarded ADD is checked on its own. If one column already exists, it is skipped
            // and the others are still added.
            query.Append(BlocoOracle(
                  AddColunaOracle("Senior", "ExclusaoCartaoSenior", "NUMBER(1) DEFAULT 0 NOT NULL")
                + AddColunaOracle("TemplatesNitgen", "DataHoraCadastroTemplate", "DATE DEFAULT SYSDATE NOT NULL")
                + AddColunaOracle("TemplatesCama", "DataHoraCadastroTemplate", "DATE DEFAULT SYSDATE NOT NULL")
                + AddColunaOracle("TemplatesSagem", "DataHoraCadastroTemplate", "DATE DEFAULT SYSDATE NOT NULL")));
            // The leading ';' ends the PL/SQL block, which itself contains no ';'. Without it the
            // version UPDATE would be fused into the block text. The version stamp is the last
            // statement, and AtualizaDriver stops at the first failure, so it is written only when
            // every earlier statement succeeded.
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.4.00', VersaoEXE = '2.0.4.00'");
            ScriptDriver.Add("2.0.4.00".ToString(), query.ToString());
        }
        protected override void CarregarVersaoDriver2_0_4_02()
        {
            StringBuilder query = new StringBuilder();
            // This repeats the four guarded adds from 2.0.4.00. On a database that already ran
            // that version, every check finds its column, so only the version stamp changes.
            query.Append(BlocoOracle(
                  AddColunaOracle("Senior", "ExclusaoCartaoSenior", "NUMBER(1) DEFAULT 0 NOT NULL")
                + AddColunaOracle("TemplatesNitgen", "DataHoraCadastroTemplate", "DATE DEFAULT SYSDATE NOT NULL")
                + AddColunaOracle("TemplatesCama", "DataHoraCadastroTemplate", "DATE DEFAULT SYSDATE NOT NULL")
                + AddColunaOracle("TemplatesSagem", "DataHoraCadastroTemplate", "DATE DEFAULT SYSDATE NOT NULL")));
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.4.02', VersaoEXE = '2.0.4.02'");
            ScriptDriver.Add("2.0.4.02".ToString(), query.ToString());
        }

        /// <summary>
        /// With a default of 1, existing template rows start with EnviadoSenior set to 1.
        /// </summary>
        protected override void CarregarVersaoDriver2_0_4_03()
        {
            StringBuilder query = new StringBuilder();
            // All three guarded adds use the same default of 1 and NOT NULL, so each of the three
            // template tables ends up with the same column definition.
            query.Append(BlocoOracle(
                  AddColunaOracle("TemplatesCama", "EnviadoSenior", "NUMBER(1) DEFAULT 1 NOT NULL")
                + AddColunaOracle("TemplatesNitgen", "EnviadoSenior", "NUMBER(1) DEFAULT 1 NOT NULL")
                + AddColunaOracle("TemplatesSagem", "EnviadoSenior", "NUMBER(1) DEFAULT 1 NOT NULL")));
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.4.03', VersaoEXE = '2.0.4.03'");
            ScriptDriver.Add("2.0.4.03".ToString(), query.ToString());
        }
        protected override void CarregarVersaoDriver2_0_4_05()
        {
            StringBuilder query = new StringBuilder();
            // The LogEmpregados block comes first. It ends in "END#" with no ';', so the leading
            // ';' of the MERGE text is what starts a new piece.
            query.Append(ScriptGarantirIdLogEmpregados());
            // For each employee and template origin, the MERGE picks the id of the most recently
            // registered template. If two templates share the same timestamp, the larger
            // templatesId wins. For example, with templates 10 and 15 where 15 is newer, or both
            // have the same timestamp, the result is 15. Origin codes are 4 for Cama, 5 for Sagem
            // and 2 for Nitgen, and any TipoTemplate other than 4 or 5 matches Nitgen. Only rows
            // whose TemplatesId is null or 0 are overwritten.
            query.Append("; MERGE INTO TemplatesEnvioREP e "
                   + " USING ( "
                   + "   SELECT EmpregadoId, TipoOrigem, "
                   + "          MAX(templatesId) KEEP (DENSE_RANK FIRST ORDER BY DataHoraCadastroTemplate DESC) AS templatesId "
                   + "     FROM ( "
                   + "       SELECT templatesId, EmpregadoId, DataHoraCadastroTemplate, 4 AS TipoOrigem "
                   + "         FROM TemplatesCama   WHERE EmpregadoId IS NOT NULL "
                   + "       UNION ALL "
                   + "       SELECT templatesId, EmpregadoId, DataHoraCadastroTemplate, 5 "
                   + "         FROM TemplatesSagem  WHERE EmpregadoId IS NOT NULL "
                   + "       UNION ALL "
                   + "       SELECT templatesId, EmpregadoId, DataHoraCadastroTemplate, 2 "
                   + "         FROM TemplatesNitgen WHERE EmpregadoId IS NOT NULL "
                   + "     ) "
                   + "    GROUP BY EmpregadoId, TipoOrigem "
                   + " ) t "
                   + " ON ( t.EmpregadoId = e.EmpregadoId "
                   + "      AND t.TipoOrigem = CASE WHEN e.TipoTemplate = 4 THEN 4 "
                   + "                              WHEN e.TipoTemplate = 5 THEN 5 "
                   + "                              ELSE 2 END ) "
                   + " WHEN MATCHED THEN UPDATE SET e.TemplatesId = t.templatesId "
                   + "   WHERE NVL(e.TemplatesId, 0) = 0");
            // This runs after the MERGE, so the MERGE still sees the rows with their original
            // Acao.
            query.Append(";UPDATE TemplatesEnvioREP SET Acao = 'I' WHERE Acao = 'R'");
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.4.05', VersaoEXE = '2.0.4.05'");
            ScriptDriver.Add("2.0.4.05".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver2_0_4_06()
        {
            // Orphan rows are removed from both tables. A row whose EmpregadoId is null also has
            // no match under NOT EXISTS, so it is deleted as well.
            StringBuilder query = new StringBuilder();
            query.Append("DELETE FROM GrupoRepXusuario "
                       + " WHERE NOT EXISTS (SELECT 1 FROM Empregado e "
                       + "                     WHERE e.EmpregadoId = GrupoRepXusuario.EmpregadoId)");
            query.Append(";DELETE FROM LogEmpregados "
                       + " WHERE NOT EXISTS (SELECT 1 FROM Empregado e "
                       + "                     WHERE e.EmpregadoId = LogEmpregados.EmpregadoId)");
            // The two DELETEs and the stamp are separate pieces, so a failure in the second DELETE
            // leaves the first one applied and the stamp unwritten.
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.4.06', VersaoEXE = '2.0.4.06'");
            ScriptDriver.Add("2.0.4.06".ToString(), query.ToString());
        }

        protected override void CarregarVersaoDriver2_0_4_08()
        {
            // The migration fills only target values that are 0 or null. For example, a row with
            // numero 0 whose employee has Numero 123 gets 123, while a row with numero 55 keeps
            // 55. The Empregado source columns are dropped only when all three exist. Statements
            // run through EXECUTE IMMEDIATE so the block still compiles once those columns are
            // gone. Rows with no matching employee are skipped by the copy and then get 0 from the
            // NVL step.
            StringBuilder query = new StringBuilder();
            // 1.1: colunas-alvo na CHILD (so se ainda nao existem).
            query.Append(BlocoOracle(
                  AddColunaOracle("GrupoRepXusuario", "numero", "NUMBER(18,0)")
                + AddColunaOracle("GrupoRepXusuario", "numeroProx", "NUMBER(18,0)")
                + AddColunaOracle("GrupoRepXusuario", "numeroBarras", "NUMBER(18,0)")
                // 1.2: migra o dado da EMPREGADO para a CHILD (so se as colunas-fonte existem).
                + " IF col_existe('Empregado', 'Numero') AND col_existe('Empregado', 'NumeroProx') "
                + "    AND col_existe('Empregado', 'NumeroBarras') THEN "
                + "   EXECUTE IMMEDIATE 'UPDATE GrupoRepXusuario G SET "
                + "       G.numero       = CASE WHEN NVL(G.numero,0) = 0 "
                + "                             THEN (SELECT E.Numero FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID) "
                + "                             ELSE G.numero END, "
                + "       G.numeroProx   = CASE WHEN NVL(G.numeroProx,0) = 0 "
                + "                             THEN (SELECT E.NumeroProx FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID) "
                + "                             ELSE G.numeroProx END, "
                + "       G.numeroBarras = CASE WHEN NVL(G.numeroBarras,0) = 0 "
                + "                             THEN (SELECT E.NumeroBarras FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID) "
                + "                             ELSE G.numeroBarras END "
                + "     WHERE EXISTS (SELECT 1 FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID)'# "
                + "   COMMIT# "
                + "   EXECUTE IMMEDIATE 'ALTER TABLE Empregado DROP COLUMN Numero CASCADE CONSTRAINTS'# "
                + "   EXECUTE IMMEDIATE 'ALTER TABLE Empregado DROP COLUMN NumeroProx CASCADE CONSTRAINTS'# "
                + "   EXECUTE IMMEDIATE 'ALTER TABLE Empregado DROP COLUMN NumeroBarras CASCADE CONSTRAINTS'# "
                + " END IF# "
                // 1.3: defaults (sempre executa, sem condicional; idempotente).
                + " EXECUTE IMMEDIATE 'UPDATE GrupoRepXusuario SET numero = NVL(numero,0), "
                + "     numeroProx = NVL(numeroProx,0), numeroBarras = NVL(numeroBarras,0) "
                + "   WHERE numero IS NULL OR numeroProx IS NULL OR numeroBarras IS NULL'# "
                // 1.4: coluna ProcessandoLista em REP.
                + AddColunaOracle("Rep", "ProcessandoLista", "NUMBER(1) DEFAULT 0")));
            // The stamp runs only if the block finished, because the block and the stamp are
            // separate pieces and the loop stops at the first failure.
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.4.08', VersaoEXE = '2.0.4.08'");
            ScriptDriver.Add("2.0.4.08".ToString(), query.ToString());
        }



        protected override void CarregarVersaoDriver2_0_4_09()
        {
            StringBuilder query = new StringBuilder();
            // DEFAULT with NOT NULL gives existing TemplatesEnvioREP rows the value 0 when the
            // column is added.
            query.Append(BlocoOracle(
                  AddColunaOracle("TemplatesEnvioREP", "Tentativas", "NUMBER(10) DEFAULT 0 NOT NULL")));
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.4.09', VersaoEXE = '2.0.4.09'");
            ScriptDriver.Add("2.0.4.09".ToString(), query.ToString());
        }


        protected override void CarregarVersaoDriver2_0_6_00()
        {
            // The copy keeps only the first four characters, which fit VARCHAR2(4). For example, a
            // stored 'ABCDEF' becomes 'ABCD'. It fills only targets that are still null and whose
            // employee has a non-null value. The Empregado column is dropped after the COMMIT, and
            // because the drop sits under the col_existe check it runs only once.
            StringBuilder query = new StringBuilder();
            // 1.0: garante LogEmpregados.id.
            query.Append(ScriptGarantirIdLogEmpregados());
            // The ';' separates the two PL/SQL blocks so each one runs as its own statement.
            query.Append(";");
            // 1.1-1.2: coluna senha em GrupoRepXusuario + migracao + drop em Empregado.
            query.Append(BlocoOracle(
                  AddColunaOracle("GrupoRepXusuario", "senha", "VARCHAR2(4)")
                + " IF col_existe('Empregado', 'senha') THEN "
                + "   EXECUTE IMMEDIATE 'UPDATE GrupoRepXusuario G "
                + "       SET G.senha = (SELECT SUBSTR(E.senha, 1, 4) FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID) "
                + "     WHERE G.senha IS NULL "
                + "       AND EXISTS (SELECT 1 FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID AND E.senha IS NOT NULL)'# "
                + "   COMMIT# "
                + "   EXECUTE IMMEDIATE 'ALTER TABLE Empregado DROP COLUMN senha CASCADE CONSTRAINTS'# "
                + " END IF# "));
            // The version stamp is its own piece and is written only after both blocks succeed.
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.6.00', VersaoEXE = '2.0.6.00'");
            ScriptDriver.Add("2.0.6.00".ToString(), query.ToString());
        }

        /// <summary>
        /// This repeats 2.0.6.00. On a database that already ran that version, the id block finds
        /// the column, sequence and trigger present and only numbers null ids. The senha branch is
        /// skipped because Empregado no longer has that column, so the guarded add is the only
        /// check that does anything.
        /// </summary>
        protected override void CarregarVersaoDriver2_0_6_02()
        {
            StringBuilder query = new StringBuilder();
            query.Append(ScriptGarantirIdLogEmpregados());
            query.Append(";");
            query.Append(BlocoOracle(
                  AddColunaOracle("GrupoRepXusuario", "senha", "VARCHAR2(4)")
                + " IF col_existe('Empregado', 'senha') THEN "
                + "   EXECUTE IMMEDIATE 'UPDATE GrupoRepXusuario G "
                + "       SET G.senha = (SELECT SUBSTR(E.senha, 1, 4) FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID) "
                + "     WHERE G.senha IS NULL "
                + "       AND EXISTS (SELECT 1 FROM Empregado E WHERE E.EmpregadoId = G.EmpregadoID AND E.senha IS NOT NULL)'# "
                + "   COMMIT# "
                + "   EXECUTE IMMEDIATE 'ALTER TABLE Empregado DROP COLUMN senha CASCADE CONSTRAINTS'# "
                + " END IF# "));
            query.Append(";UPDATE Versao SET VersaoDB = '2.0.6.02', VersaoEXE = '2.0.6.02'");
            ScriptDriver.Add("2.0.6.02".ToString(), query.ToString());
        }

    }
}
