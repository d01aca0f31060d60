/*
 * Builds, once per instance, a table of database upgrade scripts keyed by version string and runs
 * them against the database on request. The constructor fills Scripts by calling each per-version
 * loader in order. Each loader appends one or more Access SQL statements, separated by ';', under
 * its version key. Atualiza looks a key up through RetornarScript, splits the script on ';' and
 * runs each non-blank piece through the shared ConexaoDao provider. AtualizaVersao then records
 * the new version through the inherited helper. The Driver loaders and the driver update methods
 * mostly have empty bodies.
 */
using System.Collections.Generic;
using System.Data.Common;
using BrimeNo.GerenciadorRep.Da.Conexao;
using System.Text;
using System;

namespace BrimeNo.GerenciadorRep.Da.AtualizarBase
{
    /// <summary>
    /// Data Criação :21/11/2007
    /// Objetivo     :Implementar os metodos para versionar a bd em access
    /// Versão       :1.0.0.2
    /// </summary>
    public class AtualizaBaseAccess : AbstractAtualizarBase, IAtualizarBase
    {
        #region Construtor
        /// <summary>
        /// Carrega todos os Scripts
        /// </summary>
        public AtualizaBaseAccess()
        {
            // Scripts must exist before any loader runs, because every loader writes into it with
            // Dictionary.Add. Add throws on a repeated key, so the loaders the constructor calls
            // must each use a distinct key.
            Scripts = new Dictionary<string, string>();
            // ScriptDriver gets a new empty dictionary here; none of the loaders in this class add
            // to it.
            ScriptDriver = new System.Collections.Generic.Dictionary<string, string>();
            // The loaders only register script text here, so their order does not control
            // execution order; that is set by which keys the caller passes to Atualiza. Their
            // order still decides which Add fails first if two loaders share a key.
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
            CarregarVersao4_4_3_3();
            CarregarVersao4_5_0_0();
            CarregarVersao5_0_0_21();
            CarregarVersao5_0_1_0();
        }

        #endregion Construtor

        #region Implementação Metodos Abstratos

        protected override void CarregarVersao5_0_1_0()
        {
            StringBuilder str = new StringBuilder();
            str.Append("Update Versao set VersaoDB = '5.0.1.0', VersaoEXE = '5.0.1.0'");
            Scripts.Add(MUDANCA_VERSAO_5_0_1_0.ToString(), str.ToString());
        }

        /// <summary>
        /// Atualiza BD de acordo com a versao
        /// </summary>
        /// <param name="versao">versao para atualizar </param>
        public void Atualiza(string versao)
        {
            string[] vetor = RetornarScript(versao).Split(';');
            
            foreach (string comando in vetor)
            {
                // Skips the empty or whitespace-only pieces that a trailing ';' leaves. It also
                // skips the single "" produced when RetornarScript finds no script, so an unknown
                // version runs nothing.
                if (!comando.Trim().Equals(""))
                {
                    // Each piece gets its own command from the singleton connection's provider,
                    // and the using block disposes it after it runs. If a statement throws, the
                    // remaining pieces of the script are not run.
                    using (DbCommand cmd = ConexaoDao.getInstance().Provedor.Comando(comando))
                    {
                        ExecuteNonQuery(cmd);
                    }
                }
            }
        }

        /// <summary>
        /// Retorna o script a ser utilizado, de acordo com a versão
        /// </summary>
        /// <param name="versao">Versão do script a ser utilizado</param>
        public string RetornarScript(string versao)
        {
            // Any lookup failure returns "" instead of throwing. That covers a missing key
            // (KeyNotFoundException) and a null versao (ArgumentNullException). Callers cannot
            // tell "no such version" from "version with an empty script".
            try
            {
                return Scripts[versao];
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Builds three commands after splitting. The first adds Empresa to Empregador and the
        /// second creates RepsArquivo. The third adds a foreign key from RepsArquivo.RepID to Rep,
        /// so deleting a Rep row also deletes its RepsArquivo rows. The last statement has no
        /// trailing ';' and still runs as the final piece.
        /// </summary>
        protected override void CarregarVersao4_0_0_8()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" Alter table Empregador add Empresa INTEGER; ");
            str.Append(" Create Table RepsArquivo ");
            str.Append(" ( ");
            str.Append(" RepId INTEGER, ");
            str.Append(" ArquivoBilheteId INTEGER\t ");
            str.Append(" ); ");
            str.Append(" Alter Table RepsArquivo ");
            str.Append(" ADD Constraint FK_RepsArquivo ");
            str.Append(" FOREIGN KEY(RepID) ");
            str.Append(" REFERENCES Rep (RepID) ");
            str.Append(" ON DELETE CASCADE ");
            Scripts.Add(MUDANCA_VERSAO_4_0_0_8.ToString(), str.ToString());
        }

        /// <summary>
        /// Atualiza a versão da tabela de versões de acordo com a versão atual
        /// </summary>
        /// <param name="versao">Nova Versão</param>
        public void AtualizaVersao(string versao)
        {
            // Forwards to the inherited AtualizaVersaoBD_EXE. Callers typically run Atualiza
            // first, so the version is recorded after that version's script.
            AtualizaVersaoBD_EXE(versao);
        }

        /// <summary>
        /// Carrega a versão 1.0.1.7
        /// </summary>
        protected override void CarregarVersaoDriver1_0_1_7()
        {
        }
        /// <summary>
        /// Empty body, so calling AtualizaDriver or AtualizaVersaoDriver on this class changes
        /// nothing in the database.
        /// </summary>
        public void AtualizaDriver(string versao)
        {
        }

        public void AtualizaVersaoDriver(string versao)
        {
        }
        /// <summary>
        /// Removes template rows from both template tables whose EmpregadoId is 0.
        /// </summary>
        protected override void CarregarVersao4_0_0_10()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" Delete * From TemplatesNitgen where EmpregadoId = 0; ");
            str.Append(" Delete * From TemplatesCama where EmpregadoId = 0 ");
            Scripts.Add(MUDANCA_VERSAO_4_0_0_10.ToString(), str.ToString());
        }

        protected override void CarregarVersao4_1_0_0()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" INSERT INTO AjusteBiometrico (captura,filtro,ident,verif,descricao,timeout,dedoduplicado,identCama,timeOutCama) VALUES (1,1,9,6,'Nível Muito Alto',5,0,4,5) ");
            Scripts.Add(MUDANCA_VERSAO_4_1_0_0.ToString(), str.ToString());
        }
        protected override void CarregarVersao4_1_0_4()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 3')");
            Scripts.Add(MUDANCA_VERSAO_4_1_0_4.ToString(), str.ToString());
        }


        /// <summary>
        /// Runs five commands: four TipoTerminalMetaDado inserts, then an update that raises
        /// IdentCama to 5 on the row from 4.1.0.0. Example: 4 becomes 5 for descricao 'Nível Muito
        /// Alto'. The update matches by description text, so a renamed row would be skipped.
        /// </summary>
        protected override void CarregarVersao4_2_0_4()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inova 3 Bio Prox');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inova 3 Bio Barras');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner 373 LFD');");
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner 373 LC');");
            str.Append(" UPDATE AjusteBiometrico SET IdentCama = 5 where descricao = 'Nível Muito Alto'" );
            Scripts.Add(MUDANCA_VERSAO_4_2_0_4.ToString(), str.ToString());
        }

        /// <summary>
        /// Fills only rows whose FormatoCartaoPadraoLivre is NULL or ''. They get the
        /// sixteen-position default pattern and FormatoCartaoId = 0; rows that already hold a
        /// pattern are left unchanged.
        /// </summary>
        protected override void CarregarVersao4_2_0_9()
        {
            StringBuilder str = new StringBuilder();
            str.Append("UPDATE ConfiguracaoGeral SET  FormatoCartaoPadraoLivre = '01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16' , FormatoCartaoId = 0  where FormatoCartaoPadraoLivre is null or FormatoCartaoPadraoLivre = ''");
            Scripts.Add(MUDANCA_VERSAO_4_2_0_9.ToString(), str.ToString());
        }

        /// <summary>
        /// Adds three nullable text columns to ArquivoAFD and envioNSR to REP. The closing UPDATE
        /// must follow its ALTER, because envioNSR does not exist before it. The UPDATE sets 0 on
        /// every existing REP row, since the column starts as NULL.
        /// </summary>
        protected override void CarregarVersao4_2_0_10()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE ArquivoAFD ADD COLUMN urlServidor Text(50) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD COLUMN usuarioServidor TEXT(20) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD COLUMN senhaServidor TEXT(20) NULL;");

            str.Append("ALTER TABLE REP ADD envioNSR INTEGER NULL; ");
            str.Append(" UPDATE REP SET envioNSR = 0; ");

            Scripts.Add(MUDANCA_VERSAO_4_2_0_10.ToString(), str.ToString());
        }

        protected override void CarregarVersaoDriver1_0_1_9()
        {

        }

        protected override void CarregarVersao4_2_0_21()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE ArquivoAFD ALTER COLUMN urlServidor TEXT(80) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ALTER COLUMN usuarioServidor TEXT(50) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ALTER COLUMN senhaServidor TEXT(50) NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD COLUMN tokenAtual Memo NULL;");
            str.Append("ALTER TABLE ArquivoAFD ADD COLUMN urlColeta TEXT(80) NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_2_0_21.ToString(), str.ToString());
        }

        /// <summary>
        /// Single statement adding CartaoSemEmpregado with a default of 0 to TemplatesCama.
        /// </summary>
        protected override void CarregarVersao4_2_0_25()
        {
             StringBuilder str = new StringBuilder();
             str.Append("alter table TemplatesCama ADD COLUMN CartaoSemEmpregado DECIMAL Default 0");
             Scripts.Add(MUDANCA_VERSAO_4_2_0_25.ToString(), str.ToString());
        }

        /// <summary>
        /// Statement order matters in this script. The first UPDATE renames 'Nível Médio' to 'Nível
        /// Médio (Recomendado)' so that a later UPDATE can match the new name. Likewise, the five
        /// AjusteBiometrico ALTERs must run before the UPDATEs that fill those columns for the
        /// three levels. The rest creates TemplatesSagem and ConfiguracaoBarras20 and inserts
        /// terminal types with fixed ids 26 and 27. It also inserts card formats 10 to 13 and adds
        /// columns to Rep, ConfiguracaoBio and Empregado.
        /// </summary>
        protected override void CarregarVersao4_4_0_0()
        {
            StringBuilder str = new StringBuilder();
           str.Append("UPDATE AjusteBiometrico SET descricao = 'Nível Médio (Recomendado)' " +
            "where descricao = 'Nível Médio';" +
            "CREATE TABLE [TemplatesSagem] " +
            "( [templatesId] AUTOINCREMENT, " +
            " [senha] TEXT(50), " +
            " [EmpregadorId] INTEGER DEFAULT 0, " +
            " [TipoTemplate] INTEGER DEFAULT 0, " +
            " [template1] MEMO, " +
            " [template2] MEMO, " +
            " [InfoNivelSeguranca] INTEGER DEFAULT 0, " +
            " [NivelSeguranca] INTEGER DEFAULT 0 ," +
            " [EmpregadoId] INTEGER DEFAULT 0," +
            " [CartaoSemEmpregado] INTEGER DEFAULT 0 ); " +
            "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (26,'Inner Rep Plus LM'); " +
            "INSERT INTO TipoTerminalMetaDado (terminalId,Descricao) VALUES (27,'Inner Rep Plus LM Demonstração'); " +
            "Alter Table AjusteBiometrico " +
            " ADD COLUMN indentSagem integer; " +
            "Alter Table AjusteBiometrico " +
            " ADD COLUMN VerifSagem integer; " +
            "Alter Table AjusteBiometrico " +
            " ADD COLUMN TimeoutSagem integer; " +
            "Alter Table AjusteBiometrico " +
            " ADD COLUMN DedoDuplicadoSagem integer; " +
            "Alter Table AjusteBiometrico " +
            " ADD COLUMN AdvancedMadchine integer; " +
            "Update AjusteBiometrico Set indentSagem = 5, VerifSagem = 5,TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0" +
            " where descricao = 'Nível Médio (Recomendado)';" +
            "Update AjusteBiometrico Set indentSagem = 6, VerifSagem = 6,TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 0" +
            " where descricao = 'Nível Alto';" +
            "Update AjusteBiometrico Set indentSagem = 7, VerifSagem = 7,TimeoutSagem = 7, DedoDuplicadoSagem = 0, AdvancedMadchine = 1" +
            " where descricao = 'Nível Muito Alto';" +
            "CREATE TABLE [ConfiguracaoBarras20] " +
            "(   [RepId] INTEGER, " +
            " [ConfiguracaoBarras20] YESNO, " +
            " [tab1DigitosLidos] TEXT(50), " +
            " [tab1QtdDigitos] INTEGER, " +
            " [tab1TipoCartao] INTEGER, " +
            " [tab2DigitosLiDos] TEXT(50), " +
            " [tab2QtdDigitos] INTEGER, " +
            " [tab2TipoCartao] INTEGER, " +
            " [tab3DigitosLidos] TEXT(50)," +
            " [tab3QtdDigitos] INTEGER," +
            " [tab3tipoCartao] INTEGER) ;" +
            "INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) " +
            " VALUES (10,'01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'); " +
            "INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) " +
            " VALUES (11,'00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'); " +
            "INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) " +
            " VALUES (12,'00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'); " +
            "INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) " +
            " VALUES (13,'00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'); " +
            "ALTER TABLE Rep ADD COLUMN portaNuvem Integer NULL;" +
            "ALTER TABLE Rep ADD COLUMN intervaloNuvem Integer NULL;" +
            "ALTER TABLE Rep ADD COLUMN habilitaNuvem YESNO NULL;" +
            "Update Rep SET  habilitaNuvem = false, portaNuvem = 443,  intervaloNuvem = 0;" +
            "Alter Table ConfiguracaoBio " +
            " ADD COLUMN FFD integer; " +
            "Update ConfiguracaoBio SET  FFD = 0;" +
            "ALTER TABLE Empregado ADD COLUMN duplaVerificacao YESNO NULL;");
            // Rep rows get habilitaNuvem = false, portaNuvem = 443 and intervaloNuvem = 0.
            // ConfiguracaoBio rows get FFD = 0, so no existing row keeps NULL in those columns.
            Scripts.Add(MUDANCA_VERSAO_4_4_0_0.ToString(), str.ToString());
        }

        /// <summary>
        /// Two inserts with descricao only, so any other column keeps the table's default.
        /// </summary>
        protected override void CarregarVersao4_4_0_10()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 LM'); " +
                       "INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 LFD'); ");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_10.ToString(), str.ToString());
        }
        protected override void CarregarVersao4_4_0_15()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 373 LM'); " +
                       "INSERT INTO TipoTerminalMetaDado (descricao) VALUES ('Inova 4 373 LFD') ");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_15.ToString(), str.ToString());
        }
        protected override void CarregarVersao4_4_0_17()
        {
            StringBuilder str = new StringBuilder();
            // Changes Empregado.Teclado to Decimal(18,0) NOT NULL with default 0. That can fail if
            // existing rows hold NULL in Teclado.
            str.Append("ALTER TABLE Empregado ALTER COLUMN Teclado Decimal(18,0)  NOT NULL default 0 ");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_17.ToString(), str.ToString());
        }
        
        protected override void CarregarVersao4_4_0_25()
        {
            StringBuilder str = new StringBuilder();
            // Pads an 11-character PIS with a leading '0' to 12 characters. Example: '12345678901'
            // becomes '012345678901'. Values of any other length are left unchanged, and
            // re-running the script does not pad again, because LEN is then 12.
            str.Append("UPDATE empregado SET pis = ('0'+ pis) WHERE LEN(pis) = 11");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_25.ToString(), str.ToString());
        }
        protected override void CarregarVersao4_4_0_26()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner 373 LM');");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_26.ToString(), str.ToString());
        }
        
        protected override void CarregarVersao4_4_0_33()
        {
            StringBuilder str = new StringBuilder();
            // Each of the YESNO additions here and below is followed by an UPDATE. It gives
            // existing rows an explicit value, here TRUE for ValidaPis, instead of NULL.
            str.Append("ALTER TABLE Configuracoes ADD ValidaPis YESNO NULL;");
            str.Append("UPDATE Configuracoes set ValidaPis = TRUE;");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_33.ToString(), str.ToString());
        }
        protected override void CarregarVersao4_4_0_34()
        {
        }
        protected override void CarregarVersao4_4_0_43()
        {                       
            StringBuilder str = new StringBuilder();
            // Inserts card format 14 and adds ImportarFormatoWiegandDec, initialised to FALSE on
            // all existing Configuracoes rows.
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) " +
            " VALUES (14,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (Decimal)'); " +
            "ALTER TABLE Configuracoes ADD ImportarFormatoWiegandDec YESNO NULL;" +
            "UPDATE Configuracoes set ImportarFormatoWiegandDec = FALSE;");
            Scripts.Add(MUDANCA_VERSAO_4_4_0_43.ToString(), str.ToString());
        }
        protected override void CarregarVersao4_4_1_0()
        {                       
            StringBuilder str = new StringBuilder();
            // Adds CartaoSemEmpregado to TemplatesREPAtualizado and GerarLog to ColetaAutomatica,
            // setting GerarLog to FALSE on existing rows.
            str.Append("alter table TemplatesREPAtualizado ADD COLUMN CartaoSemEmpregado DECIMAL Default 0;");
            str.Append("ALTER TABLE ColetaAutomatica ADD GerarLog YESNO NULL;");
            str.Append("UPDATE ColetaAutomatica set GerarLog = FALSE;");
            Scripts.Add(MUDANCA_VERSAO_4_4_1_0.ToString(), str.ToString());
        }
        
        protected override void CarregarVersao4_4_1_16()
        {                       
            StringBuilder str = new StringBuilder();
            // Adds AceitoTermo (set FALSE) to Configuracoes and adds tokenAtual to ArquivoAFD as a
            // nullable Memo column.
            str.Append("ALTER TABLE Configuracoes ADD AceitoTermo YESNO NULL;");
            str.Append("UPDATE Configuracoes set AceitoTermo = FALSE;");
            str.Append("ALTER TABLE ArquivoAFD ADD COLUMN tokenAtual Memo NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_4_1_16.ToString(), str.ToString());
        }
        
        /// <summary>
        /// These Driver overrides have empty bodies and add nothing to Scripts.
        /// </summary>
        protected override void CarregarVersaoDriver1_0_1_13()
        {
        }
        
        protected override void CarregarVersaoDriver1_0_1_18()
        {
        }
        
        protected override void CarregarVersaoDriver1_0_1_25()
        {
        }
        
        protected override void CarregarVersaoDriver1_0_1_26()
        {
        }
        
        protected override void CarregarVersaoDriver1_0_1_29()
        {
        }
        
        protected override void CarregarVersaoDriver1_0_1_34()
        {
        }
        
        protected override void CarregarVersaoDriver1_0_1_37()
        {
        }
        
        protected override void CarregarVersaoDriver1_0_1_42()
        {
        }
        protected override void CarregarVersao4_4_1_23()
        {                       
            StringBuilder str = new StringBuilder();
            // New DuasDigitais column on Configuracoes; existing rows are switched on (True).
            str.Append("ALTER TABLE Configuracoes ADD DuasDigitais YESNO NULL;");
            str.Append("UPDATE Configuracoes set DuasDigitais = True;");
            Scripts.Add(MUDANCA_VERSAO_4_4_1_23.ToString(), str.ToString());
        }
        protected override void CarregarVersao4_4_2_0()
        {
            StringBuilder str = new StringBuilder();
            str.Append("INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner Ponto 4 LFD');" +
            "INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner Ponto 4 LC');" +
            "INSERT INTO TipoTerminalMetaDado (Descricao) VALUES ('Inner Ponto 4 LM');"); 
            Scripts.Add(MUDANCA_VERSAO_4_4_2_0.ToString(), str.ToString());
        }

        protected override void CarregarVersao4_4_2_2()
        {
            StringBuilder str = new StringBuilder();
            // Adds a 14-character Cpf column to Empregado and LogEmpregados. It also inserts card
            // format 15, with the same pattern as format 14 under another description.
            str.Append("ALTER TABLE Empregado ADD COLUMN Cpf TEXT(14) NULL;");
            str.Append("ALTER TABLE LogEmpregados ADD COLUMN Cpf TEXT(14) NULL;");
            str.Append("INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) " +
            " VALUES (15,'00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand Decimal'); ");
            Scripts.Add(MUDANCA_VERSAO_4_4_2_2.ToString(), str.ToString());
        }

        protected override void CarregarVersao4_4_3_0()
        {
            StringBuilder str = new StringBuilder();
            // Adds ConvencaoColetiva (17 chars) to Empregador and GMTRepA (3 chars) to Rep.
            str.Append("ALTER TABLE Empregador ADD COLUMN ConvencaoColetiva TEXT(17) NULL;");
            str.Append("ALTER TABLE Rep ADD COLUMN GMTRepA TEXT(3) NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_4_3_0.ToString(), str.ToString());
        }
        /// <summary>
        /// Empty body, so no script is registered for this version. Unless another loader uses the
        /// same key, Atualiza for it runs nothing through RetornarScript's "" path.
        /// </summary>
        protected override void CarregarVersao4_4_3_3()
        {

        }
        protected override void CarregarVersaoDriver1_0_1_45()
        {
        }

        protected override void CarregarVersaoDriver1_0_2_00()
        {
            StringBuilder str = new StringBuilder();
            str.Append(" Alter table Empregador add Empresa INTEGER; ");
            // The key is added as is, without ToString, unlike the CarregarVersao loaders.
            Scripts.Add(MUDANCA_VERSAO_DRIVER_1_0_2_00, str.ToString());
        }

        protected override void CarregarVersao4_5_0_0()
        {
            StringBuilder str = new StringBuilder();
            // Widens Empregador.Cei to 14 characters and adds VersaoFWCompleto (8 chars) to Rep.
            str.Append("ALTER TABLE Empregador ALTER COLUMN Cei TEXT(14);");
            str.Append("ALTER TABLE Rep ADD COLUMN VersaoFWCompleto TEXT(8) NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_5_0_0.ToString(), str.ToString());
        }

        protected override void CarregarVersao5_0_0_1()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE Empregador ALTER COLUMN Cei TEXT(14);");
            str.Append("ALTER TABLE Rep ADD COLUMN VersaoFWCompleto TEXT(8) NULL;");
            Scripts.Add(MUDANCA_VERSAO_4_5_0_0.ToString(), str.ToString());
        }

        protected override void CarregarVersaoDriver2_0_0_00()
        {
            StringBuilder str = new StringBuilder();
            // Registers an empty script, so a lookup of this key succeeds but Atualiza runs no
            // command.
            Scripts.Add(MUDANCA_VERSAO_5_0_0_13.ToString(), str.ToString());
        }

        protected override void CarregarVersaoDriver2_0_1_00()
        {
        }

        protected override void CarregarVersao5_0_0_13()
        {
        }

        protected override void CarregarVersao5_0_0_21()
        {
            StringBuilder str = new StringBuilder();
            // Registers an empty script for 5.0.0.21. The version is known to RetornarScript, but
            // the database schema is unchanged.
            Scripts.Add(MUDANCA_VERSAO_5_0_0_21.ToString(), str.ToString());
        }

        protected override void CarregarVersaoDriver2_0_3_12()
        {
            StringBuilder str = new StringBuilder();
            // Datainiciorep defaults to Now() for rows added later.
            str.Append("ALTER TABLE Rep ADD COLUMN Datainiciorep DATETIME DEFAULT Now();");
            // The same constant is used as the dictionary key and as the text written to VersaoDB
            // and VersaoEXE, so the recorded version always equals the key that ran.
            str.Append("UPDATE Versao SET VersaoDB = '"+ MUDANCA_VERSAO_DRIVER_2_0_3_12 + "', VersaoEXE = '"+ MUDANCA_VERSAO_DRIVER_2_0_3_12 + "'");
            Scripts.Add(MUDANCA_VERSAO_DRIVER_2_0_3_12, str.ToString());
        }

        protected override void CarregarVersaoDriver2_0_4_00()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ALTER TABLE TemplatesNitgen ADD COLUMN DataHoraCadastroTemplate DATETIME DEFAULT NOW();");
            str.Append("ALTER TABLE TemplatesCama ADD COLUMN DataHoraCadastroTemplate DATETIME DEFAULT NOW();");
            str.Append("ALTER TABLE TemplatesSagem ADD COLUMN DataHoraCadastroTemplate DATETIME DEFAULT NOW();");
            str.Append("UPDATE Versao SET VersaoDB = '"+ MUDANCA_VERSAO_DRIVER_2_0_4_00 + "', VersaoEXE = '"+ MUDANCA_VERSAO_DRIVER_2_0_4_00 + "';");
            Scripts.Add(MUDANCA_VERSAO_DRIVER_2_0_4_00, str.ToString());
        }

        protected override void CarregarVersaoDriver2_0_4_02()
        {
        }
    }
        #endregion
}
