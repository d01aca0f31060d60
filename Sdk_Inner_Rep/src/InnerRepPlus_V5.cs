/*
 * Presents a COM-visible facade for a time-clock device. Definir* and Incluir* methods validate
 * input and keep it in private fields and lists. Enviar* and Solicitar* methods build a RepBio
 * from those fields, hand it to a library manager, attach handlers and then poll every 5 ms until
 * a handler moves _resultadoComunicacao off AGUARDANDO or a counter runs out. Handlers copy device
 * replies into fields and arrays that the Ler* getters expose, so each Solicitar call must come
 * before its getters. All operations share _resultadoComunicacao, countTempo and _tipoComando, so
 * overlapping calls overwrite each other's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using System.IO;
using static BrimeNo.Framework.Comunicacao.REPAFD;
using RepBase = BrimeNo.GerenciadorRep.Bi.Dominio.RepBase;
using RepBio = BrimeNo.GerenciadorRep.Bi.Dominio.RepBio;
using Empregador = BrimeNo.GerenciadorRep.Bi.Entidade.Empregador;
using System.Net;
using System.Runtime.InteropServices;

namespace Sdk_Inner_Rep
{
    /// <summary>
    /// Classe principal da SDK, é aqui que todas as operações são realizadas
    /// </summary>
    /// 
    [Guid("0F2A9828-CCA2-4BC7-981F-35614531C6CD")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InnerRepPlus_V5 : InnerRepPlus_V5Interface
    {
        #region Construtor e Variáveis

        /// <summary>
        /// Construtor da Classe principal
        /// </summary>
        public InnerRepPlus_V5()
        {
            // Field initializers run before this body, so the card-format dictionaries and entity
            // objects already exist when the initializer fills them. Dictionary.Add throws on a
            // duplicate key, so the defaults can be loaded only once per instance, and this is
            // that one call.
            InnerRepPlusV5Inicializa();
        }

        #endregion

        #region Constantes

        #region Sistema

        /// <summary>
        /// Tamanho da chave de comunicacao
        /// </summary>
        public const int TAMANHO_CHAVE_COMUNICACAO = 16;

        /// <summary>
        /// Tamanho do formato de cartao
        /// </summary>
        public const int TAMANHO_FORMATO_CARTAO = 47;

        /// <summary>
        ///  TimeOut de comunicacao com o Rep
        /// </summary>
        public const int TEMPO_ESPERA_ERRO = 10 * 1000;

        #endregion

        #region Structs

        /// <summary>
        /// Status de Leitura de um registro
        /// </summary>
        public enum StatusLeitura
        {
            /// <summary>
            /// These are the values LerStatusColeta returns. SolicitarRegistroNsr sets
            /// EM_ANDAMENTO. The collect handler sets FINALIZADA_COM_REGISTRO, including for the
            /// last record, or FINALIZADA_SEM_REGISTRO. configGerais_OnNotificarParaUsuario sets
            /// FALHA_DE_CONEXAO on an error. Numbering starts at 1, so the field's default of 0
            /// before any collect matches no member.
            /// </summary>
            EM_ANDAMENTO = 1,
            FINALIZADA_COM_REGISTRO = 2,
            FINALIZADA_COM_ULTIMO_REGISTRO = 3,
            FINALIZADA_SEM_REGISTRO = 4,
            FALHA_DE_CONEXAO = 5
        }

        /// <summary>
        /// Tipo de biometria
        /// </summary>
        public struct TipoBiometria
        {
            /// <summary>
            /// These int constants are the values of _tipoBiometria. Each Incluir*Bio method sets
            /// the family of its last accepted user, and InicializarListaBio resets the field to
            /// DESCONHECIDO. The device-info handler overwrites it with the model the device
            /// reports. GerenciamentoBio tests only for LM, which selects the Sagem template
            /// manager.
            /// </summary>
            public const int DESCONHECIDO = 0xFF;
            public const int LFD = 0;
            public const int LC = 1;
            public const int LM = 2;
        }

        /// <summary>
        /// Tipo de parametro de comunicacao
        /// </summary>
        public enum ParametrosComunicacao
        {
            /// <summary>
            /// These codes come from the communication validators and from the address checks in
            /// the REPClient validators. Those validators return these numbers and ConfigInnerRep
            /// codes through the same Int32, so a caller must know which method produced a value to
            /// read it correctly.
            /// </summary>
            SUCESSO = 0,
            ERRO_IP,
            ERRO_CHAVE_COMUNICACAO,
            ERRO_PORTA_COMUNICACAO,
            ERRO_MASCARA_REDE,
            ERRO_GATEWAY,
            ERRO_CPF_RESPONSAVEL,
            ERRO_DNS,
            ERRO_CARACTER_INVALIDO_HOST_DNS,
            ERRO_CARACTER_INVALIDO_NOME_REP,
            ERRO_NOME_REP_FORMADO_NUMEROS,
            ERRO_NOME_REP,
            ERRO_HOST
        }

        /// <summary>
        /// Tipo de resposta BIO
        /// </summary>
        public enum RespostaBio
        {
            /// <summary>
            /// The explicit values leave gaps: 8 is skipped before BIO_PARAMETRO_INVALIDO = 9, and
            /// the next value is 22. These codes cannot be treated as a dense range or used as
            /// array indexes.
            /// </summary>
            BIO_ERRO_COMUNICACAO = 0,
            BIO_PROCESSADO_SUCESSO,
            BIO_FALHA_COMANDO,
            BIO_NAO_MODO_MASTER,
            BIO_USUARIO_JA_CADASTRADO,
            BIO_USUARIO_NAO_CADASTRADO,
            BIO_BASE_CHEIA,
            BIO_TIME_OUT_COMUNICACAO,
            BIO_PARAMETRO_INVALIDO = 9,
            BIO_TEMPLATE_INVALIDO = 22
        }

        /// <summary>
        /// Tipo de resultado de alteracao de funcionario
        /// </summary>
        public enum ResultadoAlteracaoFuncionarios
        {
            /// <summary>
            /// Implicit numbering gives 0 to 5 to the first six members, and CPF_NAO_CADASTRADO and
            /// ERRO are pinned to 200 and 6. These are the per-employee statuses LerStatus returns
            /// after LerResultado loads an inclusion result.
            /// </summary>
            INCLUIDO_SUCESSO = 0,
            ALTERADO_SUCESSO,
            BASE_CHEIA,
            USUARIO_SEM_ALTERACOES,
            NAO_REALIZOU_OPERACAO,
            REP_SEM_EMPREGADOR_CADASTRADO,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 6
        }

        /// <summary>
        /// Tipo de resultado de exclusao de funcionario
        /// </summary>
        public enum ResultadoExclusaoFuncionarios
        {
            /// <summary>
            /// The values in use are 0, 1, 3, 4 and 200; no member has the value 2. They describe
            /// the per-employee exclusion results read through LerResultado and LerStatus.
            /// </summary>
            EXCLUIDO_SUCESSO = 0,
            USUARIO_NAO_EXISTE,
            NAO_REALIZOU_OPERACAO = 3,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 4
        }

        #endregion

        #region Enums

        /// <summary>
        /// Tipo de resultado de comunicacao
        /// </summary>
        public enum ResultadoComunicacaoEnum
        {
            /// <summary>
            /// Mirrors the first five ResultadoComunicacao constants. The public methods return the
            /// Int32 constants of that struct, which also defines TEMPLATE_INCOMPATIVEL = 5; this
            /// enum has no counterpart for it.
            /// </summary>
            SUCESSO = 0,
            ERRO,
            TIMEOUT,
            REPOUSO,
            AGUARDANDO
        }

        /// <summary>
        /// Tipo de resultado de leitura
        /// </summary>
        public enum ResultadoLeitura
        {
            /// <summary>
            /// Result codes for a read, numbered from zero: SUCESSO first, then the read and
            /// connection failures in declaration order.
            /// </summary>
            SUCESSO = 0,
            ERRO_NA_LEITURA,
            CONEXAO_TIMEOUT,
            ERRO_RECUPERANDO_ULTIMO_NSR,
            CONEXAO_RECUSADA,
            CONEXAO_ENCERRADA,
            CONEXAO_ERRO
        }

        /// <summary>
        /// Status da impressora para o InnerRepPlus
        /// </summary>
        public enum StatusImpressora
        {
            /// <summary>
            /// Used for the initial printer state: the constructor and SolicitarStatusPapel store
            /// INDEFINIDO from this enum. The status handler, by contrast, writes members of
            /// StatusImpressoraRepPlus, whose numbering differs.
            /// </summary>
            SEM_PAPEL = 0,
            COM_PAPEL,
            NAO_INSTALADA,
            INDEFINIDO
        }

        /// <summary>
        /// Tipo de empregador
        /// </summary>
        public enum TipoEmpregadorEnum
        {
            /// <summary>
            /// Has the same numbers as the TipoEmpregador constants that DefinirEmpregador compares
            /// against. 1 selects CNPJ handling, 2 selects CPF, and any other value gives
            /// ERRO_TIPO_IDENTIFICADOR.
            /// </summary>
            EMPREGADOR_CNPJ = 1,
            EMPREGADOR_CPF = 2
        }

        /// <summary>
        /// Tipo de resultado da inclusao de funcionario
        /// </summary>
        public enum InclusaoFuncionario
        {
            /// <summary>
            /// ValidaParametrosFuncionario returns the first of these that applies, in the order it
            /// checks the fields. IncluirCpfFuncionarioListaExclusao reuses SUCESSO and ERRO_CPF
            /// for its much shorter check.
            /// </summary>
            SUCESSO = 0,
            ERRO_NOME,
            ERRO_CPF,
            ERRO_CARTAO,
            ERRO_NOME_EXIBICAO,
            ERRO_TECLADO,
            ERRO_SENHA,
            ERRO_VERIFICA_BIO,
            ERRO_CPF_REPETIDO,
            ERRO_CARTAO_REPETIDO,
            ERRO_LIMITE_FUNCIONARIOS,
            ERRO_DE_CONVERSAO,
            ERRO_CARTAO_PROX_REPETIDO,
            ERRO_TECLADO_REPETIDO,
            ERRO_CARTAO_PROX,
            ERRO_CARACTER_INVALIDO_NOME,
            ERRO_CARACTER_INVALIDO_NOME_EXIBICAO
        }

        /// <summary>
        /// Tipo de resultado da inclusao do funcionario na lista de biometrias
        /// </summary>
        public enum InclusaoUsuarioListaBio
        {
            /// <summary>
            /// Codes from the three biometric validators. Which limit member is returned depends on
            /// the validator family, LFD or LC. The actual thresholds come from the TemplatesBIO
            /// constants, not from the numbers in these names.
            /// </summary>
            SUCESSO = 0,
            ERRO_CPF,
            ERRO_TEMPLATE1,
            ERRO_CPF_REPETIDO,
            ERRO_LIMITE_USUARIOS_10000,
            ERRO_MODELO_BIO_VALIDO,
            ERRO_DE_CONVERSAO,
            ERRO_LIMITE_USUARIOS_3000,
            ERRO_TEMPLATE2
        }

        /// <summary>
        /// Inicio da leitura de um registro
        /// </summary>
        public enum InicioLeituraRegistroNsr
        {
            /// <summary>
            /// SolicitarRegistroNsr returns one of these only to say whether the request could be
            /// issued. The record itself is reported later through LerStatusColeta and
            /// LerResultadoColeta.
            /// </summary>
            LEITURA_INICIADA = 0,
            ERRO_NO_INICIO_DA_LEITURA
        }

        /// <summary>
        /// Tipo de operacao comunicação
        /// </summary>
        private enum TipoComunicacao
        {
            /// <summary>
            /// The command that ran last stores its value here as an Int32 in _tipoComando. LerCPF,
            /// LerResultado and LerQuantidade branch on it to pick their data source. The field
            /// starts at -1 when no command has run.
            /// </summary>
            ENVIO_INCLUSAO = 0,
            ENVIO_EXCLUSAO,
            FUNCIONARIO_RB2,
            TEMPLATES_RB2,
            SOLICITAR_FUNCIONARIOS,
            MANUTENCAO_TEMPLATES
        }

        /// <summary>
        /// Resultado da troca do arquivo TLM
        /// </summary>
        public enum ResultadoArquivoTLM
        {
            /// <summary>
            /// Results of DefinirArquivoTLM. Any I/O or parsing exception raised while reading the
            /// file maps to ERRO_LER_ARQUIVO.
            /// </summary>
            SUCESSO = 0,
            ARQUIVO_NAO_ENCONTRADO,
            INFORMAR_ARQUIVO_CFG,
            ERRO_LER_ARQUIVO
        }

        /// <summary>
        /// Resultado da alteração do horario de verão no rep
        /// </summary>
        public enum HorarioVerao
        {
            /// <summary>
            /// Results of the two daylight-saving setters. ERRO_PARAMETRO means at least one of the
            /// two instants could not be built as a DateTime.
            /// </summary>
            SUCESSO = 0,
            ERRO_PARAMETRO
        }

        /// <summary>
        /// Resultados de Resultado de busca de nsr
        /// </summary>
        public enum ErrosResultadoBio
        {
            /// <summary>
            /// Returned by LerPosicaoListaBio and DefinirPosicaoLeituraListaFuncionariosRB2.
            /// POSICAO_INVALIDA (1) is also the field initializer of both cursors; the constructor
            /// then resets the biometric cursor to 0.
            /// </summary>
            SUCESSO = 0,
            POSICAO_INVALIDA
        }

        /// <summary>
        /// Modelos de rede
        /// </summary>
        public enum ModeloRede
        {
            /// <summary>
            /// DefinirModeloRede turns these into the REDE_REMOTA flag of the registry object. Any
            /// other number is rejected and also clears that flag.
            /// </summary>
            REDE_LOCAL = 0,
            REDE_REMOTA
        }

        /// <summary>
        /// Modelos de bio
        /// </summary>
        public enum ModeloBio
        {
            /// <summary>
            /// _modeloBio holds one of these and starts as A_DEFINIR. It is copied into each
            /// UsuarioBio.TipoTemplate and passed to both template manager constructors.
            /// </summary>
            A_DEFINIR = 0,
            MODELO_BIO_100_USUARIOS,
            MODELO_BIO_4000_USUARIOS
        }

        /// <summary>
        /// Resultado dos arquivos rb2
        /// </summary>
        public struct ArquivoRB2
        {
            /// <summary>
            /// Plain int constants for RB2 results. They use the same 0 to 2 numbering as the first
            /// three members of the RB2 result enums below.
            /// </summary>
            public const int SUCESSO = 0;
            public const int ERRO_GERACAO = 1;
            public const int ARQUIVO_NAO_ENCONTRADO = 2;
        }

        /// <summary>
        /// Resultado da importação do arquivo Rb2
        /// </summary>
        public enum ResultadoImportacaoArquivoRB2
        {
            /// <summary>
            /// Returned by ImportarArquivoRB2. The two character errors come from rechecking an
            /// imported employer's name and location with ValidaCaracteresInvalidos.
            /// </summary>
            SUCESSO = 0,
            ERRO_GERACAO,
            ARQUIVO_NAO_ENCONTRADO,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL,
            ERRO_CARACTER_INVALIDO_LOCAL,
            ARQUIVO_TEMPLATES_INCOMPATIVEL
        }

        /// <summary>
        /// Resultado da geração do arquivo Rb2
        /// </summary>
        public enum ResultadoGeracaoArquivoRB2
        {
            /// <summary>
            /// The members are declared out of numeric order, but their values are explicit.
            /// GerarArquivoRB2 starts from ERRO_GERACAO and returns TEMPLATE_INCOMPATIVEL when
            /// template lengths do not match the target file family.
            /// </summary>
            ERRO_GERACAO = 1,
            SUCESSO = 0,
            TEMPLATE_INCOMPATIVEL = 2
        }

        /// <summary>
        /// Resultado da mudança de parametros de biometria
        /// </summary>
        public enum ParametrosAjusteBiometrico
        {
            /// <summary>
            /// Each biometric-settings validator returns the first range check that fails, in its
            /// own order. ERRO_CONVERSAO comes only from a validator's catch block.
            /// </summary>
            SUCESSO = 0,
            ERRO_CAPTURA,
            ERRO_IDENTIFICACAO,
            ERRO_VERIFICACAO,
            ERRO_FILTRO,
            ERRO_TIMEOUT,
            ERRO_LFD,
            ERRO_CONVERSAO,
            ERRO_ADVANCED_MATCHING,
            ERRO_FFD
        }

        /// <summary>
        /// Resultado da mudança de parametros de configuracao
        /// </summary>
        public enum ConfigInnerRep
        {
            /// <summary>
            /// Shared by several setters: card formats, passwords, location, REPClient settings and
            /// the special barcode slots. ERRO_CONVERSAO is returned when a validator's try block
            /// throws, for example when it calls Trim on a null string.
            /// </summary>
            SUCESSO = 0,
            ERRO_LOCAL,
            ERRO_SENHA_COMUNIC,
            ERRO_SENHA_PENDRIVE,
            ERRO_SENHA_BIO,
            ERRO_FORMATO_CARTAO_BARRAS,
            ERRO_CONVERSAO,
            ERRO_CARACTER_INVALIDO_LOCAL,
            ERRO_FORMATO_CARTAO_PROX,
            ERRO_FORMATO_CARTAO_VAZIO,
            ERRO_FORMATO_CARTAO_BARRAS_VAZIO,
            ERRO_FORMATO_CARTAO_PROX_VAZIO,
            ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO,
            ERRO_TIPO_FORMATO_ERRADO
        }

        /// <summary>
        /// Resultado da mudanca de parametros de cadastro do empregador
        /// </summary>
        public enum CadastroEmpregador
        {
            /// <summary>
            /// Results of ValidaParametrosEmpregador, in the order its checks run: company name,
            /// allowed characters, CEI, then the identifier chosen by tipoIdentificador.
            /// </summary>
            SUCESSO = 0,
            ERRO_RAZAO_SOCIAL,
            ERRO_CNPJ_CPF,
            ERRO_CEI,
            ERRO_TIPO_IDENTIFICADOR,
            ERRO_CONVERSAO,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL
        }

        /// <summary>
        /// Status da impressora pro REPPlus
        /// </summary>
        public enum StatusImpressoraRepPlus
        {
            /// <summary>
            /// Values the status handler writes into _statusImpressora1 and _statusImpressora2.
            /// Library states outside its switch fall back to INDEFINIDO.
            /// </summary>
            SEM_PAPEL = 0,
            NAO_INSTALADA,
            IMPRESSORA_ABERTA,
            PAPEL_ENROSCADO,
            QUASE_SEM_PAPEL,
            MUITO_POUCO_PAPEL,
            POUCO_PAPEL,
            COM_PAPEL,
            IMP_COM_PAPEL_METADE,
            IMP_COM_PAPEL_QUASE_VAZIO,
            IMP_COM_PAPEL_QUASE_CHEIO,
            PAPEL_SUFICIENTE,
            OCUPADO,
            INDEFINIDO
        }

        /// <summary>
        /// Tipo de processo que será executado com as biometrias
        /// </summary>
        public enum TipoProcessoBio
        {
            /// <summary>
            /// GerenciamentoBio maps each member to the matching ProcessoTemplates value and picks
            /// a timeout for it. SEM_PROCESSO goes through that method's default branch.
            /// </summary>
            SEM_PROCESSO,
            ENVIAR_USUARIO_BIO,
            RECEBER_TEMPLATES_USUARIO_BIO,
            EXCLUIR_USUARIO_BIO,
            RECEBER_LISTA_USUARIOS_BIO,
        }

        /// <summary>
        /// Constante dos tamanhos das strings de template
        /// </summary>
        public enum TamanhoTemplateString
        {
            /// <summary>
            /// Template lengths in characters, compared with the trimmed template strings. The LFD
            /// validator accepts FIM3030 or FIM2030, the LC validator only LC, and the LM validator
            /// only LM. GerarArquivoRB2 also uses the LC and FIM2030 lengths to refuse templates of
            /// the wrong family.
            /// </summary>
            FIM3030 = 800,
            FIM2030 = 808,
            LC = 996,
            LM = 512
        }


        /// <summary>
        /// Two-value result where failure is 1; no method in this class returns it.
        /// </summary>
        public enum ResultadoModeloBio
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }

        /// <summary>
        /// DefinirModeloRede returns these, giving ERRO_PARAMETRO for any number outside
        /// ModeloRede.
        /// </summary>
        public enum ResultadoModeloRede
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }

        /// <summary>
        /// Int constants compared with tipoIdentificador in DefinirEmpregador and
        /// ValidaParametrosEmpregador. TipoEmpregadorEnum carries the same numbers as an enum.
        /// </summary>
        public struct TipoEmpregador
        {
            public const int EMPREGADOR_CNPJ = 1;
            public const int EMPREGADOR_CPF = 2;
        }

        /// <summary>
        /// Even codes name files this SDK writes for the device, handled by GerarArquivoRB2. Odd
        /// codes name files it reads back, handled by ImportarArquivoRB2. GerarArquivoRB2 also
        /// passes the code to CriptoBI as TipoExportacao.
        /// </summary>
        public enum TipoArquivoRB2
        {
            TIPO_CONFIGURACOES_IMPORTACAO = 38,
            TIPO_CONFIGURACOES_EXPORTACAO = 39,
            TIPO_EMPREGADOR_IMPORTACAO = 40,
            TIPO_EMPREGADOR_EXPORTACAO = 41,
            TIPO_FUNCIONARIO_IMPORTACAO = 42,
            TIPO_FUNCIONARIO_EXPORTACAO = 43,
            TIPO_BIOMETRIA_IMPORTACAO_LFD = 44,
            TIPO_BIOMETRIA_EXPORTACAO_LFD = 45,
            TIPO_BIOMETRIA_IMPORTACAO_LC = 46,
            TIPO_BIOMETRIA_EXPORTACAO_LC = 47,
            TIPO_BIOMETRIA_IMPORTACAO_LM = 48,
            TIPO_BIOMETRIA_EXPORTACAO_LM = 49
        }

        /// <summary>
        /// Resultados de Leitura
        /// </summary>
        public struct ResultadoComunicacao
        {
            /// <summary>
            /// Int32 status codes returned by the Enviar* and Solicitar* methods. AGUARDANDO is the
            /// value the wait loops watch, and REPOUSO is the idle value set at construction.
            /// TEMPLATE_INCOMPATIVEL comes only from the template handler.
            /// </summary>
            public const int SUCESSO = 0;
            public const int ERRO = 1;
            public const int TIMEOUT = 2;
            public const int REPOUSO = 3;
            public const int AGUARDANDO = 4;
            public const int TEMPLATE_INCOMPATIVEL = 5;
        }
        #endregion

        #endregion

        #region Variáveis

        /// <summary>
        /// Métodos para Inicializar 
        /// </summary>
        private void InnerRepPlusV5Inicializa()
        {
            // Sets the instance defaults. The first two writes go to the object from
            // RegistrySingleton.GetInstance(), so each new instance resets TIMEOUT_BASE to 7500 ms
            // (7.5 × 1000) and REDE_REMOTA to false for anything else that reads that object.
            RegistrySingleton.GetInstance().TIMEOUT_BASE = Convert.ToInt32((double)7.5 * 1000);
            RegistrySingleton.GetInstance().REDE_REMOTA = false;
            // Inicializando os parametros de comunicação
            _ipAddress = "10.0.10.10";
            // The default port 51000 stays in force until DefinirPortaComunicacao changes it. The
            // default address and key likewise stay until DefinirParametrosComunicacao succeeds.
            _port = 51000;
            _chaveComunicacao = "**AUTENTICACAO**";
            _local = string.Empty;
            _cpfResponsavel = string.Empty;
            
            // Inicializando o Empregador default
            _empregador.RazaoSocial = string.Empty;
            _empregador.Cnpj = string.Empty;
            _empregador.Cpf = string.Empty;
            _empregador.Cei = string.Empty;
            _empregador.isCnpj = true;
            // _modeloBio and the biometric cursor start at 0 here. This overrides the field
            // initializer, which set the cursor to POSICAO_INVALIDA.
            _modeloBio = 0;
            _indiceResultadoBio = 0;

            // Inicializando os resultados das impressoras
            _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;

            // Inicializando resultado da menor e maior data lida com o registro do rep
            _menorDataLida = "9912312359";
            _maiorDataLida = "0101010101";
            // The header strings change only together with the numeric bounds, and they are what
            // LerMaiorDataEntreRegistroLidos and LerMenorDataEntreRegistroLidos return. Until a
            // record arrives, both keep this initial text.
            _maiorDataLidaHeader = "0101010000";
            _menorDataLidaHeader = "0101010000";
            _ultimaEmpresaLida = string.Empty;
            // Inicializando contador de tipos de registros
            _contRegsMarcacao = 0;
            _contRegsEmpresa = 0;
            _contRegsFuncionario = 0;
            _contRegsRTC = 0;
            _contRegsEventosSensiveis = 0;
            // Loads the default passwords, daylight-saving instants, biometric settings,
            // special-card slots and card-format dictionaries.
            ConfigInicializa();

            // Validando o resultado da comunicao para repouso
            _resultadoComunicacao = ResultadoComunicacao.REPOUSO;
        }

        /// <summary>
        /// Inicializa os registry por default
        /// </summary>
        private void ConfigInicializa()
        {
            // Default passwords that EnviarSenhas and the configuration RB2 carry until
            // DefinirSenhas stores validated replacements.
            _senhaComunic = "123456";
            _senhaRelogio = "123456";
            _senhaBio = "123456";
            // The start and end of daylight saving begin as the same instant. DefinirHorarioVerao
            // or its minute-less variant replaces both.
            _entRelogio.InicioHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
            _entRelogio.FimHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);

            // These defaults lie inside the LFD validator's ranges: capture 0–1, filter 0–1,
            // identification 6–9, verification 1–9, timeout 1–25 and LFD 0–4.
            // EnviarAjusteBiometrico can therefore send them before any DefinirAjuste* call.
            _ajusteBiometrico.BioCaptura = 1;
            _ajusteBiometrico.BioFiltro = 1;
            _ajusteBiometrico.BioIdent = 8;
            _ajusteBiometrico.BioVerif = 5;
            _ajusteBiometrico.BioTimeOut = 5;
            _ajusteBiometrico.BioLFD = 0;

            // Each special-card slot starts with a mask of sixteen "00" tokens, which is 47
            // characters, the TAMANHO_FORMATO_CARTAO length. DefinirBarrasEspecial1, 2 and 3 each
            // overwrite one slot.
            _CartaoEspecial.tab1TipoCartao = 0xff;
            _CartaoEspecial.tab1QtdDigitos = 0;
            _CartaoEspecial.tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            _CartaoEspecial.tab2TipoCartao = 0xff;
            _CartaoEspecial.tab2QtdDigitos = 0;
            _CartaoEspecial.tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            _CartaoEspecial.tab3TipoCartao = 0xff;
            _CartaoEspecial.tab3QtdDigitos = 0;
            _CartaoEspecial.tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            // padrao de cartao por barras somente numeros 
            // 1
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 16 07 08 09 10", 1);

            // padrao de cartao por barras numeros e letras
            // 2
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 00 00 13 14 15", 2);

            // padrao de cartao por barras Tipo A
            // 4
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 01", 4);

            // padrao de cartao por barras Tipo B
            // 3
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 02", 3);


            // padrao de cartao por Proximidade somente numeros
            // 1
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 00 00 12 13 14 15 16", 1);

            // padrao de cartao por Proximidade numeros e letras
            // 2
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16", 2);

            // padrao de cartao por Proximidade somente numeros, sem checksum e stuffing
            // 1 
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16", 1);

            // padrao de cartao por Proximidade numeros e letras, sem checksum e stuffing
            // 2
            dicFormatoCartaoProx.Add("00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", 2);

            // padrao de cartao por Proximidade numeros e letras, sem stuffing VIGINUM
            // 2
            dicFormatoCartaoProx.Add("00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16", 2);

        }

        #endregion

        #region Parametros de Comunicação

        /// <summary>
        /// Função da sdk para definir os parametros de comunicacao
        /// </summary>
        /// <param name="ipAddress">ip a ser conectado</param>
        /// <param name="chaveComunicacao">chave de comunicação definida</param>
        /// <returns></returns>
        public Int32 DefinirParametrosComunicacao(String cpfResponsavel, String ipAddress, String chaveComunicacao, Int32 desativarPing)
        {
            // The ping flag is written before validation, so it is kept even when the address, key
            // or CPF is then rejected.
            RegistrySingleton.GetInstance().PINGINATIVO = desativarPing;
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);          
        }

        /// <summary>
        /// Overload that leaves the registry ping flag as it was and runs the same validation and
        /// storage.
        /// </summary>
        public Int32 DefinirParametrosComunicacao(String cpfResponsavel, String ipAddress, String chaveComunicacao)
        {
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }

        private Int32 DefinirParametros(String cpfResponsavel, String ipAddress, String chaveComunicacao)
        {
            // Fields change only on success, so a rejected call keeps the previous address and
            // key. The address and key are trimmed before storing, while the responsible CPF is
            // stored as given. _tipoConexao is set to 0 on this address path;
            // DefinirParametrosComunicacaoHost sets 2 instead.
            Int32 vrResultado = ValidaParametrosComunicacao(cpfResponsavel, ipAddress, chaveComunicacao);
            if (vrResultado == (Int32)ParametrosComunicacao.SUCESSO)
            {
                _ipAddress = ipAddress.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                _tipoConexao = 0;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros de comunicacao
        /// </summary>
        /// <param name="ipAddress">Endereço de ip a ser conectado</param>
        /// <param name="chaveComunicacao">Chave de comunicacao</param>
        /// <returns></returns>
        private Int32 ValidaParametrosComunicacao(String cpfResponsavel, String ipAddress, String chaveComunicacao)
        {
            // Validando o endereço de ip
            IPAddress ip;
            // IPAddress.TryParse returns true when the text parses, so false here means ERRO_IP
            // despite the variable's name. It also accepts IPv6 text and shortened IPv4 forms such
            // as a bare number.
            Boolean naoPassouFormatoIp = false;
            naoPassouFormatoIp = IPAddress.TryParse(ipAddress.Trim(), out ip);
            if (naoPassouFormatoIp == false)
            {
                return (Int32)ParametrosComunicacao.ERRO_IP;
            }
            // Validando a chave de comunicacao informada
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
            {
                return (Int32)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;
            }

            // The CPF is checked last, after the address and the exact 16-character key length, so
            // when several values are bad only the first in this order is reported. Nothing here
            // catches exceptions, so a null argument throws to the caller.
            if (!ValidaCPF(cpfResponsavel))
            {
                return (Int32)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;
            }
            return (Int32)ParametrosComunicacao.SUCESSO;
        }

        private Int32 ValidaParametrosComunicacaoHost(String cpfResponsavel, String host, String chaveComunicacao)
        {
            // Validando o host
            if (host.Trim().Equals(""))
            {
                // For the host only emptiness is checked: any non-blank text passes without
                // address or name syntax checks. The key and CPF rules are the same as in the
                // address variant.
                return (Int32)ParametrosComunicacao.ERRO_HOST;
            }
            // Validando a chave de comunicacao informada
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
            {
                return (Int32)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;
            }

            if (!ValidaCPF(cpfResponsavel))
            {
                return (Int32)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;
            }
            return (Int32)ParametrosComunicacao.SUCESSO;
        }

        /// <summary>
        /// Defini a porta de comunicacao
        /// </summary>
        /// <param name="porta">porta a ser definida</param>
        /// <returns></returns>
        public Int32 DefinirPortaComunicacao(Int32 porta)
        {
            // Any Int32 survives the ToString and TryParse round trip, so every value, including
            // zero and negatives, is stored and SUCESSO returned.
            Int32 vrResultado;
            Int32 intPorta = 0;
            if (Int32.TryParse(porta.ToString(), out intPorta))
            {
                _port = intPorta;
                vrResultado = (Int32)ParametrosComunicacao.SUCESSO;
            }
            else
            {
                vrResultado = (Int32)ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;
            }
            return vrResultado;
        }

        /// <summary>
        /// Define os dados do empregador
        /// </summary>
        /// <param name="razaoSocial"></param>
        /// <param name="cnpj_cpf"></param>
        /// <param name="cei"></param>
        /// <param name="tipoIdentificador"></param>
        /// <returns></returns>
        public Int32 DefinirEmpregador(String razaoSocial, String cnpj_cpf, String cei, Int32 tipoIdentificador)
        {
            // Fields change only after all checks pass. CEI is stored left-padded to 12
            // characters, CNPJ to 14 and CPF to 11, and whichever identifier was not selected is
            // cleared.
            Int32 vrResultado = ValidaParametrosEmpregador(razaoSocial, cnpj_cpf, cei, tipoIdentificador);
            if (vrResultado == (Int32)CadastroEmpregador.SUCESSO)
            {
                _empregador.RazaoSocial = razaoSocial.Trim();
                _empregador.Cei = cei.Trim().PadLeft(12, '0');
                if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CNPJ)
                {
                    _empregador.Cnpj = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = true;
                    _empregador.Cpf = string.Empty;
                }
                else
                {
                    _empregador.Cpf = cnpj_cpf.Trim().PadLeft(11, '0');
                    _empregador.isCnpj = false;
                    _empregador.Cnpj = string.Empty;
                }
                // Copies the current _local. SolicitarDadosEmpregador and an employer RB2 import
                // also overwrite _local, so calling DefinirLocal or one of those first decides the
                // location the employer carries.
                _empregador.Local = _local;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros do empregador
        /// </summary>
        /// <param name="razaoSocial"></param>
        /// <param name="cnpj_cpf"></param>
        /// <param name="cei"></param>
        /// <param name="tipoIdentificador"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosEmpregador(String razaoSocial, String cnpj_cpf, String cei, Int32 tipoIdentificador)
        {
            // Checks run in a fixed order and the first failure is returned. Any exception, such
            // as a null argument reaching Trim, becomes ERRO_CONVERSAO.
            UInt64 intTeste = 0;
            Boolean resultadoConversao = false;
            try
            {
                // The company name must be 1 to 150 characters after trimming and contain only
                // characters accepted by ValidaCaracteresInvalidos.
                String stringTeste = razaoSocial.Trim();
                if (stringTeste == String.Empty || stringTeste.Length > 150)
                {
                    return (Int32)CadastroEmpregador.ERRO_RAZAO_SOCIAL;
                }

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                {
                    return (Int32)CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;
                }

                // An empty or short CEI is padded with zeros, so "" becomes fourteen zeros and
                // passes. PadLeft never shortens, so input longer than 14 characters stays long
                // and fails the length test.
                stringTeste = cei.Trim().PadLeft(14, '0');
                resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length > 14 || !resultadoConversao)
                {
                    return (Int32)CadastroEmpregador.ERRO_CEI;
                }

                if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CNPJ)
                {
                    // A CNPJ is padded to 14 digits before parsing and check-digit validation, so
                    // a 12-digit input gains two leading zeros and is then judged by ValidaCNPJ.
                    stringTeste = cnpj_cpf.Trim().PadLeft(14, '0');
                    resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
                    if (stringTeste.Length > 14 || !resultadoConversao || !ValidaCNPJ(stringTeste))
                    {
                        return (Int32)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                }
                else if (tipoIdentificador == TipoEmpregador.EMPREGADOR_CPF)
                {
                    // The CPF is not padded here, and UInt64.TryParse rejects dots and dashes. The
                    // value must therefore be bare digits, exactly the 11 that ValidaCPF requires;
                    // shorter numeric input parses but still fails.
                    stringTeste = cnpj_cpf.Trim();
                    resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
                    if (stringTeste.Length > 14 || !resultadoConversao || !ValidaCPF(stringTeste))
                    {
                        return (Int32)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                }
                else
                {
                    return (Int32)CadastroEmpregador.ERRO_TIPO_IDENTIFICADOR;
                }
            }
            catch
            {
                return (Int32)CadastroEmpregador.ERRO_CONVERSAO;
            }
            return (Int32)CadastroEmpregador.SUCESSO;
        }

        /// <summary>
        /// Verifica se o texto possui apenas caracteres aceitos pelo REP
        /// </summary>
        /// <param name="texto"></param>
        /// <param name="autenticacao">Aceita o caractere '*' quando verdadeiro</param>
        /// <returns></returns>
        private Boolean ValidaCaracteresInvalidos(String texto, Boolean autenticacao)
        {
            // Scans each UTF-16 unit. Allowed: comma through '9' (44–57), 'A'–'Z', 'a'–'z',
            // 192–207, 210–220 and 224 upward, minus 198, 230, 241, 246, 247, 248, 253 and 255.
            // Space (32) and backspace (8) are added, and nothing above 300 passes. Example:
            // "JOÃO" passes because 'Ã' is 195, while 'Ñ' (209), 'ñ' (241) and ':' (58) fail.
            Boolean resultado = true;
            foreach (Char caracter in texto)
            {
                Int32 codigo = Char.ConvertToUtf32(caracter.ToString(), 0);
                Boolean caracterPermitido = codigo >= 44
                    && (codigo <= 57 || codigo >= 65)
                    && (codigo <= 90 || codigo >= 97)
                    && (codigo <= 122 || codigo >= 192)
                    && (codigo <= 207 || codigo >= 210)
                    && (codigo <= 132 || codigo >= 136)
                    && (codigo <= 136 || codigo >= 143)
                    && (codigo <= 161 || codigo >= 192)
                    && (codigo <= 151 || codigo >= 160)
                    && (codigo <= 220 || codigo >= 224)
                    && codigo != 241 && codigo != 253 && codigo != 255
                    && codigo != 248 && codigo != 246 && codigo != 247 && codigo != 230 && codigo != 198;

                if ((caracterPermitido || codigo == 32 || codigo == 8) && codigo <= 300)
                {
                    continue;
                }

                // Every call in this class passes autenticacao as false. The first character
                // outside the set turns the result false, and later allowed characters hit the
                // continue above without restoring it.
                if (autenticacao)
                {
                    resultado = (codigo == 42);
                }
                else
                {
                    resultado = false;
                }
            }
            return resultado;
        }

        /// <summary>
        /// Validar se o CPF é valido
        /// </summary>
        /// <param name="vrCPF"></param>
        /// <returns></returns>
        public static bool ValidaCPF(string vrCPF)
        {
            // Strips dots and dashes and requires exactly 11 characters. A string of one repeated
            // digit, and one fixed sequence, are refused before any arithmetic.
            string valor = vrCPF.Replace(".", "");
            valor = valor.Replace("-", "");
            if (valor.Length != 11)
                return false;
            bool igual = true;
            for (int i = 1; i < 11 && igual == true; i++)
            {
                if (valor[i] != valor[0])
                    igual = false;
            }
            if (igual || valor == "12345678909")
                return false;
            int[] numeros = new int[11];
            for (int i = 0; i < 11; i++)
            {
                // A non-digit character is not a valid CPF.
                if (!int.TryParse(valor[i].ToString(), out numeros[i]))
                    return false;
            }
            // First check digit: the first nine digits are weighted 10 down to 2 and summed. With
            // a sum of 295, 295 % 11 = 9, so the tenth digit must be 11 − 9 = 2; a remainder of 0
            // or 1 requires a 0.
            int soma = 0;
            for (int i = 0; i < 9; i++)
            {
                soma += (10 - i) * numeros[i];
            }
            int resultado = soma % 11;
            if (resultado == 1 || resultado == 0)
            {
                if (numeros[9] != 0)
                    return false;
            }
            else if (numeros[9] != 11 - resultado)
                return false;
            // Second check digit: the same rule over the first ten digits with weights 11 down to
            // 2, so the first check digit takes part. A sum of 347 gives 347 % 11 = 6, so the last
            // digit must be 5.
            soma = 0;
            for (int i = 0; i < 10; i++)
            {
                soma += (11 - i) * numeros[i];
            }
            resultado = soma % 11;
            if (resultado == 1 || resultado == 0)
            {
                if (numeros[10] != 0)
                    return false;
            }
            else
                if (numeros[10] != 11 - resultado)
                return false;
            return true;
        }

        /// <summary>
        /// Removes dots, slash and dash, then reads the first 14 characters. A shorter string or a
        /// non-digit throws inside the try and yields false. Longer strings are judged only on
        /// their first 14 characters, so callers check the length themselves.
        /// </summary>
        public static bool ValidaCNPJ(string vrCNPJ)
        {
            string CNPJ = vrCNPJ.Replace(".", "");
            CNPJ = CNPJ.Replace("/", "");
            CNPJ = CNPJ.Replace("-", "");
            int[] digitos, soma, resultado;
            int nrDig;
            // The weight string is read at two offsets. The first check digit uses characters 1 to
            // 12 (5,4,3,2,9,8,7,6,5,4,3,2) over the first 12 digits. The second uses characters 0
            // to 12 (6,5,4,3,2,9,8,7,6,5,4,3,2) over the first 13 digits.
            string ftmt = "6543298765432";
            digitos = new int[14];
            soma = new int[2];
            soma[0] = 0;
            soma[1] = 0;
            resultado = new int[2];
            resultado[0] = 0;
            resultado[1] = 0;
            bool[] CNPJOk = new bool[2];
            CNPJOk[0] = false;
            CNPJOk[1] = false;

            try
            {
                for (nrDig = 0; nrDig < 14; nrDig++)
                {
                    digitos[nrDig] = int.Parse(
                    CNPJ.Substring(nrDig, 1));
                    if (nrDig <= 11)
                        soma[0] += (digitos[nrDig] *
                          int.Parse(ftmt.Substring(
                          nrDig + 1, 1)));
                    if (nrDig <= 12)
                        soma[1] += (digitos[nrDig] *
                          int.Parse(ftmt.Substring(
                          nrDig, 1)));
                }

                // Each remainder follows the CPF rule: 0 or 1 requires a 0 digit, otherwise the
                // digit must be 11 minus the remainder. For example, soma[0] = 200 gives 200 % 11
                // = 2, so the thirteenth digit must be 9; both check digits must match.
                for (nrDig = 0; nrDig < 2; nrDig++)
                {
                    resultado[nrDig] = (soma[nrDig] % 11);
                    if ((resultado[nrDig] == 0) || (resultado[nrDig] == 1))
                        CNPJOk[nrDig] = (digitos[12 + nrDig] == 0);

                    else
                        CNPJOk[nrDig] = (
                          digitos[12 + nrDig] == (11 - resultado[nrDig]));

                }
                return (CNPJOk[0] && CNPJOk[1]);
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Configurações Gerais do Rep

        /// <summary>
        /// Realiza a inclusão de funcionarios da lista
        /// </summary>
        /// <param name="nome">Nome do funcionario</param>
        /// <param name="cpf">CPF do funcionario</param>
        /// <param name="cartao">Numero do cartao do funcionario (Funcionarios que se comunicam por cartão apenas)</param>
        /// <param name="cartaoProx">Numero do cartao do funcionario (Funcionarios que se comunicam por cartão apenas)</param>
        /// <param name="teclado">Numero do cartao do funcionario (Funcionarios que se comunicam por cartão apenas)</param>
        /// <param name="nomeExibicao">Nome que será exibido no Display</param>
        /// <param name="senha">Senha do Funcionario</param>
        /// <param name="verificaBiometria">Sim, caso o funcionario verifique a biometria durante a batida de ponto, Não caso contrário</param>
        /// <returns></returns>
        public Int32 IncluirFuncionariosLista(String nome, String cpf, String cartao, String cartaoProx, String teclado, String nomeExibicao, String senha, Boolean verificaBiometria)
        {
            // On success the raw strings are converted again. The CPF is left-padded to 12
            // characters to match the duplicate search, and card and keypad numbers go through
            // Convert.ToInt64 and a UInt64 cast. This cannot fail, because validation already
            // converted the same strings. The employee is only queued; nothing reaches the device
            // until an Enviar*Funcionarios call.
            Int32 vrResultado = ValidaParametrosFuncionario(nome, cpf, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);
            // Se o retorno da validação nao for sucess retorna o erro encontrado
            if (vrResultado == (Int32)InclusaoFuncionario.SUCESSO)
            {
                Empregado funcionario = new Empregado();
                funcionario.Nome = nome.Trim();
                funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
                funcionario.CartaoBarras = (UInt64)Convert.ToInt64(cartao.Trim());
                funcionario.CartaoProx = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                funcionario.Teclado = (UInt64)Convert.ToInt64(teclado.Trim());
                funcionario.NomeExibicao = nomeExibicao.Trim();
                funcionario.Senha = senha.Trim();
                funcionario.VerificaBiometria = verificaBiometria;

                _listaFuncionarios.Add(funcionario);
            }
            return vrResultado;
        }

        /// <summary>
        /// Realiza a inclusão de funcionarios da lista
        /// </summary>
        /// <param name="nome">Nome do funcionario</param>
        /// <param name="cpf">CPF do funcionario</param>
        /// <param name="cartao">Numero do cartao do funcionario (Funcionarios que se comunicam por cartão apenas)</param>
        /// <param name="cartaoProx">Numero do cartao do funcionario (Funcionarios que se comunicam por cartão apenas)</param>
        /// <param name="teclado">Numero do cartao do funcionario (Funcionarios que se comunicam por cartão apenas)</param>
        /// <param name="nomeExibicao">Nome que será exibido no Display</param>
        /// <param name="senha">Senha do Funcionario</param>
        /// <param name="verificaBiometria">Sim, caso o funcionario verifique a biometria durante a batida de ponto, Não caso contrário</param>
        /// <returns></returns>
        public Int32 IncluirFuncionariosLista(String nome, String cpf, String cartao, String cartaoProx, String teclado, String nomeExibicao, String senha, Boolean verificaBiometria, Boolean duplaVerificacao)
        {
            // Same as the overload above but also records duplaVerificacao. The other overload
            // leaves that property at whatever Empregado initialises it to.
            Int32 vrResultado = ValidaParametrosFuncionario(nome, cpf, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);
            // Se o retorno da validação nao for sucess retorna o erro encontrado
            if (vrResultado == (Int32)InclusaoFuncionario.SUCESSO)
            {
                Empregado funcionario = new Empregado();
                funcionario.Nome = nome.Trim();
                funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
                funcionario.CartaoBarras = (UInt64)Convert.ToInt64(cartao.Trim());
                funcionario.CartaoProx = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                funcionario.Teclado = (UInt64)Convert.ToInt64(teclado.Trim());
                funcionario.NomeExibicao = nomeExibicao.Trim();
                funcionario.Senha = senha.Trim();
                funcionario.VerificaBiometria = verificaBiometria;
                funcionario.DuplaVerificacao = duplaVerificacao;

                _listaFuncionarios.Add(funcionario);
            }
            return vrResultado;
        }

        /// <summary>
        /// Checks in order, first failure wins: name, its characters, display name, its characters,
        /// CPF format, CPF duplicate, password, then for barcode card, proximity card and keypad
        /// the length and a duplicate check, and finally the list limit. Any exception from a
        /// conversion or a null argument becomes ERRO_DE_CONVERSAO.
        /// </summary>
        private Int32 ValidaParametrosFuncionario(String nome, String cpf, String cartao, String cartaoProx, String teclado, String nomeExibicao, String senha, Boolean verificaBiometria)
        {
            Int32 posicao = 0;
            Int32 elementoParaConversao = 0;
            UInt64 intTeste = 0;
            Boolean resultadoConversao = false;
            try
            {
                // The name must be 1 to 52 characters after trimming. The display name checked
                // next may be empty but must not exceed 16.
                String stringTeste = nome.Trim();
                if (stringTeste.Length > 52 || stringTeste == String.Empty)
                {
                    return (Int32)InclusaoFuncionario.ERRO_NOME;
                }

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                {
                    return (Int32)InclusaoFuncionario.ERRO_CARACTER_INVALIDO_NOME;
                }

                stringTeste = nomeExibicao.Trim();
                if (stringTeste.Length > 16)
                {
                    return (Int32)InclusaoFuncionario.ERRO_NOME_EXIBICAO;
                }

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                {
                    return (Int32)InclusaoFuncionario.ERRO_CARACTER_INVALIDO_NOME_EXIBICAO;
                }

                // The CPF is checked only for being numeric with at most 11 digits; its check
                // digits are not verified here. For example, "123" becomes "00000000123", and it
                // is later stored and compared as "000000000123".
                stringTeste = cpf.Trim().PadLeft(11, '0');
                resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length > 11 || !resultadoConversao)
                {
                    return (Int32)InclusaoFuncionario.ERRO_CPF;
                }

                String cpfArmazenado = stringTeste.PadLeft(12, '0');
                // The duplicate search compares the 12-character stored form, so "123" and
                // "00000000123" count as the same CPF.
                posicao = _listaFuncionarios.FindIndex(funcionarioRepetido => funcionarioRepetido.Cpf == cpfArmazenado);

                if (posicao >= 0)
                {
                    return (Int32)InclusaoFuncionario.ERRO_CPF_REPETIDO;
                }

                stringTeste = senha.Trim();
                // An empty password is allowed; otherwise it must be exactly four characters that
                // parse as Int32.
                resultadoConversao = Int32.TryParse(stringTeste, out elementoParaConversao);
                if (!stringTeste.Equals(String.Empty))
                {
                    if (stringTeste.Length != 4 || !resultadoConversao)
                    {
                        return (Int32)InclusaoFuncionario.ERRO_SENHA;
                    }
                }

                // Convert.ToInt64 throws on an empty or non-numeric card, which lands in the
                // catch, so callers must pass "0" for no card. A negative value wraps in the
                // default unchecked cast: "-1" becomes 18446744073709551615, 20 digits, which
                // fails the 16-digit limit taken from TAMANHO_CHAVE_COMUNICACAO.
                intTeste = (UInt64)Convert.ToInt64(cartao.Trim());
                if (intTeste.ToString().Length > Sdk_Inner_Rep.InnerRepPlus_V5.TAMANHO_CHAVE_COMUNICACAO)
                {
                    return (Int32)InclusaoFuncionario.ERRO_CARTAO;
                }

                // ignora se o cartão for zero
                posicao = _listaFuncionarios.FindIndex(funcionarioRepetido => (funcionarioRepetido.CartaoBarras == intTeste && intTeste != 0));
                if (posicao >= 0)
                {
                    return (Int32)InclusaoFuncionario.ERRO_CARTAO_REPETIDO;
                }

                // The proximity card follows the same rules as the barcode card, and so does the
                // keypad number below: numeric, at most 16 digits, "0" for none, and unique within
                // the queue when non-zero.
                intTeste = (UInt64)Convert.ToInt64(cartaoProx.Trim());
                if (intTeste.ToString().Length > Sdk_Inner_Rep.InnerRepPlus_V5.TAMANHO_CHAVE_COMUNICACAO)
                {
                    return (Int32)InclusaoFuncionario.ERRO_CARTAO_PROX;
                }

                // ignora se o cartão prox for zero
                posicao = _listaFuncionarios.FindIndex(funcionarioRepetido => (funcionarioRepetido.CartaoProx == intTeste && intTeste != 0));
                if (posicao >= 0)
                {
                    return (Int32)InclusaoFuncionario.ERRO_CARTAO_PROX_REPETIDO;
                }

                intTeste = (UInt64)Convert.ToInt64(teclado.Trim());
                if (intTeste.ToString().Length > Sdk_Inner_Rep.InnerRepPlus_V5.TAMANHO_CHAVE_COMUNICACAO)
                {
                    return (Int32)InclusaoFuncionario.ERRO_TECLADO;
                }
                // ignora se o teclado for zero
                posicao = _listaFuncionarios.FindIndex(funcionarioRepetido => (funcionarioRepetido.Teclado == intTeste && intTeste != 0));
                if (posicao >= 0)
                {
                    return (Int32)InclusaoFuncionario.ERRO_TECLADO_REPETIDO;
                }

                // Checked last and with >=, so the list can reach
                // Limites.NUMERO_DE_EMPREGADOS_REP_PLUS entries and the next inclusion is refused.
                if (_listaFuncionarios.Count >= Limites.NUMERO_DE_EMPREGADOS_REP_PLUS)
                {
                    return (Int32)InclusaoFuncionario.ERRO_LIMITE_FUNCIONARIOS;
                }
                return (Int32)InclusaoFuncionario.SUCESSO;
            }
            catch
            {
                return (Int32)InclusaoFuncionario.ERRO_DE_CONVERSAO;
            }
        }

        /// <summary>
        /// Define os funcionarios que serão excluidos
        /// </summary>
        /// <param name="cpf">CPF do funcionario a ser excluido</param>
        /// <returns></returns>
        public Int32 IncluirCpfFuncionarioListaExclusao(String cpf)
        {
            // Queues an exclusion by CPF alone. The value must be numeric with at most 11 digits,
            // and duplicates are not rejected. The entry goes into the same _listaFuncionarios
            // used for inclusions, so mixing both kinds requires clearing the list between them.
            Int32 vrResultado = (Int32)InclusaoFuncionario.SUCESSO;
            String stringTeste = cpf.Trim().PadLeft(11, '0');
            UInt64 intTeste = 0;
            Boolean resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
            if (stringTeste.Length > 11 || !resultadoConversao)
            {
                return (Int32)InclusaoFuncionario.ERRO_CPF;
            }
            Empregado funcionario = new Empregado();
            funcionario.Cpf = cpf.Trim().PadLeft(12, '0');
            _listaFuncionarios.Add(funcionario);
            return vrResultado;
        }

        /// <summary>  
        /// Inicializa a lista de funcionarios de alteracao
        /// </summary>  
        public void InicializarListaFuncionarios()
        {
            // Clears the single shared employee list, which also holds any queued exclusion
            // entries.
            _listaFuncionarios.Clear();
        }

        /// <summary>
        /// Inicializa a lista funcionarios de exclusao
        /// </summary>
        public void InicializarListaCpfFuncionariosExclusao()
        {
            // Clears the same list as InicializarListaFuncionarios; both names refer to one
            // collection.
            _listaFuncionarios.Clear();
        }

        /// <summary>
        /// Descrição: Define as senhas de comunicação, relogio e biometria
        /// </summary>
        /// <param name="senhaComunic"></param>
        /// <param name="senhaPendrive"></param>
        /// <param name="senhaBio"></param>
        /// <returns></returns>
        public Int32 DefinirSenhas(String senhaComunic, String senhaPendrive, String senhaBio)
        {
            // Values are stored trimmed, and only when all three pass. The pendrive password is
            // kept in _senhaRelogio, which is what every RepBio constructor receives in that
            // position.
            Int32 vrResultado = ValidaParametrosInnerRepSenhas(ref senhaComunic, ref senhaPendrive, ref senhaBio);
            if (vrResultado == (Int32)ConfigInnerRep.SUCESSO)
            {
                _senhaComunic = senhaComunic.Trim();
                _senhaRelogio = senhaPendrive.Trim();
                _senhaBio =  senhaBio.Trim();
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros de senhas de comunicação, relogio e biometria
        /// </summary>
        /// <param name="senhaComunic"></param>
        /// <param name="senhaRelogio"></param>
        /// <param name="senhaBio"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosInnerRepSenhas(ref String senhaComunic, ref String senhaRelogio, ref String senhaBio)
        {
            UInt64 intTeste = 0;
            Boolean resultadoConversao = false;
            try
            {
                // Each password must be exactly six characters after trimming and parse as UInt64.
                // They are checked in the order communication, pendrive, biometry, and the first
                // failure is returned; the ref parameters are read but not written.
                String stringTeste = senhaComunic.Trim();
                resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length != 6 || !resultadoConversao)
                {
                    return (Int32)ConfigInnerRep.ERRO_SENHA_COMUNIC;
                }

                stringTeste = senhaRelogio.Trim();
                resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length != 6 || !resultadoConversao)
                {
                    return (Int32)ConfigInnerRep.ERRO_SENHA_PENDRIVE;
                }

                stringTeste = senhaBio.Trim();
                resultadoConversao = UInt64.TryParse(stringTeste, out intTeste);
                if (stringTeste.Length != 6 || !resultadoConversao)
                {
                    return (Int32)ConfigInnerRep.ERRO_SENHA_BIO;
                }

                return (Int32)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (Int32)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Descrição: Define o formatos aceitos pelo leitor de cartão e o número de digitos fixos a serem ignorados.
        ///            Os cartõeos de aproximação só precisam ter um formato definido
        /// </summary>
        /// <param name="formatoCartaoBarras"></param>
        /// <param name="numDigitosFixos"></param>
        /// <param name="formatoCartaoProx"></param>
        /// <returns></returns>
        public Int32 DefinirFormatoCartao(String formatoCartaoBarras, Int32 numDigitosFixos, String formatoCartaoProx)
        {
            // After validation the trimmed masks are stored and both descriptions are cleared. The
            // ID lookup uses the untrimmed argument as the dictionary key, and an ID is assigned
            // only on a hit, so an unknown mask keeps whatever formatoCartaoID the entity already
            // held.
            Int32 vrResultado = (Int32)ConfigInnerRep.SUCESSO;
            vrResultado = ValidaParametrosInnerRepFormatoCartao(ref formatoCartaoBarras, numDigitosFixos, ref formatoCartaoProx);
            if (vrResultado == (Int32)ConfigInnerRep.SUCESSO)
            {
                _entFormatoCartaoBarras.formatoCartao = formatoCartaoBarras.Trim();
                _entFormatoCartaoBarras.numDigitosFixos = numDigitosFixos;
                _entFormatoCartaoProx.formatoCartao = formatoCartaoProx.Trim();
                _entFormatoCartaoBarras.descricaoFormato = string.Empty;
                _entFormatoCartaoProx.descricaoFormato = string.Empty;
                
                if(dicFormatoCartaoBarras.ContainsKey(formatoCartaoBarras))
                {
                    // The masks mapped to IDs 3 and 4 have 17 tokens, which is 50 characters.
                    // Substring(0, 47) keeps the first 16 tokens, so the stored mask has the
                    // standard length.
                    if(dicFormatoCartaoBarras[formatoCartaoBarras] == 3 || dicFormatoCartaoBarras[formatoCartaoBarras] == 4)
                    {
                        _entFormatoCartaoBarras.formatoCartao = formatoCartaoBarras.Trim().Substring(0, TAMANHO_FORMATO_CARTAO);
                    }
                    _entFormatoCartaoBarras.formatoCartaoID = dicFormatoCartaoBarras[formatoCartaoBarras];
                }
                if (dicFormatoCartaoProx.ContainsKey(formatoCartaoProx))
                {
                    _entFormatoCartaoProx.formatoCartaoID = dicFormatoCartaoProx[formatoCartaoProx];
                }
                // Rewrites the same 13 that the field starts with; every RepBio built afterwards
                // carries it as the terminal type.
                _TipoTerminal = 13;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros de Formatos de Cartão Por barras e Número Decimal
        /// </summary>
        /// <param name="formatoCartao"></param>
        /// <param name="numDigitosFixos"></param>
        /// <param name="formatoCartaoProx"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosInnerRepFormatoCartao(ref String formatoCartao, Int32 numDigitosFixos, ref String formatoCartaoProx)
        {
            try
            {
                // Known barcode masks skip the length check, because the two 17-token masks are 50
                // characters long. Any other non-empty barcode mask must trim to exactly 47
                // characters. The proximity mask has no such exemption.
                if (!formatoCartao.Equals("") && (!dicFormatoCartaoBarras.ContainsKey(formatoCartao)))
                {
                    String stringTeste = formatoCartao.Trim();
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO)
                    {
                        return (Int32)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                    }
                }
                if (!formatoCartaoProx.Equals(""))
                {
                    String stringTeste = formatoCartaoProx.Trim();
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO)
                    {
                        return (Int32)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX;
                    }
                }
                // The emptiness checks test the untrimmed strings and run after the length checks.
                // An all-blank mask such as "   " therefore gets ERRO_FORMATO_CARTAO_BARRAS,
                // because its trimmed length 0 is not 47, rather than the _VAZIO code.
                if (formatoCartao.Equals("")) 
                {
                    return (Int32)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;
                }
                if (formatoCartaoProx.Equals(""))
                {
                    return (Int32)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX_VAZIO;
                }
                // Zero and any value of 4 or more pass; 1, 2, 3 and negatives give
                // ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO.
                if (numDigitosFixos < 4 && numDigitosFixos != 0)
                {
                    return (Int32)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;
                }
                return (Int32)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (Int32)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Descrição: Define os valores de time out aceitos pelo REP para conexão com o servidor e o intervalo de tempo 
        ///            que o REP se comunica para buscar um novo pacote no servidor.
        /// </summary>
        /// <param name="repClient"></param>
        /// <param name="portaVariavel"></param>
        /// <param name="ipServidor"></param>
        /// <param name="portaServidor"></param>
        /// <param name="mask"></param>
        /// <param name="gateway"></param>
        /// <param name="intervaloConexao"></param>
        /// <param name="tempoespera"></param>
        /// <returns></returns>
        public Int32 DefinirConfiguracoesAvancadas(Boolean repClient, Boolean portaVariavel, String ipServidor,
            Int32 portaServidor, String mask, String gateway, Int32 intervaloConexao, Int32 tempoespera)
        {
            Int32 vrResultado;
            // Null address strings become empty, and IPAddress.TryParse rejects an empty string.
            // Server address, mask and gateway must therefore all be valid addresses even when
            // repClient is false. All eight values are stored only on SUCESSO.
            String vrIpServidor = ipServidor == null ? "" : ipServidor;
            String vrMask = mask == null ? "" : mask;
            String vrGateway = gateway == null ? "" : gateway;
            vrResultado = ValidaParametrosInnerRepClient(ref repClient, ref portaVariavel, ref vrIpServidor, ref portaServidor,
                ref vrMask, ref vrGateway, ref intervaloConexao, ref tempoespera);
            if (vrResultado == (Int32)ConfigInnerRep.SUCESSO)
            {
                _repClient = repClient;
                _portaVariavel = portaVariavel;
                _ipServidor = vrIpServidor;
                _portaServidor = portaServidor;
                _mask = vrMask;
                _gateway = vrGateway;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros de REPClient
        /// </summary>
        /// <param name="_repClient"></param>
        /// <param name="_portaVariavel"></param>
        /// <param name="_ipServidor"></param>
        /// <param name="_portaServidor"></param>
        /// <param name="_mask"></param>
        /// <param name="_gateway"></param>
        /// <param name="_intervaloConexao"></param>
        /// <param name="_tempoespera"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosInnerRepClient(ref Boolean _repClient, ref Boolean _portaVariavel, ref String _ipServidor,
            ref Int32 _portaServidor, ref String _mask, ref String _gateway,
            ref Int32 _intervaloConexao, ref Int32 _tempoespera)
        {
            // The parameters are named like the fields but are ref parameters. Nothing here writes
            // them, so the fields change only in the caller, after success.
            try
            {
                // Validando o endereço de ip
                IPAddress ip;
                Boolean naoPassouFormatoIp = false;
                // The address checks return ParametrosComunicacao codes: 1 for the server address,
                // 4 for the mask, 5 for the gateway. Other outcomes of this method are
                // ConfigInnerRep codes, so callers must read these three numbers as address
                // failures.
                naoPassouFormatoIp = IPAddress.TryParse(_ipServidor.Trim(), out ip);
                if (naoPassouFormatoIp == false)
                {
                    return (Int32)ParametrosComunicacao.ERRO_IP;
                }

                naoPassouFormatoIp = IPAddress.TryParse(_mask.Trim(), out ip);
                if (naoPassouFormatoIp == false)
                {
                    return (Int32)ParametrosComunicacao.ERRO_MASCARA_REDE;
                }

                naoPassouFormatoIp = IPAddress.TryParse(_gateway.Trim(), out ip);
                if (naoPassouFormatoIp == false)
                {
                    return (Int32)ParametrosComunicacao.ERRO_GATEWAY;
                }

                if (_tempoespera >= _intervaloConexao)
                {
                    if (_tempoespera / 3 >= _intervaloConexao)
                    {
                        // Validação concluída com sucesso
                        return (Int32)ConfigInnerRep.SUCESSO;
                    }
                }
                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (Int32)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Define a data em que o Leitor deve mudar o seu horário para horário de verão e a data de retorno para o horário padrão.
        /// </summary>
        /// <param name="iniDia"></param>
        /// <param name="iniMes"></param>
        /// <param name="iniAno"></param>
        /// <param name="iniHora"></param>
        /// <param name="iniMinuto"></param>
        /// <param name="fimDia"></param>
        /// <param name="fimMes"></param>
        /// <param name="fimAno"></param>
        /// <param name="fimHora"></param>
        /// <param name="fimMinuto"></param>
        /// <returns></returns>
        public Int32 DefinirHorarioVerao(Int32 iniDia, Int32 iniMes, Int32 iniAno, Int32 iniHora, Int32 iniMinuto,
            Int32 fimDia, Int32 fimMes, Int32 fimAno, Int32 fimHora, Int32 fimMinuto)
        {
            // The instants are built once to validate and again to store, so a call replaces both
            // or neither. Their order is not compared, so an end before the start is accepted.
            Int32 vrResultado = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, iniHora, iniMinuto, fimDia, fimMes, fimAno, fimHora, fimMinuto);
            if (vrResultado == (Int32)HorarioVerao.SUCESSO)
            {
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);                
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida se a data e hora passadas convergem com o formato padrão do tipo data
        /// </summary>
        /// <param name="iniDia"></param>
        /// <param name="iniMes"></param>
        /// <param name="iniAno"></param>
        /// <param name="iniHora"></param>
        /// <param name="iniMinuto"></param>
        /// <param name="fimDia"></param>
        /// <param name="fimMes"></param>
        /// <param name="fimAno"></param>
        /// <param name="fimHora"></param>
        /// <param name="fimMinuto"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosHorarioVerao(Int32 iniDia, Int32 iniMes, Int32 iniAno, Int32 iniHora, Int32 iniMinuto,
            Int32 fimDia, Int32 fimMes, Int32 fimAno, Int32 fimHora, Int32 fimMinuto)
        {
            try
            {
                // DateTime's constructor throws ArgumentOutOfRangeException for impossible values
                // such as day 31 in month 4 or hour 24, and the catch turns that into
                // ERRO_PARAMETRO. The built values are discarded.
                DateTime tempoInicio = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                DateTime tempoFim = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
                return (Int32)HorarioVerao.SUCESSO;
            }
            catch
            {
                return (Int32)HorarioVerao.ERRO_PARAMETRO;
            }
        }

        /// <summary>
        /// Define a data em que o Leitor deve mudar o seu horário para horário de verão e a data de retorno para o horário padrão.
        /// O horario de verão sempre comeca 00:00
        /// </summary>
        /// <param name="iniDia"></param>
        /// <param name="iniMes"></param>
        /// <param name="iniAno"></param>
        /// <param name="fimDia"></param>
        /// <param name="fimMes"></param>
        /// <param name="fimAno"></param>
        /// <returns></returns>
        public Int32 DefinirHorarioVeraoSemMinutos(Int32 iniDia, Int32 iniMes, Int32 iniAno,
            Int32 fimDia, Int32 fimMes, Int32 fimAno)
        {
            // Passes zero hours and minutes, so both stored instants fall at midnight of their
            // days.
            Int32 vrResultado = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, 0, 0, fimDia, fimMes, fimAno, 0, 0);
            if (vrResultado == (Int32)HorarioVerao.SUCESSO)
            {
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, 0, 0, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, 0, 0, 0);
            }
            return vrResultado;
        }

        /// <summary>
        /// Envia o horário do sistema para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarRelogio()
        {
            // A new RepBio is built from the current fields on each call, so values changed by
            // Definir* methods take effect on the next send.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorRelogioRepPlus relogio = new GerenciadorRelogioRepPlus(repBase);
            relogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            relogio.ChamadaSDK = true;
            try
            {
                // countTempo grows by 5 per 5 ms sleep, so the 10000 limit is 2000 iterations. It
                // counts only requested sleep, so wall time can exceed 10 s. Reaching the limit
                // makes the result ERRO even if no handler fired.
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                relogio.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Reads EstadoNotificacao, where the other handlers read EstadoResultadoProcesso. Any
        /// state other than OK or ERRO leaves AGUARDANDO, so the caller keeps waiting. It also
        /// serves the biometric-settings send and both time-zone methods.
        /// </summary>
        private void enviaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoNotificacao)
            {
                case EnumEstadoNotificacaoParaUsuario.NOTIFICAR_OK:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoNotificacaoParaUsuario.NOTIFICAR_ERRO:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        /// <summary>
        /// Envia a configuração de horário de verão para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarHorarioVerao()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Passes the daylight-saving entity filled by DefinirHorarioVerao or by the defaults.
            GerenciadorConfigHorarioVeraoREPRepPlus configRepPlusHV = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBase, _entRelogio);
            configRepPlusHV.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlusHV.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlusHV.IniciarProcesso();
                // This wait has no counter. It returns only after a handler moves the result off
                // AGUARDANDO or IniciarProcesso throws.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            // The connection is closed after the wait, however it ended.
            configRepPlusHV.EncerrarConexao();
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Shared by most send and request methods. Besides reporting SUCESSO or ERRO, an error
        /// also sets _statusLeitura to FALHA_DE_CONEXAO. This is how a collect started by
        /// SolicitarRegistroNsr reports a lost connection through LerStatusColeta.
        /// </summary>
        private void configGerais_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ERRO:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _statusLeitura = StatusLeitura.FALHA_DE_CONEXAO;
                    break;
            }
        }

        /// <summary>
        /// Envia as configurações de senha para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarSenhas()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Sends the three passwords held since DefinirSenhas or construction. Like
            // EnviarHorarioVerao, its wait has no time limit.
            GerenciadorConfigSenhasREPRepPlus configRepPlus = GerenciadorConfigSenhasREPRepPlus.getInstance(repBase);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia a configuração de formatos de cartão para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarFormatoCartao()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Sends both card formats, the TLM CFG entity and the three special barcode slots in
            // one operation; the wait has no time limit.
            GerenciadorConfigFormatoCartaoREPRepPlus configRepPlus =
                GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia a configuração de empregador para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarEmpregador()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorConfigEmpregadorRepPlus configRepPlus = GerenciadorConfigEmpregadorRepPlus.getInstance(repBase, _empregador);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                // Uses the same 10 s counted wait as EnviarRelogio and turns its expiry into ERRO.
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia a configuração geral para o REP, incluindo: FormatoCartao, HorarioVerao e Senhas
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarConfiguracoesGerais()
        {
            // Sends card formats, daylight saving and passwords in turn. The password manager
            // comes from the getInstance overload that takes true, unlike EnviarSenhas, and none
            // of the three waits has a time limit.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);

            GerenciadorConfigFormatoCartaoREPRepPlus configRepPlus =
                GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                // The three sends run one after another over the same RepBio. Each resets the
                // result, so the first failure is kept aside and returned instead of the last
                // outcome.
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            Int32 vrResultadoGeral = _resultadoComunicacao;

            // Envia Horario De Verão
            GerenciadorConfigHorarioVeraoREPRepPlus configRepPlusHV = GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBase, _entRelogio);
            configRepPlusHV.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlusHV.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlusHV.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }

            if (vrResultadoGeral == ResultadoComunicacao.SUCESSO)
            {
                vrResultadoGeral = _resultadoComunicacao;
            }

            // Envia Senhas
            GerenciadorConfigSenhasREPRepPlus configRepPlusSenha = GerenciadorConfigSenhasREPRepPlus.getInstance(repBase, true);
            configRepPlusSenha.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlusSenha.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlusSenha.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (vrResultadoGeral == ResultadoComunicacao.SUCESSO)
            {
                vrResultadoGeral = _resultadoComunicacao;
            }
            return vrResultadoGeral;
        }

        /// <summary>
        /// Envia os funcionários para que sejam realizadas inclusões individuais no REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarListaIndividualFuncionarios()
        {
            // ENVIO_INCLUSAO makes LerResultado, LerQuantidade and LerCPF read the inclusion
            // results after this call.
            _tipoComando = (Int32)TipoComunicacao.ENVIO_INCLUSAO;
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Sorts the queued list in place by the 12-character CPF string. Every entry is
            // zero-padded to the same width, so string order equals numeric order: "000000000123"
            // comes before "000000001000".
            _listaFuncionarios.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Cpf.CompareTo(emp2.Cpf); });
            GerenciadorConfigEmpregadosInclusaoRepPlus configRepPlus = GerenciadorConfigEmpregadosInclusaoRepPlus.getInstance(repBase, _listaFuncionarios);
            // Either handler can end the wait. The inclusion handler sets SUCESSO after storing
            // the per-employee results, and the general handler reports SUCESSO or ERRO.
            configRepPlus.OnNotificarEmpregadosInclusaoParaSdk += new EventHandler<NotificarInclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioInclusao);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            configRepPlus.EquipamentoV5 = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        private void configGerais_OnNotificarParaUsuarioInclusao(object sender, NotificarInclusaoEmpregadosEventArgs e)
        {
            // Replaces the inclusion array with one row per result. Column 0 holds the return code
            // as text and column 1 the Pis value, which LerResultado later loads as the CPF.
            // Setting SUCESSO afterwards releases the waiting send.
            Int32 posicao = 0;

            _arrResultadoInclusao = new String[e.ListResultado.Count, 2];
            _quantidadeAlteracoesFuncionariosNoRep = e.ListResultado.Count;
            foreach (ResultadoAtualizacaoEmpregados result in e.ListResultado)
            {
                _arrResultadoInclusao[posicao, 0] = result.Retorno.ToString();
                _arrResultadoInclusao[posicao, 1] = result.Pis;
                posicao++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Envia a lista de todos os funcionários para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarListaCompletaFuncionarios()
        {
            // Sends the whole queued list in one operation. _tipoComando is not changed and no
            // per-employee results are recorded, so LerResultado afterwards still reads whatever
            // array an earlier inclusion or exclusion left.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorConfigEmpregadosRepPlus configRepPlus = GerenciadorConfigEmpregadosRepPlus.getInstance(repBase, _listaFuncionarios, true);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            configRepPlus.ChamadaSdkV5 = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
                
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            // Unlike the individual sends, this one closes the connection after the wait.
            configRepPlus.EncerrarConexao();
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Envia os funcionários para que sejam realizadas exclusões dos mesmos do REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarListaExclusaoFuncionarios()
        {
            // ENVIO_EXCLUSAO makes LerResultado and LerQuantidade read the exclusion array. As for
            // inclusion, the list is sorted by CPF first.
            _tipoComando = (Int32)TipoComunicacao.ENVIO_EXCLUSAO;
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            _listaFuncionarios.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Cpf.CompareTo(emp2.Cpf); });
            GerenciadorConfigEmpregadosExclusaoRepPlus configRepPlus = GerenciadorConfigEmpregadosExclusaoRepPlus.getInstance(repBase, _listaFuncionarios);
            configRepPlus.OnNotificarEmpregadosExclusaoParaSdk += new EventHandler<NotificarExclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioExclusao);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            configRepPlus.EquipamentoV5 = true;
            
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        private void configGerais_OnNotificarParaUsuarioExclusao(object sender,NotificarExclusaoEmpregadosEventArgs e)
        {
            // Same layout as the inclusion handler but for exclusions: code text in column 0, Pis
            // in column 1, and the count kept for LerQuantidade.
            Int32 posicao = 0;

            _arrResultadoExclusao = new String[e.ListResultado.Count, 2];
            _quantidadeExclusoesFuncionariosNoRep = e.ListResultado.Count;
            foreach (ResultadoAtualizacaoEmpregados result in e.ListResultado)
            {
                _arrResultadoExclusao[posicao, 0] = result.Retorno.ToString();
                _arrResultadoExclusao[posicao, 1] = result.Pis;
                posicao++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;            
        }

        /// <summary>
        /// Envia as configurações avançadas para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarConfiguracoesAvancadas()
        {
            // This RepBio constructor takes the network fields but not the employer or passwords.
            // Terminal type, host, connection type and connection wait are therefore copied in
            // through properties afterwards.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _repClient, _portaVariavel, _ipServidor,
                _portaServidor, _mask, _gateway, _intervaloConexao, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado);

            repBase.TipoTerminalId = _TipoTerminal;
            repBase.Host = _host;
            repBase.TipoConexao = _tipoConexao;
            repBase.TempoEsperaConexao = _tempoEsperaConexao;

            GerenciadorConfigREPClientRepPlus configRep = GerenciadorConfigREPClientRepPlus.getInstance(repBase);
            configRep.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRep.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método que retorna a quantidade de funcionários presentes na Lista.
        /// </summary>
        /// <returns></returns>
        public Int32 LerTamanhoLista()
        {
            // Counts every queued entry, inclusions and exclusion CPFs alike, since both share one
            // list.
            return _listaFuncionarios.Count;
        }

        /// <summary>
        /// Método que solicita o registro do nsr determinando se o registro do mesmo será um registro do tipo AFD ou AEJ. Nessa função
        /// se o nsr for AFD o resultado será o linha AFD deste nsr e em casos AEJ o resultado será o registro tipo 7.
        /// </summary>
        /// <param name="nsrSolicitado"></param>
        /// <returns></returns>
        public Int32 SolicitarRegistroNsr(Int32 nsrSolicitado)
        {
            // The collect manager is built only on the first call, so its handlers are attached
            // once. This branch replaces any _repBase other methods built earlier, and later calls
            // keep that RepBio with the parameters of that moment.
            if (_gerenciadorColetaSdk == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                    _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
                _gerenciadorColetaSdk = GerenciadorColetaRepPlusSdk.getInstance(_repBase);
                _gerenciadorColetaSdk.OnNotificarColetaParaSdk += new EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs>(gerenciadorColeta_OnNotificarColetaParaSdk);
                _gerenciadorColetaSdk.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            }
            try
            {
                _gerenciadorColetaSdk.ChamadaSDK = true;
                _gerenciadorColetaSdk.EquipamentoV5 = true;
                // The status becomes EM_ANDAMENTO before the request is issued. LEITURA_INICIADA
                // is returned as soon as the request call returns, and the caller then polls
                // LerStatusColeta for the outcome.
                _statusLeitura = StatusLeitura.EM_ANDAMENTO;
                _gerenciadorColetaSdk.SolicitaRegistroDoNsr(nsrSolicitado);
                return (Int32)InicioLeituraRegistroNsr.LEITURA_INICIADA;
            }
            catch
            {
                return (Int32)InicioLeituraRegistroNsr.ERRO_NO_INICIO_DA_LEITURA;
            }
        }

        private void gerenciadorColeta_OnNotificarColetaParaSdk(object sender, NotificarRegistroDoNsrSolicitadoEventArgs e)
        {
            // Stores the search result first, so LerResultadoColeta reflects it whatever branch
            // follows. A found or last-found record ends with FINALIZADA_COM_REGISTRO, and
            // not-found or end-of-file gives FINALIZADA_SEM_REGISTRO. Any other result leaves the
            // status at EM_ANDAMENTO.
            _resultadoBuscaRegistroNsr = e.ResultadoBuscaRegistroNsr;
            switch (_resultadoBuscaRegistroNsr)
            {
                case ResultadoBuscaRegistroNsr.REGISTRO_ENCONTRADO:
                case ResultadoBuscaRegistroNsr.ENCONTRADO_ULTIMO_REGISTRO:
                    _statusLeitura = StatusLeitura.FINALIZADA_COM_REGISTRO;
                    _serialRep = e.NumeroSerialRep;
                    _linhaAfdNsrSolicitado = e.RegistroNsrSolicitado;
                    _ultimoNsrRep = e.UltimoNsrRep;

                    // transforma em inteiro para comparar e salvar as menores e maiores datas lidas no rep.

                    try
                    {
                        // Dates are compared as UInt64 values of their digit strings. A parse
                        // failure is swallowed, so that record leaves both bounds unchanged. When
                        // a bound moves, characters 11 to 20 of the AFD line become the matching
                        // header text.
                        if (UInt64.Parse(e.DataRegistro) > UInt64.Parse(_maiorDataLida))
                        {
                            _maiorDataLida = e.DataRegistro;
                            _maiorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 10);
                        }

                        if (UInt64.Parse(e.DataRegistro) < UInt64.Parse(_menorDataLida))
                        {
                            _menorDataLida = e.DataRegistro;
                            _menorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 10);
                        }
                    }
                    catch
                    {
                    }

                    // For a type-2 record, the 180 characters from index 49 are kept as the last
                    // company; the line must be at least 229 characters long for this slice.
                    if (e.TipoRegistro == 2) _ultimaEmpresaLida = e.RegistroNsrSolicitado.Substring(49, 180);

                    // Salvando a quantidade de registros lidos por tipo
                    switch (e.TipoRegistro)
                    {
                        case 3:
                            _contRegsMarcacao++;
                            break;
                        case 2:
                            _contRegsEmpresa++;
                            break;
                        case 5:
                            _contRegsFuncionario++;
                            break;
                        case 4:
                            _contRegsRTC++;
                            break;
                        case 6:
                            _contRegsEventosSensiveis++;
                            break;
                    }
                    break;
                case ResultadoBuscaRegistroNsr.REGISTRO_NAO_ENCONTRADO:
                case ResultadoBuscaRegistroNsr.FIM_ARQUIVO:
                    _statusLeitura = StatusLeitura.FINALIZADA_SEM_REGISTRO;
                    break;
            }
        }

        /// <summary>
        /// Método que retorna o status de coleta de um nsr, ou seja, enquanto retornar EM_ANDAMENTO ainda existem informações a serem
        /// recebidas, ao retornar algum resultado final deve-se ir a uma das outras funções LerRegistroLinha, LerNumUltimoNsr, LerNumSerieRep
        /// </summary>
        /// <returns></returns>
        public Int32 LerStatusColeta()
        {
            // Before any collect the field holds its default 0, which is not a StatusLeitura
            // member.
            return (Int32)_statusLeitura;
        }

        /// <summary>
        /// Retorna o resultado do comando SolicitarRegistroNsr quando a leitura já estiver FINALIZADA_SEM_REGISTRO ou FINALIZADA_COM_REGISTRO
        /// </summary>
        /// <returns></returns>
        public Int32 LerResultadoColeta()
        {
            // Meaningful only once the status has left EM_ANDAMENTO; before any collect it is the
            // enum's default value.
            return (Int32)_resultadoBuscaRegistroNsr;
        }

        /// <summary>
        /// Descrição: Termina a comunicação entre o REP e o computador
        /// </summary>
        public void FinalizarLeitura()
        {
            // Closes the collect connection but keeps the manager, so the next
            // SolicitarRegistroNsr reuses it and its handlers.
            if (_gerenciadorColetaSdk != null)
            {
                _gerenciadorColetaSdk.EncerrarConexao();
            }
        }

        /// <summary>
        /// Pega a linha AFD no formato desejado de acordo com o tipo informado 9 primeiros digitos não configurados,
        /// resto configurado de acordo com o tipo de registro
        /// </summary>
        /// <returns></returns>
        public String LerRegistroLinha()
        {
            // Null until the first found record, because the field has no initializer. Afterwards
            // it keeps the last found line, even after a not-found result.
            return _linhaAfdNsrSolicitado;
        }

        /// <summary>
        /// Pega o último nsr registrado pelo rep
        /// </summary>
        /// <returns></returns>
        public String LerNumUltimoNsr()
        {
            // Set by the same found-record notification; null before any.
            return _ultimoNsrRep;
        }

        /// <summary>
        /// Pega o numero serial da ultima linha lida
        /// </summary>
        /// <returns></returns>
        public String LerNumSerieRep()
        {
            // Also written by the device-info handler, so it holds the serial from whichever of
            // the two notifications arrived last.
            return _serialRep;
        }

        /// <summary>
        /// Método que retorna a maior data valida entre os registros de leitura de todas as batidas. 
        /// </summary>
        /// <returns></returns>
        public String LerMaiorDataEntreRegistroLidos()
        {
            // Returns the header text stored alongside the maximum, not the ten-digit value used
            // for comparison.
            return _maiorDataLidaHeader;
        }

        /// <summary>
        /// /// Método que retorna a menor data valida entre os registros de leitura de todas as batidas   
        /// </summary>
        /// <returns></returns>
        public String LerMenorDataEntreRegistroLidos()
        {
            // The counterpart for the minimum. It keeps its initial header text until a record
            // lowers the bound.
            return _menorDataLidaHeader;
        }

        /// <summary>
        /// /// Método que retorna o registro tipo 2 referente a última empresa lida nas batidas
        /// </summary>
        /// <returns></returns>
        public String LerUltimaEmpresa()
        {
            // The 180-character slice of the last type-2 record seen; empty until one arrives.
            return _ultimaEmpresaLida;
        }

        #endregion

        #region Configurações de Biometria

        /// <summary>
        /// Inicializa a lista dos usuarios biometricos
        /// </summary>
        public void InicializarListaBio()
        {
            // Also resets _tipoBiometria; the next accepted Incluir*Bio call sets it again.
            _listaBio.Clear();
            _tipoBiometria = TipoBiometria.DESCONHECIDO;
        }

        /// <summary>
        /// Inclui o funcionario na lista LFD para inclusão ou exclusão
        /// </summary>
        /// <param name="cpf">CPF do funcionario que terá o Template analisado</param>
        /// <param name="template">Template do funcionario em formato string</param>
        /// <returns></returns>         
        public Int32 IncluirFuncionarioListaBio(String cpf, String template)
        {
            // Accepts one LFD template, or an empty one. On success the CPF is stored padded to 12
            // characters and _tipoBiometria becomes LFD, so the last accepted user decides the
            // family until the device-info handler overwrites it.
            Int32 vrResultado = ValidaParametrosUsuarioBioLFD(cpf, template, string.Empty);
            if (vrResultado == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LFD;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida o funcionario para a lista LFD
        /// </summary>
        /// <param name="idBiometria"></param>
        /// <param name="template1"></param>
        /// <param name="template2"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosUsuarioBioLFD(String idBiometria, String template1, String template2)
        {
            Int32 vrResultado = 0;
            UInt64 intTeste;
            try
            {
                // Convert.ToInt64 throws on an empty or non-numeric id, which is reported as
                // ERRO_DE_CONVERSAO. A negative id wraps to a 20-digit UInt64 and fails the
                // 11-digit limit.
                intTeste = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (intTeste.ToString().Length > 11)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CPF;
                }

                // Duplicates are compared in the 12-character padded form, the same form the
                // include methods store.
                vrResultado = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0'));
                if (vrResultado >= 0)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO;
                }

                // An empty template passes, which is how CPF-only entries for exclusion are
                // accepted. A non-empty one must trim to 800 or 808 characters.
                if (template1.Trim() != string.Empty && template1.Trim().Length != (Int32)(TamanhoTemplateString.FIM3030) &&
                    template1.Trim().Length != (Int32)(TamanhoTemplateString.FIM2030))
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                }

                if (template2.Trim() != string.Empty && template2.Trim().Length != (Int32)(TamanhoTemplateString.FIM3030) &&
                    template2.Trim().Length != (Int32)(TamanhoTemplateString.FIM2030))
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                }
                // The count compared is the list before this user is added, and exclusion entries
                // count toward the limit too.
                if (_listaBio.Count > BrimeNo.Framework.Comunicacao.TemplatesBIO.LIMITE_USU_FIM_REP_PLUS_V2)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_10000;
                }
                return (Int32)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                return (Int32)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
        }

        /// <summary>
        /// Inclui o funcionario na lista para exclusão das digitais
        /// </summary>
        /// <param name="cpf">CPF do funcionario na qual será excluida a digital</param>
        /// <returns></returns>
        public Int32 IncluirCpfFuncionarioListaBio(String cpf)
        {
            // Queues a CPF with empty templates without changing _tipoBiometria; the same list
            // feeds both exclusion and template requests.
            Int32 vrResultado = ValidaParametrosUsuarioBioLFD(cpf, string.Empty, string.Empty);
            if (vrResultado == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = string.Empty;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
            
            }
            return vrResultado;
        }

        /// <summary>
        /// Retorna a quantidade de funcionarios na lista de biometria
        /// </summary>
        /// <returns></returns>
        public Int32 LerQtdeListaBio()
        {
            return _listaBio.Count;
        }

        /// <summary>
        /// Define a posicão na lista de retorno das biometrias que demonstrará qual funcionario está sendo analisado
        /// </summary>
        /// <param name="posicaoLista">indice informado da posição do funcionario na lista (sempre do 0 em diante)</param>
        /// <returns></returns>
        public Int32 LerPosicaoListaBio(Int32 posicaoLista)
        {
            // Sets the cursor read by LerCPF (for template commands), LerTemplate, LerTemplate2
            // and LerResultadoBiometria. The bound is checked only here, so a list cleared or
            // replaced later can leave the cursor pointing past its end.
            if (posicaoLista < 0 || posicaoLista >= _listaBio.Count)
            {
                return (Int32)ErrosResultadoBio.POSICAO_INVALIDA;
            }
            _indiceResultadoBio = posicaoLista;
            return (Int32)ErrosResultadoBio.SUCESSO;
        }

        /// <summary>
        /// Retorna o CPF do funcionario lido, exclusão , inclusão ou solicitação do mesmo
        /// </summary>
        /// <returns></returns>
        public String LerCPF()
        {
            // Picks the CPF source by the last command. Template commands read the biometric list
            // at the cursor. Employee requests and RB2 employee imports read _cpfFuncionario.
            // Inclusion or exclusion sends read the value LerResultado loaded. With no command yet
            // (-1), the result is "".
            String strTemp = "";
            if (_tipoComando == (Int32)TipoComunicacao.TEMPLATES_RB2 || _tipoComando == (Int32)TipoComunicacao.MANUTENCAO_TEMPLATES)
            {
                strTemp = _listaBio[_indiceResultadoBio].Cpf.ToString();
            }
            if (_tipoComando == (Int32)TipoComunicacao.FUNCIONARIO_RB2 || _tipoComando == (Int32)TipoComunicacao.SOLICITAR_FUNCIONARIOS)
            {
                strTemp = _cpfFuncionario;
            }
            if (_tipoComando == (Int32)TipoComunicacao.ENVIO_INCLUSAO || _tipoComando == (Int32)TipoComunicacao.ENVIO_EXCLUSAO)
            {
                strTemp = _cpfFuncionarioCarregado;
            }

            if (strTemp.Equals(""))
            {
                return "";
            }
            // Pads to 12 characters and drops the first, returning the last 11: "000000000123"
            // becomes "00000000123", and an 11-character value comes back unchanged.
            strTemp = strTemp.PadLeft(12, '0');
            return strTemp.Substring(1, 11);
        }

        /// <summary>
        /// Retorna o Template na posicao indicada, deve ser executada para cada posicao informada.
        /// </summary>
        /// <returns></returns>
        public String LerTemplate()
        {
            // There is no bounds check here, so with an empty list this throws
            // ArgumentOutOfRangeException.
            return _listaBio[_indiceResultadoBio].Template1;
        }

        /// <summary>
        /// Retorna o Resultado da operacao na posicao indicada, deve ser executada para cada posicao informada.
        /// </summary>
        /// <returns></returns>
        public Int32 LerResultadoBiometria()
        {
            // IdResultado is filled when the template manager copies processed results back into
            // the list.
            return _listaBio[_indiceResultadoBio].IdResultado;
        }
       

        /// <summary>
        /// Envia os templates da Lista LFD para o REP para que sejam incluidos
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarListaBioFuncionarios()
        {
            return GerenciamentoBio((Int32)TipoProcessoBio.ENVIAR_USUARIO_BIO);
        }

        private Int32 GerenciamentoBio(Int32 processoBio)
        {
            // MANUTENCAO_TEMPLATES makes LerCPF read the biometric list. Per-user operations get
            // 10 s per queued user, with a minimum of one, so 25 users allow 250000 ms. The list
            // request gets 120000 ms, and an unknown process keeps 60000 ms.
            _tipoComando = (Int32)TipoComunicacao.MANUTENCAO_TEMPLATES;
            _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
            Int32 timeOut = 60000;
            Int32 count = 0;
            switch (processoBio)
            {
                case (Int32)TipoProcessoBio.ENVIAR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.ENVIAR_USUARIO_BIO;
                    timeOut = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case (Int32)TipoProcessoBio.EXCLUIR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.EXCLUIR_USUARIO_BIO;
                    timeOut = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case (Int32)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.RECEBER_TEMPLATES_USUARIO_BIO;
                    timeOut = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case (Int32)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.RECEBER_LISTA_USUARIOS_BIO;
                    timeOut = 120000;
                    break;
                default :
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                    break;
            }

            // _repBase is built here only if no earlier method created it, so it may carry
            // parameters from that earlier moment.
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                    _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }
            // The device-info request must succeed first. Its handler sets _tipoBiometria from the
            // model the device reports, and the check below uses that value to pick the manager.
            if (SolicitarInformacoesRep() != ResultadoComunicacao.SUCESSO)
            {
                return ResultadoComunicacao.ERRO;
            }
            
            if (_tipoBiometria == TipoBiometria.LM)
            {
                // Only the LM family uses the Sagem manager; LFD, LC and an unknown model all use
                // the general one.
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlusSagem(_repBase, _modeloBio);
            }
            else 
            {
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlus(_repBase, _modeloBio);
            }

            // A new manager is built on each call, so handlers do not accumulate. The list is
            // loaded into it before the process starts.
            _gerenciadorTemplate.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorTemplate_OnNotificarParaUsuario);
            _gerenciadorTemplate.ChamadaSDK = true;
            _gerenciadorTemplate.CarregaListaSdkParaProcessar(_tipoProcessoTemplates, _listaBio);
            try
            {
                count = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                _gerenciadorTemplate.IniciarProcesso(_tipoProcessoTemplates);
                // Polls like the other waits, but against the computed timeout; reaching it makes
                // the result ERRO.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && count < timeOut)
                {
                    Thread.Sleep(5);
                    count = count + 5;
                }
                if (count >= timeOut)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            // The connection is closed even after a timeout or an exception.
            _gerenciadorTemplate.EncerrarConexao();
            return _resultadoComunicacao;
        }

        private void gerenciadorTemplate_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                // On success the manager writes its results back into _listaBio by ref, which is
                // where LerTemplate and LerResultadoBiometria read. Every failure branch clears
                // the list, so LerQtdeListaBio returns 0 afterwards.
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _gerenciadorTemplate.CarregaListaSdkProcessada(ref _listaBio, _tipoProcessoTemplates);
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO_COMUNICACAO)
                {
                    // A communication error clears the list and reports the error.
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.TEMPLATE_INCOMPATIVEL)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.TEMPLATE_INCOMPATIVEL;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Envia os templates da Lista LFD para o REP para que sejam excluidos
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarListaBioExclusao()
        {
            // Exclusion uses the same flow, with the list of CPFs queued for removal.
            return GerenciamentoBio((Int32)TipoProcessoBio.EXCLUIR_USUARIO_BIO);
        }

        /// <summary>
        /// Envia o comando para receber os templates da Lista LFD do REP
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarListaBioFuncionarios()
        {
            // Requests the device's list of users. The 120 s limit applies regardless of how many
            // users are queued locally.
            return GerenciamentoBio((Int32)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO);
        }

        /// <summary>
        /// Solicita os templates para a lista para serem lidos posteriormente
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarTemplatesListaBio()
        {
            // Calls SolicitarInformacoesRep here, and GerenciamentoBio calls it again, so the
            // device-info exchange runs twice.
            if (SolicitarInformacoesRep() == ResultadoComunicacao.SUCESSO)
            {
                return GerenciamentoBio((Int32)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO);
            }
            return ResultadoComunicacao.ERRO;
        }

        /// <summary>
        /// Solicita o status da impressora do REP
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarStatusPapel()
        {
            // Both printer fields are reset before asking, so a failed request leaves INDEFINIDO
            // rather than an earlier status.
            _statusImpressora1 = (Int32)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (Int32)StatusImpressora.INDEFINIDO;
            // Criando o repbase caso não tenha sido inicializado
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                    _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }
            // Uses the shared _repBase. Handlers are attached to the object from getInstance on
            // every call.
            GerenciadorStatusImpressorasREPRepPlus configRepPlus = GerenciadorStatusImpressorasREPRepPlus.getInstance(_repBase);
            try
            {
                countTempo = 0;
                configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorStatusImpressoras_OnNotificarParaUsuario);
                configRepPlus.OnNotificarStatusImpressora += new EventHandler<NotificarStatusImpressoraRepPlusEventArgs>(gerenciadorStatusImpressoras_OnNotificarStatusImpressora);
                configRepPlus.ChamadaSDK = true;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                // The limit here is 20000 ms of counted sleep, twice the limit the clock sends
                // use.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= 20000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            configRepPlus.EncerrarConexao();
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Maps the library's first-printer state onto StatusImpressoraRepPlus; unlisted states
        /// become INDEFINIDO. This handler does not touch _resultadoComunicacao, so the wait ends
        /// only through the general notification.
        /// </summary>
        private void gerenciadorStatusImpressoras_OnNotificarStatusImpressora(object sender, NotificarStatusImpressoraRepPlusEventArgs e)
        {
            Constantes.STATUS_IMPRESSORA_REP_PLUS statusImpress1 = e.Resultado.StatusImpressoraRepPlus1;
            switch (statusImpress1)
            {
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.SEM_PAPEL:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.SEM_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.QUASE_SEM_PAPEL:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.QUASE_SEM_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.COM_PAPEL:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.COM_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.NAO_INSTALADA;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.PAPEL_ENROSCADO:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.PAPEL_ENROSCADO;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.MUITO_POUCO_PAPEL:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.MUITO_POUCO_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.POUCO_PAPEL:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.POUCO_PAPEL;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.INDEFINIDO:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.INDEFINIDO;
                    break;
                case Constantes.STATUS_IMPRESSORA_REP_PLUS.IMPRESSORA_ABERTA:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.IMPRESSORA_ABERTA;
                    break;
                default:
                    _statusImpressora1 = (Int32)StatusImpressoraRepPlus.INDEFINIDO;
                    break;
            }
            // The second printer is reduced to either NAO_INSTALADA or INDEFINIDO.
            Constantes.STATUS_IMPRESSORA_REP_PLUS statusImpress2 = e.Resultado.StatusImpressoraRepPlus2;
            if (statusImpress2 == Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA)
            {
                _statusImpressora2 = (Int32)StatusImpressoraRepPlus.NAO_INSTALADA;
                return;
            }
            _statusImpressora2 = (Int32)StatusImpressoraRepPlus.INDEFINIDO;
        }

        /// <summary>
        /// Only SUCESSO and ERRO end the wait; other states leave AGUARDANDO until the 20 s limit.
        /// </summary>
        private void gerenciadorStatusImpressoras_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Retorna o status da impressora
        /// </summary>
        /// <returns></returns>
        public Int32 LerStatusPapel()
        {
            // Returns the first printer's status: a StatusImpressoraRepPlus value after a
            // notification, otherwise the StatusImpressora.INDEFINIDO value set before the
            // request.
            return _statusImpressora1;
        }

        /// <summary>
        /// Define o modelo de rede
        /// </summary>
        /// <param name="modeloRede"></param>
        /// <returns></returns>
        public Int32 DefinirModeloRede(Int32 modeloRede)
        {
            // Any value other than the two members also sets REDE_REMOTA to false and returns
            // ERRO_PARAMETRO.
            Int32 retorno = (Int32)ResultadoModeloRede.ERRO_PARAMETRO;
            if (modeloRede == (Int32)ModeloRede.REDE_REMOTA)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = true;
                retorno = (Int32)ResultadoModeloRede.SUCESSO;
            }
            else if (modeloRede == (Int32)ModeloRede.REDE_LOCAL)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                retorno = (Int32)ResultadoModeloRede.SUCESSO;
            }
            else
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = false;
                retorno = (Int32)ResultadoModeloRede.ERRO_PARAMETRO;
            }
            return retorno;
        }

        /// <summary>
        /// Define que o Rep iniciará a conexão com o servidor da sdk
        /// </summary>
        /// <param name="portaServidor"></param>
        /// <param name="tempoEspera"></param>
        /// <returns></returns>
        public Int32 DefinirRepIniciaConexao(Int32 portaServidor, Int32 tempoEspera)
        {
            // There is no validation: repClient is set to true and the server port and wait are
            // stored as given. Only the two DefinirConfiguracoesAvancadas methods can set
            // repClient back to false.
            _repClient = true;
            _portaServidor = portaServidor;
            _tempoespera = tempoEspera;
            return ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Carrega o cpf e o status do funcionário relativo ao resultado da alteração
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Int32 LerResultado(Int32 index)
        {
            // Chooses the array by _tipoComando: ENVIO_INCLUSAO reads inclusion results, and any
            // other value reads exclusion results. A valid index loads the CPF and status that
            // LerCPF and LerStatus return. An out-of-range index returns ERRO, including any index
            // before the first send, while the arrays are still 0×0.
            if (_tipoComando == (Int32)TipoComunicacao.ENVIO_INCLUSAO)
            {
                if (index < 0 || index >= _arrResultadoInclusao.GetLength(0))
                {
                    return ResultadoComunicacao.ERRO;
                }
                _cpfFuncionarioCarregado = _arrResultadoInclusao[index, 1];
                // Int32.Parse throws if the stored code text is not a plain integer; that text
                // comes from Retorno.ToString() in the result handlers.
                _statusFuncionario = Int32.Parse(_arrResultadoInclusao[index, 0]);
                return ResultadoComunicacao.SUCESSO;
            }

            if (index < 0 || index >= _arrResultadoExclusao.GetLength(0))
            {
                return ResultadoComunicacao.ERRO;
            }
            _cpfFuncionarioCarregado = _arrResultadoExclusao[index, 1];
            _statusFuncionario = Int32.Parse(_arrResultadoExclusao[index, 0]);
            return ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Retorna o total de resultados de alterações se exclusões ou inclusões
        /// </summary>
        /// <returns></returns>
        public Int32 LerQuantidade()
        {
            // Same selection rule as LerResultado: the inclusion count after ENVIO_INCLUSAO,
            // otherwise the exclusion count.
            if (_tipoComando == (Int32)TipoComunicacao.ENVIO_INCLUSAO)
            {
                return _quantidadeAlteracoesFuncionariosNoRep;
            }
            return _quantidadeExclusoesFuncionariosNoRep;
        }

        /// <summary>
        ///  Retorna o resultado da inclusão
        ///  SUCESSO = 0,
        ///  ALTERADO_SUCESSO = 1,
        ///  BASE_CHEIA = 2,
        ///  USUARIO_SEM_ALTERACOES = 3,
        ///  NAO_REALIZOU_OPERACAO = 4,
        ///  REP_SEM_EMPREGADOR_CADASTRADO = 5
        ///  ERRO = 6
        /// </summary>
        /// <returns></returns>
        public Int32 LerStatus()
        {
            // Loaded only by LerResultado; 0 before the first load.
            return _statusFuncionario;
        }

        /// <summary>
        /// Solicita a lista de funcionarios inclusos no rep
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarListaFuncionarios()
        {
            // SOLICITAR_FUNCIONARIOS makes LerCPF return the CPF loaded by LerPosicaoFuncionario.
            // Three handlers are attached, and whichever reports a final state first ends the
            // wait, which has no time limit.
            _tipoComando = (Int32)TipoComunicacao.SOLICITAR_FUNCIONARIOS;
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorConfigSolicitarEmpregadosRepPlus configRepPlus = GerenciadorConfigSolicitarEmpregadosRepPlus.getInstance(repBase, true);
            configRepPlus.OnNotificarEmpregadosParaSdk += new EventHandler<NotificarRegistrosEmpregadosEventArgs>(gerenciadorSolicitarFuncionarios_OnNotificarFuncionariosParaSdk);
            configRepPlus.OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarFuncionarios_OnNotificarParaUsuario);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;

            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Maps the receiving notification's final state; any other state leaves the wait running.
        /// </summary>
        private void gerenciadorSolicitarFuncionarios_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ERRO:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        private void gerenciadorSolicitarFuncionarios_OnNotificarFuncionariosParaSdk(object sender, NotificarRegistrosEmpregadosEventArgs e)
        {
            Int32 posicao = 0;

            // Rebuilds the array with nine columns per employee in a fixed order: name, display
            // name, CPF, password, biometry flag, barcode, proximity, keypad, double check. The
            // two flags become "Sim" or "Não".
            _arrFuncionariosSolicitados = new String[e.EntEmpregado.Count, 9];
            _quantidadeFuncionariosNoRep = e.EntEmpregado.Count;
            foreach (Empregado funcionario in e.EntEmpregado)
            {
                _arrFuncionariosSolicitados[posicao, 0] = funcionario.Nome;
                _arrFuncionariosSolicitados[posicao, 1] = funcionario.NomeExibicao;
                // Pads Pis to 12 characters and drops the first: an 11-digit value gains a leading
                // zero and loses it again, while a 12-character value loses its first digit.
                _arrFuncionariosSolicitados[posicao, 2] = funcionario.Pis.PadLeft(12, '0').Substring(1);
                _arrFuncionariosSolicitados[posicao, 3] = funcionario.Senha;
                _arrFuncionariosSolicitados[posicao, 4] = (funcionario.VerificaBiometria ? "Sim" : "Não");
                _arrFuncionariosSolicitados[posicao, 5] = funcionario.CartaoBarras.ToString();
                _arrFuncionariosSolicitados[posicao, 6] = funcionario.CartaoProx.ToString();
                _arrFuncionariosSolicitados[posicao, 7] = funcionario.Teclado.ToString();
                _arrFuncionariosSolicitados[posicao, 8] = (funcionario.DuplaVerificacao ? "Sim" : "Não");
                posicao++;
            }
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }


        /// <summary>
        /// Carrega os dados do funcionário na posição informada nos campos de solicitação de funcionários
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Int32 LerPosicaoFuncionario(Int32 index)
        {
            // Copies one row into the fields read by LerNome through LerDuplaVerificacao, and by
            // LerCPF. Before any request the array is 0×0, so every index returns ERRO.
            if (index < 0 || index >= _arrFuncionariosSolicitados.GetLength(0))
            {
                return ResultadoComunicacao.ERRO;
            }

            _nomeFuncionario = _arrFuncionariosSolicitados[index, 0];
            _nomeExibicaoFuncionario = _arrFuncionariosSolicitados[index, 1];
            _cpfFuncionario = _arrFuncionariosSolicitados[index, 2];
            _senhaFuncionario = _arrFuncionariosSolicitados[index, 3];
            _verificaBiometriaFuncionario = _arrFuncionariosSolicitados[index, 4];
            _cartaoFuncionarioBarras = _arrFuncionariosSolicitados[index, 5];
            _cartaoFuncionarioProx = _arrFuncionariosSolicitados[index, 6];
            _tecladoFuncionario = _arrFuncionariosSolicitados[index, 7];
            _duplaVerificacaoFuncionario = _arrFuncionariosSolicitados[index, 8];

            return ResultadoComunicacao.SUCESSO;
         }

        /// <summary>
        /// Devolve a quantidade de funcionarios presentes no REP
        /// </summary>
        /// <returns></returns>
        public Int32 LerQtdeFuncionarios()
        {
            // The count from the last employee request; 0 before any.
            return _quantidadeFuncionariosNoRep;
        }

        /// <summary>
        /// Nome do funcionario
        /// </summary>
        /// <returns></returns>
        public String LerNome()
        {
            // Also filled by DefinirPosicaoLeituraListaFuncionariosRB2, so this and the
            // neighbouring getters return whichever of the two sources loaded last.
            return _nomeFuncionario;
        }

        /// <summary>
        /// Nome de exibicao do funcionario
        /// </summary>
        /// <returns></returns>
        public String LerNomeExibicao()
        {
            return _nomeExibicaoFuncionario;
        }

        /// <summary>
        /// Senha do funcionario
        /// </summary>
        /// <returns></returns>
        public String LerSenha()
        {
            return _senhaFuncionario;
        }

        /// <summary>
        /// Se o Funcionario verificara a biometria
        /// </summary>
        /// <returns></returns>
        public String LerVerificarBiometria()
        {
            // Text "Sim" or "Não", whichever source loaded it.
            return _verificaBiometriaFuncionario;
        }

        /// <summary>
        /// Se o Funcionario for realizar dupla verificacao
        /// </summary>
        /// <returns></returns>
        public String LerDuplaVerificacao()
        {
            return _duplaVerificacaoFuncionario;
        }

        /// <summary>
        /// Numero do cartao de barras do funcionario
        /// </summary>
        /// <returns></returns>
        public String LerCartaoBarras()
        {
            return _cartaoFuncionarioBarras;
        }

        /// <summary>
        /// Numero do cartao de proximidade do funcionario
        /// </summary>
        /// <returns></returns>
        public String LerCartaoProx()
        {
            return _cartaoFuncionarioProx;
        }

        /// <summary>
        /// Numero do cartao do teclado do funcionario
        /// </summary>
        /// <returns></returns>
        public String LerTeclado()
        {
            return _tecladoFuncionario;
        }

        /// <summary>
        /// Envia a solicitação para ler os nomes, Dados do Empregador
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarDadosEmpregador()
        {
            // The handler overwrites the employer fields read by the getters and also _local, so a
            // later DefinirEmpregador copies the device's location into the employer.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorConfigSolicitarEmpregadorRepPlus configRepPlus = GerenciadorConfigSolicitarEmpregadorRepPlus.getInstance(repBase, true);
            configRepPlus.OnNotificarEmpregadorParaSdk += new EventHandler<NotificarRegistrosEmpregadorEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk);
            configRepPlus.OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarParaUsuario);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk(object sender, NotificarRegistrosEmpregadorEventArgs e)
        {
            _RazaoSocial = e.EntEmpregador.RazaoSocial;
            _Local =  e.EntEmpregador.Local;
            // Writes "1" for a CNPJ employer and "2" otherwise.
            _Identificador = e.EntEmpregador.isCnpj ? "1" : "2" ;
            _CNPJ = e.EntEmpregador.Cnpj;
            _CPFEMPREGADOR = e.EntEmpregador.Cpf;
            _CEI = e.EntEmpregador.Cei;
            _local = e.EntEmpregador.Local;
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Maps the receiving notification to SUCESSO or ERRO; other states leave the unbounded
        /// wait running.
        /// </summary>
        private void gerenciadorSolicitarEmpregador_OnNotificarParaUsuario(object sender, NotificarRecebimentoParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ERRO:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
            }
        }

        /// <summary>
        /// Devolve a razão social do empregador do REP
        /// </summary>
        /// <returns></returns>
        public String LerRazaoSocial()
        {
            // From the last employer request or employer RB2 import, whichever ran last.
            return _RazaoSocial;
        }

        /// <summary>
        /// Devolve o Local do REP
        /// </summary>
        /// <returns></returns>
        public String LerLocal()
        {
            return _Local;
        }

        /// <summary>
        /// Devolve se o empregador é do tipo CPF ou CNPJ
        /// </summary>
        /// <returns></returns>
        public String LerIdentificador()
        {
            // The format depends on the source: "1" or "2" after SolicitarDadosEmpregador, but
            // "Sim" or "Não" after an employer RB2 import.
            return _Identificador;
        }

        /// <summary>
        /// Devolve o numero do CNPJ do empregador
        /// </summary>
        /// <returns></returns>
        public String LerCNPJ()
        {
            return _CNPJ;
        }

        /// <summary>
        /// Devolve o cpf do empregador
        /// </summary>
        /// <returns></returns>
        public String LerCPFEmpregador()
        {
            return _CPFEMPREGADOR;
        }

        /// <summary>
        /// Devolve o CEI do empregador
        /// </summary>
        /// <returns></returns>
        public String LerCEI()
        {
            return _CEI;
        }

        /// <summary>
        /// Solicita as configurações (Horario De Verão, Formato dos cartões, Senhas e Rede) do REP
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarConfiguracoesRep()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorConfigSolicitarConfigGeraisREPRepPlus configRepPlus = GerenciadorConfigSolicitarConfigGeraisREPRepPlus.getInstance(repBase, true);
            configRepPlus.OnNotificarConfiguracoesParaSdk += new EventHandler<NotificarRegistrosConfiguracoesEventArgs>(gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                // countTempo is reset after IniciarProcesso, so only the polling time counts
                // toward the 20000 ms limit.
                countTempo = 0;
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= 20000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk(object sender, NotificarRegistrosConfiguracoesEventArgs e)
        {
            // In a custom DateTime format, "/" is replaced by the current culture's date separator
            // and ":" by its time separator, so the text depends on the machine's culture.
            _InicioHorarioVerao = e.EntRelogio.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            _FimHorarioVerao = e.EntRelogio.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
            _formatoCartaoBarras = e.EntFormatoBarras.formatoCartao;
            _numDigitosFixos = e.EntFormatoBarras.numDigitosFixos.ToString();
            _formatoCartaoProx = e.EntFormatoProx.formatoCartao;
            _chaveComunicacaoRep = e.EntRepBase.ChaveComunicacao;
            _gatewayRep = e.EntRepBase.Gateway;
            _mascaraRede = e.EntRepBase.mascaraRede;
            _porta = e.EntRepBase.Porta.ToString();
            _portaServidorRep = e.EntRepBase.portaServidor.ToString();
            _repIniciaConexao = (e.EntRepBase.repClient ? "Sim" : "Não");
            _senhaComunicacao = e.EntRepBase.SenhaComunic;
            _senhaBiometria = e.EntRepBase.SenhaBio;
            _senhasPendrive = e.EntRepBase.SenhaRelogio;
            _tempoEspera = e.EntRepBase.tempoEspera.ToString();
            _ipServidorRep = e.EntRepBase.ipServidor;
            _intervaloConexaoRep = e.EntRepBase.intervaloConexao.ToString();

            // DNS
            _hostDNS = e.EntRepBase.nomeServidor.ToString();
            // These fields, together with _hostDNS just above, feed every later RepBio. Sends
            // after this request therefore carry the device's own DNS settings instead of those
            // set by DefinirConfiguracoesAvancadasComDNS.
            _DNS = e.EntRepBase.DNS.ToString();
            _HostHabilitado = (e.EntRepBase.TipoConexaoDNS == 1 ? true : false);

            // biometria
            _bioCaptura = e.EntAjusteBio.BioCaptura.ToString();
            // Biometric values are kept as text for the Ler* getters. The two duplicate-finger
            // flags stay Boolean and are turned into "Sim" or "Não" by their getters.
            _bioFiltro = e.EntAjusteBio.BioFiltro.ToString();
            _bioIdent = e.EntAjusteBio.BioIdent.ToString();
            _bioVerif = e.EntAjusteBio.BioVerif.ToString();
            _bioTimeOut = e.EntAjusteBio.BioTimeOut.ToString();
            _bioLFD = e.EntAjusteBio.BioLFD.ToString();
            _bioIdentLC = e.EntAjusteBio.BioIdentCama.ToString();
            _bioTimeOutLC = e.EntAjusteBio.BioTimeOutCama.ToString();
            _bioDedoDuplicado = e.EntAjusteBio.BioDedoDuplicado;
            _bioIdentLM = e.EntAjusteBio.IdentSagem.ToString();
            _bioVerifLM = e.EntAjusteBio.VerifSagem.ToString();
            _bioTimeOutLM = e.EntAjusteBio.TimeoutSagem.ToString();
            _bioDedoDuplicadoLM = (e.EntAjusteBio.DedoDuplicadoSagem == 1 ? true : false);
            _advMachine = e.EntAjusteBio.AdvancedMadchine.ToString();
            _bioFFD = e.EntAjusteBio.FFD.ToString();
            // Set last, after every field has been copied, so the waiting method returns only once
            // all values are in place.
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Retorna o inicio do horario de verão no formato dd/MM/yyyy HH:mm:ss
        /// </summary>
        /// <returns></returns>
        public String LerInicioHorarioVerao()
        {
            return _InicioHorarioVerao;
        }

        /// <summary>
        /// Retorna o fim do horario de verão no formato dd/MM/yyyy HH:mm:ss
        /// </summary>
        /// <returns></returns>
        public String LerFimHorarioVerao()
        {
            return _FimHorarioVerao;
        }

        /// <summary>
        /// Retorna os formatos de cartao por barras no rep
        /// </summary>
        /// <returns></returns>
        public String LerFormatoCartaoBarras()
        {
            return _formatoCartaoBarras;
        }

        /// <summary>
        /// Retorna e Número de Dígitos ignorados do Cartão de barras
        /// </summary>
        /// <returns></returns>
        public String LerNumDigitosFixos()
        {
            return _numDigitosFixos;
        }

        /// <summary>
        /// Retorna os formatos de cartao de proximidade no rep
        /// </summary>
        /// <returns></returns>
        public String LerFormatoCartaoProx()
        {
            return _formatoCartaoProx;
        }
        
        /// <summary>
        /// Devolve o Getway do rep
        /// </summary>
        /// <returns></returns>
        public String LerGatewayRep()
        {
            return _gatewayRep;
        }

        /// <summary>
        /// Devolve a mascara de rede do rep
        /// </summary>
        /// <returns></returns>
        public String LerMascaraRede()
        {
            return _mascaraRede;
        }

        /// <summary>
        /// Devolve a porta utilizada na conexão do rep
        /// </summary>
        /// <returns></returns>
        public String LerPorta()
        {
            return _porta;
        }

        /// <summary>
        /// Devolve a porta do servidor do rep
        /// </summary>
        /// <returns></returns>
        public String LerPortaServidorRep()
        {
            return _portaServidorRep;
        }

        /// <summary>
        /// Returna se o rep inicia a conexão quando no modo Rep_cliente
        /// </summary>
        /// <returns></returns>
        public String LerRepIniciaConexao()
        {
            return _repIniciaConexao;
        }

        /// <summary>
        /// Senha de comunicação do rep
        /// </summary>
        /// <returns></returns>
        public String LerSenhaComunicacao()
        {
            return _senhaComunicacao;
        }

        /// <summary>
        /// Senha de biometria do rep
        /// </summary>
        /// <returns></returns>
        public String LerSenhaBiometria()
        {
            return _senhaBiometria;
        }

        /// <summary>
        /// Senha do pen drive do rep
        /// </summary>
        /// <returns></returns>
        public String LerSenhaPendrive()
        {
            return _senhasPendrive;
        }

        /// <summary>
        /// Tempo de espera da conexão do rep
        /// </summary>
        /// <returns></returns>
        public String LerTempoConexaoEspera()
        {
            return _tempoEspera;
        }

        /// <summary>
        /// Ip do servidor do rep
        /// </summary>
        /// <returns></returns>
        public String LerIpServidor()
        {
            return _ipServidorRep;
        }

        /// <summary>
        /// Intervalo de conexao do rep
        /// </summary>
        /// <returns></returns>
        public String LerIntervaloConexao()
        {
            return _intervaloConexaoRep;
        }

        /// <summary>
        /// Chave de comunicação
        /// </summary>
        /// <returns></returns>
        public String LerChaveComunicacao()
        {
            return _chaveComunicacaoRep;
        }

        /// <summary>
        /// Envia o horário do sistema, incrementado de acordo com o parâmetro informado, para o REP.
        /// O decremento de valores (Horário menor que o atual) necessita do uso do sinal "-" no parâmetro.
        /// Exemplo: EnviarRelogioComIncremento(-1) irá enviar o horário atual do sistema, -1 minuto.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarRelogioComIncremento(Int32 incremento)
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Same flow and the same 10 s counted wait as EnviarRelogio; only the increment handed
            // to the manager differs.
            GerenciadorRelogioRepPlus relogio = new GerenciadorRelogioRepPlus(repBase, incremento);
            relogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            relogio.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                relogio.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        #endregion

        #region Arquivos RB2

        public Int32 GerarArquivoRB2(String numSerie, String caminho, Int32 tipoArquivo)
        {
            // Builds the target path from caminho, a fixed base name, an underscore only when
            // numSerie is non-empty, the serial and ".RB2". Serial "" gives
            // "...\BASE_IMPORTA_EMPREGADOR_REP.RB2", and serial "77" gives "..._REP_77.RB2".
            Int32 vrResultado = (Int32)ResultadoGeracaoArquivoRB2.ERRO_GERACAO;
            String caminhoCompleto = "";
            String barraSeriaRep = "";
            if (numSerie.Equals(""))
            {
                barraSeriaRep = "";
            }
            else
            {
                barraSeriaRep = "_";
            }

            Boolean resposta = false;
            CriptoBI criptoBI = null;
            switch (tipoArquivo)
            {
                // Only the even import codes are handled. Any other tipoArquivo leaves criptoBI
                // null and returns ERRO_GERACAO without touching the disk.
                case (Int32)TipoArquivoRB2.TIPO_EMPREGADOR_IMPORTACAO:
                    criptoBI = new CriptoBI(true, _empregador);
                    caminhoCompleto = caminho + "\\BASE_IMPORTA_EMPREGADOR_REP" + barraSeriaRep + numSerie + ".RB2";
                    break;
                case (Int32)TipoArquivoRB2.TIPO_FUNCIONARIO_IMPORTACAO:
                    // Sorts the shared employee list in place, so after this call its order is by
                    // CPF.
                    _listaFuncionarios.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Cpf.CompareTo(emp2.Cpf); });
                    criptoBI = new CriptoBI(true, _listaFuncionarios);
                    caminhoCompleto = caminho + "\\BASE_IMPORTA_FUNCIONARIOS_REP" + barraSeriaRep + numSerie + ".RB2";
                    break;
                case (Int32)TipoArquivoRB2.TIPO_CONFIGURACOES_IMPORTACAO:
                    RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                        _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
                    // This constructor does not take mask, gateway, server address or interval, so
                    // they are set afterwards to put the full network configuration in the file.
                    repBase.mascaraRede = _mask;
                    repBase.Gateway = _gateway;
                    repBase.ipServidor = _ipServidor;
                    repBase.intervaloConexao = _intervaloConexao;
                    criptoBI = new CriptoBI(true, repBase, _entRelogio, _entFormatoCartaoBarras, _entFormatoCartaoProx, _ajusteBiometrico, _CartaoEspecial);
                    caminhoCompleto = caminho + "\\BASE_IMPORTA_CONFIGURACOES_REP" + barraSeriaRep + numSerie + ".RB2";
                    break;
                case (Int32)TipoArquivoRB2.TIPO_BIOMETRIA_IMPORTACAO_LFD:
                    criptoBI = new CriptoBI(true, _listaBio);
                    // The biometric file names keep a literal "{0}", which is passed unformatted
                    // to CriptoBI and to File.Exists.
                    caminhoCompleto = caminho + "\\BASE_IMPORTA_BIOMETRIA_LFD_{0}_REP" + barraSeriaRep + numSerie + ".RB2";
                    // These family checks run before the old file is deleted, so a rejected list
                    // leaves any existing file in place. An LFD file refuses any Template1 of LC
                    // length (996). An LC file refuses a first or second template of FIM2030
                    // length (808). LM files are not checked.
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (Int32)TamanhoTemplateString.LC).Count > 0)
                    {
                        return (Int32)ResultadoGeracaoArquivoRB2.TEMPLATE_INCOMPATIVEL;
                    }
                    break;
                case (Int32)TipoArquivoRB2.TIPO_BIOMETRIA_IMPORTACAO_LC:
                    criptoBI = new CriptoBI(true, _listaBio);
                    caminhoCompleto = caminho + "\\BASE_IMPORTA_BIOMETRIA_LC_{0}_REP" + barraSeriaRep + numSerie + ".RB2";
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (Int32)TamanhoTemplateString.FIM2030
                        || (!lista.Template2.Equals("") && lista.Template2.Length == (Int32)TamanhoTemplateString.FIM2030)).Count > 0)
                    {
                        return (Int32)ResultadoGeracaoArquivoRB2.TEMPLATE_INCOMPATIVEL;
                    }
                    break;
                case (Int32)TipoArquivoRB2.TIPO_BIOMETRIA_IMPORTACAO_LM:
                    criptoBI = new CriptoBI(true, _listaBio);
                    caminhoCompleto = caminho + "\\BASE_IMPORTA_BIOMETRIA_LM_{0}_REP" + barraSeriaRep + numSerie + ".RB2";
                    break;
            }
            if (criptoBI == null)
            {
                return vrResultado;
            }
            // An existing file is deleted first. If GerarDados then fails, no file remains and
            // ERRO_GERACAO is returned. File exceptions are not caught here and reach the caller.
            if (File.Exists(caminhoCompleto))
            {
                File.Delete(caminhoCompleto);
            }
            criptoBI.NumeroSerie = numSerie;
            criptoBI.TipoExportacao = tipoArquivo;
            criptoBI.ArquivoCFGEntSDK = _arquivoCFGEnt;
            resposta = criptoBI.GerarDados("", caminhoCompleto);
            if (resposta)
            {
                vrResultado = (Int32)ResultadoGeracaoArquivoRB2.SUCESSO;
            }
            return vrResultado;
        }

        public Int32 ImportarArquivoRB2(String numSerie, String caminho, Int32 tipoArquivo)
        {
            Int32 vrResultado = (Int32)ResultadoImportacaoArquivoRB2.ERRO_GERACAO;
            Boolean resposta = false;
            // Here caminho is the full file path, not a folder as in GerarArquivoRB2. Fields
            // change only when ImportarDados succeeds, and a successful type outside the handled
            // codes still returns SUCESSO.
            CriptoBI criptoBI = new CriptoBI(true, tipoArquivo);
            criptoBI.NumeroSerie = numSerie;
            resposta = criptoBI.ImportarDados(caminho, tipoArquivo);
            if (resposta)
            {
                switch (tipoArquivo)
                {
                    case (Int32)TipoArquivoRB2.TIPO_FUNCIONARIO_EXPORTACAO:
                        // FUNCIONARIO_RB2 makes LerCPF read _cpfFuncionario, which
                        // DefinirPosicaoLeituraListaFuncionariosRB2 fills from this imported list.
                        _listaFuncionariosImportacaoIR2 = criptoBI.ListaEmpregadosSDK;
                        _quantidadeFuncionariosRB2 = criptoBI.ListaEmpregadosSDK.Count;
                        _tipoComando = (Int32)TipoComunicacao.FUNCIONARIO_RB2;
                        break;
                    case (Int32)TipoArquivoRB2.TIPO_EMPREGADOR_EXPORTACAO:
                        // The name is stored before its character check, so a rejected file still
                        // leaves the imported name in _RazaoSocial; the same applies to _Local
                        // below.
                        _RazaoSocial = criptoBI.EntEmpregadorSDK.RazaoSocial;
                        if (!ValidaCaracteresInvalidos(_RazaoSocial, false))
                        {
                            return (Int32)ResultadoImportacaoArquivoRB2.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;
                        }
                        _Local = criptoBI.EntEmpregadorSDK.Local;
                        if (!ValidaCaracteresInvalidos(_Local, false))
                        {
                            return (Int32)ResultadoImportacaoArquivoRB2.ERRO_CARACTER_INVALIDO_LOCAL;
                        }
                        _Identificador = (criptoBI.EntEmpregadorSDK.isCnpj ? "Sim" : "Não");
                        _CNPJ = criptoBI.EntEmpregadorSDK.Cnpj;
                        _CPFEMPREGADOR = criptoBI.EntEmpregadorSDK.Cpf;
                        _CEI = criptoBI.EntEmpregadorSDK.Cei;
                        // The imported location also replaces _local, which a later
                        // DefinirEmpregador copies into the employer.
                        _local = criptoBI.EntEmpregadorSDK.Local;
                        break;
                    case (Int32)TipoArquivoRB2.TIPO_CONFIGURACOES_EXPORTACAO:
                        _InicioHorarioVerao = criptoBI.RelogioRepSDK.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        _FimHorarioVerao = criptoBI.RelogioRepSDK.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                        _formatoCartaoBarras = criptoBI.FormatoCartaoBarrasSDK.formatoCartao;
                        _numDigitosFixos = criptoBI.FormatoCartaoBarrasSDK.numDigitosFixos.ToString();
                        _formatoCartaoProx = criptoBI.FormatoCartaoProxSDK.formatoCartao;
                        _chaveComunicacaoRep = criptoBI.EntConfigRepSDK.ChaveComunicacao;
                        _gatewayRep = criptoBI.EntConfigRepSDK.Gateway;
                        _mascaraRede = criptoBI.EntConfigRepSDK.mascaraRede;
                        _porta = criptoBI.EntConfigRepSDK.Porta.ToString();
                        _portaServidorRep = criptoBI.EntConfigRepSDK.portaServidor.ToString();
                        _repIniciaConexao = (criptoBI.EntConfigRepSDK.repClient ? "Sim" : "Não");
                        _senhaComunicacao = criptoBI.EntConfigRepSDK.SenhaComunic;
                        _senhaBiometria = criptoBI.EntConfigRepSDK.SenhaBio;
                        _senhasPendrive = criptoBI.EntConfigRepSDK.SenhaRelogio;
                        _tempoEspera = criptoBI.EntConfigRepSDK.tempoEspera.ToString();
                        _ipServidorRep = criptoBI.EntConfigRepSDK.ipServidor;
                        _intervaloConexaoRep = criptoBI.EntConfigRepSDK.intervaloConexao.ToString();

                        // DNS
                        _hostDNS = criptoBI.EntConfigRepSDK.nomeServidor.ToString();
                        // Like SolicitarConfiguracoesRep, this overwrites the DNS fields that
                        // every later RepBio receives.
                        _DNS = criptoBI.EntConfigRepSDK.DNS.ToString();
                        _HostHabilitado = (criptoBI.EntConfigRepSDK.TipoConexaoDNS == 1 ? true : false);

                        // The location is replaced only when the file carries one.
                        if (criptoBI.EntConfigRepSDK.Local != null)
                            _Local = criptoBI.EntConfigRepSDK.Local.ToString();
                        // biometria
                        _bioCaptura = criptoBI.AjusteBiometricoSDK.BioCaptura.ToString();
                        _bioFiltro = criptoBI.AjusteBiometricoSDK.BioFiltro.ToString();
                        _bioIdent = criptoBI.AjusteBiometricoSDK.BioIdent.ToString();
                        _bioTimeOut = criptoBI.AjusteBiometricoSDK.BioTimeOut.ToString();
                        _bioVerif = criptoBI.AjusteBiometricoSDK.BioVerif.ToString();
                        _bioLFD = criptoBI.AjusteBiometricoSDK.BioLFD.ToString();
                        _bioTimeOutLC = criptoBI.AjusteBiometricoSDK.BioTimeOutCama.ToString();
                        _bioIdentLC = criptoBI.AjusteBiometricoSDK.BioIdentCama.ToString();
                        _bioDedoDuplicado = criptoBI.AjusteBiometricoSDK.BioDedoDuplicado;

                        //cartao especial
                        _FormatoEspecial1 = criptoBI._Barras20SDK.tab1DigitosLidos;
                        // The special barcode slots are read back as text for the
                        // LerFormatoEspecial, LerDigitosEspecial and LerTipoCartaoEspecial
                        // getters. They do not change _CartaoEspecial, which is what gets sent.
                        _FormatoEspecial2 = criptoBI._Barras20SDK.tab2DigitosLidos;
                        _FormatoEspecial3 = criptoBI._Barras20SDK.tab3DigitosLidos;

                        _numDigitosEspecial1 = criptoBI._Barras20SDK.tab1QtdDigitos.ToString();
                        _numDigitosEspecial2 = criptoBI._Barras20SDK.tab2QtdDigitos.ToString();
                        _numDigitosEspecial3 = criptoBI._Barras20SDK.tab3QtdDigitos.ToString();

                        _tipoCartaoEspecial1 = criptoBI._Barras20SDK.tab1TipoCartao.ToString();
                        _tipoCartaoEspecial2 = criptoBI._Barras20SDK.tab2TipoCartao.ToString();
                        _tipoCartaoEspecial3 = criptoBI._Barras20SDK.tab3TipoCartao.ToString();

                        // biometria LM
                        _bioIdentLM = criptoBI.AjusteBiometricoSDK.IdentSagem.ToString();
                        _bioVerifLM = criptoBI.AjusteBiometricoSDK.VerifSagem.ToString();
                        _bioTimeOutLM = criptoBI.AjusteBiometricoSDK.TimeoutSagem.ToString();
                        _bioDedoDuplicadoLM = (criptoBI.AjusteBiometricoSDK.DedoDuplicadoSagem == 1 ? true : false);
                        _advMachine = criptoBI.AjusteBiometricoSDK.AdvancedMadchine.ToString();
                        _bioFFD = criptoBI.AjusteBiometricoSDK.FFD.ToString();
                        try
                        {
                            // Drops the first two characters of GMTRepA and parses the rest. Any
                            // failure, including a null or too-short value, sets 3.
                            _utcNoRep = Int32.Parse((criptoBI.EntConfigRepSDK.GMTRepA).Substring(2));
                        }
                        catch
                        {
                            _utcNoRep = 3;
                        }
                        break;
                    case (Int32)TipoArquivoRB2.TIPO_BIOMETRIA_EXPORTACAO_LFD:
                    case (Int32)TipoArquivoRB2.TIPO_BIOMETRIA_EXPORTACAO_LC:
                    case (Int32)TipoArquivoRB2.TIPO_BIOMETRIA_EXPORTACAO_LM:
                        // Replaces _listaBio with the imported list, so the previous queue is lost
                        // and LerPosicaoListaBio checks bounds against the new list. TEMPLATES_RB2
                        // makes LerCPF read from it; _tipoBiometria is left unchanged.
                        _listaBio = criptoBI.ListaTemplatesSDK;
                        _quantidadeTemplatesRB2 =  criptoBI.ListaTemplatesSDK.Count;
                        _tipoComando = (Int32)TipoComunicacao.TEMPLATES_RB2;
                        break;
                }
                vrResultado = (Int32)ResultadoImportacaoArquivoRB2.SUCESSO;
            }
            return vrResultado;
        }
        #endregion

        /// <summary>
        /// Descrição: Define uma breve descrição para o REP
        /// </summary>
        /// <param name="local"></param>
        /// <returns></returns>
        public Int32 DefinirLocal(String local)
        {
            // Validates the untrimmed text and stores it trimmed. A null argument throws, because
            // nothing here catches. The value reaches each new RepBio on the next send, but
            // reaches the employer only through a later DefinirEmpregador.
            Int32 vrResultado = (Int32)ConfigInnerRep.SUCESSO;
            if (!ValidaCaracteresInvalidos(local, false))
            {
                return (Int32)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;
            }
            _local = local.Trim();
            return vrResultado;
        }

        /// <summary>
        /// Método que informa a posição na lista de funcionarios que está posicionado na importação do arquivo RB2
        /// </summary>
        /// <param name="posicaoLista"></param>
        /// <returns></returns>
        public Int32 DefinirPosicaoLeituraListaFuncionariosRB2(Int32 posicaoLista)
        {
            // Loads one imported employee into the same fields that LerPosicaoFuncionario fills,
            // so LerNome and the related getters serve both sources. The CPF is taken from Pis
            // without padding; LerCPF pads and trims it when called.
            if (posicaoLista < 0 || posicaoLista >= _listaFuncionariosImportacaoIR2.Count)
            {
                return (Int32)ErrosResultadoBio.POSICAO_INVALIDA;
            }
            _indiceResultadoFuncionariosRB2 = posicaoLista;
            _nomeFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Nome;
            _nomeExibicaoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].NomeExibicao;
            _cpfFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Pis;
            _senhaFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Senha;
            _verificaBiometriaFuncionario = (_listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].VerificaBiometria ? "Sim" : "Não");
            _duplaVerificacaoFuncionario = (_listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].DuplaVerificacao ? "Sim" : "Não");
            _cartaoFuncionarioBarras = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].CartaoBarras.ToString();
            _cartaoFuncionarioProx = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].CartaoProx.ToString();
            _tecladoFuncionario = _listaFuncionariosImportacaoIR2[_indiceResultadoFuncionariosRB2].Teclado.ToString();
            return (Int32)ErrosResultadoBio.SUCESSO;
        }

        /// <summary>
        /// Método que retorna a quantidade de funcionarios lidos na importação do arquivo rb2
        /// </summary>
        /// <returns></returns>
        public Int32 LerQtdeFuncionariosRB2()
        {
            return _quantidadeFuncionariosRB2;
        }

        /// <summary>
        /// Método que retorna a quantidade de templates lidos na importação do arquivo rb2
        /// </summary>
        /// <returns></returns>
        public Int32 LerQtdeTemplatesRB2()
        {
            return _quantidadeTemplatesRB2;
        }

        /// <summary>
        /// Envia a solicitação para ler a Chave Publica do REP
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarChavePublica()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // The public-key notification stores the key and ends the wait; the limit is 20000 ms
            // of counted sleep.
            GerenciadorChavePublica configRepPlus = GerenciadorChavePublica.getInstance(repBase);
            configRepPlus.OnNotificarChavePublica += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorChavePublica_OnNotificarChavePublica);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                countTempo = 0;
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 20000)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= 20000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
            {
                return _resultadoComunicacao;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Retorna a chave publica do rep
        /// </summary>
        /// <returns></returns>
        public String LerChavePublica()
        {
            return _chavePublica;
        }

        /// <summary>
        /// The public key arrives as the notification's message text. Storing it and setting
        /// SUCESSO releases the waiting request.
        /// </summary>
        void gerenciadorChavePublica_OnNotificarChavePublica(object sender, NotificarParaUsuarioEventArgs e)
        {
            _chavePublica = e.Msg;
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }


        /// <summary>
        /// Comando para solicitar horario do Rep e retornar para LerRelogio
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarRelogio()
        {
            // Criando o repbase caso não tenha sido inicializado
            if (_repBase == null)
            {
                // Uses the shared _repBase, built here only if no earlier method did.
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                    _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }
            GerenciadorSolicitaRelogioREPPlus configRepPlus = null;
            try
            {
                countTempo = 0;
                configRepPlus = GerenciadorSolicitaRelogioREPPlus.getInstance(_repBase, true);
                configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitaRelogio_OnNotificarParaUsuario);
                configRepPlus.OnNotificarRelogio += new EventHandler<NotificarRelogioRepPlusEventArgs>(gerenciadorSolicitaRelogio_OnNotificarRelogio);
                configRepPlus.ChamadaSDK = true;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                // The loop allows up to 30000 ms, and the error check afterwards uses the same
                // limit.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= 30000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            configRepPlus.EncerrarConexao();
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Stores the device clock text. This notification does not end the wait; the general
        /// handler does.
        /// </summary>
        private void gerenciadorSolicitaRelogio_OnNotificarRelogio(object sender, NotificarRelogioRepPlusEventArgs e)
        {
            _relogioNoRep = e.RelogioNoRep;
        }

        private void gerenciadorSolicitaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Retorna o relogio lido pelo SolicitarRelogio
        /// </summary>
        /// <returns></returns>
        public String LerRelogio()
        {
            // The text from the last SolicitarRelogio; "" before any.
            return _relogioNoRep;
        }

        /// <summary>
        /// Retorna o HOST DNS do RepBio
        /// </summary>
        /// <returns></returns>
        public String LerHostDNS()
        {
            // Returns the last stored host name, from DefinirConfiguracoesAvancadasComDNS, a
            // configuration request or a configuration RB2 import, whichever ran last.
            return _hostDNS;
        }

        /// <summary>
        /// Retorna o DNS do repBio
        /// </summary>
        /// <returns></returns>
        public String LerDNS()
        {
            return _DNS;
        }

        /// <summary>
        /// Retorna se a conexão DNS está habilitada
        /// </summary>
        /// <returns></returns>
        public String LerHostHabilitado()
        {
            // Converts the flag to "Sim" or "Não".
            if (!_HostHabilitado)
            {
                return "Não";                
            }
            else
            {
                return "Sim";
            }            
        }
        
        /// <summary>
        /// Retorna o nome do Rep quando Híbrido
        /// </summary>
        /// <returns></returns>
        public String LerNomeRep()
        {
            return _nomeRep;
        }

        /// <summary>
        /// Retorna o template da 2a digital do funcionario na posicao indicada
        /// </summary>
        /// <returns></returns>
        public String LerTemplate2()
        {
            // Same cursor and bounds precondition as LerTemplate. Entries added through the
            // single-template methods return an empty string.
            return _listaBio[_indiceResultadoBio].Template2;
        }
        
        /// <summary>
        /// Inclui um funcionario na lista com 2 digitais LFD
        /// </summary>
        /// <param name="cpf"></param>
        /// <param name="template1"></param>
        /// <param name="template2"></param>
        /// <returns></returns>
        public Int32 IncluirFuncionarioListaBioDuasDigitais(String cpf, String template1, String template2)
        {
            // Two LFD templates, each either empty or 800 or 808 characters; on success the family
            // becomes LFD.
            Int32 vrResultado = ValidaParametrosUsuarioBioLFD(cpf, template1, template2);
            if (vrResultado == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LFD;
            }
            return vrResultado;
        }

        /// <summary>
        /// Inclui um funcionario na lista com 1 digitais do bio LC
        /// </summary>
        /// <param name="cpf"></param>
        /// <param name="template1"></param>
        /// <returns></returns>
        public Int32 IncluirFuncionarioListaBioLC(String cpf, String template1)
        {
            // Single LC template: it must be empty or exactly 996 characters. The list limit comes
            // from TemplatesBIO.LIMITE_USU_CAMA, and on success the family becomes LC.
            Int32 vrResultado = ValidaParametrosUsuarioBioLC(cpf, template1, string.Empty);
            if (vrResultado == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LC;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida o funcionario para a lista do LC
        /// </summary>
        /// <param name="idBiometria"></param>
        /// <param name="template1"></param>
        /// <param name="template2"></param>
        /// <returns></returns>      
        private Int32 ValidaParametrosUsuarioBioLC(String idBiometria, String template1, String template2)
        {
            Int32 vrResultado = 0;
            UInt64 intTeste;
            try
            {
                // Same id rules as the LFD validator: numeric, at most 11 digits, with negatives
                // wrapping to 20 digits and failing.
                intTeste = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (intTeste.ToString().Length > 11)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CPF;
                }

                vrResultado = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0'));
                if (vrResultado >= 0)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO;
                }

                if (template1.Trim() != string.Empty && template1.Trim().Length != (Int32)(TamanhoTemplateString.LC))
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                }

                if (template2.Trim() != string.Empty && template2.Trim().Length != (Int32)(TamanhoTemplateString.LC))
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                }

                if (_listaBio.Count > BrimeNo.Framework.Comunicacao.TemplatesBIO.LIMITE_USU_CAMA)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_3000;
                }

                return (Int32)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                return (Int32)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
        }

        /// <summary>
        /// Inclui um funcionario na lista com 2 digitais do bio LC
        /// </summary>
        /// <param name="cpf"></param>
        /// <param name="template1"></param>
        /// <param name="template2"></param>
        /// <returns></returns>
        public Int32 IncluirFuncionarioListaBioLCDuasDigitais(String cpf, String template1, String template2)
        {
            Int32 vrResultado = ValidaParametrosUsuarioBioLC(cpf, template1, template2);
            if (vrResultado == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LC;
            }
            return vrResultado;
        }

        /// <summary>
        /// Inclui um funcionario na lista com 1 digitais do bio LM
        /// </summary>
        /// <param name="cpf"></param>
        /// <param name="template1"></param>
        /// <returns></returns>
        public Int32 IncluirFuncionarioListaBioLM(String cpf, String template1)
        {
            // Single LM template: it must be empty or exactly 512 characters; on success the
            // family becomes LM.
            Int32 vrResultado = ValidaParametrosUsuarioBioLM(cpf, template1, string.Empty);
            if (vrResultado == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = string.Empty;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LM;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida o funcionario para a lista do LM
        /// </summary>
        /// <param name="idBiometria"></param>
        /// <param name="template1"></param>
        /// <param name="template2"></param>
        /// <returns></returns>      
        private Int32 ValidaParametrosUsuarioBioLM(String idBiometria, String template1, String template2)
        {
            Int32 vrResultado = 0;
            UInt64 intTeste;
            try
            {
                // Has the same id and duplicate checks as the other families, but no list-size
                // limit.
                intTeste = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (intTeste.ToString().Length > 11)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CPF;
                }

                vrResultado = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Cpf == idBiometria.Trim().PadLeft(12, '0'));
                if (vrResultado >= 0)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CPF_REPETIDO;
                }

                if (template1.Trim() != string.Empty && template1.Trim().Length != (Int32)(TamanhoTemplateString.LM))
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                }

                if (template2.Trim() != string.Empty && template2.Trim().Length != (Int32)(TamanhoTemplateString.LM))
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                }

                return (Int32)InclusaoUsuarioListaBio.SUCESSO;
            }
            catch
            {
                return (Int32)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }
        }

        /// <summary>
        /// Inclui um funcionario na lista com 2 digitais do bio LM
        /// </summary>
        /// <param name="cpf"></param>
        /// <param name="template1"></param>
        /// <param name="template2"></param>
        /// <returns></returns>
        public Int32 IncluirFuncionarioListaBioLMDuasDigitais(String cpf, String template1, String template2)
        {
            // Two LM templates, each empty or 512 characters; on success the family becomes LM.
            Int32 vrResultado = ValidaParametrosUsuarioBioLM(cpf, template1, template2);
            if (vrResultado == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio usuario = new UsuarioBio();
                usuario.Cpf = cpf.Trim().PadLeft(12, '0');
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;
                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LM;
            }
            return vrResultado;
        }

        /// <summary>
        /// Descrição: Define os valores de time out aceitos pelo REP para conexão com o servidor e o intervalo de tempo 
        ///            que o REP se comunica para buscar um novo pacote no servidor, além das configurações de DNS.
        /// </summary>
        /// <param name="repClient"></param>
        /// <param name="ipServidor"></param>
        /// <param name="portaServidor"></param>
        /// <param name="mask"></param>
        /// <param name="gateway"></param>
        /// <param name="intervaloConexao"></param>
        /// <param name="tempoespera"></param>
        /// <returns></returns>
        public Int32 DefinirConfiguracoesAvancadasComDNS(Boolean repClient, String ipServidor,
            Int32 portaServidor, String mask, String gateway, Int32 intervaloConexao, Int32 tempoespera, 
            Boolean HostHabilitado, String hostDNS, String DNS, String nomeRep)
        {
            Int32 vrResultado;
            // The port-variable flag is forced to true. The REPClient values are stored only on
            // SUCESSO, but the DNS flag, host name, DNS address and REP name are stored after the
            // if, so they change even when validation fails.
            Boolean vrPortaVariavel = true;
            String vrIpServidor = ipServidor == null ? "" : ipServidor;
            String vrMask = mask == null ? "" : mask;
            String vrGateway = gateway == null ? "" : gateway;
            String vrHostDNS = hostDNS == null ? "" : hostDNS;
            String vrDNS = DNS == null ? "" : DNS;
            String vrnomeRep = nomeRep == null ? "" : nomeRep;

            vrResultado = ValidaParametrosInnerRepClientDNS(ref repClient, ref vrPortaVariavel, ref vrIpServidor, ref portaServidor,
                ref vrMask, ref vrGateway, ref intervaloConexao, ref tempoespera, ref vrDNS, ref vrnomeRep);
            if (vrResultado == (Int32)ConfigInnerRep.SUCESSO)
            {
                _repClient = repClient;
                _portaVariavel = vrPortaVariavel;
                _ipServidor = vrIpServidor;
                _portaServidor = portaServidor;
                _mask = vrMask;
                _gateway = vrGateway;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
            }
            // Assigned whatever the validation result; the host name itself is not validated at
            // all.
            _HostHabilitado = HostHabilitado;
            _hostDNS = vrHostDNS;
            _DNS = vrDNS;
            _nomeRep = vrnomeRep;

            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros de REPClient
        /// </summary>
        /// <param name="_repClient"></param>
        /// <param name="_portaVariavel"></param>
        /// <param name="_ipServidor"></param>
        /// <param name="_portaServidor"></param>
        /// <param name="_mask"></param>
        /// <param name="_gateway"></param>
        /// <param name="_intervaloConexao"></param>
        /// <param name="_tempoespera"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosInnerRepClientDNS(ref Boolean _repClient, ref Boolean _portaVariavel, ref String _ipServidor,
            ref Int32 _portaServidor, ref String _mask, ref String _gateway,
            ref Int32 _intervaloConexao, ref Int32 _tempoespera, ref String _DNS, ref String _nomeRep)
        {
            try
            {
                // Validando o endereço de ip
                IPAddress ip;
                Boolean naoPassouFormatoIp = false;
                naoPassouFormatoIp = IPAddress.TryParse(_ipServidor.Trim(), out ip);
                if (naoPassouFormatoIp == false)
                {
                    return (Int32)ParametrosComunicacao.ERRO_IP;
                }

                naoPassouFormatoIp = IPAddress.TryParse(_mask.Trim(), out ip);
                if (naoPassouFormatoIp == false)
                {
                    return (Int32)ParametrosComunicacao.ERRO_MASCARA_REDE;
                }

                naoPassouFormatoIp = IPAddress.TryParse(_gateway.Trim(), out ip);
                if (naoPassouFormatoIp == false)
                {
                    return (Int32)ParametrosComunicacao.ERRO_GATEWAY;
                }

                // DNS is optional: empty or whitespace skips the check, otherwise it must parse as
                // an address.
                if ((_DNS != null) && (!_DNS.Trim().Equals("")))
                {
                    naoPassouFormatoIp = IPAddress.TryParse(_DNS.Trim(), out ip);
                    if (naoPassouFormatoIp == false)
                    {
                        return (Int32)ParametrosComunicacao.ERRO_DNS;
                    }
                }

                // The REP name is optional; when given, it must use allowed characters and must
                // not consist of digits only.
                if ((_nomeRep != null) && (!_nomeRep.Trim().Equals("")))
                {
                    if (!ValidaCaracteresInvalidos(_nomeRep.Trim(),false))
                    {
                        return (Int32)ParametrosComunicacao.ERRO_CARACTER_INVALIDO_NOME_REP;
                    }

                    char[] vrnomeRep = _nomeRep.Trim().ToCharArray();
                    bool vrNaoPodeEnviarNumeros = true;
                    int vrnum = 0;
                    // The flag stays true while each character so far parses as a digit, turns
                    // false at the first non-digit and stays false. "123" fails with
                    // ERRO_NOME_REP_FORMADO_NUMEROS, while "REP1" and "1A" pass.
                    foreach (char c in vrnomeRep)
                    {
                        if (vrNaoPodeEnviarNumeros == true)
                        {
                            vrNaoPodeEnviarNumeros = Int32.TryParse(c.ToString(), out vrnum);
                        }
                    }
                    if (vrNaoPodeEnviarNumeros == true && _nomeRep.Trim() != "")
                    {
                        return (Int32)ParametrosComunicacao.ERRO_NOME_REP_FORMADO_NUMEROS;
                    }
                }



                if (_tempoespera >= _intervaloConexao)
                {
                    if (_tempoespera / 3 >= _intervaloConexao)
                    {
                        // Validação concluída com sucesso
                        return (Int32)ConfigInnerRep.SUCESSO;
                    }
                }
                return (int)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (Int32)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Define o Ajuste Biometrico
        /// </summary>
        /// <param name="captura"></param>
        /// <param name="filtro"></param>
        /// <param name="identificacao"></param>
        /// <param name="verificacao"></param>
        /// <param name="timeOut"></param>
        /// <param name="LFD"></param>
        /// <returns></returns>
        public Int32 DefinirAjusteBiometricoLFD(Int32 captura, Int32 filtro, Int32 identificacao, Int32 verificacao, Int32 timeOut, Int32 LFD)
        {
            // On success the LFD values are stored and the LC and LM fields are zeroed, so only
            // one family's settings are active. EnviarAjusteBiometrico picks its manager from the
            // LM fields.
            Int32 vrResultado = ValidaParametrosAjusteBiometricoLFD(ref captura, ref filtro, ref identificacao, ref verificacao, ref timeOut, ref LFD);
            if (vrResultado == (Int32)ParametrosAjusteBiometrico.SUCESSO)
            {
                _ajusteBiometrico.BioCaptura = captura;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.BioIdent = identificacao;
                _ajusteBiometrico.BioVerif = verificacao;
                _ajusteBiometrico.BioTimeOut = timeOut;
                _ajusteBiometrico.BioLFD = LFD;
                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;
                _ajusteBiometrico.IdentSagem = 0;
                _ajusteBiometrico.VerifSagem = 0;
                _ajusteBiometrico.TimeoutSagem = 0;
                _ajusteBiometrico.DedoDuplicadoSagem = 0;
                _ajusteBiometrico.AdvancedMadchine = 0x00;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.FFD = 0;
            }
            return vrResultado;
             
        }

        /// <summary>
        /// Valida os Parametros do Ajuste Biometrico
        /// </summary>
        /// <param name="captura"></param>
        /// <param name="filtro"></param>
        /// <param name="identificacao"></param>
        /// <param name="verificacao"></param>
        /// <param name="timeOut"></param>
        /// <param name="LFD"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosAjusteBiometricoLFD(ref Int32 captura, ref Int32 filtro, ref Int32 identificacao, ref Int32 verificacao, ref Int32 timeOut, ref Int32 LFD)
        {
            try
            {
                // Ranges are checked in this order and the first failure is returned: capture 0–1,
                // identification 6–9, verification 1–9, filter 0–1, timeout 1–25, LFD 0–4.
                if (captura > 1 || captura < 0)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_CAPTURA;
                }

                if (identificacao < 6 || identificacao > 9)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;
                }

                if (verificacao > 9 || verificacao < 1)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;
                }

                if (filtro > 1 || filtro < 0)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_FILTRO;
                }

                if (timeOut < 1 || timeOut > 25)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_TIMEOUT;
                }

                if (LFD < 0 || LFD > 4)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_LFD;
                }
                return (Int32)ParametrosAjusteBiometrico.SUCESSO;
            }
            catch
            {
                return (Int32)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Define o Ajuste Biometrico do LC
        /// </summary>
        /// <param name="identificacao"></param>
        /// <param name="timeOut"></param>
        /// <param name="dedoduplicado"></param>
        /// <returns></returns>
        public Int32 DefinirAjusteBiometricoLC(Int32 identificacao, Int32 timeOut, Boolean dedoduplicado)
        {
            // Stores the LC values and zeroes the LFD and LM fields, filter included.
            Int32 vrResultado = ValidaParametrosAjusteBiometricoLC(ref identificacao, ref timeOut, ref dedoduplicado);
            if (vrResultado == (Int32)ParametrosAjusteBiometrico.SUCESSO)
            {
                _ajusteBiometrico.BioIdentCama = identificacao;
                _ajusteBiometrico.BioTimeOutCama = timeOut;
                _ajusteBiometrico.BioDedoDuplicado = dedoduplicado;
                _ajusteBiometrico.BioCaptura = 0;
                _ajusteBiometrico.BioFiltro = 0;
                _ajusteBiometrico.BioIdent = 0;
                _ajusteBiometrico.BioVerif = 0;
                _ajusteBiometrico.BioTimeOut = 0;
                _ajusteBiometrico.BioLFD = 0;
                _ajusteBiometrico.IdentSagem = 0;
                _ajusteBiometrico.VerifSagem = 0;
                _ajusteBiometrico.TimeoutSagem = 0;
                _ajusteBiometrico.DedoDuplicadoSagem = 0;
                _ajusteBiometrico.AdvancedMadchine = 0x00;
                _ajusteBiometrico.BioFiltro = 0;
                _ajusteBiometrico.FFD = 0;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros LC do ajuste biometrico
        /// </summary>
        /// <param name="identificacao"></param>
        /// <param name="timeOut"></param>
        /// <param name="dedoduplicado"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosAjusteBiometricoLC(ref Int32 identificacao, ref Int32 timeOut, ref Boolean dedoduplicado)
        {
            try
            {
                // Identification must be 1–5 and timeout 0–60; the duplicate-finger flag is not
                // checked.
                if (identificacao < 1 || identificacao > 5)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;
                }

                if (timeOut < 0 || timeOut > 60)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_TIMEOUT;
                }

                return (Int32)ParametrosAjusteBiometrico.SUCESSO;
            }
            catch
            {
                return (Int32)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Define o Ajuste Biometrico do LM
        /// </summary>
        /// <param name="identificacao"></param>
        /// <param name="verificacao"></param>
        /// <param name="timeOut"></param>
        /// <param name="dedoduplicado"></param>
        /// <param name="advancedMatchine"></param>
        /// <param name="filtro"></param>
        /// <param name="FFD"></param>
        /// <returns></returns>
        public Int32 DefinirAjusteBiometricoLM(Int32 identificacao, Int32 verificacao, Int32 timeOut, Boolean dedoduplicado, Int32 advancedMatchine, Int32 filtro, Int32 FFD)
        {
            // Stores the LM values, converting the duplicate flag to 1 or 0 and advanced matching
            // to a Byte, which holds any validated 0–4. The LFD and LC fields are zeroed, except
            // the filter, which LM sets.
            Int32 vrResultado = ValidaParametrosAjusteBiometricoLM(ref identificacao, ref verificacao, ref timeOut, ref dedoduplicado, ref advancedMatchine, ref filtro, ref FFD);
            if (vrResultado == (Int32)ParametrosAjusteBiometrico.SUCESSO)
            {
                _ajusteBiometrico.IdentSagem = identificacao;
                _ajusteBiometrico.VerifSagem = verificacao;
                _ajusteBiometrico.TimeoutSagem = timeOut;
                _ajusteBiometrico.DedoDuplicadoSagem = (dedoduplicado ? 1 : 0 );
                _ajusteBiometrico.AdvancedMadchine = (Byte)advancedMatchine;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.FFD = FFD;
                _ajusteBiometrico.BioCaptura = 0;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.BioIdent = 0;
                _ajusteBiometrico.BioVerif = 0;
                _ajusteBiometrico.BioTimeOut = 0;
                _ajusteBiometrico.BioLFD = 0;
                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros LM do ajuste biometrico
        /// </summary>
        /// <param name="identificacao"></param>
        /// <param name="verificacao"></param>
        /// <param name="timeOut"></param>
        /// <param name="dedoduplicado"></param>
        /// <param name="advancedMatchine"></param>
        /// <param name="filtro"></param>
        /// <param name="FFD"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosAjusteBiometricoLM(ref Int32 identificacao, ref Int32 verificacao, ref Int32 timeOut, ref Boolean dedoduplicado, ref Int32 advancedMatchine, ref Int32 filtro, ref Int32 FFD)
        {
            try
            {
                // Ranges are checked in this order: identification 4–10, verification 3–9, timeout
                // 5–10, filter 0–1, advanced matching 0–4, FFD 0–3. The duplicate flag is not
                // checked.
                if (identificacao < 4 || identificacao > 10)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;
                }

                if (verificacao < 3 || verificacao > 9)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;
                }

                if (timeOut < 5 || timeOut > 10)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_TIMEOUT;
                }

                if (filtro > 1 || filtro < 0)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_FILTRO;
                }

                if (advancedMatchine < 0 || advancedMatchine > 4)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_ADVANCED_MATCHING;
                }

                if (FFD < 0 || FFD > 3)
                {
                    return (Int32)ParametrosAjusteBiometrico.ERRO_FFD;
                }
                
                return (Int32)ParametrosAjusteBiometrico.SUCESSO; 
            }
            catch
            {
                return (Int32)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Descrição: Envia o ajuste biometrico definido para o REP.
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarAjusteBiometrico()
        {
            
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic, 
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            TarefaAbstrata configRep;
            // The LM validator requires identification ≥ 4 and verification ≥ 3, so a successful
            // DefinirAjusteBiometricoLM makes both non-zero and selects the Sagem manager. The LFD
            // and LC setters zero them, which selects the general manager, so the last setter
            // called decides.
            if (_ajusteBiometrico.IdentSagem == 0 && _ajusteBiometrico.VerifSagem == 0)
            {
                configRep = new GerenciadorConfigNivelBiometriaRepPlus(repBase, _ajusteBiometrico);
            }
            else
            {
                configRep = new GerenciadorConfigNivelBiometriaRepPlusSagem(repBase, _ajusteBiometrico);
            }
            
            // Uses the EstadoNotificacao-based handler and the same 10 s counted wait as
            // EnviarRelogio.
            configRep.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            configRep.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRep.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Função da sdk para definir os parametros de comunicacao
        /// </summary>
        /// <param name="host">host a ser conectado</param>
        /// <param name="chaveComunicacao">chave de comunicação definida</param>
        /// <returns></returns>
        public Int32 DefinirParametrosComunicacaoHost(String cpfResponsavel, String host, String chaveComunicacao)
        {
            // Host mode: the host and key are stored trimmed and _tipoConexao is set to 2.
            // _ipAddress is left as it was.
            Int32 vrResultado = ValidaParametrosComunicacaoHost(cpfResponsavel, host, chaveComunicacao);
            if (vrResultado == (Int32)ParametrosComunicacao.SUCESSO)
            {
                _host = host.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                _tipoConexao = 2;
            }
            return vrResultado;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerCapturaAdaptativa()
        {
            // These biometric getters return text filled by SolicitarConfiguracoesRep or by a
            // configuration RB2 import, not the values set by the DefinirAjuste* methods. Each
            // returns "" until one of those has run.
            return _bioCaptura;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerFiltroDigitalLatente()
        {
            return  _bioFiltro;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerNivelSegIdentificacao()
        {
            return _bioIdent;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerTimeOutCaptura()
        {
            return _bioTimeOut;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerNivelSegVerificacao()
        {
            return _bioVerif;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerNivelLFD()
        {
            return _bioLFD;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerNivelSegIdentificacaoLC()
        {
            // The LC values come from the same two sources as the LFD values above.
            return _bioIdentLC;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerTimeOutCapturaLC()
        {
            return _bioTimeOutLC;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerDedoDuplicado()
        {
            // Converts the Boolean to "Sim" or "Não".
            if (!_bioDedoDuplicado)
            {
                return "Não";
            }
            else
            {
                return "Sim";
            }            
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerNivelSegIdentificacaoLM()
        {
            // The LM values are filled by both the configuration request and the configuration RB2
            // import.
            return _bioIdentLM;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerNivelSegVerificacaoLM()
        {
            return _bioVerifLM;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerTimeOutCapturaLM()
        {
            return _bioTimeOutLM;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerDedoDuplicadoLM()
        {
            if (!_bioDedoDuplicadoLM)
            {
                return "Não";
            }
            else
            {
                return "Sim";
            }
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerAdvancedMatchine()
        {
            return _advMachine;
        }

        /// <summary>
        /// Retorna o valor setado do ajuste biometrico
        /// </summary>
        /// <returns></returns>
        public String LerNivelFFD()
        {
            return _bioFFD;
        }

        /// <summary>
        /// Busca informações basicas no rep como modelo de biometria etc
        /// </summary>
        public Int32 SolicitarInformacoesRep()
        {
            // Criando o repbase caso não tenha sido inicializado

            if (_repBase == null)
            {
                // Uses the shared _repBase, built here only when absent. GerenciamentoBio and
                // SolicitarTemplatesListaBio depend on this call succeeding.
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                    _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }
            GerenciadorTestaConexaoREPRepPlus configRepPlus = null;
            try
            {
                countTempo = 0;
                configRepPlus = GerenciadorTestaConexaoREPRepPlus.getInstance(_repBase);
                configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitarInformacoes_OnNotificarParaUsuario);
                // Either handler can end the wait: the info handler sets SUCESSO after storing the
                // data, and the general one reports SUCESSO or ERRO.
                configRepPlus.OnNotificarInfoRep += new EventHandler<NotificarSolicitacaoInfoRep>(gerenciadorSolicitarInformacoes_OnNotificarInfoRep);
                configRepPlus.ChamadaSDK = true;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                // The device-info wait allows up to 30000 ms of polling, and the error check below
                // uses the same limit.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= 30000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            configRepPlus.EncerrarConexao();
            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitarInformacoes_OnNotificarInfoRep(object sender, NotificarSolicitacaoInfoRep e)
        {
            // Stores the firmware version and translates the model code into a name and into
            // _tipoBiometria; unknown codes give DESCONHECIDO. The serial goes into _serialRep,
            // which the collect handler also writes.
            _versaoFW = e.VersaoFWRep;

            switch (e.ModeloBiometrico)
            {
                case (Int32)Constantes.MODELO_BIO_REP_PLUS.NITGEN:
                    _modeloBiometrico = "Nitgen";
                    _tipoBiometria = TipoBiometria.LFD;
                    break;
                case (Int32)Constantes.MODELO_BIO_REP_PLUS.LC:
                    _tipoBiometria = TipoBiometria.LC;
                    _modeloBiometrico = "LC";
                    break;
                case (int)Constantes.MODELO_BIO_REP_PLUS.LM:
                    _modeloBiometrico = "LM";
                    _tipoBiometria = TipoBiometria.LM;
                    break;
                default:
                    _modeloBiometrico = "Sem biometria";
                    _tipoBiometria = TipoBiometria.DESCONHECIDO;
                    break;
            }

            // Only three status codes are translated; any other code leaves _statusRep as it was.
            switch (e.StatusRep)
            {
                case (Int32)Constantes.REP_PLUS_STATUS.REPLUS_STATUS_LIBERADO:
                    _statusRep = "Liberado";
                    break;
                case (Int32)Constantes.REP_PLUS_STATUS.REPLUS_STATUS_BLOQUEADO:
                    _statusRep = "Bloqueado";
                    break;
                case (Int32)Constantes.REP_PLUS_STATUS.REPLUS_STATUS_STMEMORIA:
                    _statusRep = "Memória Cheia";
                    break;
            }
            _serialRep = e.SerialRep;
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        private void gerenciadorSolicitarInformacoes_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        /// <summary>
        /// Retorna a versao de FW do Rep - SolicitarInformacoesRep
        /// </summary>
        /// <returns></returns>
        public String LerVersaoFirmware()
        {
            // From the last successful SolicitarInformacoesRep; "" before any.
            return _versaoFW;
        }

        /// <summary>
        /// Retorna o modelo biometrico do Rep - SolicitarInformacoesRep
        /// </summary>
        /// <returns></returns>
        public String LerModeloBiometrico()
        {
            return _modeloBiometrico;
        }

        /// <summary>
        /// Retorna o Status do Rep - SolicitarInformacoesRep
        /// </summary>
        /// <returns></returns>
        public String LerStatusRep()
        {
            return _statusRep;
        }

        /// <summary>
        /// Define o tempo de espera de conexão dos REPP em segundos
        /// </summary>
        /// <param name="tempoEspera"></param>
        /// <returns></returns>
        public Int32 DefinirTempoEsperaConexao(Int32 tempoEspera)
        {
            // Converts seconds to milliseconds, so 20 gives 20000, the field's initial value.
            // Inputs above 2147483 overflow Int32 in the default unchecked context. The value
            // reaches only RepBio objects built afterwards, not a _repBase created earlier.
            _tempoEsperaConexao = tempoEspera * 1000;
            return ResultadoComunicacao.SUCESSO;
        }

        /// <summary>
        /// Define o Arquivo TLM (Fundos de Tela do Display)
        /// </summary>
        /// <param name="caminhoArquivoTLM"></param>
        /// <returns></returns>
        public Int32 DefinirArquivoTLM(String caminhoArquivoTLM)
        {
            try
            {
                // File.Exists returns false for a null, empty or missing path, so all three give
                // ARQUIVO_NAO_ENCONTRADO.
                if (!File.Exists(caminhoArquivoTLM))
                {
                    return (Int32)ResultadoArquivoTLM.ARQUIVO_NAO_ENCONTRADO;
                }
                if (caminhoArquivoTLM != String.Empty || _arquivoCFGEnt.CFG != String.Empty)
                {
                    if (caminhoArquivoTLM != String.Empty)
                    {
                        // The CFG hex produced from the file is kept in _arquivoCFGEnt, which the
                        // card-format sends and configuration RB2 generation also pass along.
                        // Tlm10Digitos is cleared at the same time.
                        _arquivoCFGEnt.CFG = PadraoTLM.GetCFGHex(caminhoArquivoTLM);
                    }
                    _arquivoCFGEnt.Tlm10Digitos = false;
                }
                else
                {
                    return (Int32)ResultadoArquivoTLM.INFORMAR_ARQUIVO_CFG;
                }
            }
            catch
            {
                return (Int32)ResultadoArquivoTLM.ERRO_LER_ARQUIVO;
            }
            return (Int32)ResultadoArquivoTLM.SUCESSO;
        }

        /// <summary>
        /// Envia o formato de cartão utilizado pelo sistema junto com o Arquivo TLM para o REP
        /// </summary>
        /// <returns></returns>
        public Int32 EnviarArquivoTLM()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            // Unlike EnviarFormatoCartao, this overload receives true instead of the special
            // barcode slots; the wait has no time limit.
            GerenciadorConfigFormatoCartaoREPRepPlus configRepPlus = 
                GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBase, _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, true);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configRepPlus.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Define o formato do Cartão de barras especial com até 3 sequências de cartões possíveis
        /// </summary>
        /// <param name="formatoCartao"></param>
        /// <param name="numDigitos"></param>
        /// <param name="tipoCartao"></param>
        /// <returns></returns>
        public Int32 DefinirBarrasEspecial1(String formatoCartao, Int32 numDigitos, Int32 tipoCartao)
        {
            // Slot 1: on success the trimmed mask, digit count and type are stored.
            // DefinirBarrasEspecial2 and 3 do the same for their slots with the same validation.
            Int32 vrResultado = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);
            if (vrResultado == (Int32)ConfigInnerRep.SUCESSO)
            {
                _CartaoEspecial.tab1DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab1QtdDigitos = numDigitos;
                _CartaoEspecial.tab1TipoCartao = tipoCartao;
            }
            return vrResultado;
        }

        /// <summary>
        /// Valida os parametros de Formatos de Cartão Por barras Especial
        /// </summary>
        /// <param name="formatoCartao"></param>
        /// <param name="numDigitosFixos"></param>
        /// <param name="tipoCartao"></param>
        /// <returns></returns>
        private Int32 ValidaParametrosInnerRepCartaoEspecial(ref String formatoCartao, Int32 numDigitosFixos, Int32 tipoCartao)
        {
            try
            {
                // A non-empty mask must trim to 47 characters unless it is a known barcode key.
                // The digit count must be at least 4, so 0, which DefinirFormatoCartao accepts, is
                // rejected here.
                if (!formatoCartao.Equals(""))
                {
                    String stringTeste = formatoCartao.Trim();
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO && (!dicFormatoCartaoBarras.ContainsKey(formatoCartao)))
                    {
                        return (Int32)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                    }
                }
                if (formatoCartao.Equals(""))
                {
                    return (Int32)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;
                }

                if (numDigitosFixos < 4)
                {
                    return (Int32)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;
                }

                if ((tipoCartao < 0) && (tipoCartao > 5))
                {
                    return (Int32)ConfigInnerRep.ERRO_TIPO_FORMATO_ERRADO;
                }

                return (Int32)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (Int32)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        /// <summary>
        /// Define o formato do Cartão de barras especial com até 3 sequências de cartões possíveis
        /// </summary>
        /// <param name="formatoCartao"></param>
        /// <param name="numDigitos"></param>
        /// <param name="tipoCartao"></param>
        /// <returns></returns>
        public Int32 DefinirBarrasEspecial2(String formatoCartao, Int32 numDigitos, Int32 tipoCartao)
        {
            Int32 vrResultado = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);
            if (vrResultado == (Int32)ConfigInnerRep.SUCESSO)
            {
                _CartaoEspecial.tab2DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab2QtdDigitos = numDigitos;
                _CartaoEspecial.tab2TipoCartao = tipoCartao;
            }
            return vrResultado;
        }

        /// <summary>
        /// Define o formato do Cartão de barras especial com até 3 sequências de cartões possíveis
        /// </summary>
        /// <param name="formatoCartao"></param>
        /// <param name="numDigitos"></param>
        /// <param name="tipoCartao"></param>
        /// <returns></returns>
        public Int32 DefinirBarrasEspecial3(String formatoCartao, Int32 numDigitos, Int32 tipoCartao)
        {
            Int32 vrResultado = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);
            if (vrResultado == (Int32)ConfigInnerRep.SUCESSO)
            {
                _CartaoEspecial.tab3DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab3QtdDigitos = numDigitos;
                _CartaoEspecial.tab3TipoCartao = tipoCartao;
            }
            return vrResultado;
        }

        /// <summary>
        /// Retorna o FormatoEspecial1
        /// </summary>
        /// <returns></returns>
        public String LerFormatoEspecial1()
        {
            return _FormatoEspecial1;
        }

        /// <summary>
        /// Retorna o FormatoEspecial2
        /// </summary>
        /// <returns></returns>
        public String LerFormatoEspecial2()
        {
            return _FormatoEspecial2;
        }

        /// <summary>
        /// Retorna o FormatoEspecial3
        /// </summary>
        /// <returns></returns>
        public String LerFormatoEspecial3()
        {
            return _FormatoEspecial3;
        }

        /// <summary>
        /// Retorna o número de Dígitos do FormatoEspecial1
        /// </summary>
        /// <returns></returns>
        public String LerDigitosEspecial1()
        {
            return _numDigitosEspecial1;
        }

        /// <summary>
        /// Retorna o número de Dígitos do FormatoEspecial2
        /// </summary>
        /// <returns></returns>
        public String LerDigitosEspecial2()
        {
            return _numDigitosEspecial2;
        }

        /// <summary>
        /// Retorna o número de Dígitos do FormatoEspecial3
        /// </summary>
        /// <returns></returns>
        public String LerDigitosEspecial3()
        {
            return _numDigitosEspecial3;
        }

        /// <summary>
        /// Retorna o Tipo de cartão do FormatoEspecial1
        /// </summary>
        /// <returns></returns>
        public String LerTipoCartaoEspecial1()
        {
            return _tipoCartaoEspecial1;
        }

        /// <summary>
        /// Retorna o Tipo de cartão do FormatoEspecial2
        /// </summary>
        /// <returns></returns>
        public String LerTipoCartaoEspecial2()
        {
            return _tipoCartaoEspecial2;
        }

        /// <summary>
        /// Retorna o Tipo de cartão do FormatoEspecial3
        /// </summary>
        /// <returns></returns>
        public String LerTipoCartaoEspecial3()
        {
            return _tipoCartaoEspecial3;
        }

        /// <summary>
        /// Método para enviar o horário UTC ao equipamento.
        /// Os valores são de 2 a 5 que representam os horários UTC -1, -2, -3 e -4, respectivamente.
        /// </summary>
        /// <param name="utc"></param>
        /// <returns></returns>
        public Int32 EnviarFusoHorario(Int32 utc)
        {
            // Rejects values outside 2–5 before any connection is made; otherwise it uses the same
            // 10 s counted wait as EnviarRelogio.
            if (utc < 2 || utc > 5)
            {
                return ResultadoComunicacao.ERRO;
            }
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,
                _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            GerenciadorConfigFusoHorarioREPRepPlus configRepPlus = new GerenciadorConfigFusoHorarioREPRepPlus(repBase, utc);
            configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        /// <summary>
        /// Método que solicita ao equipamento o horário UTC.
        /// </summary>
        /// <returns></returns>
        public Int32 SolicitarFusoHorario()
        {
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao, _empregador, _local, _senhaRelogio, _senhaComunic,   
                  _senhaBio, _repClient, _portaServidor, _tempoespera, _cpfResponsavel, _hostDNS, _DNS, _nomeRep, _HostHabilitado, _host, _tipoConexao, _TipoTerminal, _tempoEsperaConexao);
            }

            GerenciadorSolicitaFusoHorario configRepPlus = null;
            try
            {
                countTempo = 0;
                // The time-zone handler stores the value, and the EstadoNotificacao handler ends
                // the wait.
                configRepPlus = GerenciadorSolicitaFusoHorario.getInstance(_repBase);
                configRepPlus.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
                configRepPlus.OnNotificarFuso += new EventHandler<NotificarFusoHorarioEventArgs>(gerenciadorSolicitaFusoHorario_OnNotificarFusoHorario);
                configRepPlus.ChamadaSDK = true;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                configRepPlus.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO && countTempo < 30000)
                {
                    Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                // The wait allows up to 30000 ms, and the error check uses the same limit.
                if (countTempo >= 30000)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            configRepPlus.EncerrarConexao();
            return _resultadoComunicacao;
        }

        void gerenciadorSolicitaFusoHorario_OnNotificarFusoHorario(object sender, NotificarFusoHorarioEventArgs e)
        {
            // Stores the value that LerFusoHorario returns.
            _utcNoRep = e.UTC;
        }

        /// <summary>
        /// Método para retornar o horário UTC lido do Leitor após o uso do comando SolicitarFusoHorario()
        /// </summary>
        /// <returns></returns>
        public Int32 LerFusoHorario()
        {
            // Holds 0 before any request. A configuration RB2 import also writes it, falling back
            // to 3.
            return _utcNoRep;
        }

        #region Variáveis 

                /// <summary>
                /// Connection target and credentials passed to every RepBio. The constructor
                /// replaces these empty initializers with defaults.
                /// </summary>
                String _ipAddress = "";
                Int32 _port = 0;
                String _chaveComunicacao = "";
                String _cpfResponsavel = "";

                String _local = String.Empty; // Local a ser informado pelo usuario
                String _senhaComunic = "";
                String _senhaRelogio = "";
                String _senhaBio = "";
                String _serialRep = "";
                /// <summary>
                /// Null until the first found record arrives.
                /// </summary>
                String _linhaAfdNsrSolicitado;
                String _menorDataLida;
                String _menorDataLidaHeader;
                String _maiorDataLida;
                String _maiorDataLidaHeader;
                String _ultimaEmpresaLida;


                ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();
                /// <summary>
                /// Keys are exact mask strings mapped to IDs 1 to 4. Lookups use the caller's
                /// untrimmed string, so an extra space misses.
                /// </summary>
                Dictionary<String, Int32> dicFormatoCartaoBarras = new Dictionary<String, Int32>();
                Dictionary<String, Int32> dicFormatoCartaoProx = new Dictionary<string, int>();

                /// <summary>
                /// Passed to every RepBio as 1; nothing in this class changes it.
                /// </summary>
                UInt16 _repId = 1;
                Boolean _repClient = false;
                Boolean _portaVariavel = false;
                String _ipServidor = "";
                Int32 _portaServidor = 0;
                /// <summary>
                /// Milliseconds. It stays at 20000 until DefinirTempoEsperaConexao changes it.
                /// </summary>
                Int32 _tempoEsperaConexao = 20 * 1000;
                /// <summary>
                /// 0 for address mode and 2 for host mode, set by the two parameter setters.
                /// </summary>
                Int32 _tipoConexao = 0;

                String _mask = "";
                String _gateway = "";

                Int32 _intervaloConexao = 0;
                Int32 _tempoespera = 0;
                /// <summary>
                /// Written by event handlers and read by the waiting loops. Every operation resets
                /// it to AGUARDANDO before starting.
                /// </summary>
                Int32 _resultadoComunicacao = ResultadoComunicacao.REPOUSO;
                /// <summary>
                /// One counter shared by every bounded wait; each wait resets it before polling.
                /// </summary>
                Int32 countTempo = 0;
                Int32 _contRegsMarcacao = 0;
                Int32 _contRegsEmpresa = 0;
                Int32 _contRegsFuncionario = 0;
                Int32 _contRegsRTC = 0;
                Int32 _contRegsEventosSensiveis = 0;

                String _ultimoNsrRep;

                Empregador _empregador = new Empregador();            
                
                Int32 _modeloBio = (Int32)ModeloBio.A_DEFINIR;
                /// <summary>
                /// The initializer gives 1, which the constructor resets to 0.
                /// </summary>
                Int32 _indiceResultadoBio = (Int32)ErrosResultadoBio.POSICAO_INVALIDA;
                Int32 _indiceResultadoFuncionariosRB2 = (Int32)ErrosResultadoBio.POSICAO_INVALIDA;
                /// <summary>
                /// Replaced by the constructor with StatusImpressora.INDEFINIDO.
                /// </summary>
                Int32 _statusImpressora1 = (Int32)StatusImpressoraRepPlus.SEM_PAPEL;
                Int32 _statusImpressora2 = (Int32)StatusImpressoraRepPlus.SEM_PAPEL;

                /// <summary>
                /// Default 0 until SolicitarRegistroNsr runs; StatusLeitura members start at 1.
                /// </summary>
                StatusLeitura _statusLeitura;
                ResultadoBuscaRegistroNsr _resultadoBuscaRegistroNsr;
                /// <summary>
                /// Built by the first method that needs it and then reused, keeping the parameters
                /// of that moment.
                /// </summary>
                RepBase _repBase = null;
                GerenciadorColetaRepPlusSdk _gerenciadorColetaSdk = null;
                /// <summary>
                /// Replaced on each GerenciamentoBio call; the template handler uses it to copy
                /// results back.
                /// </summary>
                TarefasBioAbstract _gerenciadorTemplate = null;
                ProcessoTemplates _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                /// <summary>
                /// A single list for both the inclusion and the exclusion queues.
                /// </summary>
                List<Empregado> _listaFuncionarios = new List<Empregado>();
                List<UsuarioBio> _listaBio = new List<UsuarioBio>();
                Relogio _entRelogio = new Relogio();
                Int32 _utcNoRep;

                // Entidades de formato de cartao
                FormatoCartao _entFormatoCartaoBarras = new FormatoCartao();
                FormatoCartao _entFormatoCartaoProx = new FormatoCartao();
                ConfiguracaoBarras20 _CartaoEspecial = new ConfiguracaoBarras20();
                AjusteBiometrico _ajusteBiometrico = new AjusteBiometrico();
                /// <summary>
                /// Starts at 13, and DefinirFormatoCartao writes 13 again.
                /// </summary>
                Int32 _TipoTerminal = 13;
                String _relogioNoRep = "";
                /// <summary>
                /// Empty 0×0 arrays, so index checks fail until the first result arrives.
                /// </summary>
                String[,] _arrFuncionariosSolicitados = new String[0, 0];
                String[,] _arrResultadoExclusao = new String[0, 0];
                String[,] _arrResultadoInclusao = new String[0, 0];
                List<Empregado> _listaFuncionariosImportacaoIR2 = new List<Empregado>();
                Int32 _quantidadeFuncionariosNoRep = 0;
                Int32 _quantidadeAlteracoesFuncionariosNoRep = 0;
                Int32 _quantidadeExclusoesFuncionariosNoRep = 0;
                Int32 _quantidadeFuncionariosRB2 = 0;
                Int32 _quantidadeTemplatesRB2 = 0;
                Int32 _statusFuncionario = 0;

                String _nomeFuncionario = "";
                String _nomeExibicaoFuncionario = "";
                String _cpfFuncionario = "";
                String _senhaFuncionario = "";
                String _verificaBiometriaFuncionario = "";
                String _duplaVerificacaoFuncionario = "";
                String _cartaoFuncionarioBarras = "";
                String _cartaoFuncionarioProx = "";
                String _tecladoFuncionario = "";
                String _cpfFuncionarioCarregado = "";

                // Variaveis configrep

                String _RazaoSocial = "";
                String _Local = "";
                /// <summary>
                /// "1" initially, the value the employer request writes for a CNPJ employer.
                /// </summary>
                String _Identificador = "1";
                String _CNPJ = "";
                String _CPFEMPREGADOR = "";
                String _CEI = "";

                String _InicioHorarioVerao = "";
                String _FimHorarioVerao = "";
                String _formatoCartaoBarras = "";
                String _numDigitosFixos = "";
                String _formatoCartaoProx = "";
                String _chaveComunicacaoRep = "";
                String _gatewayRep = "";
                String _mascaraRede = "";
                String _porta = "";
                String _portaServidorRep = "";
                String _repIniciaConexao = "";
                String _senhaComunicacao = "";
                String _senhaBiometria = "";
                String _senhasPendrive = "";
                String _tempoEspera = "";
                String _ipServidorRep = "";
                String _intervaloConexaoRep = "";

                //Cartao especial
                String _FormatoEspecial1 = "";
                String _FormatoEspecial2 = "";
                String _FormatoEspecial3 = "";

                String _numDigitosEspecial1 = "";
                String _numDigitosEspecial2 = "";
                String _numDigitosEspecial3 = "";
                String _tipoCartaoEspecial1 = "";
                String _tipoCartaoEspecial2 = "";
                String _tipoCartaoEspecial3 = "";
                // Variaveis Hibrido DNS
                Boolean _HostHabilitado = false;
                String _hostDNS = "";
                String _DNS = "";
                String _nomeRep = "";
                String _host = "";

                //Variáveis Biometria
                String _bioCaptura = "";
                String _bioFiltro = "";
                String _bioIdent = "";
                String _bioTimeOut = "";
                String _bioVerif = "";
                String _bioLFD = "";
                String _bioTimeOutLC = "";
                String _bioIdentLC = "";
                Boolean _bioDedoDuplicado = false;
                String _bioIdentLM = "";
                String _bioVerifLM = "";
                String _bioTimeOutLM = "";
                Boolean _bioDedoDuplicadoLM = false;
                String _advMachine = "";
                String _bioFFD = "";
                String _versaoFW = "";
                String _modeloBiometrico = "";
                String _statusRep = "";
                String _chavePublica = "";

                //Tipo do comando executado
                Int32 _tipoComando = -1;

                //Tipo da biometria
                Int32 _tipoBiometria = TipoBiometria.DESCONHECIDO;
        #endregion
    }
}
