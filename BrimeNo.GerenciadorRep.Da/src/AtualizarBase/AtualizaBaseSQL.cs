/*
 * Holds the T-SQL schema and data steps for each version, kept in two dictionaries keyed by
 * version string: Scripts for application versions and ScriptDriver for driver versions. The
 * constructor fills both through the CarregarVersao overrides. Atualiza and AtualizaDriver then
 * look a version up and run its script one statement at a time on the shared ConexaoDao provider.
 * A version with no entry runs nothing and raises no error. AtualizaVersao and
 * AtualizaVersaoDriver both pass the version to the same inherited AtualizaVersaoBD_EXE.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using BrimeNo.GerenciadorRep.Da.Conexao;

namespace BrimeNo.GerenciadorRep.Da.AtualizarBase
{
    /// <summary>
    /// SQL Server twin of AtualizaBaseAccess: the same version steps written in T-SQL. Driver
    /// steps are kept in ScriptDriver and run by AtualizaDriver.
    /// </summary>
    public class AtualizaBaseSQL : AbstractAtualizarBase, IAtualizarBase
    {
        /// <summary>
        /// Both dictionaries must exist before the loaders run, because every loader writes into
        /// one of them with Add. Each loader is called once. A second call for the same version
        /// would throw ArgumentException, since Dictionary.Add rejects a duplicate key. The
        /// overrides with empty bodies are not called here and register nothing.
        /// </summary>
        public AtualizaBaseSQL()
        {
            Scripts = new Dictionary<string, string>();
            ScriptDriver = new Dictionary<string, string>();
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
            CarregarVersao4_4_0_17();
            CarregarVersao4_4_0_25();
            CarregarVersao4_4_0_26();
            CarregarVersao4_4_0_33();
            CarregarVersao4_4_0_43();
            CarregarVersao4_4_1_0();
            CarregarVersao4_4_1_16();
            CarregarVersao4_4_1_23();
            CarregarVersao4_4_2_0();
            CarregarVersao4_4_2_2();
            CarregarVersao4_4_3_0();
            CarregarVersao4_5_0_0();
            CarregarVersao5_0_0_21();
            CarregarVersao5_0_1_0();
            CarregarVersaoDriver1_0_2_00();
            CarregarVersaoDriver2_0_3_12();
            CarregarVersaoDriver2_0_4_00();
        }

        /// <summary>
        /// An unknown version gets "" from RetornarScript, and Executar runs no command for "", so
        /// nothing reaches the database.
        /// </summary>
        public void Atualiza(string versao)
        {
            Executar(RetornarScript(versao));
        }

        /// <summary>
        /// Looks the version up in ScriptDriver only. A version that has no driver entry is skipped
        /// without any exception.
        /// </summary>
        public void AtualizaDriver(string versao)
        {
            string script;
            if (ScriptDriver.TryGetValue(versao, out script))
                Executar(script);
        }

        /// <summary>
        /// Runs each statement of the script (separated by ';') as its own command.
        /// </summary>
        private void Executar(string script)
        {
            // Example: "A; B; " splits into "A", " B" and " ". A and B run, and the blank piece is
            // skipped. A last statement with no trailing ';' still runs as the final piece.
            // Because each piece is its own command, an UPDATE can refer to a column that the
            // ALTER just before it added.
            foreach (string comando in script.Split(';'))
            {
                if (!comando.Trim().Equals(""))
                {
                    // A command is created and disposed for each statement. If one statement
                    // throws, the exception leaves Executar and the later statements do not run.
                    // Nothing here rolls back the statements that already ran.
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(comando))
                    {
                        ExecuteNonQuery(cmd);
                    }
                }
            }
        }

        /// <summary>
        /// Returns "" rather than null for a missing version, so callers can pass the result
        /// straight to Executar.
        /// </summary>
        public string RetornarScript(string versao)
        {
            string script;
            return Scripts.TryGetValue(versao, out script) ? script : "";
        }

        public void AtualizaVersao(string versao)
        {
            AtualizaVersaoBD_EXE(versao);
        }

        public void AtualizaVersaoDriver(string versao)
        {
            AtualizaVersaoBD_EXE(versao);
        }

        /// <summary>
        /// The foreign key is declared ON DELETE CASCADE, so deleting a Rep row also deletes its
        /// RepsArquivo rows.
        /// </summary>
        protected override void CarregarVersao4_0_0_8()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" ALTER TABLE Empregador ADD Empresa INT; ");
            str.Append(" CREATE TABLE RepsArquivo (RepId INT, ArquivoBilheteId INT); ");
            str.Append(" ALTER TABLE RepsArquivo ADD CONSTRAINT FK_RepsArquivo FOREIGN KEY (RepID) REFERENCES Rep (RepID) ON DELETE CASCADE ");
            Scripts.Add(MUDANCA_VERSAO_4_0_0_8, str.ToString());
        }

        protected override void CarregarVersao4_0_0_10()
        {
            StringBuilder str = new StringBuilder();
            // Removes template rows that belong to no employee, meaning EmpregadoId = 0, from both
            // template tables.
            str.Append(" DELETE FROM TemplatesNitgen WHERE EmpregadoId = 0; ");
            str.Append(" DELETE FROM TemplatesCama WHERE EmpregadoId = 0 ");
            Scripts.Add(MUDANCA_VERSAO_4_0_0_10, str.ToString());
        }

        protected override void CarregarVersao4_1_0_0()
        {
            // Adds the top biometric level, with IdentCama = 4. A later version changes that
            // value.
            Scripts.Add(MUDANCA_VERSAO_4_1_0_0, " INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao,timeout,dedoduplicado,identCama,timeOutCama) VALUES (1,1,9,6,'Nível Muito Alto',5,0,4,5) ");
        }

        protected override void CarregarVersao4_1_0_4()
        {
            // No terminalId is given, so the table assigns the id of the new row.
            Scripts.Add(MUDANCA_VERSAO_4_1_0_4, "INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 3')");
        }

        protected override void CarregarVersao4_2_0_4()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inova 3 Bio Prox');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inova 3 Bio Barras');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner 373 LFD');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner 373 LC');");
            // Raises IdentCama for the top level from the 4 inserted in 4_1_0_0 to 5.
            str.Append(" UPDATE AjusteBiometrico SET IdentCama = 5 where descricao = 'Nível Muito Alto'");
            Scripts.Add(MUDANCA_VERSAO_4_2_0_4, str.ToString());
        }

        protected override void CarregarVersao4_2_0_9()
        {
            // Only rows whose format is null or empty get the default sixteen-position format with
            // FormatoCartaoId 0. Rows that already have a format keep it.
            Scripts.Add(MUDANCA_VERSAO_4_2_0_9, "UPDATE ConfiguracaoGeral SET FormatoCartaoPadraoLivre = '01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', FormatoCartaoId = 0 where FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = ''");
        }

        protected override void CarregarVersao4_2_0_10()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE ArquivoAFD ADD urlServidor VARCHAR(50) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD usuarioServidor VARCHAR(20) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD senhaServidor VARCHAR(20) NULL;");
            // The new column must exist before the UPDATE that follows sets existing REP rows to
            // 0.
            str.Append("ALTER TABLE REP ADD envioNSR INT NULL; ");
            str.Append(" UPDATE REP SET envioNSR = 0; ");
            Scripts.Add(MUDANCA_VERSAO_4_2_0_10, str.ToString());
        }

        protected override void CarregarVersao4_2_0_21()
        {
            StringBuilder str = new StringBuilder();
            // Widens the three columns that were added in 4_2_0_10, and adds two new ones.
            str.Append("ALTER TABLE ArquivoAFD ALTER COLUMN urlServidor VARCHAR(80) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ALTER COLUMN usuarioServidor VARCHAR(50) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ALTER COLUMN senhaServidor VARCHAR(50) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD tokenAtual VARCHAR(MAX) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD urlColeta VARCHAR(80) NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_2_0_21, str.ToString());
        }

        protected override void CarregarVersao4_2_0_25()
        {
            Scripts.Add(MUDANCA_VERSAO_4_2_0_25, "ALTER TABLE TemplatesCama ADD CartaoSemEmpregado DECIMAL(18,0) DEFAULT 0");
        }

        protected override void CarregarVersao4_4_0_0()
        {
            StringBuilder str = new StringBuilder();
            // The rename must run first. The later UPDATEs match on the new description 'Nível
            // Médio (Recomendado)'.
            str.Append("UPDATE AjusteBiometrico SET descricao = 'Nível Médio (Recomendado)' where descricao = 'Nível Médio';");
            // The CREATE TABLE is spread over three Appends, and only the last one ends in ';'.
            // The whole statement therefore stays one piece when Executar splits the script.
            str.Append("CREATE TABLE TemplatesSagem (templatesId INT IDENTITY(1,1) NOT NULL, senha NVARCHAR(50) NULL, EmpregadorId INT DEFAULT 0, ");
            str.Append("TipoTemplate INT DEFAULT 0, template1 TEXT NULL, template2 TEXT NULL, InfoNivelSeguranca INT DEFAULT 0, ");
            str.Append("NivelSeguranca INT DEFAULT 0, EmpregadoId INT DEFAULT 0, CartaoSemEmpregado INT DEFAULT 0);");
            str.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (26,'Inner Rep Plus LM');");
            str.Append("INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (27,'Inner Rep Plus LM Demonstração');");
            str.Append("ALTER TABLE AjusteBiometrico ADD indentSagem INT;");
            str.Append("ALTER TABLE AjusteBiometrico ADD VerifSagem INT;");
            str.Append("ALTER TABLE AjusteBiometrico ADD TimeoutSagem INT;");
            str.Append("ALTER TABLE AjusteBiometrico ADD DedoDuplicadoSagem INT;");
            str.Append("ALTER TABLE AjusteBiometrico ADD AdvancedMadchine INT;");
            // Medium gets 5/5, high gets 6/6, and the top level gets 7/7. AdvancedMadchine is 1
            // only for the top level, and every level uses timeout 7.
            str.Append("UPDATE AjusteBiometrico SET indentSagem = 5, VerifSagem = 5, TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 where descricao = 'Nível Médio (Recomendado)';");
            str.Append("UPDATE AjusteBiometrico SET indentSagem = 6, VerifSagem = 6, TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0 where descricao = 'Nível Alto';");
            str.Append("UPDATE AjusteBiometrico SET indentSagem = 7, VerifSagem = 7, TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 1 where descricao = 'Nível Muito Alto';");
            str.Append("CREATE TABLE ConfiguracaoBarras20 (RepId INT, ConfiguracaoBarras20 BIT, tab1DigitosLidos NVARCHAR(50), tab1QtdDigitos INT, tab1TipoCartao INT, ");
            str.Append("tab2DigitosLiDos NVARCHAR(50), tab2QtdDigitos INT, tab2TipoCartao INT, tab3DigitosLidos NVARCHAR(50), tab3QtdDigitos INT, tab3tipoCartao INT);");
            // Explicit FormatoCartaoID values 10 to 13 are inserted, so these rows keep fixed ids.
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal');");
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)');");
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)');");
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)');");
            str.Append("ALTER TABLE Rep ADD portaNuvem INT NULL;");
            str.Append("ALTER TABLE Rep ADD intervaloNuvem INT NULL;");
            str.Append("ALTER TABLE Rep ADD habilitaNuvem BIT NULL;");
            // Runs after the three ALTERs and gives every existing Rep cloud disabled, port 443
            // and interval 0.
            str.Append("UPDATE Rep SET habilitaNuvem = 0, portaNuvem = 443, intervaloNuvem = 0;");
            str.Append("ALTER TABLE ConfiguracaoBio ADD FFD INT;");
            str.Append("UPDATE ConfiguracaoBio SET FFD = 0;");
            str.Append("ALTER TABLE Empregado ADD duplaVerificacao BIT NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_0, str.ToString());
        }

        protected override void CarregarVersao4_4_0_10()
        {
            Scripts.Add(MUDANCA_VERSAO_4_4_0_10, "INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 LM'); INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 LFD'); ");
        }

        protected override void CarregarVersao4_4_0_15()
        {
            Scripts.Add(MUDANCA_VERSAO_4_4_0_15, "INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 373 LM'); INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 373 LFD') ");
        }

        protected override void CarregarVersao4_4_0_17()
        {
            // Succeeds only if no existing Empregado row has a null Teclado.
            Scripts.Add(MUDANCA_VERSAO_4_4_0_17, "ALTER TABLE Empregado ALTER COLUMN Teclado DECIMAL(18,0) NOT NULL");
        }

        protected override void CarregarVersao4_4_0_25()
        {
            // Prefixes a zero to 11-character PIS values, so '12345678901' becomes '012345678901'.
            // Values of any other length are untouched. Running it again changes nothing, because
            // the padded values are now 12 characters.
            Scripts.Add(MUDANCA_VERSAO_4_4_0_25, "UPDATE empregado SET pis = ('0'+ pis) WHERE LEN(pis) = 11");
        }

        protected override void CarregarVersao4_4_0_26()
        {
            Scripts.Add(MUDANCA_VERSAO_4_4_0_26, "INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner 373 LM');");
        }

        protected override void CarregarVersao4_4_0_33()
        {
            // Adds the flag and turns it on for every existing Configuracoes row.
            Scripts.Add(MUDANCA_VERSAO_4_4_0_33, "ALTER TABLE Configuracoes ADD ValidaPis BIT NULL;UPDATE Configuracoes set ValidaPis = 1;");
        }

        /// <summary>
        /// Empty body: no script is registered for this version.
        /// </summary>
        protected override void CarregarVersao4_4_0_34()
        {
        }

        protected override void CarregarVersao4_4_0_43()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (14,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (Decimal)');");
            str.Append("ALTER TABLE Configuracoes ADD ImportarFormatoWiegandDec BIT NULL;");
            // The new import flag starts off (0) for existing rows.
            str.Append("UPDATE Configuracoes set ImportarFormatoWiegandDec = 0;");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_43, str.ToString());
        }

        protected override void CarregarVersao4_4_1_0()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE TemplatesREPAtualizado ADD CartaoSemEmpregado DECIMAL(18,0) DEFAULT 0;");
            str.Append("ALTER TABLE ColetaAutomatica ADD GerarLog BIT NULL;");
            str.Append("UPDATE ColetaAutomatica set GerarLog = 0;");
            Scripts.Add(MUDANCA_VERSAO_4_4_1_0, str.ToString());
        }

        protected override void CarregarVersao4_4_1_16()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE Configuracoes ADD AceitoTermo BIT NULL;");
            // Existing rows start with AceitoTermo = 0.
            str.Append("UPDATE Configuracoes set AceitoTermo = 0;");
            str.Append("ALTER TABLE ArquivoAFD ADD tokenAtual VARCHAR(MAX) NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_4_1_16, str.ToString());
        }

        protected override void CarregarVersao4_4_1_23()
        {
            // Unlike the flags above, DuasDigitais starts on (1).
            Scripts.Add(MUDANCA_VERSAO_4_4_1_23, "ALTER TABLE Configuracoes ADD DuasDigitais BIT NULL;UPDATE Configuracoes set DuasDigitais = 1;");
        }

        protected override void CarregarVersao4_4_2_0()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner Ponto 4 LFD');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner Ponto 4 LC');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner Ponto 4 LM');");
            Scripts.Add(MUDANCA_VERSAO_4_4_2_0, str.ToString());
        }

        protected override void CarregarVersao4_4_2_2()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE Empregado ADD Cpf VARCHAR(14) NULL;");
            str.Append("ALTER TABLE LogEmpregados ADD Cpf VARCHAR(14) NULL;");
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES (15,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand Decimal'); ");
            Scripts.Add(MUDANCA_VERSAO_4_4_2_2, str.ToString());
        }

        protected override void CarregarVersao4_4_3_0()
        {
            Scripts.Add(MUDANCA_VERSAO_4_4_3_0, "ALTER TABLE Empregador ADD ConvencaoColetiva VARCHAR(17) NULL;ALTER TABLE Rep ADD GMTRepA VARCHAR(3) NULL;");
        }

        protected override void CarregarVersao4_4_3_3()
        {
        }

        protected override void CarregarVersao4_5_0_0()
        {
            Scripts.Add(MUDANCA_VERSAO_4_5_0_0, "ALTER TABLE Empregador ALTER COLUMN Cei VARCHAR(14);ALTER TABLE Rep ADD VersaoFWCompleto VARCHAR(8) NULL;");
        }

        protected override void CarregarVersao5_0_0_1()
        {
        }

        protected override void CarregarVersao5_0_0_13()
        {
        }

        protected override void CarregarVersao5_0_0_21()
        {
            // Registers an empty script. RetornarScript finds an entry for this version, but
            // Atualiza runs no statement.
            Scripts.Add(MUDANCA_VERSAO_5_0_0_21, "");
        }

        protected override void CarregarVersao5_0_1_0()
        {
            // Writes the version row directly, with the version as a literal string.
            Scripts.Add(MUDANCA_VERSAO_5_0_1_0, "Update Versao set VersaoDB = '5.0.1.0', VersaoEXE = '5.0.1.0'");
        }

        /// <summary>
        /// These driver loaders have empty bodies and are not called by the constructor, so
        /// ScriptDriver gets no entry from them.
        /// </summary>
        protected override void CarregarVersaoDriver1_0_1_7() { }
        protected override void CarregarVersaoDriver1_0_1_9() { }
        protected override void CarregarVersaoDriver1_0_1_13() { }
        protected override void CarregarVersaoDriver1_0_1_18() { }
        protected override void CarregarVersaoDriver1_0_1_25() { }
        protected override void CarregarVersaoDriver1_0_1_26() { }
        protected override void CarregarVersaoDriver1_0_1_29() { }
        protected override void CarregarVersaoDriver1_0_1_34() { }
        protected override void CarregarVersaoDriver1_0_1_37() { }
        protected override void CarregarVersaoDriver1_0_1_42() { }
        protected override void CarregarVersaoDriver1_0_1_45() { }
        protected override void CarregarVersaoDriver2_0_0_00() { }
        protected override void CarregarVersaoDriver2_0_1_00() { }
        protected override void CarregarVersaoDriver2_0_4_02() { }

        protected override void CarregarVersaoDriver1_0_2_00()
        {
            ScriptDriver.Add(MUDANCA_VERSAO_DRIVER_1_0_2_00, " ALTER TABLE Empregador ADD Empresa INT; ");
        }

        protected override void CarregarVersaoDriver2_0_3_12()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE Rep ADD Datainiciorep DATETIME DEFAULT GETDATE();");
            // Uses the dictionary key constant for both VersaoDB and VersaoEXE, so the stored
            // version matches the key this script is filed under.
            str.Append("UPDATE Versao SET VersaoDB = '" + MUDANCA_VERSAO_DRIVER_2_0_3_12 + "', VersaoEXE = '" + MUDANCA_VERSAO_DRIVER_2_0_3_12 + "'");
            ScriptDriver.Add(MUDANCA_VERSAO_DRIVER_2_0_3_12, str.ToString());
        }

        protected override void CarregarVersaoDriver2_0_4_00()
        {
            StringBuilder str = new StringBuilder();
            // Each of the three template tables gets a registration timestamp that defaults to the
            // insert time. The version row is stamped afterwards, as the last statement.
            str.Append("ALTER TABLE TemplatesNitgen ADD DataHoraCadastroTemplate DATETIME DEFAULT GETDATE();");
            str.Append("ALTER TABLE TemplatesCama ADD DataHoraCadastroTemplate DATETIME DEFAULT GETDATE();");
            str.Append("ALTER TABLE TemplatesSagem ADD DataHoraCadastroTemplate DATETIME DEFAULT GETDATE();");
            str.Append("UPDATE Versao SET VersaoDB = '" + MUDANCA_VERSAO_DRIVER_2_0_4_00 + "', VersaoEXE = '" + MUDANCA_VERSAO_DRIVER_2_0_4_00 + "';");
            ScriptDriver.Add(MUDANCA_VERSAO_DRIVER_2_0_4_00, str.ToString());
        }
    }
}
