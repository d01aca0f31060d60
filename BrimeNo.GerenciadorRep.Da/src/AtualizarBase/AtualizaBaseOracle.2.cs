/*
 * Stores Oracle schema-upgrade SQL as text keyed by version string, in two dictionaries, and runs
 * a chosen entry on request. The constructor fills Scripts and ScriptDriver through one loader per
 * version. Atualiza fetches a Scripts entry through RetornarScript and AtualizaDriver reads
 * ScriptDriver directly. Both cut the text at every ';' and run each piece as its own command,
 * after restoring the semicolons that trigger bodies and PL/SQL blocks need: '&' for Scripts and
 * '#' for ScriptDriver. AtualizaVersao and AtualizaVersaoDriver empty one dictionary and pass the
 * version to the inherited AtualizaVersaoBD_EXE. Commands come from the ConexaoDao singleton's
 * Provedor and run through the inherited ExecuteNonQuery.
 */
using System.Collections.Generic;
using System.Text;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da.AtualizarBase
{
    /// <summary>
    /// Both dictionaries are filled by the constructor and then read by version string. Each loader
    /// override below adds at most one entry.
    /// </summary>
    class AtualizaBaseOracle : AbstractAtualizarBase , IAtualizarBase
    {
        /// <summary>
        /// Each loader does a Dictionary.Add, so a version key added twice throws ArgumentException
        /// and no instance is built. Call order does not affect lookups, which go by key alone.
        /// </summary>
        public AtualizaBaseOracle()
        {
            this.Scripts = new Dictionary<string, string>();

            this.ScriptDriver = new Dictionary<string, string>();

            this.CarregarVersaoDriver1_0_1_7();
            this.CarregarVersaoDriver1_0_1_9();
            this.CarregarVersaoDriver1_0_1_13();
            this.CarregarVersaoDriver1_0_1_18();
            this.CarregarVersaoDriver1_0_1_25();
            this.CarregarVersaoDriver1_0_1_26();
            this.CarregarVersaoDriver1_0_1_29();
            this.CarregarVersaoDriver1_0_1_34();
            this.CarregarVersaoDriver1_0_1_37();
            this.CarregarVersaoDriver1_0_1_42();
            this.CarregarVersaoDriver1_0_1_45();
            this.CarregarVersaoDriver1_0_2_00();
            this.CarregarVersaoDriver2_0_0_00();
            this.CarregarVersaoDriver2_0_1_00();
            this.CarregarVersaoDriver2_0_3_12();
            // Despite their names, CarregarVersaoDriver2_0_4_00 and 2_0_4_02 write into Scripts
            // rather than ScriptDriver. Their keys are therefore reached through Atualiza, and
            // their escape is '&'.
            this.CarregarVersaoDriver2_0_4_00();
            this.CarregarVersaoDriver2_0_4_02();

            this.CarregarVersao4_0_0_8();
            this.CarregarVersao4_0_0_10();

            this.CarregarVersao4_1_0_0();
            this.CarregarVersao4_1_0_4();

            this.CarregarVersao4_2_0_4();
            this.CarregarVersao4_2_0_9();
            this.CarregarVersao4_2_0_10();
            this.CarregarVersao4_2_0_21();
            this.CarregarVersao4_2_0_25();

 
            this.CarregarVersao4_4_0_0();
            this.CarregarVersao4_4_0_10();
            this.CarregarVersao4_4_0_15();
            this.CarregarVersao4_4_0_25();
            this.CarregarVersao4_4_0_26();
      
            
            this.CarregarVersao4_4_0_33();
            this.CarregarVersao4_4_0_34();

            
            this.CarregarVersao4_4_0_43();
            
            this.CarregarVersao4_4_1_0();
            this.CarregarVersao4_4_1_16();
            
            this.CarregarVersao4_4_1_23();
            
            this.CarregarVersao4_4_2_0();

            this.CarregarVersao4_4_2_2();
            this.CarregarVersao4_4_3_0();
            this.CarregarVersao4_4_3_3();

            this.CarregarVersao4_5_0_0();

            this.CarregarVersao5_0_0_1();
            this.CarregarVersao5_0_0_13();
            this.CarregarVersao5_0_0_21();

            this.CarregarVersao5_0_1_0();
        }

        #region Métodos da Interface

        /// <summary>
        /// Runs the Scripts entry for versao one piece at a time, in text order. If ExecuteNonQuery
        /// throws, the loop stops: earlier pieces stay applied and later ones never run.
        /// </summary>
        public void Atualiza(string versao)
        {
            // Every ';' cuts the text, including one inside a quoted literal. "A; B; " gives "A",
            // " B" and " ", so a trailing ';' leaves a whitespace-only last piece that still goes
            // through the loop. An unknown version gives "", which splits into a single empty
            // piece.
            var _scripts = RetornarScript(versao).Split(';');

            foreach (var _script in _scripts)
            {
                var _script1 = _script.Replace("&",";");

                // Each piece gets a new command from the singleton's Provedor, disposed by the
                // using block right after ExecuteNonQuery. This path builds it with
                // ComandoSemUpper, while AtualizaDriver uses Comando.
                using (var _comando = ConexaoDao.getInstance().Provedor.ComandoSemUpper(_script1))
                    this.ExecuteNonQuery(_comando);
            }
        }

        /// <summary>
        /// Driver counterpart of Atualiza. It indexes ScriptDriver directly rather than going
        /// through RetornarScript, and it uses '#' as its escape for inner semicolons.
        /// </summary>
        public void AtualizaDriver(string versao)
        {
            // A failure in the driver update goes to the caller, which then does not record the
            // driver version; statements before it stay applied and the ones after it never run.
            try
            {
                // An unknown version makes the dictionary lookup throw KeyNotFoundException.
                var _scripts = ScriptDriver[versao].Split(';');

                // The cutting works as in Atualiza: a trailing ';' leaves a whitespace-only last
                // piece, and the pieces run in text order.
                foreach (var _script in _scripts)
                {
                    // The '#' is replaced after the split, so a trigger body written as "FROM
                    // dual# END#;" reaches Oracle as "FROM dual; END;".
                    using (var _comando = ConexaoDao.getInstance().Provedor.Comando(_script.Replace("#",";")))
                        this.ExecuteNonQuery(_comando);
                }
            }
            catch(System.Exception)
            {
                // A bare throw keeps the original exception and its stack trace, so every failure
                // passes to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Any exception during the lookup yields "": a missing key (KeyNotFoundException) or a
        /// null versao (ArgumentNullException). Callers therefore cannot tell a missing version
        /// from one registered with an empty script, such as 5.0.0.13.
        /// </summary>
        public string RetornarScript(string versao)
        {
            try
            {
                return this.Scripts[versao];
            }
            catch (System.Exception)
            {
                return "";
            }
        }

        #region Conjunto de Métodos que retornam os scripts de acordo com a versão

        /// <summary>
        /// Adds Empresa to Empregador and creates RepsArquivo. Once split, this gives three
        /// statements and an empty last piece.
        /// </summary>
        protected override void CarregarVersao4_0_0_8()
        {
            var _script = new StringBuilder();

            _script.Append(" Alter table Empregador add Empresa  Number(10)  NULL; ");
            _script.Append("Create Table RepsArquivo( ");
            _script.Append("RepId Number(10)  NOT NULL, ");
            _script.Append("ArquivoBilheteId Number(10)  NOT NULL); ");
            _script.Append(" Alter Table RepsArquivo");
            _script.Append(" ADD Constraint FK_RepsArquivo  ");
            _script.Append(" FOREIGN KEY(RepID) REFERENCES Rep (RepID) ");
            // The foreign key is added after the CREATE TABLE piece because it names RepsArquivo.
            // With ON DELETE CASCADE, deleting a Rep row also deletes its RepsArquivo rows.
            _script.Append(" ON DELETE CASCADE;");

            this.Scripts.Add("4.0.0.8", _script.ToString());

        }
        #endregion



        #region Métodos que atualizam de versão específica

        /// <summary>
        /// Clears Scripts before AtualizaVersaoBD_EXE runs. No method here refills it, so later
        /// Atualiza calls on this instance find no key and the loop builds one command from an
        /// empty piece.
        /// </summary>
        public void AtualizaVersao(string versao)
        {
            this.Scripts = new Dictionary<string, string>();

            this.AtualizaVersaoBD_EXE(versao);
        }

        protected override void CarregarVersaoDriver1_0_1_7()
        {
            var _script = new StringBuilder();
            // The UPDATE has no WHERE, so both flags are set to 1 on every Configuracoes row.
            _script.Append(" Update  Configuracoes set SobrescreveTemplates = 1, Utiliza_Grupos = 1; ");
            // The LEFT JOIN keeps templates whose EmpregadoId matches no Empregado row, because
            // Empregado.EmpregadoId comes back null for them. Those ids are deleted, which removes
            // templates that point at no employee.
            _script.Append(" Delete from TemplatesEnvioRep Where id in ");
            _script.Append(" (Select TemplatesEnvioRep.id ");
            _script.Append(" from TemplatesEnvioRep ");
            _script.Append(" left Join Empregado  ");
            _script.Append("    on TemplatesEnvioRep.EmpregadoId = Empregado.EmpregadoID ");
            _script.Append(" Where Empregado.EmpregadoId is null); ");


            this.ScriptDriver.Add("1.0.1.7",_script.ToString());
        }

        /// <summary>
        /// Same as AtualizaVersao but for ScriptDriver: after this call the driver scripts are
        /// gone, and a later AtualizaDriver finds no key and throws.
        /// </summary>
        public void AtualizaVersaoDriver(string versao)
        {
            this.ScriptDriver = new Dictionary<string, string>();

            this.AtualizaVersaoBD_EXE(versao);
        }

        /// <summary>
        /// Oracle accepts DELETE without FROM. The second statement has no trailing ';', so the
        /// split gives exactly two pieces and no empty one.
        /// </summary>
        protected override void CarregarVersao4_0_0_10()
        {
            var _script = new StringBuilder();
            _script.Append(" Delete TemplatesNitgen where EmpregadoId = 0; ");
            _script.Append(" Delete TemplatesCama where EmpregadoId = 0 ");

            this.Scripts.Add("4.0.0.10", _script.ToString());
        }

        /// <summary>
        /// Inserts the 'Nível Muito Alto' row with key 3 and identCama 4. Its single statement has
        /// no ';', so it becomes one piece.
        /// </summary>
        protected override void CarregarVersao4_1_0_0()
        {
            var _script = new StringBuilder();
            _script.Append(" INSERT INTO AjusteBiometrico (AJUSTEBIOMETRICOID, captura, filtro, ident, verif, descricao,identCama,dedoduplicado,timeout,timeoutCama) VALUES (3, 1, 1, 9, 6, 'Nível Muito Alto',4,0,5,5) ");

            this.Scripts.Add("4.1.0.0", _script.ToString());
        }

        protected override void CarregarVersao4_1_0_4()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (21,'Inova 3')");

            this.Scripts.Add("4.1.0.4", _script.ToString());
        }


        protected override void CarregarVersao4_2_0_4()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (22,'Inova 3 Bio Prox');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (23,'Inova 3 Bio Barras');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (24,'Inner 373 LFD');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (25,'Inner 373 LC');");
            _script.Append(" UPDATE AjusteBiometrico SET IdentCama = 5 where descricao = 'Nível Muito Alto'");

            this.Scripts.Add("4.2.0.4", _script.ToString());
        }

        /// <summary>
        /// Sets a sixteen-position free card format and FormatoCartaoId 0 only where
        /// FormatoCartaoPadraoLivre has no value. Rows that already hold a format keep it.
        /// </summary>
        protected override void CarregarVersao4_2_0_9()
        {
            var _script = new StringBuilder();
            _script.Append("UPDATE ConfiguracaoGeral SET  FormatoCartaoPadraoLivre = '01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16' , FormatoCartaoId = 0  where FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = ''");

            this.Scripts.Add("4.2.0.9", _script.ToString());
        }

        /// <summary>
        /// Adds three server columns to ArquivoAFD, then envioNSR to Rep.
        /// </summary>
        protected override void CarregarVersao4_2_0_10()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE ArquivoAFD ADD (urlServidor Varchar2(50) null);");
            _script.Append("ALTER TABLE ArquivoAFD ADD (usuarioServidor Varchar2(20) NULL);");
            _script.Append("ALTER TABLE ArquivoAFD ADD (senhaServidor Varchar2(20) NULL);");
            // envioNSR is nullable and starts null on existing rows. The UPDATE after it sets
            // every Rep row to 0, so it must stay after the ALTER.
            _script.Append(" Alter table REP add envioNSR  Number(10)  NULL; ");
            _script.Append(" UPDATE REP SET envioNSR = 0; ");

            this.Scripts.Add("4.2.0.10", _script.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_9()
        {
            var _script = new StringBuilder();

            // The row is inserted with identCama 4 and set to 5 a few statements later through the
            // same descricao.
            _script.Append(" INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao,timeout,dedoduplicado,identCama,timeOutCama) VALUES (1,1,9,6,'Nível Muito Alto',5,0,4,5); ");

            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (21,'Inova 3');");
            // This statement and the next end with ';', so the split keeps them apart from the
            // following UPDATE.
            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (22,'Inova 3 Bio Prox');");
            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (23,'Inova 3 Bio Barras');");
            _script.Append(" UPDATE AjusteBiometrico SET IdentCama = 5 where descricao = 'Nível Muito Alto';");

            _script.Append(" ALTER TABLE ArquivoAFD ADD urlServidor Nvarchar2(50) NULL;");
            _script.Append(" ALTER TABLE ArquivoAFD ADD usuarioServidor Nvarchar2(20) NULL;");
            _script.Append(" ALTER TABLE ArquivoAFD ADD senhaServidor Nvarchar2(20) NULL;");

            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (24,'Inner 373 LFD');");
            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (25,'Inner 373 LC');");

            _script.Append(" ALTER TABLE REP ADD envioNSR Number(10) NULL; ");
            // The last UPDATE has no ';', so the split leaves no whitespace-only piece at the end.
            _script.Append(" UPDATE REP SET envioNSR = 0 ");

            this.ScriptDriver.Add("1.0.1.9", _script.ToString());
        }


        protected override void CarregarVersao4_2_0_21()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE ArquivoAFD MODIFY (urlServidor Nvarchar2(80));");
            _script.Append("ALTER TABLE ArquivoAFD MODIFY (usuarioServidor Nvarchar2(50));");
            _script.Append("ALTER TABLE ArquivoAFD MODIFY (senhaServidor Nvarchar2(50));");
            _script.Append("ALTER TABLE ArquivoAFD ADD (tokenAtual Nvarchar2(600) NULL);");
            _script.Append("ALTER TABLE ArquivoAFD ADD (urlColeta Nvarchar2(80) NULL);");

            this.Scripts.Add("4.2.0.21", _script.ToString());
        }

        /// <summary>
        /// A single statement with no ';', so it becomes one piece.
        /// </summary>
        protected override void CarregarVersao4_2_0_25()
        {
            var _script = new StringBuilder();
            _script.Append("alter table TemplatesCama ADD CartaoSemEmpregado Numeric(18,0) ");

            this.Scripts.Add("4.2.0.25", _script.ToString());
        }


        /// <summary>
        /// Creates TemplatesSagem with its id sequence and trigger, then adds terminal types 26 and
        /// 27. Next come five AjusteBiometrico columns filled per ident level,
        /// ConfiguracaoBarras20, and card formats 10 to 13. Last, it adds cloud settings to Rep,
        /// FFD to ConfiguracaoBio and duplaVerificacao to Empregado.
        /// </summary>
        protected override void CarregarVersao4_4_0_0()
        {
            var _script = new StringBuilder();
            _script.Append("CREATE TABLE TemplatesSagem ( templatesId Number(10)  NOT NULL, ");
            _script.Append("senha Nvarchar2(50) NULL, EmpregadorId Number(10) DEFAULT 0, TipoTemplate Number(10) DEFAULT 0,");
            _script.Append("template1 Nvarchar2(900) NULL, template2 Nvarchar2(900) NULL, InfoNivelSeguranca Number(10) NULL,");
            _script.Append("NivelSeguranca Number(10) NULL, EmpregadoId Number(10) NULL, CartaoSemEmpregado Number(18, 0) DEFAULT 0,");
            _script.Append("CONSTRAINT PK_TemplatesSagem PRIMARY KEY (templatesId));");
            // The sequence is created before the trigger that reads its NEXTVAL.
            _script.Append("CREATE SEQUENCE TemplatesSagem_seq START WITH 1 INCREMENT BY 1;");
            // The WHEN clause makes the trigger fill templatesId from the sequence only when an
            // insert leaves it null. An insert that supplies its own id keeps it.
            _script.Append("CREATE OR REPLACE TRIGGER TemplatesSagem_seq_tr BEFORE INSERT ON TemplatesSagem FOR EACH ROW ");
            _script.Append("WHEN (NEW.templatesId IS NULL) BEGIN ");
            // The final ';' here is the one Atualiza cuts on, so everything from CREATE OR REPLACE
            // up to "END&" becomes a single command.
            _script.Append("SELECT TemplatesSagem_seq.NEXTVAL INTO :NEW.templatesId FROM DUAL& END&; ");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (26,'Inner Rep Plus LM');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (27,'Inner Rep Plus LM Demonstração');");
            _script.Append("Alter Table AjusteBiometrico ADD indentSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD VerifSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD TimeoutSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD DedoDuplicadoSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD AdvancedMadchine Number(10);");
            // Traced per ident: 7 gets indentSagem and VerifSagem 5, 8 gets 6, and 9 gets 7 with
            // AdvancedMadchine 1. All three get TimeoutSagem 7 and DedoDuplicadoSagem 0. Rows with
            // any other ident keep null in the new columns.
            _script.Append("Update AjusteBiometrico Set indentSagem = 5, VerifSagem = 5,TimeoutSagem = 7, ");
            _script.Append(" DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            _script.Append(" where ident = 7; ");
            _script.Append("Update AjusteBiometrico Set indentSagem = 6, VerifSagem = 6, ");
            _script.Append(" TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            _script.Append(" where ident = 8; ");
            _script.Append("Update AjusteBiometrico Set indentSagem = 7, VerifSagem = 7, TimeoutSagem = 7, ");
            _script.Append("DedoDuplicadoSagem = 0, AdvancedMadchine = 1 where ident = 9;");
            // ConfiguracaoBarras20 declares no primary key; RepId is only NOT NULL.
            _script.Append("CREATE TABLE ConfiguracaoBarras20 (	RepId Number(10) NOT NULL,");
            _script.Append("ConfiguracaoBarras20 Number(1)  DEFAULT 0, tab1DigitosLidos Varchar2(50) NULL, tab1QtdDigitos Number(10) NULL, ");
            _script.Append("tab1TipoCartao Number(10) NULL, tab2DigitosLiDos Varchar2(50) NULL, tab2QtdDigitos Number(10) NULL, ");
            _script.Append("tab2TipoCartao Number(10) NULL, tab3DigitosLidos Varchar2(50) NULL, tab3QtdDigitos Number(10) NULL, ");
            _script.Append("tab3tipoCartao Number(10) NULL); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'); ");
            // Adds three cloud columns to Rep, then the UPDATE sets every row to habilitaNuvem 0,
            // portaNuvem 443 and intervaloNuvem 0.
            _script.Append("Alter Table Rep ADD portaNuvem Number(10); ");
            _script.Append("Alter Table Rep ADD intervaloNuvem Number(10);");
            _script.Append("Alter Table Rep ADD habilitaNuvem Number(1); ");
            _script.Append("Update Rep SET  habilitaNuvem = 0, portaNuvem = 443,  intervaloNuvem = 0; ");
            _script.Append("Alter Table ConfiguracaoBio ADD FFD Number(10); ");
            _script.Append("Update ConfiguracaoBio SET  FFD = 0; ");
            // duplaVerificacao gets no UPDATE, so existing employees hold null in it.
            _script.Append("Alter Table Empregado ADD duplaVerificacao Number(1);");


            this.Scripts.Add("4.4.0.0", _script.ToString());

        }

        protected override void CarregarVersaoDriver1_0_1_13()
        {
            var _script = new StringBuilder();
            _script.Append("CREATE TABLE TemplatesSagem ( templatesId Number(10)  NOT NULL, ");
            _script.Append("senha Nvarchar2(50) NULL, EmpregadorId Number(10) DEFAULT 0, TipoTemplate Number(10) DEFAULT 0,");
            _script.Append("template1 Nvarchar2(900) NULL, template2 Nvarchar2(900) NULL, InfoNivelSeguranca Number(10) NULL,");
            _script.Append("NivelSeguranca Number(10) NULL, EmpregadoId Number(10) NULL, CartaoSemEmpregado Number(18, 0) DEFAULT 0,");
            _script.Append("CONSTRAINT PK_TemplatesSagem PRIMARY KEY (templatesId));");
            _script.Append("CREATE SEQUENCE TemplatesSagem_seq START WITH 1 INCREMENT BY 1;");
            _script.Append("CREATE OR REPLACE TRIGGER TemplatesSagem_seq_tr BEFORE INSERT ON TemplatesSagem FOR EACH ROW ");
            _script.Append("WHEN (NEW.templatesId IS NULL) BEGIN ");
            // This copy of the trigger text sits in a driver script, so it uses '#', which
            // AtualizaDriver restores to ';'.
            _script.Append("SELECT TemplatesSagem_seq.NEXTVAL INTO :NEW.templatesId FROM DUAL# END#; ");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (26,'Inner Rep Plus LM');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (27,'Inner Rep Plus LM Demonstração');");
            _script.Append("Alter Table AjusteBiometrico ADD indentSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD VerifSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD TimeoutSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD DedoDuplicadoSagem Number(10);");
            _script.Append("Alter Table AjusteBiometrico ADD AdvancedMadchine Number(10);");
            _script.Append("Update AjusteBiometrico Set indentSagem = 5, VerifSagem = 5,TimeoutSagem = 7, ");
            _script.Append(" DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            _script.Append(" where ident = 7; ");
            _script.Append("Update AjusteBiometrico Set indentSagem = 6, VerifSagem = 6, ");
            _script.Append(" TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            _script.Append(" where ident = 8; ");
            _script.Append("Update AjusteBiometrico Set indentSagem = 7, VerifSagem = 7, TimeoutSagem = 7, ");
            _script.Append("DedoDuplicadoSagem = 0, AdvancedMadchine = 1 where ident = 9;");
            _script.Append("CREATE TABLE ConfiguracaoBarras20 (	RepId Number(10) NOT NULL,");
            _script.Append("ConfiguracaoBarras20 Number(1)  DEFAULT 0, tab1DigitosLidos Varchar2(50) NULL, tab1QtdDigitos Number(10) NULL, ");
            _script.Append("tab1TipoCartao Number(10) NULL, tab2DigitosLiDos Varchar2(50) NULL, tab2QtdDigitos Number(10) NULL, ");
            _script.Append("tab2TipoCartao Number(10) NULL, tab3DigitosLidos Varchar2(50) NULL, tab3QtdDigitos Number(10) NULL, ");
            _script.Append("tab3tipoCartao Number(10) NULL); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'); ");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append("VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'); ");
            _script.Append("Alter Table Rep ADD portaNuvem Number(10); ");
            _script.Append("Alter Table Rep ADD intervaloNuvem Number(10);");
            _script.Append("Alter Table Rep ADD habilitaNuvem Number(1); ");
            _script.Append("Update Rep SET  habilitaNuvem = 0, portaNuvem = 443,  intervaloNuvem = 0; ");
            _script.Append("Alter Table ConfiguracaoBio ADD FFD Number(10); ");
            _script.Append("Update ConfiguracaoBio SET  FFD = 0; ");
            _script.Append("Alter Table Empregado ADD duplaVerificacao Number(1);");


            this.ScriptDriver.Add("1.0.1.13", _script.ToString());
        }

        /// <summary>
        /// Oracle rejects this ALTER if existing Empregado rows already repeat an (EmpregadorId,
        /// personId, pis) triple. Once the constraint is in place, new repeats of that triple are
        /// refused.
        /// </summary>
        protected override void CarregarVersaoDriver1_0_1_18()
        {
            var _script = new StringBuilder();
            _script.Append("alter table Empregado add constraint UK_Empregado unique (EmpregadorId, personId, pis) ; ");

            this.ScriptDriver.Add("1.0.1.18", _script.ToString());
        }


        /// <summary>
        /// Terminal types 28 and 29. The last insert has no ';', so there are two pieces.
        /// </summary>
        protected override void CarregarVersao4_4_0_10()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (28,'Inova 4 LM'); ");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (29,'Inova 4 LFD') ");

            this.Scripts.Add("4.4.0.10", _script.ToString());
        }

        /// <summary>
        /// Terminal types 30 and 31, again as two pieces.
        /// </summary>
        protected override void CarregarVersao4_4_0_15()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (30,'Inova 4 373 LM'); ");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (31,'Inova 4 373 LFD') ");

            this.Scripts.Add("4.4.0.15", _script.ToString());
        }

        protected override void CarregarVersao4_4_0_17()
        {
           
        }

        /// <summary>
        /// Left-pads an 11-character pis with '0', so '12345678901' becomes '012345678901'. Rows
        /// already 12 long fail the LENGTH test, so running this again changes nothing.
        /// </summary>
        protected override void CarregarVersao4_4_0_25()
        {
           var _script = new StringBuilder();
            _script.Append("UPDATE empregado SET pis = ('0'|| pis) WHERE LENGTH(pis) = 11");

            this.Scripts.Add("4.4.0.25", _script.ToString());
        }

        protected override void CarregarVersao4_4_0_26()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (30,'Inova 4 373 LM'); ");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (31,'Inova 4 373 LFD') ");

            this.Scripts.Add("4.4.0.26", _script.ToString());
        }

        /// <summary>
        /// Adds ValidaPis and sets it to 1 on every existing Configuracoes row.
        /// </summary>
        protected override void CarregarVersao4_4_0_33()
        {
            var _script = new StringBuilder();
            _script.Append("ALTER TABLE Configuracoes ADD ValidaPis Number(1);");
            _script.Append("UPDATE Configuracoes set ValidaPis = 1;");

            this.Scripts.Add("4.4.0.33", _script.ToString());
        }

        /// <summary>
        /// Terminal type 32, plus the pis padding of 4.4.0.25. The padding touches only
        /// 11-character values, so already padded ones stay as they are.
        /// </summary>
        protected override void CarregarVersao4_4_0_34()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (32,'Inner 373 LM'); ");
            _script.Append("UPDATE empregado SET pis = ('0'|| pis) WHERE LENGTH(pis) = 11;");

            this.Scripts.Add("4.4.0.34", _script.ToString());
        }


        /// <summary>
        /// Card format 14, whose mask holds 00 in its first eight positions.
        /// </summary>
        protected override void CarregarVersao4_4_0_43()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append(" VALUES (14,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (Decimal)'); ");

            this.Scripts.Add("4.4.0.43", _script.ToString());
        }

        /// <summary>
        /// Each new flag's fill UPDATE follows its ALTER, so the column exists when it runs.
        /// ENVIOREP.ID is then widened to Number(10).
        /// </summary>
        protected override void CarregarVersao4_4_1_0()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Configuracoes ADD ImportarFormatoWiegandDec Number(1);");
            _script.Append("UPDATE Configuracoes set ImportarFormatoWiegandDec = 0;");
            _script.Append("ALTER TABLE ColetaAutomatica ADD GerarLog Number(1);");
            _script.Append("UPDATE ColetaAutomatica set GerarLog = 0;");
            _script.Append("ALTER TABLE ENVIOREP MODIFY (ID Number(10));");


            this.Scripts.Add("4.4.1.0", _script.ToString());
        }

        /// <summary>
        /// AceitoTermo starts at 0 on every existing Configuracoes row.
        /// </summary>
        protected override void CarregarVersao4_4_1_16()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Configuracoes ADD AceitoTermo Number(1);");
            _script.Append("UPDATE Configuracoes set AceitoTermo = 0;");

            this.Scripts.Add("4.4.1.16", _script.ToString());
        }

        /// <summary>
        /// Pads pis, adds IdBiometrico, resets three AjusteBiometrico levels, adds terminal types
        /// 28 to 32 and sets UTILIZA_GRUPOS to 1. The levels are matched by descricao text, so a
        /// row whose description differs in any character, accents included, is not updated.
        /// </summary>
        protected override void CarregarVersaoDriver1_0_1_25()
        {
            var _script = new StringBuilder();

            _script.Append("UPDATE empregado SET pis = ('0' || pis) WHERE LENGTH(pis) = 11;");
            _script.Append("ALTER TABLE TemplatesSagem ADD IdBiometrico Number(18) NULL; ");

            // Traced per level: 'Nível Médio (Recomendado)' gets ident 7, verif 4, identCama 3.
            // 'Nível Alto' gets ident 8, verif 5, identCama 4. 'Nível Muito Alto' gets ident 9,
            // verif 6, identCama 5 and timeOutCama 7.
            _script.Append("Update AjusteBiometrico Set captura = 1, filtro = 1, ident = 7, verif = 4, timeout = 5,");
            _script.Append("dedoduplicado = 0, identCama = 3, timeOutCama = 5, indentSagem = 5, VerifSagem = 5,");
            _script.Append("TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 ");
            _script.Append("where descricao = 'Nível Médio (Recomendado)';");

            _script.Append("Update AjusteBiometrico Set captura = 1, filtro = 1, ident = 8, verif = 5, timeout = 5, ");
            _script.Append("dedoduplicado = 0, identCama = 4, timeOutCama = 5, indentSagem = 6, VerifSagem = 6,");
            _script.Append("TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0");
            _script.Append("where descricao = 'Nível Alto';");

            _script.Append("Update AjusteBiometrico Set captura = 1, filtro = 1, ident = 9, verif = 6,");
            _script.Append("timeout = 5, dedoduplicado = 0, identCama = 5, timeOutCama = 7, indentSagem = 7,");
            _script.Append("VerifSagem = 7, TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 1");
            _script.Append("where descricao = 'Nível Muito Alto';");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (28,'Inova 4 LM');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (29,'Inova 4 LFD');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (30,'Inova 4 373 LM');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (31,'Inova 4 373 LFD');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (32,'Inner 373 LM');");
            _script.Append("ALTER TABLE TemplatesSagem ALTER COLUMN CartaoSemEmpregado Numeric(18,0)  NULL;");
            _script.Append("UPDATE Configuracoes SET UTILIZA_GRUPOS = 1; ");
            
            this.ScriptDriver.Add("1.0.1.25", _script.ToString());
        }


        protected override void CarregarVersaoDriver1_0_1_26()
        {
            var _script = new StringBuilder();

            _script.Append("UPDATE empregado SET pis = ('0' || pis) WHERE LENGTH(pis) = 11;");
            _script.Append("ALTER TABLE Configuracoes ADD ValidaPis Number(1);");
            _script.Append("UPDATE Configuracoes set ValidaPis = 1;");

            this.ScriptDriver.Add("1.0.1.26", _script.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_29()
        {
            var _script = new StringBuilder();
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append(" VALUES (14,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (Decimal)'); ");
            _script.Append("ALTER TABLE Configuracoes ADD ImportarFormatoWiegandDec Number(1);");
            _script.Append("UPDATE Configuracoes set ImportarFormatoWiegandDec = 0;");
            _script.Append("ALTER TABLE ColetaAutomatica ADD GerarLog Number(1);");
            _script.Append("UPDATE ColetaAutomatica set GerarLog = 0;");
            _script.Append("Update ColetaAutomatica set TempoEnvioStatusPapel = 10;");
            _script.Append("ALTER TABLE ENVIOREP MODIFY (ID Number(10));");

            this.ScriptDriver.Add("1.0.1.29", _script.ToString());
        }

        /// <summary>
        /// Rep.DuplaVerificacao is added with no fill, so existing rows hold null.
        /// </summary>
        protected override void CarregarVersaoDriver1_0_1_34()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Rep ADD DuplaVerificacao Number(1);");
            
            this.ScriptDriver.Add("1.0.1.34", _script.ToString());
        }

        /// <summary>
        /// Adds DuasDigitais, set to 1 on all rows, and a four-character SenhaEmpregado on Rep.
        /// </summary>
        protected override void CarregarVersaoDriver1_0_1_37()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Configuracoes ADD DuasDigitais Number(1);");
            _script.Append("UPDATE Configuracoes set DuasDigitais = 1;");
            _script.Append("ALTER TABLE Rep ADD SenhaEmpregado Varchar2(4) NULL;");

            this.ScriptDriver.Add("1.0.1.37", _script.ToString());
        }


        protected override void CarregarVersaoDriver1_0_1_42()
        {
            var _script = new StringBuilder();
            _script.Append("UPDATE Configuracoes set DuasDigitais = 1;");

            this.ScriptDriver.Add("1.0.1.42", _script.ToString());
        }


        /// <summary>
        /// Scripts-side counterpart of the first two statements of driver 1.0.1.37.
        /// </summary>
        protected override void CarregarVersao4_4_1_23()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Configuracoes ADD DuasDigitais Number(1);");
            _script.Append("UPDATE Configuracoes set DuasDigitais = 1;");

            this.Scripts.Add("4.4.1.23", _script.ToString());
        }

        /// <summary>
        /// Terminal types 33, 34 and 35, one piece each.
        /// </summary>
        protected override void CarregarVersao4_4_2_0()
        {
            var _script = new StringBuilder();

            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (33,'Inner Ponto 4 LFD');");
            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (34,'Inner Ponto 4 LC');");
            _script.Append(" INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (35,'Inner Ponto 4 LM');");

            this.Scripts.Add("4.4.2.0", _script.ToString());
        }

        /// <summary>
        /// Adds Cpf to both Empregado and LogEmpregados with the same Varchar2(14) size. Card
        /// format 15 uses the same mask as format 14 under another description.
        /// </summary>
        protected override void CarregarVersao4_4_2_2()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Empregado ADD (Cpf Varchar2(14) NULL);");
            _script.Append("ALTER TABLE LogEmpregados ADD (Cpf Varchar2(14) NULL);");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) ");
            _script.Append(" VALUES (15,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand Decimal'); ");
            
            this.Scripts.Add("4.4.2.2", _script.ToString());
        }

        /// <summary>
        /// Adds ConvencaoColetiva, up to 17 characters, to Empregador.
        /// </summary>
        protected override void CarregarVersao4_4_3_0()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Empregador ADD (ConvencaoColetiva Varchar2(17) NULL);");

            this.Scripts.Add("4.4.3.0", _script.ToString());
        }


        /// <summary>
        /// Adds GMTRepA, up to 3 characters, to Rep.
        /// </summary>
        protected override void CarregarVersao4_4_3_3()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Rep ADD (GMTRepA Varchar2(3) NULL);");

            this.Scripts.Add("4.4.3.3", _script.ToString());
        }


        protected  override void  CarregarVersaoDriver1_0_1_45()
        {
            var _script = new StringBuilder();

            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId, Descricao) VALUES (33, 'Inner Ponto 4 LFD');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId, Descricao) VALUES (34, 'Inner Ponto 4 LC');");
            _script.Append("INSERT INTO TipoTerminalMetaDado (terminalId, Descricao) VALUES (35, 'Inner Ponto 4 LM');");
            _script.Append("ALTER TABLE Empregado ADD Cpf varchar2(14);");
            _script.Append("ALTER TABLE LogEmpregados ADD Cpf varchar2(14);");
            _script.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (15, '00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand Decimal');");
            _script.Append("ALTER TABLE Empregador ADD ConvencaoColetiva varchar2(17);");
            _script.Append("ALTER TABLE Rep ADD GMTRepA varchar2(3);");

            this.ScriptDriver.Add("1.0.1.45", _script.ToString());
        }


        /// <summary>
        /// The same Empresa column as the first statement of 4.0.0.8.
        /// </summary>
        protected override void CarregarVersaoDriver1_0_2_00()
        {
            var _script = new StringBuilder();

            _script.Append(" Alter table Empregador add Empresa  Number(10)  NULL; ");

            this.ScriptDriver.Add("1.0.2.00", _script.ToString());
        }


        protected override void CarregarVersao4_5_0_0()
        {
            
        }

        protected override void CarregarVersao5_0_0_1()
        {
            var _script = new StringBuilder();
            _script.Append("ALTER TABLE Empregador MODIFY (CEI nvarchar2(14));");
            _script.Append("ALTER TABLE Rep ADD (VersaoFWCompleto nvarchar2(8) NULL);");


            this.Scripts.Add("5.0.0.1", _script.ToString());
        }

        /// <summary>
        /// Registers an empty script. The key exists, but RetornarScript returns "" just as for a
        /// missing key, and Atualiza sends one empty piece.
        /// </summary>
        protected override void CarregarVersao5_0_0_13()
        {
            var _script = new StringBuilder();

            this.Scripts.Add("5.0.0.13", _script.ToString());
        }

        protected override void CarregarVersao5_0_0_21()
        {
            var _script = new StringBuilder();

            this.Scripts.Add("5.0.0.21", _script.ToString());
            
        }

        /// <summary>
        /// Writes the version numbers into the Versao table from within the script, as one
        /// statement with no ';'.
        /// </summary>
        protected override void CarregarVersao5_0_1_0()
        {
            var _script = new StringBuilder();
            _script.Append("Update Versao set VersaoDB = '5.0.1.0', VersaoEXE = '5.0.1.0'");
            this.Scripts.Add("5.0.1.0", _script.ToString());
        }

        /// <summary>
        /// Builds the facial-reader schema: LeitorFacial, FacesEquipamento and FacesBase, each with
        /// a sequence and an insert trigger for its id. It then creates the lookup tables Processos
        /// and StatusProcesso with fixed rows, and ProcessosPendentes, which references
        /// LeitorFacial, Processos and StatusProcesso. Last, it adds facial columns to Rep,
        /// Configuracoes and Empregado.
        /// </summary>
        protected override void CarregarVersaoDriver2_0_1_00()
        {
            var _script = new StringBuilder();
            
            // Each sequence is created before the trigger that reads it.
            _script.Append("CREATE SEQUENCE LeitorFacialSeq "+
                           " START WITH 1 "+
                           " INCREMENT BY 1;");

            _script.Append("CREATE TABLE LeitorFacial ( "+
                           " idLeitorFacial NUMBER PRIMARY KEY, "+
                           " NumeroSerial VARCHAR2(40) NOT NULL UNIQUE, "+
                           " DataSincronizacao TIMESTAMP, "+
                           " Descricao VARCHAR2(20) UNIQUE); ");

            // Unlike the TemplatesSagem trigger, this one has no WHEN clause, so every insert gets
            // the next sequence value even when it supplies idLeitorFacial. Cut at the final ';',
            // the piece ends "FROM dual# END# ", which AtualizaDriver turns into "FROM dual; END;
            // ".
            _script.Append(" CREATE OR REPLACE TRIGGER LeitorFacialTrigger "+
                            " BEFORE INSERT ON LeitorFacial "+
                            " FOR EACH ROW "+
                            " BEGIN"+
                            " SELECT LeitorFacialSeq.NEXTVAL"+
                            " INTO :new.idLeitorFacial"+
                            " FROM dual#" +
                            " END# ;");

            _script.Append(" CREATE SEQUENCE FacesEquipamentoSeq"+
                            " START WITH 1"+
                            " INCREMENT BY 1;");

            // FacesEquipamento references LeitorFacial, so it comes after that table; FacesBase
            // below has no such foreign key.
            _script.Append(" CREATE TABLE FacesEquipamento ( "+
                            " idFaceEquipamento NUMBER PRIMARY KEY, "+
                            " idLeitorFacial NUMBER, "+
                            " idUsuario NUMBER, "+
                            " cartao VARCHAR2(16), "+
                            " nome VARCHAR2(50), "+
                            " biometriaFacial BLOB,  "+
                            " macOrigemProcesso VARCHAR2(17), "+
                            " admin NUMBER(1,0), "+
                            " selecionado NUMBER(1,0), "+
                            " FOREIGN KEY (idLeitorFacial) REFERENCES LeitorFacial(idLeitorFacial) "+
                            " );");

            _script.Append(" CREATE OR REPLACE TRIGGER FacesEquipamentoTrigger "+
                            " BEFORE INSERT ON FacesEquipamento "+
                            " FOR EACH ROW "+
                            " BEGIN "+
                            " SELECT FacesEquipamentoSeq.NEXTVAL"+
                            " INTO :new.idFaceEquipamento"+
                            " FROM dual# " +
                            " END#;");

            _script.Append(" CREATE SEQUENCE FacesBaseSeq"+
                            " START WITH 1"+
                            " INCREMENT BY 1;");

            _script.Append(" CREATE TABLE FacesBase ("+
                            " idFaceBase NUMBER PRIMARY KEY,"+
                            " idLeitorFacial NUMBER, "+
                            " idUsuario NUMBER, "+
                            " cartao VARCHAR2(16),  "+
                            " nome VARCHAR2(50), "+
                            " biometriaFacial BLOB, "+
                            " macOrigemProcesso VARCHAR2(17), "+
                            " admin NUMBER(1,0), "+
                            " selecionado NUMBER(1,0) "+
                            " );");

            _script.Append("CREATE OR REPLACE TRIGGER FacesBaseTrigger "+
                            " BEFORE INSERT ON FacesBase " +
                            " FOR EACH ROW  " +
                            " BEGIN   " +
                            " SELECT FacesBaseSeq.NEXTVAL" +
                            " INTO :new.idFaceBase" +
                            " FROM dual# " +
                            " END#; ");

            // Processos and StatusProcesso are created and filled before ProcessosPendentes, whose
            // foreign keys point at their ids: Processos 1 to 7, StatusProcesso 0 to 3.
            _script.Append(" CREATE TABLE Processos (" +
                            " id NUMBER PRIMARY KEY, Descricao NVARCHAR2(50)" +
                            " );");

            _script.Append("INSERT INTO Processos(ID, Descricao) VALUES (1, 'EnviarFaces'); ");
            _script.Append("INSERT INTO Processos(ID, Descricao) VALUES (2, 'ExcluirFaces'); ");
            _script.Append("INSERT INTO Processos(ID, Descricao) VALUES (3, 'ListarFaces'); ");
            _script.Append("INSERT INTO Processos(ID, Descricao) VALUES (4, 'ListarFacesBase'); ");
            _script.Append("INSERT INTO Processos(ID, Descricao) VALUES (5, 'ReceberFaces'); ");
            _script.Append("INSERT INTO Processos(ID, Descricao) VALUES (6, 'ListarFacesBaseSemFacial');");
            _script.Append("INSERT INTO Processos(ID, Descricao) VALUES (7, 'ListarFacesBaseVisitantes');");

            _script.Append("CREATE TABLE StatusProcesso " +
                           "(" +
                           "id NUMBER PRIMARY KEY, Status NVARCHAR2(255)" +
                           ");");

            _script.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (0, 'Criado');");
            _script.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (1, 'Processando');");
            _script.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (2, 'Finalizado');");
            _script.Append("INSERT INTO StatusProcesso(ID, Status) VALUES (3, 'Erro');");

            _script.Append("CREATE SEQUENCE ProcessosPendentesSeq" +
                           " START WITH 1" +
                           " INCREMENT BY 1;");

            // A ProcessosPendentes row may carry only idLeitorFacial, idProcesso and status values
            // that exist in their parent tables, or null.
            _script.Append("CREATE TABLE ProcessosPendentes ( " +
                        " id NUMBER PRIMARY KEY, " +
                        " idLeitorFacial NUMBER, " +
                        " idProcesso NUMBER, " +
                        " status NUMBER, " +
                        " descricaoFinalizacao NVARCHAR2(255), " +
                        " dataInicioProcessoPendente TIMESTAMP, " +
                        " dataFinalProcessoPendente TIMESTAMP, " +
                        " segundosMaximoEspera NUMBER, " +
                        " delay NUMBER, " +
                        " macOrigemProcesso VARCHAR2(17), " +
                        " ultimaComunicacao TIMESTAMP, " +
                        " FOREIGN KEY (idLeitorFacial) REFERENCES LeitorFacial(idLeitorFacial), " +
                        " FOREIGN KEY (idProcesso) REFERENCES Processos(id), " +
                        " FOREIGN KEY (status) REFERENCES StatusProcesso(id)" +
                        " );");

            _script.Append("CREATE OR REPLACE TRIGGER ProcessosPendentesTrigger "+
                            " BEFORE INSERT ON ProcessosPendentes "+
                            " FOR EACH ROW "+
                            " BEGIN "+
                            " SELECT ProcessosPendentesSeq.NEXTVAL"+
                            " INTO :new.id"+
                            " FROM dual# " +
                            "   END#;");

            // Oracle fills existing Rep rows with the default 0 when the column is added. No
            // LeitorFacial row gets id 0, because its trigger always takes the sequence value,
            // which starts at 1; Rep has no foreign key to LeitorFacial.
            _script.Append("ALTER TABLE Rep ADD idLeitorFacial NUMBER DEFAULT 0;");
            _script.Append("ALTER TABLE Configuracoes ADD portaLeitorFacial NUMBER;");
            // portaLeitorFacial is added without a default, so this UPDATE gives existing rows the
            // port value, while rows inserted later hold null.
            _script.Append("UPDATE Configuracoes SET portaLeitorFacial = 7792;");
            _script.Append("ALTER TABLE Empregado ADD dataFoto TIMESTAMP;");
            
            this.ScriptDriver.Add("2.0.1.00", _script.ToString());
        }

        protected override void CarregarVersaoDriver2_0_0_00()
        {
            var _script = new StringBuilder();
            _script.Append("ALTER TABLE Empregador MODIFY (CEI nvarchar2(14));");
            _script.Append("ALTER TABLE Rep ADD (VersaoFWCompleto nvarchar2(8) NULL);");


            this.ScriptDriver.Add("2.0.0.00", _script.ToString());
        }

        /// <summary>
        /// Through the SYSDATE default, existing Rep rows get a Datainiciorep equal to the moment
        /// the ALTER runs. The second statement writes the version into Versao from within the
        /// script.
        /// </summary>
        protected override void CarregarVersaoDriver2_0_3_12()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE Rep ADD Datainiciorep DATE DEFAULT SYSDATE;");
            _script.Append("UPDATE Versao SET VersaoDB = '2.0.3.12', VersaoEXE = '2.0.3.12'");

            this.ScriptDriver.Add("2.0.3.12", _script.ToString());
        }

        protected override void CarregarVersaoDriver2_0_4_00()
        {
            var _script = new StringBuilder();

            _script.Append("ALTER TABLE senior ADD ExclusaoCartaoSenior NUMBER(1) DEFAULT 0 NOT NULL;");
            _script.Append("ALTER TABLE TemplatesNitgen ADD DataHoraCadastroTemplate DATE DEFAULT SYSDATE NOT NULL;");
            _script.Append("ALTER TABLE TemplatesCama ADD DataHoraCadastroTemplate DATE DEFAULT SYSDATE NOT NULL;");
            _script.Append("ALTER TABLE TemplatesSagem ADD DataHoraCadastroTemplate DATE DEFAULT SYSDATE NOT NULL;");
            _script.Append("UPDATE Versao SET VersaoDB = '2.0.4.00', VersaoEXE = '2.0.4.00';");
            
            this.Scripts.Add("2.0.4.00", _script.ToString());
        }


        protected override void CarregarVersaoDriver2_0_4_02()
        {
            var _script = new StringBuilder();
            // The whole anonymous block is one piece: its inner semicolons are written as '&' for
            // Atualiza to restore, and the real ';' after "END&" ends it. upper() on both names
            // makes each match independent of letter case. The "--" lines reach Oracle as comments
            // inside the block.
            _script.Append(@"
                DECLARE
                    v_count NUMBER&
                BEGIN
                    -- Senior
                    SELECT COUNT(*) INTO v_count FROM user_tab_cols WHERE upper(table_name) = 'SENIOR' AND upper(column_name) = 'EXCLUSAOCARTAOSENIOR'&
                    IF v_count = 0 THEN
                        EXECUTE IMMEDIATE 'ALTER TABLE senior ADD ExclusaoCartaoSenior NUMBER(1) DEFAULT 0 NOT NULL'&
                    END IF&

                    -- TemplatesNitgen
                    SELECT COUNT(*) INTO v_count FROM user_tab_cols WHERE upper(table_name) = 'TEMPLATESNITGEN' AND upper(column_name) = 'DATAHORACADASTROTEMPLATE'&
                    IF v_count = 0 THEN
                        EXECUTE IMMEDIATE 'ALTER TABLE TemplatesNitgen ADD DataHoraCadastroTemplate DATE DEFAULT SYSDATE NOT NULL'&
                    END IF&

                    -- TemplatesCama
                    SELECT COUNT(*) INTO v_count FROM user_tab_cols WHERE upper(table_name) = 'TEMPLATESCAMA' AND upper(column_name) = 'DATAHORACADASTROTEMPLATE'&
                    IF v_count = 0 THEN
                        EXECUTE IMMEDIATE 'ALTER TABLE TemplatesCama ADD DataHoraCadastroTemplate DATE DEFAULT SYSDATE NOT NULL'&
                    END IF&

                    -- TemplatesSagem
                    SELECT COUNT(*) INTO v_count FROM user_tab_cols WHERE upper(table_name) = 'TEMPLATESSAGEM' AND upper(column_name) = 'DATAHORACADASTROTEMPLATE'&
                    IF v_count = 0 THEN
                        EXECUTE IMMEDIATE 'ALTER TABLE TemplatesSagem ADD DataHoraCadastroTemplate DATE DEFAULT SYSDATE NOT NULL'&
                    END IF&
                END&;
            ");
            // The whitespace after the block joins this UPDATE's piece, which runs after the
            // block. Its trailing ';' leaves an empty last piece.
            _script.Append("UPDATE Versao SET VersaoDB = '2.0.4.02', VersaoEXE = '2.0.4.02';");
            
            this.Scripts.Add("2.0.4.02", _script.ToString());
        }
        #endregion

        #endregion
    }
}
