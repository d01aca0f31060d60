/*
 * Exposes a COM-callable facade that validates and stores device settings, employee and biometric
 * lists, then drives device managers to send them or fetch data back. Setter methods check their
 * arguments and write private fields only when the check returns zero, so a rejected call keeps
 * the earlier values. Each transfer method builds a RepBio from those fields, attaches event
 * handlers to a manager, starts it and polls _resultadoComunicacao in 5 ms sleeps until a handler
 * moves it off AGUARDANDO or a time limit passes. Handlers also copy fetched data into fields that
 * the parameterless Le* getters return, so a request must come before its reads. The NSR read is
 * the exception: it returns at once and the caller polls RecebeStatusLeitura.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using static BrimeNo.Framework.Comunicacao.REPAFD;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using System.Xml.Serialization;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using RepBase = BrimeNo.GerenciadorRep.Bi.Dominio.RepBase;
using RepBio = BrimeNo.GerenciadorRep.Bi.Dominio.RepBio;
using Empregador = BrimeNo.GerenciadorRep.Bi.Entidade.Empregador;

namespace Sdk_Inner_Rep
{

    /// <summary>
    /// Dual COM interface listing the members a COM client can call. Each DispId is the dispatch
    /// number late-bound callers use, so the numbers must stay stable while declaration order does
    /// not matter. The two DefineParametrosComunicacao overloads are told apart only by DispIds 1
    /// and 5.
    /// </summary>
    [Guid("1287E41C-9673-8D92-BB32-3827938DF234"),
        InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InnerRepInterface
    {
        [DispId(1)]
        int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao, int pingInativo);
        [DispId(2)]
        int DefinePortaComunicacao(int porta);
        [DispId(3)]
        int ConfiguraEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
        [DispId(4)]
        int IncluiEmpregadoLista(string nome, string pis, string cartao, string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria);
        /// <summary>
        /// Same as DispId 1 without the inactivity ping argument, which then keeps whatever value
        /// RegistrySingleton already holds.
        /// </summary>
        [DispId(5)]
        int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao);
        [DispId(6)]
        void LimpaListaEmpregados();
        [DispId(7)]
        int LeituraTamanhoListaEmpregados();
        [DispId(8)]
        int ConfiguraInnerRep(string local, string senhaComunic, string senhaRelogio, string senhaBio, string formatoCartao);
        [DispId(9)]
        int ConfiguraHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto);
        [DispId(16)]
        int ConfiguraHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno);
        [DispId(17)]
        int ConfiguraInnerRepClient(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoEspera);
        [DispId(18)]
        int DefineRepIniciaConexao(int portaServidor, int tempoespera);
        [DispId(19)]
        int DefinirTempoEsperaConexao(int tempoEspera);
        [DispId(10)]
        int DefineModeloBio(int modeloBioDefinido);
        [DispId(11)]
        int IncluiUsuarioListaBio(string idBiometria, string template1, string template2);
        [DispId(12)]
        int IncluiIdUsuarioNaListaBio(string idBiometria);
        [DispId(13)]
        void LimpaListaBio();
        [DispId(14)]
        int LeituraTamanhoListaBio();
        [DispId(15)]
        int DefinePosicaoLeituraListaBio(int posicaoLista);
        [DispId(20)]
        string LeIdBiometria();
        [DispId(21)]
        string LeTemplate1();
        [DispId(22)]
        string LeTemplate2();
        [DispId(23)]
        int LeResultadoId();
        [DispId(24)]
        int DefineModeloRede(int modeloRede);
        [DispId(26)]
        int LeStatusImpressora1();
        [DispId(27)]
        int LeStatusImpressora2();
        [DispId(28)]
        int EnviaRelogio();
        [DispId(29)]
        int EnviaConfiguracoesGerais();
        [DispId(31)]
        int SolicitaRegistroDoNsr(int nsrSolicitado);
        /// <summary>
        /// Polled after SolicitaRegistroDoNsr, which returns before the record arrives; the read is
        /// finished once this stops returning EM_ANDAMENTO.
        /// </summary>
        [DispId(32)]
        int RecebeStatusLeitura();
        [DispId(33)]
        int RecebeResultadoLeitura();
        [DispId(34)]
        void FinalizaLeitura();
        [DispId(35)]
        string LeLinhaDoRegistro();
        [DispId(36)]
        string LeNumeroDoUltimoNsrDoInnerRep();
        [DispId(37)]
        string LeNumeroSerialDoInnerRep();
        [DispId(38)]
        string LeMaiorDataEntreOsRegistroLidos();
        [DispId(39)]
        string LeMenorDataEntreOsRegistroLidos();
        [DispId(40)]
        string LeUltimaEmpresaLida();
        [DispId(41)]
        string CabecalhoCorrespondenteAosRegistrosColetados();
        [DispId(42)]
        string TrailerCorrespondenteAosRegistrosColetados();
        [DispId(43)]
        int SolicitarDadosEmpregados();
        [DispId(44)]
        int SolicitarDadosEmpregador();
        [DispId(45)]
        int EnviaConfiguracoes();
        [DispId(46)]
        int EnviaConfiguracoesRepClient();
        [DispId(47)]
        int LeDadosEmpregados(int index);
        [DispId(48)]
        int QuantidadeEmpregadosNoRep();
        [DispId(49)]
        string LeNome();
        [DispId(50)]
        string LeNomeExibicao();
        [DispId(51)]
        string LePis();
        [DispId(52)]
        string LeSenha();
        [DispId(53)]
        string LeVerificarBiometria();
        [DispId(54)]
        string LeCartao();
        [DispId(55)]
        string LeRazaoSocial();
        [DispId(56)]
        string LeLocal();
        [DispId(57)]
        string LeIdentificador();
        [DispId(58)]
        string LeCNPJ();
        [DispId(59)]
        string LeCPF();
        [DispId(60)]
        string LeCEI();
        [DispId(61)]
        int SolicitaStatusPapel();
        [DispId(62)]
        int EnviaRelogioComIncremento(int incrementoHora);
        [DispId(63)]
        int DefinirArquivoTLM(string caminhoArquivoTLM);
        [DispId(64)]
        int EnviarArquivoTLM();
        [DispId(65)]
        int GerenciamentoBio(int processoBio);
        [DispId(66)]
        int SolicitaRelogio();
        [DispId(67)]
        string LeRelogio();
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through InnerRepInterface,
    /// so public members not declared there, such as ValidaCPF and ValidaCNPJ, are callable only
    /// from .NET code.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1287E41C-9673-8D92-BB32-3827938DF233")]
    public class InnerRepSdk : InnerRepInterface
    {
        #region privados

        /// <summary>
        /// Exact length, in characters, that ValidaParametrosComunicacao demands of the
        /// communication key as passed.
        /// </summary>
        public const int TAMANHO_CHAVE_COMUNICACAO = 16;
        /// <summary>
        /// Length of the default card format: sixteen two-character groups joined by single spaces
        /// give 32 + 15 = 47 characters. ConfiguraInnerRep compares against it to choose format ID
        /// 6.
        /// </summary>
        public const int TAMANHO_FORMATO_CARTAO = 47;
        /// <summary>
        /// Polling limit in milliseconds shared by most transfer methods and tested against
        /// countTempo after each wait loop.
        /// </summary>
        public const int TEMPO_ESPERA_ERRO = 5000;

        /// <summary>
        /// Holds the configuration content loaded by DefinirArquivoTLM; this one object is handed
        /// to GerenciadorConfigGeraisREP by EnviaConfiguracoesGerais, EnviaConfiguracoes and
        /// EnviarArquivoTLM.
        /// </summary>
        private ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();

        /// <summary>
        /// Connection wait in milliseconds passed to every RepBio built here.
        /// DefinirTempoEsperaConexao replaces it with seconds times 1000, and the default 20000
        /// equals a call with 20.
        /// </summary>
        private int _tempoEsperaConexao = 20000;

        /* Controle de parametrizacao de dispositivo. */
        private Int32 countTempo;
        /// <summary>
        /// Address, port and key used to build each RepBio; DefinirParametros and
        /// DefinePortaComunicacao overwrite them.
        /// </summary>
        private string _ipAddress;
        private Int32 _port;
        /// <summary>
        /// Device identifier passed to every RepBio; nothing in this class changes it from 1.
        /// </summary>
        private UInt16 _repId = 1;
        private string _chaveComunicacao;
        /// <summary>
        /// Employer data that ConfiguraEmpregador changes in place rather than replacing; this same
        /// instance goes to the RepBio constructors and to GerenciadorConfigEmpregador.
        /// </summary>
        private Empregador _empregador = new Empregador();
        private string _local;
        /// <summary>
        /// Communication, clock and biometric passwords; ConfiguraInnerRep stores them trimmed once
        /// each is six numeric characters.
        /// </summary>
        private string _senhaComunic;
        private string _senhaRelogio;
        private string _senhaBio;
        /// <summary>
        /// Card format sent with the general settings; ConfiguraInnerRep sets its text and, for
        /// long formats ending in 02, its formatoCartaoID.
        /// </summary>
        private FormatoCartao _formatoCartao = new FormatoCartao();
        /// <summary>
        /// Employees queued by IncluiEmpregadoLista and sent in the second stage of
        /// EnviaConfiguracoes. Validation checks new PIS and card values against this list for
        /// duplicates.
        /// </summary>
        private List<Empregado> _listaEmpregados = new List<Empregado>();
        /// <summary>
        /// Biometric users queued for GerenciamentoBio. After a successful process the manager
        /// writes the processed list back into this field by ref, and a failure or time-out clears
        /// it.
        /// </summary>
        private List<UsuarioBio> _listaBio = new List<UsuarioBio>();
        /// <summary>
        /// Shared result slot between the waiting methods and the event handlers: each transfer
        /// sets AGUARDANDO, a handler sets SUCESSO or ERRO, and that change ends the polling loop.
        /// It starts at REPOUSO.
        /// </summary>
        private Int32 _resultadoComunicacao = 3;

        /* Configuração automática de horário de verão. */
        private Relogio _entRelogio = new Relogio();

        /* Solicitalão de dados do rep. */
        private string _serialRep;
        /// <summary>
        /// Raw record line of the last found NSR, returned by LeLinhaDoRegistro.
        /// </summary>
        private string _linhaAfdNsrSolicitado;
        /// <summary>
        /// Running minimum and maximum record dates, compared as unsigned integers, each paired
        /// with an 8-character slice of the matching record line that the header uses. The
        /// sentinels 9912312359 and 0101010101 let any parsed date between them replace both bounds
        /// on the first record.
        /// </summary>
        private string _menorDataLida;
        private string _menorDataLidaHeader;
        private string _maiorDataLida;
        private string _maiorDataLidaHeader;
        /// <summary>
        /// Employer block of 177 characters taken from the last type 2 record; the header embeds
        /// it.
        /// </summary>
        private string _ultimaEmpresaLida;
        /// <summary>
        /// Clock text last reported by SolicitaRelogio; a failed request leaves the previous value.
        /// </summary>
        private string _relogioNoRep = "";

        /* Resultado dos empregados pesquisados no Rep. */
        private string[,] _arrEmpregadosSolicitados = new string[0,0];
        /// <summary>
        /// Current employee row, copied by LeDadosEmpregados; the LeNome to LeCartao getters return
        /// these until another row is selected.
        /// </summary>
        private string _nomeEmpregado = "";
        private string _nomeExibicaoEmpregado = "";
        private string _pisEmpregado = "";
        private string _senhaEmpregado = "";
        private string _verificaBiometriaEmpregado = "";
        private string _cartaoEmpregado = "";
        /// <summary>
        /// Row count of the last employee list received; 0 until the first list arrives.
        /// </summary>
        private Int32 _quantidadeEmpregadosNoRep;

        /* Resultado dos dados do Empregador pesquisados no Rep. */
        private string _RazaoSocial = "";
        /// <summary>
        /// Employer fields from the last SolicitarDadosEmpregador; _Identificador holds 1 for CNPJ
        /// and 2 for CPF, the same codes as TipoEmpregados.
        /// </summary>
        private string _Local = "";
        private string _Identificador = "1";
        private string _CNPJ = "";
        private string _CPF = "";
        private string _CEI = "";

        /* REP CLIENT. */
        private bool _repClient;
        /// <summary>
        /// Client-mode network settings stored by ConfiguraInnerRepClient and passed to RepBio;
        /// DefineRepIniciaConexao sets only the mode flag, server port and wait.
        /// </summary>
        private bool _portaVariavel;
        private string _ipServidor;
        private int _portaServidor;
        private string _mask;
        private string _gateway;
        private int _intervaloConexao;
        private int _tempoespera;

        /* Controle de contadores */
        private int _contRegsMarcacao;
        /// <summary>
        /// Per-type record counters raised by the NSR handler for types 3, 2, 5 and 4 and written
        /// to the trailer. Only construction zeroes them, so they accumulate over every read made
        /// by this instance.
        /// </summary>
        private int _contRegsEmpresa;
        private int _contRegsEmpregado;
        private int _contRegsRTC;

        /// <summary>
        /// Last NSR that the device reported along with the most recent found record.
        /// </summary>
        private string _ultimoNsrRep;

        /* Solicitação de dados do relógio. */
        private int _modeloBio;
        /// <summary>
        /// Index into _listaBio used by LeIdBiometria, LeTemplate1, LeTemplate2 and LeResultadoId;
        /// only DefinePosicaoLeituraListaBio changes it after construction.
        /// </summary>
        private int _indiceResultadoBio;
        /// <summary>
        /// Printer states stored as StatusImpressora values; SolicitaStatusPapel resets both to
        /// INDEFINIDO before each request.
        /// </summary>
        private int _statusImpressora1;
        private int _statusImpressora2;

        /* Controle de leitura e processos em andamento. */
        private StatusLeitura _statusLeitura;
        /// <summary>
        /// Last NSR search outcome, returned raw by RecebeResultadoLeitura.
        /// </summary>
        private ResultadoBuscaRegistroNsr _resultadoBuscaRegistroNsr;
        /// <summary>
        /// Device object shared by the NSR reader, biometric manager, paper-status and clock
        /// requests. SolicitaRegistroDoNsr and GerenciamentoBio replace it when they first build
        /// their own manager; the other two create it only while it is still null.
        /// </summary>
        private RepBase _repBase;
        private GerenciadorColetaSdk _gerenciadorColetaSdk;
        private GerenciadorTemplatesBio _gerenciadorTemplate;
        /// <summary>
        /// Biometric process kind for the current GerenciamentoBio call; the completion handler
        /// puts it back to NENHUM_PROCESSO.
        /// </summary>
        private ProcessoTemplates _tipoProcessoTemplates;
        private GerenciadorSolicitaRelogioREP _gerenciadorSolicitaRelogio;

        /// <summary>
        /// Biometric reader capacity. A_DEFINIR is 0, so DefineModeloBio rejects it, and while it
        /// is current ValidaParametrosUsuarioBio applies no count limit.
        /// </summary>
        public enum ModeloBio
        {
            A_DEFINIR,
            MODELO_BIO_100_USUARIOS,
            MODELO_BIO_4000_USUARIOS
        }

        #endregion

        #region Publicos

        /// <summary>
        /// Puts every setting at a default before any setter runs, so a transfer called without
        /// setup uses those defaults.
        /// </summary>
        public InnerRepSdk()
        {
            this.InnerRepSdkInicializa();
        }

        private void InnerRepSdkInicializa()
        {
            // Writes to the object returned by RegistrySingleton.GetInstance(): TIMEOUT_BASE
            // becomes 3000 × 2.5 = 7500, and REDE_REMOTA is set false, the same flag
            // DefineModeloRede writes.
            RegistrySingleton.GetInstance().TIMEOUT_BASE = Convert.ToInt32(3000 * 2.5);
            RegistrySingleton.GetInstance().REDE_REMOTA = false;

            // Default address, port and key; the key has 16 characters, so it already meets the
            // length rule of ValidaParametrosComunicacao.
            _ipAddress = "10.0.10.10";
            _port = 51000;
            _chaveComunicacao = "**AUTENTICACAO**";
            _local = string.Empty;
            _empregador.RazaoSocial = string.Empty;
            _empregador.Cnpj = string.Empty;
            _empregador.Cpf = string.Empty;
            _empregador.Cei = string.Empty;
            // Empty employer flagged as the CNPJ type until ConfiguraEmpregador stores a validated
            // one.
            _empregador.isCnpj = true;

            _modeloBio = (Int32)ModeloBio.A_DEFINIR;

            _indiceResultadoBio = 0;

            _statusImpressora1 = (Int32)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (Int32)StatusImpressora.INDEFINIDO;

            _menorDataLida = "9912312359";
            _maiorDataLida = "0101010101";
            _maiorDataLidaHeader = "0101010000";
            _menorDataLidaHeader = "0101010000";
            _ultimaEmpresaLida = string.Empty;
            _contRegsMarcacao = 0;
            _contRegsEmpresa = 0;
            _contRegsEmpregado = 0;
            _contRegsRTC = 0;

            // Passwords, card format and daylight-time dates have no field initializers, so this
            // call is what gives them values.
            ConfigInicializa();

            // REPOUSO marks that no transfer has run yet.
            _resultadoComunicacao = ResultadoComunicacao.REPOUSO;

        }

        private void ConfigInicializa()
        {
            // Default passwords that meet the six-character numeric rule of
            // ValidaParametrosInnerRep.
            _senhaComunic = "123456";
            _senhaRelogio = "123456";
            _senhaBio = "123456";
            // Default format whose length equals TAMANHO_FORMATO_CARTAO.
            _formatoCartao.formatoCartao = "01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16";

            // Start and end of daylight time both at the same instant; ConfiguraHorarioVerao and
            // ConfiguraHorarioVeraoSemMinutos replace them.
            _entRelogio.InicioHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
            _entRelogio.FimHorVerao = new DateTime(2010, 1, 1, 0, 0, 0);
        }

        /// <summary>
        /// Integer codes for the employer identifier type used by ConfiguraEmpregador and
        /// ValidaParametrosEmpregador; TipoEmpregadosEnum takes its values from these so both stay
        /// equal.
        /// </summary>
        public struct TipoEmpregados
        {
            public const int EMPREGADOR_CNPJ = 1;
            public const int EMPREGADOR_CPF = 2;
        }

        public enum TipoEmpregadosEnum
        { 
            EMPREGADOR_CNPJ = TipoEmpregados.EMPREGADOR_CNPJ,
            EMPREGADOR_CPF = TipoEmpregados.EMPREGADOR_CPF
        }

        /// <summary>
        /// Return codes of DefineParametrosComunicacao, DefinePortaComunicacao and
        /// ConfiguraInnerRepClient; 4 and 5 come only from the client-mode check.
        /// </summary>
        public enum ParametrosComunicacao
        {
            SUCESSO = 0, 
            ERRO_IP = 1, 
            ERRO_CHAVE_COMUNICACAO = 2,
            ERRO_PORTA_COMUNICACAO = 3,
            ERRO_MASCARA_REDE = 4,
            ERRO_GATEWAY = 5
        }

        /// <summary>
        /// Return codes of ConfiguraEmpregador; ERRO_CONVERSAO covers any exception inside the
        /// validator, such as a null argument.
        /// </summary>
        public enum CadastroEmpregador 
        {
            SUCESSO = 0,
            ERRO_RAZAO_SOCIAL = 1,
            ERRO_CNPJ_CPF = 2,
            ERRO_CEI = 3,
            ERRO_TIPO_IDENTIFICADOR = 4,
            ERRO_CONVERSAO = 5,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL = 6
        }

        /// <summary>
        /// Return codes of ConfiguraInnerRep; ERRO_CONVERSAO covers exceptions inside the
        /// validator, such as a null argument or a card format shorter than two characters.
        /// </summary>
        public enum ConfigInnerRep
        {
            SUCESSO = 0,
            ERRO_LOCAL = 1,
            ERRO_SENHA_COMUNIC = 2,
            ERRO_SENHA_RELOGIO = 3,
            ERRO_SENHA_BIO = 4,
            ERRO_FORMATO_CARTAO = 5,
            ERRO_CONVERSAO = 6,
            ERRO_CARACTER_INVALIDO_LOCAL = 7
        }

        public enum ModeloRede
        {
            REDE_LOCAL = 0,
            REDE_REMOTA = 1
        }

        public enum ResultadoModeloRede
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }

        public enum RespostaBio
        {
            BIO_ERRO_COMUNICACAO = 0,
            BIO_PROCESSADO_SUCESSO = 1,
            BIO_FALHA_COMANDO = 2,
            BIO_NAO_MODO_MASTER = 3,
            BIO_USUARIO_JA_CADASTRADO = 4,
            BIO_USUARIO_NAO_CADASTRADO = 5,
            BIO_BASE_CHEIA = 6,
            BIO_TIME_OUT_COMUNICACAO = 7,
            BIO_PARAMETRO_INVALIDO = 9,
            BIO_TEMPLATE_INVALIDO = 22
        }

        /// <summary>
        /// Named form of the ResultadoComunicacao constants; both use 0 to 4 and must stay aligned,
        /// because _resultadoComunicacao is set from the constants and returned as a plain int.
        /// </summary>
        public enum ResultadoComunicacaoEnum
        {
            SUCESSO = 0,
            ERRO = 1,
            TIMEOUT = 2,
            REPOUSO = 3,
            AGUARDANDO = 4
        }

        public enum HorarioVerao
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1,
        }

        public enum InicioLeituraRegistroNsr
        {
            LEITURA_INICIADA = 0,
            ERRO_NO_INICIO_DA_LEITURA = 1
        }

        /// <summary>
        /// Values returned by RecebeStatusLeitura; 0 is not a member, and it is what the field
        /// holds before the first SolicitaRegistroDoNsr.
        /// </summary>
        public enum StatusLeitura
        {
            EM_ANDAMENTO = 1,
            FINALIZADA_COM_REGISTRO = 2,
            FINALIZADA_COM_ULTIMO_REGISTRO = 3,
            FINALIZADA_SEM_REGISTRO = 4
        }

        public enum ResultadoLeitura
        {
            SUCESSO = 0,
            ERRO_NA_LEITURA = 1,
            CONEXAO_TIMEOUT = 2,
            ERRO_RECUPERANDO_ULTIMO_NSR = 3,
            CONEXAO_RECUSADA = 4,
            CONEXAO_ENCERRADA = 5,
            CONEXAO_ERRO = 6
        }

        /// <summary>
        /// Integer constants stored in _resultadoComunicacao and returned by the transfer methods.
        /// </summary>
        public struct ResultadoComunicacao
        {
            public const int SUCESSO = 0;
            public const int ERRO = 1;
            public const int TIMEOUT = 2;
            public const int REPOUSO = 3;
            public const int AGUARDANDO = 4;
        }

        /// <summary>
        /// Return codes of IncluiEmpregadoLista; ERRO_DE_CONVERSAO covers exceptions in the
        /// validator, such as a card that is empty, not numeric or beyond Int64.
        /// </summary>
        public enum InclusaoEmpregado
        {
            SUCESSO = 0,
            ERRO_NOME = 1,
            ERRO_PIS = 2,
            ERRO_CARTAO = 3,
            ERRO_NOME_EXIBICAO = 4,
            ERRO_TECLADO = 5,
            ERRO_SENHA = 6,
            ERRO_VERIFICA_BIO = 7,
            ERRO_PIS_REPETIDO = 8,
            ERRO_CARTAO_REPETIDO = 9,
            ERRO_LIMITE_EMPREGADOS = 10,
            ERRO_DE_CONVERSAO = 11,
            ERRO_CARACTER_INVALIDO_NOME = 12,
            ERRO_CARACTER_INVALIDO_NOME_EXIBICAO = 13
        }

        /// <summary>
        /// Public printer states; the paper-status handler maps the device constants onto these,
        /// and any value outside the known four becomes INDEFINIDO.
        /// </summary>
        public enum StatusImpressora
        { 
            SEM_PAPEL = 0,
            COM_PAPEL = 1,
            NAO_INSTALADA = 2,
            INDEFINIDO = 3
        }

        public enum ResultadoModeloBio
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }

        public enum ErrosResultadoBio
        {
            SUCESSO = 0,
            POSICAO_INVALIDA = 1
        }

        /// <summary>
        /// Return codes of IncluiUsuarioListaBio and IncluiIdUsuarioNaListaBio; ERRO_CARTAO and
        /// ERRO_CARTAO_REPETIDO refer to the biometric ID.
        /// </summary>
        public enum InclusaoUsuarioListaBio
        {
            SUCESSO = 0,
            ERRO_CARTAO = 1,
            ERRO_TEMPLATE1 = 2,
            ERRO_TEMPLATE2 = 3,
            ERRO_CARTAO_REPETIDO = 4,
            ERRO_LIMITE_USUARIOS_100 = 5,
            ERRO_LIMITE_USUARIOS_4000 = 6,
            ERRO_MODELO_BIO_VALIDO = 7,
            ERRO_DE_CONVERSAO = 8
        }

        /// <summary>
        /// Accepted template lengths in characters after trimming: a template is valid if it has
        /// either one.
        /// </summary>
        public enum TamanhoTemplateString
        {
            FIM3030 = 800,
            FIM2030 = 808
        }

        public enum ResultadoArquivoTLM
        {
            SUCESSO = 0,
            ARQUIVO_NAO_ENCONTRADO = 1,
            INFORMAR_ARQUIVO_CFG = 2,
            ERRO_LER_ARQUIVO = 3
        }

        /// <summary>
        /// Codes accepted by GerenciamentoBio, each mapped there to a ProcessoTemplates member and
        /// a wait budget.
        /// </summary>
        public enum TipoProcessoBio
        {
            SEM_PROCESSO = 0,
            ENVIAR_USUARIO_BIO = 1,
            RECEBER_TEMPLATES_USUARIO_BIO = 2,
            EXCLUIR_USUARIO_BIO = 3,
            RECEBER_LISTA_USUARIOS_BIO = 4
        }

        public int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao,
            int pingInativo)
        {
            // The ping setting is stored before validation, so it is kept even when the address or
            // key is then rejected.
            RegistrySingleton.GetInstance().PINGINATIVO = pingInativo;
            return this.DefinirParametros(ipAddress, chaveComunicacao);
        }

        public int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao)
        {
            return this.DefinirParametros(ipAddress, chaveComunicacao);
        }

        private int DefinirParametros(string ipAddress, string chaveComunicacao)
        {
            // Only a zero result stores anything, so a rejected call keeps the previous address
            // and key.
            Int32 parametroValido = this.ValidaParametrosComunicacao(ipAddress, chaveComunicacao);
            if (parametroValido == (Int32)ParametrosComunicacao.SUCESSO)
            {
                _ipAddress = ipAddress.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
            }

            return parametroValido;
        }

        public int DefinePortaComunicacao(int porta)
        {
            int output;
            Int32 portaConvertida = 0;

            // The int is formatted and parsed back, which succeeds for every int, so the value
            // given is stored and SUCESSO returned.
            if (Int32.TryParse(porta.ToString(), out portaConvertida))
            {
                _port = portaConvertida;
                output = (Int32)ParametrosComunicacao.SUCESSO;
            }
            else
            {
                output = (Int32)ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;
            }

            return output;
        }

        public int ConfiguraEmpregador(string razaoSocial, string cnpj_cpf, string cei,
            int tipoIdentificador)
        {
            // Length, characters, CEI digits and the CNPJ or CPF check digits are all tested
            // before any field is written.
            Int32 parametroValido = this.ValidaParametrosEmpregador(razaoSocial, cnpj_cpf,
                cei, tipoIdentificador);
            if (parametroValido == (Int32)CadastroEmpregador.SUCESSO)
            {
                _empregador.RazaoSocial = razaoSocial.Trim();
                // CEI is left-padded to 12 digits, so an empty CEI is stored as twelve zeros.
                _empregador.Cei = cei.Trim().PadLeft(12, '0');

                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    // Only the chosen identifier is kept; the other is emptied so that isCnpj and
                    // the filled field agree.
                    _empregador.Cnpj = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = true;
                    _empregador.Cpf = string.Empty;
                }
                else
                {
                    // An 11-digit CPF, the only length ValidaCPF accepts, gains three leading
                    // zeros to fill 14 characters.
                    _empregador.Cpf = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = false;
                    _empregador.Cnpj = string.Empty;
                }
            }

            return parametroValido;
        }

        public static bool ValidaCPF(string vrCPF)
        {
            // Dots and hyphens are removed first, so masked and plain input reach the same
            // 11-character length test.
            string cpf = vrCPF.Replace(".", "");
            cpf = cpf.Replace("-", "");

            if (cpf.Length != 11)
            {
                return false;
            }

            // A string of one repeated digit passes the check-digit arithmetic, so it is rejected
            // here: for example 11111111111 gives sums 54 and 65, remainders 10 and 10, and check
            // digits 1 and 1, matching its own last two digits.
            bool todosIguais = true;
            for (int i = 1; i < 11 && todosIguais; i++)
            {
                if (cpf[i] != cpf[0])
                {
                    todosIguais = false;
                }
            }

            // 12345678909 also has correct check digits: the first sum 210 leaves remainder 1, so
            // digit 0; the second sum 255 leaves remainder 2, so digit 9. It is therefore refused
            // by value.
            if (todosIguais || cpf == "12345678909")
            {
                return false;
            }

            int[] digitos = new int[11];
            for (int i = 0; i < 11; i++)
            {
                // int.Parse throws FormatException on a non-digit; ValidaParametrosEmpregador
                // calls this only after UInt64.TryParse succeeds and wraps the call in a catch.
                digitos[i] = int.Parse(cpf[i].ToString());
            }

            int soma = 0;
            for (int i = 0; i < 9; i++)
            {
                // First check digit: weights 10 down to 2 over the first nine digits; a remainder
                // of 0 or 1 requires digit 0, otherwise the digit must be 11 minus the remainder.
                soma += (10 - i) * digitos[i];
            }

            int resto = soma % 11;
            if (resto == 1 || resto == 0)
            {
                if (digitos[9] != 0)
                {
                    return false;
                }
            }
            else if (digitos[9] != 11 - resto)
            {
                return false;
            }

            soma = 0;
            for (int i = 0; i < 10; i++)
            {
                // Second check digit: weights 11 down to 2 over the first ten digits, which
                // include the first check digit, with the same remainder rule.
                soma += (11 - i) * digitos[i];
            }

            resto = soma % 11;
            if (resto == 1 || resto == 0)
            {
                if (digitos[10] != 0)
                {
                    return false;
                }
            }
            else if (digitos[10] != 11 - resto)
            {
                return false;
            }

            return true;
        }

        public static bool ValidaCNPJ(string vrCNPJ)
        {
            // After the mask characters are removed, each of the 14 positions must parse; a
            // shorter string or a non-digit throws inside the try and the method returns false.
            // Characters past position 13 are not read.
            string cnpj = vrCNPJ.Replace(".", "");
            cnpj = cnpj.Replace("/", "");
            cnpj = cnpj.Replace("-", "");

            // Thirteen weights read with an offset: the first check digit uses characters 1 to 12
            // of this string (5,4,3,2,9,8,7,6,5,4,3,2) over digits 0 to 11, and the second uses
            // characters 0 to 12 (6,5,4,3,2,9,8,7,6,5,4,3,2) over digits 0 to 12.
            string pesos = "6543298765432";
            int[] digitos = new int[14];
            int[] somas = new int[2];
            int[] restos = new int[2];
            bool[] digitoValido = new bool[2];

            try
            {
                for (int i = 0; i < 14; i++)
                {
                    digitos[i] = int.Parse(cnpj.Substring(i, 1));
                    if (i <= 11)
                    {
                        somas[0] += digitos[i] * int.Parse(pesos.Substring(i + 1, 1));
                    }
                    if (i <= 12)
                    {
                        somas[1] += digitos[i] * int.Parse(pesos.Substring(i, 1));
                    }
                }

                // Same remainder rule as the CPF. Example 11222333000181: the first sum 102 leaves
                // 3, so digit 8; the second sum 120 leaves 10, so digit 1, and both flags come out
                // true.
                for (int i = 0; i < 2; i++)
                {
                    restos[i] = somas[i] % 11;
                    if (restos[i] == 0 || restos[i] == 1)
                    {
                        digitoValido[i] = digitos[12 + i] == 0;
                    }
                    else
                    {
                        digitoValido[i] = digitos[12 + i] == 11 - restos[i];
                    }
                }

                return digitoValido[0] && digitoValido[1];
            }
            catch
            {
                return false;
            }
        }

        public int ConfiguraInnerRep(string local, string senhaComunic, string senhaRelogio,
            string senhaBio, string formatoCartao)
        {
            // The validator does not change the ref arguments, so the values trimmed below are the
            // caller's own.
            Int32 parametroValido = this.ValidaParametrosInnerRep(ref local, ref senhaComunic, ref senhaRelogio,
                 ref senhaBio, ref formatoCartao);

            if (parametroValido == (Int32)ConfigInnerRep.SUCESSO)
            {
                _local = local.Trim();
                _senhaComunic = senhaComunic.Trim();
                _senhaRelogio = senhaRelogio.Trim();
                _senhaBio = senhaBio.Trim();
                _formatoCartao.formatoCartao = formatoCartao.Trim();

                // The untrimmed argument is tested: longer than 47 characters and ending in 02
                // selects format ID 6; otherwise formatoCartaoID keeps whatever it held.
                if (formatoCartao.Length > TAMANHO_FORMATO_CARTAO &&
                    formatoCartao.Substring(formatoCartao.Length - 2, 2).Equals("02"))
                {
                    _formatoCartao.formatoCartaoID = 6;
                }
            }

            return parametroValido;
        }

        public int ConfiguraHorarioVerao( 
            int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto,
             int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            // Validation works by building the two DateTime values, so any out-of-range part, such
            // as day 31 in month 4 or hour 24, makes it return ERRO_PARAMETRO.
            Int32 parametroValido = this.ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno,
                iniHora, iniMinuto, fimDia, fimMes, fimAno, fimHora, fimMinuto);
            
            if (parametroValido == (Int32)HorarioVerao.SUCESSO)
            {
                // The same arguments already built a DateTime during validation, so this
                // construction does not throw.
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, iniHora,
                    iniMinuto, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes,
                    fimDia, fimHora, fimMinuto, 0);
            }

            return parametroValido;
        }

        public int ConfiguraHorarioVeraoSemMinutos(
            int iniDia, int iniMes, int iniAno,
             int fimDia, int fimMes, int fimAno)
        {
            // Same check with hours and minutes fixed at zero, so the period runs from midnight to
            // midnight.
            Int32 parametroValido = this.ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno,
                0, 0, fimDia, fimMes, fimAno, 0, 0);

            if (parametroValido == (Int32)HorarioVerao.SUCESSO)
            {
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, 0,
                    0, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes,
                    fimDia, 0, 0, 0);
            }

            return parametroValido;
        }

        public int ConfiguraInnerRepClient(bool repClient, bool portaVariavel,
             string ipServidor, int portaServidor, string mask, string gateway,
             int intervaloConexao, int tempoespera)
        {
            // Only the server address, mask and gateway are checked; the flags, port, interval and
            // wait are stored as given.
            Int32 parametroValido = this.ValidaParametrosInnerRepClient(ref repClient,
             ref portaVariavel, ref ipServidor, ref portaServidor, ref mask,
             ref gateway, ref intervaloConexao, ref tempoespera);

            if (parametroValido == (Int32)ParametrosComunicacao.SUCESSO)
            {
                _repClient = repClient;
                _portaVariavel = portaVariavel;
                _ipServidor = ipServidor;
                _portaServidor = portaServidor;
                _mask = mask;
                _gateway = gateway;
                _intervaloConexao = intervaloConexao;
                _tempoespera = tempoespera;
            }
            return parametroValido;
        }

        public int DefineRepIniciaConexao(int portaServidor, int tempoEspera)
        {
            // Switches to client mode without any check and always returns 0; the port and wait
            // reach every RepBio built afterwards.
            _repClient = true;
            _portaServidor = portaServidor;
            _tempoespera = tempoEspera;

            Int32 resultado = 0;

            return resultado;
        }

        public int IncluiEmpregadoLista(string nome, string pis, string cartao,
            string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria)
        {
            // Duplicates are checked against the list as it is at this call, so two entries with
            // the same PIS or card cannot both be queued.
            Int32 parametroValido = this.ValidaParametrosEmpregado(nome, pis,
                cartao, nomeExibicao, podeMarcarPeloTeclado, senha, verificaBiometria);
            
            if (parametroValido == (Int32)InclusaoEmpregado.SUCESSO)
            {
                Empregado novoEmpregado = new Empregado();
                novoEmpregado.Nome = nome.Trim();
                // Padded to 11 digits, the same form the duplicate check compared against.
                novoEmpregado.Pis = pis.Trim().PadLeft(11, '0');
                // The validator already parsed the same trimmed text, so this conversion gives the
                // value it accepted.
                novoEmpregado.Cartao = (UInt64)Convert.ToInt64(cartao.Trim());
                novoEmpregado.NomeExibicao = nomeExibicao.Trim();
                novoEmpregado.Senha = senha.Trim();
                // With keyboard marking off the password is dropped, even though a value was
                // validated.
                if (!podeMarcarPeloTeclado)
                {
                    novoEmpregado.Senha = string.Empty;
                }
                novoEmpregado.VerificaBiometria = verificaBiometria;
                _listaEmpregados.Add(novoEmpregado);
            }
            return parametroValido;
        }

        public int DefineModeloBio(int modeloBioDefinido)
        {
            Int32 modeloBioDefinidoInt = Convert.ToInt32(modeloBioDefinido);
            // Only the two concrete models are accepted; 0 (A_DEFINIR) or any other value returns
            // ERRO_PARAMETRO and keeps the current model.
            switch (modeloBioDefinidoInt)
            {
                case (Int32)ModeloBio.MODELO_BIO_100_USUARIOS:
                    _modeloBio = (Int32)ModeloBio.MODELO_BIO_100_USUARIOS;
                    break;

                case (Int32)ModeloBio.MODELO_BIO_4000_USUARIOS:
                    _modeloBio = (Int32)ModeloBio.MODELO_BIO_4000_USUARIOS;
                    break;

                default:
                    return (Int32)ResultadoModeloBio.ERRO_PARAMETRO;
            }

            return (Int32)ResultadoModeloBio.SUCESSO;
        }
      
        public int IncluiUsuarioListaBio(string idBiometria, string template1, string template2)
        {
            Int32 parametroValido = this.ValidaParametrosUsuarioBio(idBiometria,
                template1, template2);

            if (parametroValido == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio novoUsuario = new UsuarioBio();
                novoUsuario.IdBiometria = (UInt64)Convert.ToInt64(idBiometria.Trim());
                novoUsuario.Template1 = template1;
                novoUsuario.Template2 = template2;
                // Each user records the model current when it was added, so DefineModeloBio must
                // be called before the list is filled.
                novoUsuario.TipoTemplate = _modeloBio;

                _listaBio.Add(novoUsuario);
            }

            return parametroValido;
        }

        public int IncluiIdUsuarioNaListaBio(string idBiometria)
        {
            // With both templates empty the length checks are skipped, leaving the ID, duplicate
            // and capacity tests.
            Int32 parametroValido = this.ValidaParametrosUsuarioBio(idBiometria,
                string.Empty, string.Empty);

            if (parametroValido == (Int32)InclusaoUsuarioListaBio.SUCESSO)
            {
                UsuarioBio novoUsuario = new UsuarioBio();
                novoUsuario.IdBiometria = (UInt64)Convert.ToInt64(idBiometria.Trim());
                novoUsuario.Template1 = string.Empty;
                novoUsuario.Template2 = string.Empty;
                novoUsuario.TipoTemplate = _modeloBio;

                _listaBio.Add(novoUsuario);
            }

            return parametroValido;
        }

        public void LimpaListaEmpregados()
        {
            // Clears only the local queue; nothing is sent to the device.
            _listaEmpregados.Clear();
        }

        public void LimpaListaBio()
        {
            // _indiceResultadoBio is not reset here, so DefinePosicaoLeituraListaBio has to be
            // called again before the readers are used.
            _listaBio.Clear();
        }

        public int LeituraTamanhoListaEmpregados()
        {
            return _listaEmpregados.Count;
        }

        public int LeituraTamanhoListaBio()
        {
            return _listaBio.Count;
        }

        public int DefinePosicaoLeituraListaBio(int posicaoLista)
        {
            // The position is checked against the list size now; the stored index is not checked
            // again if the list later shrinks or is cleared.
            if (posicaoLista < 0 || posicaoLista >= _listaBio.Count)
            {
                return (Int32)ErrosResultadoBio.POSICAO_INVALIDA;
            }
            else
            {
                _indiceResultadoBio = posicaoLista;
            }

            return (Int32)ErrosResultadoBio.SUCESSO;
        }

        public string LeIdBiometria()
        {
            // Indexes the list with no bounds check, so an empty list or a stale index throws
            // ArgumentOutOfRangeException to the caller; the same holds for the three readers
            // below.
            return _listaBio[_indiceResultadoBio].IdBiometria.ToString();
        }

        public string LeTemplate1()
        {
            return _listaBio[_indiceResultadoBio].Template1;
        }

        public string LeTemplate2()
        {
            return _listaBio[_indiceResultadoBio].Template2;
        }

        public int LeResultadoId()
        {
            // IdResultado is not assigned anywhere in this class; it is read from whatever the
            // template manager left in the entry.
            return _listaBio[_indiceResultadoBio].IdResultado;
        }

        public int DefineModeloRede(int modeloRede)
        {
            // Writes the RegistrySingleton flag; an invalid value forces local mode as well as
            // returning ERRO_PARAMETRO.
            Int32 retorno = (Int32)ResultadoModeloRede.ERRO_PARAMETRO;

            if (modeloRede == (Int32)ModeloRede.REDE_REMOTA)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = true;
                retorno = (Int32)ResultadoModeloRede.SUCESSO;
            }
            else
            {
                if (modeloRede == (Int32)ModeloRede.REDE_LOCAL)
                {
                    RegistrySingleton.GetInstance().REDE_REMOTA = false;
                    retorno = (Int32)ResultadoModeloRede.SUCESSO;
                }
                else
                {
                    RegistrySingleton.GetInstance().REDE_REMOTA = false;
                    retorno = (Int32)ResultadoModeloRede.ERRO_PARAMETRO;
                }
            }
            return retorno;
        }

        public int LeStatusImpressora1()
        {
            // Value from the last SolicitaStatusPapel, or INDEFINIDO from construction before any
            // request.
            return _statusImpressora1;
        }

        public int LeStatusImpressora2()
        {
            return _statusImpressora2;
        }
       
        public int EnviaRelogio()
        {
            // A new RepBio is built from the current fields on each call, so setter changes take
            // effect on the next send.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,
                _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
 
            GerenciadorRelogio gerenciador = new GerenciadorRelogio(repBase);
            // This handler reads EstadoNotificacao, while the configuration handler reads
            // EstadoResultadoProcesso.
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                // Both values are reset before IniciarProcesso so that a result left by an earlier
                // call cannot end this wait early.
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();
                // 5000 ms in 5 ms steps allows at most 1000 sleeps; Thread.Sleep can oversleep, so
                // the real wait may run past five seconds.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO 
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
                }
                if (countTempo >= TEMPO_ESPERA_ERRO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                // An exception from IniciarProcesso or the loop also yields ERRO.
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        public int EnviaRelogioComIncremento(int incrementoHora)
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,
                _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

            // incrementoHora goes to the manager constructor; otherwise this follows EnviaRelogio
            // step for step.
            GerenciadorRelogio gerenciador = new GerenciadorRelogio(repBase, incrementoHora);
            gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            gerenciador.ChamadaSDK = true;

            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

        private void enviaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {
            // Only the two final states change the result; any other notification leaves
            // AGUARDANDO and the caller keeps waiting.
            switch (e.EstadoNotificacao)
            {
                case EnumEstadoNotificacaoParaUsuario.PROCESSO_REALIZADO_SUCESSO:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;

                case EnumEstadoNotificacaoParaUsuario.PROCESSO_COM_FALHA:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;
                
                default:
                    break;
            }        
            
        }

        public int EnviaConfiguracoesGerais()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,
                _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

            // Sends the daylight-time period, card format and configuration content from
            // DefinirArquivoTLM in one process.
            GerenciadorConfigGeraisREP gerenciadorGerais = GerenciadorConfigGeraisREP.getInstance(
                repBase, _entRelogio, _formatoCartao, _arquivoCFGEnt);
            gerenciadorGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciadorGerais.ChamadaSDK = true;

            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorGerais.IniciarProcesso();
                // These loops end when a handler moves _resultadoComunicacao off AGUARDANDO, when
                // IniciarProcesso throws, or with ERRO after TEMPO_ESPERA_ERRO ms.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

        public int SolicitarDadosEmpregados()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,
                _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

            // Fetches the device's employee list; the list handler fills the table and sets
            // SUCESSO, and the general handler can also end the wait.
            GerenciadorConfigSolicitarEmpregados gerenciamento =
                GerenciadorConfigSolicitarEmpregados.getInstance(repBase, true);
            gerenciamento.OnNotificarEmpregadosParaSdk += new EventHandler<NotificarRegistrosEmpregadosEventArgs>(gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk);
            gerenciamento.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciamento.ChamadaSDK = true;

            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciamento.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

        public int SolicitarDadosEmpregador()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,
                _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

            GerenciadorConfigSolicitarEmpregador gerenciamento =
                GerenciadorConfigSolicitarEmpregador.getInstance(repBase, true);
            // The employer handler copies the fields read by LeRazaoSocial through LeCEI and sets
            // SUCESSO.
            gerenciamento.OnNotificarEmpregadorParaSdk += new EventHandler<NotificarRegistrosEmpregadorEventArgs>(
                gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk);
            gerenciamento.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciamento.ChamadaSDK = true;

            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciamento.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

        public int EnviaConfiguracoes()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,
                _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

            // Three stages run in order on the same RepBio: employer, employee list, then general
            // settings. A stage that does not end in SUCESSO returns its code and skips the rest.
            GerenciadorConfigEmpregador gerenciadorEmpregador = 
                GerenciadorConfigEmpregador.getInstance(repBase, _empregador);
            gerenciadorEmpregador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciadorEmpregador.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorEmpregador.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

            // Stops before the employee list if the employer stage failed or ran out of time.
            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO) 
            {
                return _resultadoComunicacao;
            }

            // Sends the whole queued list; the queue is not cleared afterwards, so a repeated call
            // sends it again.
            GerenciadorConfigEmpregados gerenciadorEmpregados = 
                GerenciadorConfigEmpregados.getInstance(repBase, _listaEmpregados);
            gerenciadorEmpregados.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciadorEmpregados.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorEmpregados.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

            // The third stage carries the same daylight-time, card-format and configuration
            // objects as EnviaConfiguracoesGerais.
            GerenciadorConfigGeraisREP gerenciadorGerais = 
                GerenciadorConfigGeraisREP.getInstance(repBase, _entRelogio,
                _formatoCartao, _arquivoCFGEnt);
            gerenciadorGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciadorGerais.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorGerais.IniciarProcesso();
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO
                    && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

        private void configGerais_OnNotificarParaUsuario(object sender, 
            NotificarParaUsuarioEventArgs e)
        {
            // Any state other than SUCESSO or FALHA leaves AGUARDANDO unchanged.
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;

                case EnumEstadoResultadoFinalProcesso.FALHA:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;

            }
        }

        public int EnviaConfiguracoesRepClient()
        {
            // Uses the RepBio constructor that takes the client network settings instead of
            // employer and passwords; the connection wait is set through the property afterwards.
            RepBase repBase = new RepBio(_ipAddress, _port, _repId,
                _chaveComunicacao, _repClient, _portaVariavel,
                _ipServidor, _portaServidor, _mask, _gateway, _intervaloConexao,
                _tempoespera);

            repBase.TempoEsperaConexao = _tempoEsperaConexao;

            GerenciadorConfigREPClient gerenciadorRepClient =
                GerenciadorConfigREPClient.getInstance(repBase);
            gerenciadorRepClient.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciadorRepClient.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorRepClient.IniciarProcesso();
                // This loop has no elapsed-time limit: it returns only after a handler leaves
                // AGUARDANDO or an exception is thrown.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }

        private void configGeraisRepClient_OnNotificarParaUsuario(object sender,
            NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    break;

                case EnumEstadoResultadoFinalProcesso.FALHA:
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    break;

            }
        }

        public int SolicitaRegistroDoNsr(int nsrSolicitado)
        {
            // Instancia gerenciador
            if (_gerenciadorColetaSdk == null)
            {
                // Built only on the first call: address, port, key and passwords are captured
                // then, so later setter calls do not reach this reader.
                _repBase = new RepBio(_ipAddress, _port, _repId,
                _chaveComunicacao, _empregador, _local,
                _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

                _gerenciadorColetaSdk = GerenciadorColetaSdk.getInstance(_repBase);

                // Record results arrive through gerenciadorColeta_OnNotificarColetaParaSdk, which
                // updates _statusLeitura and the record fields.
                _gerenciadorColetaSdk.OnNotificarColetaParaSdk += new EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs>(gerenciadorColeta_OnNotificarColetaParaSdk);
                _gerenciadorColetaSdk.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                     configGerais_OnNotificarParaUsuario);
            }

            _gerenciadorColetaSdk.ChamadaSDK = true;

            try
            {
                // Set before the request so RecebeStatusLeitura reports EM_ANDAMENTO until the
                // handler runs; this method does not wait, so the caller polls.
                _statusLeitura = StatusLeitura.EM_ANDAMENTO;
                _gerenciadorColetaSdk.SolicitaRegistroDoNsr(nsrSolicitado);
                // LEITURA_INICIADA means only that the request call did not throw.
                return (Int32)InicioLeituraRegistroNsr.LEITURA_INICIADA;
            }
            catch
            {
                return (Int32)InicioLeituraRegistroNsr.ERRO_NO_INICIO_DA_LEITURA;
            }
        }

        private void gerenciadorColeta_OnNotificarColetaParaSdk(object sender, 
            NotificarRegistroDoNsrSolicitadoEventArgs e)
        {
            // Stored first, so RecebeResultadoLeitura reports every outcome, including those that
            // leave the status unchanged.
            _resultadoBuscaRegistroNsr = e.ResultadoBuscaRegistroNsr;
            switch (_resultadoBuscaRegistroNsr)
            {
                case ResultadoBuscaRegistroNsr.NSR_ENCONTRADO:
                case ResultadoBuscaRegistroNsr.NSR_ENCONTRADO_ULTIMO_REGISTRO:
                    // Both found outcomes give FINALIZADA_COM_REGISTRO and replace the serial,
                    // record line and last NSR.
                    _statusLeitura = StatusLeitura.FINALIZADA_COM_REGISTRO;
                    _serialRep = e.NumeroSerialRep;
                    _linhaAfdNsrSolicitado = e.RegistroNsrSolicitado;
                    _ultimoNsrRep = e.UltimoNsrRep;

                    try
                    {
                        //INÍCIO TRATAMENTOS PARA ARQUIVO EXTRA
                        if (UInt64.Parse(e.DataRegistro) > UInt64.Parse(_maiorDataLida))
                        {
                            // A newer date raises the maximum and takes characters 10 to 17 of the
                            // line for the header. A DataRegistro that is not an unsigned number,
                            // or a line shorter than 18 characters, throws into the empty catch
                            // and leaves both bounds unchanged.
                            _maiorDataLida = e.DataRegistro;
                            _maiorDataLidaHeader = (e.RegistroNsrSolicitado).Substring(10, 8);
                        }
                        if (UInt64.Parse(e.DataRegistro) < UInt64.Parse(_menorDataLida))
                        {
                            _menorDataLida = e.DataRegistro;
                            _menorDataLidaHeader = (e.RegistroNsrSolicitado).Substring(10, 8);
                        }
                    }
                    catch
                    {
                        //NADA
                    }
                    //FIM TRATAMENTOS PARA ARQUIVO EXTRA

                    // INÍCIO CONTADOR DE REGISTROS.
                    if (e.TipoRegistro == 2)
                    {
                        // Type 2 lines supply the employer block at characters 22 to 198; the line
                        // must hold at least 199 characters, because this Substring sits outside
                        // any catch.
                        _ultimaEmpresaLida = e.RegistroNsrSolicitado.Substring(22, 177);
                    }

                    // Each found record raises exactly one counter by its type; other types are
                    // counted nowhere.
                    switch (e.TipoRegistro)
                    {
                        case 3:
                            _contRegsMarcacao++;
                            break;

                        case 2:
                            _contRegsEmpresa++;
                            break;

                        case 5:
                            _contRegsEmpregado++;
                            break;

                        case 4:
                            _contRegsRTC++;
                            break;

                        default:
                            break;
                    }
                    // FIM CONTADOR DE REGISTROS.

                    break;

                case ResultadoBuscaRegistroNsr.NSR_INICIAL_NAO_ENCONTRADO_REP_SEM_REGISTRO:
                case ResultadoBuscaRegistroNsr.NSR_FINAL_NAO_ENCONTRADO_REP_SEM_REGISTRO:
                    // Both not-found outcomes end the read with FINALIZADA_SEM_REGISTRO; any other
                    // outcome leaves EM_ANDAMENTO, so the caller must also check
                    // RecebeResultadoLeitura.
                    _statusLeitura = StatusLeitura.FINALIZADA_SEM_REGISTRO;
                    break;

                default:
                    break;
            }
        }

        public int RecebeStatusLeitura()
        {
            return (Int32)_statusLeitura;
        }

        public int RecebeResultadoLeitura()
        {
            // The enum's 0 value until the first record notification arrives.
            return (Int32)_resultadoBuscaRegistroNsr;
        }

        public void FinalizaLeitura()
        {
            if (_gerenciadorColetaSdk != null)
            {
                // Closes the reader's connection; the manager object is kept and reused by the
                // next SolicitaRegistroDoNsr.
                _gerenciadorColetaSdk.EncerrarConexao();
            }
        }

        public string LeLinhaDoRegistro() 
        {
            return _linhaAfdNsrSolicitado;
        }

        public string LeNumeroDoUltimoNsrDoInnerRep()
        {
            return  _ultimoNsrRep;
        }

        public string LeNumeroSerialDoInnerRep()
        {
            return _serialRep;
        }

        public string LeMaiorDataEntreOsRegistroLidos()
        {
            // Returns the 8-character header slice, not the full date that the handler compared.
            return _maiorDataLidaHeader;
        }

        public string LeMenorDataEntreOsRegistroLidos()
        {
            return _menorDataLidaHeader;
        }

        public string LeUltimaEmpresaLida()
        {
            return _ultimaEmpresaLida;
        }

        public string CabecalhoCorrespondenteAosRegistrosColetados()
        {
            /* HEADER. */
            StringBuilder builder = new StringBuilder();
            // Header layout: the fixed 0000000001, employer block, serial, minimum and maximum
            // header slices, then the current local time as day, month, four-digit year, hour and
            // minute. No part is padded, so its width follows the stored values.
            builder.Append("0000000001");
            builder.Append(_ultimaEmpresaLida);
            builder.Append(_serialRep);
            builder.Append(_menorDataLidaHeader);
            builder.Append(_maiorDataLidaHeader);
            builder.Append(DateTime.Now.ToString("ddMMyyyyHHmm"));

            return builder.ToString();
        }

        public string TrailerCorrespondenteAosRegistrosColetados()
        {
            /* TRAILLER. */
            StringBuilder builder = new StringBuilder();
            // Trailer layout: 999999999, then company, mark, RTC and employee counters each
            // zero-padded to 9 digits, then 9. With 3 company and 120 mark records the counters
            // read 000000003000000120000000000000000000 and the line has 46 characters.
            builder.Append("999999999");
            builder.Append(_contRegsEmpresa.ToString().PadLeft(9, '0'));
            builder.Append(_contRegsMarcacao.ToString().PadLeft(9, '0'));
            builder.Append(_contRegsRTC.ToString().PadLeft(9, '0'));
            builder.Append(_contRegsEmpregado.ToString().PadLeft(9, '0'));
            builder.Append("9");

            return builder.ToString();
        }

        #region Metodos De Configuração De Dados Empregados e Empregador do Rep

        private void gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk(
            object sender, NotificarRegistrosEmpregadosEventArgs e)
        {
            Int32 indice = 0;

            // Rebuilds the table on each notification with one row per employee and six columns:
            // name, display name, PIS, password, biometric flag as Sim or Não, and card.
            _arrEmpregadosSolicitados = new string[e.EntEmpregado.Count, 6];
            _quantidadeEmpregadosNoRep = e.EntEmpregado.Count;

            foreach (Empregado entEmpregado in e.EntEmpregado)
            {
                _arrEmpregadosSolicitados[indice, 0] = entEmpregado.Nome;
                _arrEmpregadosSolicitados[indice, 1] = entEmpregado.NomeExibicao;
                _arrEmpregadosSolicitados[indice, 2] = entEmpregado.Pis;
                _arrEmpregadosSolicitados[indice, 3] = entEmpregado.Senha;
                _arrEmpregadosSolicitados[indice, 4] = (entEmpregado.VerificaBiometria ? "Sim" : "Não");
                _arrEmpregadosSolicitados[indice, 5] = entEmpregado.Cartao.ToString();

                indice++;
            }

            // Setting SUCESSO here ends the wait in SolicitarDadosEmpregados.
            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        private void gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk(
            object sender, NotificarRegistrosEmpregadorEventArgs e)
        {
            _RazaoSocial = e.EntEmpregador.RazaoSocial;
            _Local = e.EntEmpregador.Local;
            // A CNPJ employer gives 1 and a CPF employer 2.
            _Identificador = (e.EntEmpregador.isCnpj ? "1" : "2");
            _CNPJ = e.EntEmpregador.Cnpj;
            _CPF = e.EntEmpregador.Cpf;
            _CEI = e.EntEmpregador.Cei;

            _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
        }

        public int LeDadosEmpregados(Int32 index)
        {
            // Before any list has arrived the table is 0 by 0, so every index returns
            // ERRO_NA_LEITURA.
            if (index < 0 || index >= _arrEmpregadosSolicitados.GetLength(0))
            {
                return (Int32)ResultadoLeitura.ERRO_NA_LEITURA;
            }

            // Copies the chosen row into the fields that LeNome through LeCartao return, so a row
            // must be selected before reading.
            _nomeEmpregado = _arrEmpregadosSolicitados[index, 0];
            _nomeExibicaoEmpregado = _arrEmpregadosSolicitados[index, 1];
            _pisEmpregado = _arrEmpregadosSolicitados[index, 2];
            _senhaEmpregado = _arrEmpregadosSolicitados[index, 3];
            _verificaBiometriaEmpregado = _arrEmpregadosSolicitados[index, 4];
            _cartaoEmpregado = _arrEmpregadosSolicitados[index, 5];

            return (Int32)ResultadoLeitura.SUCESSO;
        }

        public Int32 QuantidadeEmpregadosNoRep()
        {
            return _quantidadeEmpregadosNoRep;
        }

        public string LeNome()
        {
            return _nomeEmpregado;
        }

        public string LeNomeExibicao()
        {
            return _nomeExibicaoEmpregado;
        }

        public string LePis()
        {
            return _pisEmpregado;
        }

        public string LeSenha()
        {
            return _senhaEmpregado;
        }

        public string LeVerificarBiometria()
        {
            return _verificaBiometriaEmpregado;
        }

        public string LeCartao()
        {
            return _cartaoEmpregado;
        }

        public string LeRazaoSocial()
        {
            return _RazaoSocial;
        }

        public string LeLocal()
        {
            return _Local;
        }

        public string LeIdentificador()
        {
            return _Identificador;
        }

        public string LeCNPJ()
        {
            return _CNPJ;
        }

        public string LeCPF()
        {
            return _CPF;
        }

        public string LeCEI()
        {
            return _CEI;
        }

        #endregion

        public int GerenciamentoBio(int processoBio)
        {
            // Unknown codes, SEM_PROCESSO included, run with NENHUM_PROCESSO and the default 60
            // 000 ms budget.
            _tipoProcessoTemplates = ProcessoTemplates.NENHUM_PROCESSO;
            Int32 latenciaEspera = 60 * 1000;
            Int32 incremento;
            switch (processoBio)
            {
                case (Int32)TipoProcessoBio.EXCLUIR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.EXCLUI_USUARIO_BIO;
                    // Budget of 2500 ms per queued user: 10 users allow 25 000 ms. With an empty
                    // list the budget is 0, the loop never runs and the result becomes ERRO right
                    // after IniciarProcesso.
                    latenciaEspera = this._listaBio.Count * 2500;
                    break;

                case (Int32)TipoProcessoBio.ENVIAR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.ENVIA_USUARIO_BIO;
                    latenciaEspera = this._listaBio.Count * 2500;
                    break;

                case (Int32)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.RECEBE_TEMPLATES_USUARIO_BIO;
                    latenciaEspera = this._listaBio.Count * 2500;
                    break;

                case (Int32)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO:
                    // Receiving the user list keeps the 60 000 ms default budget.
                    _tipoProcessoTemplates = ProcessoTemplates.RECEBE_LISTA_USUARIOS_BIO;
                    break;

                default:
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM_PROCESSO;
                    break;
            }

            // The device object and the template manager are created together, on the first call
            // of this method, and reused across calls.
            if (_gerenciadorTemplate == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId,
                _chaveComunicacao, _empregador, _local,
                _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

                // The manager also receives the biometric model current at this first call and
                // keeps it for later calls.
                _gerenciadorTemplate = new GerenciadorTemplatesBio(_repBase, _modeloBio);
                _gerenciadorTemplate.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorTemplate_OnNotificarParaUsuario);
            }

            _gerenciadorTemplate.ChamadaSDK = true;
            // Loads the process kind and the queued list into the manager before it starts.
            _gerenciadorTemplate.CarregaListaSdkParaProcessar(_tipoProcessoTemplates, _listaBio);

            try
            {
                incremento = 0;
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                _gerenciadorTemplate.IniciarProcesso(_tipoProcessoTemplates);
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO &&
                        incremento < latenciaEspera)
                {
                    System.Threading.Thread.Sleep(5);

                    incremento = incremento + 5;
                }
                if (incremento >= latenciaEspera)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            // The connection is closed after every run, whatever the result; the manager object
            // stays for the next call.
            _gerenciadorTemplate.EncerrarConexao();

            return _resultadoComunicacao;
        }

        private void gerenciadorTemplate_OnNotificarParaUsuario(object sender, 
            NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    // On success the manager replaces _listaBio through the ref with the processed
                    // list, whose entries the readers then expose.
                    this._gerenciadorTemplate.CarregaListaSdkProcessada(
                        ref this._listaBio, _tipoProcessoTemplates);
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    // AO RETORNAR EM CONCLUSÃO DO PROCESSO, O PROCESSO BIO É ZERADO.
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM_PROCESSO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.TIMED_OUT)
                {
                    // A time-out empties the list and still reports SUCESSO.
                    this._listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                    // AO RETORNAR EM CONCLUSÃO DO PROCESSO, O PROCESSO BIO É ZERADO.
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM_PROCESSO;
                }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.FALHA)
                {
                    // A failure empties the list and reports ERRO.
                    this._listaBio.Clear();
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                    // AO RETORNAR EM CONCLUSÃO DO PROCESSO, O PROCESSO BIO É ZERADO.
                    _tipoProcessoTemplates = ProcessoTemplates.NENHUM_PROCESSO;
                }
            }
            catch
            {
                // An exception while copying the list back reports ERRO and leaves the process
                // kind as it was.
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        public int SolicitaStatusPapel()
        {
            // Reset first so that a failed request leaves INDEFINIDO instead of the previous
            // reading.
            _statusImpressora1 = (Int32)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (Int32)StatusImpressora.INDEFINIDO;

            // Reuses _repBase if the NSR reader, biometric manager or clock request already built
            // one, along with that object's settings.
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId,
                _chaveComunicacao, _empregador, _local,
                _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
            }

            GerenciadorStatusImpressorasREP gerenciador =
            GerenciadorStatusImpressorasREP.getInstance(_repBase);

            try
            {
                countTempo = 0;
                gerenciador.ChamadaSDK = true;
                // Printer states arrive through their own event, apart from the final result; both
                // handlers write fields read after this method returns.
                gerenciador.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                    gerenciadorStatusImpressoras_OnNotificarParaUsuario);
                gerenciador.OnNotificarStatusImpressora += new EventHandler<NotificarStatusImpressoraEventArgs>(
                   gerenciadorStatusImpressoras_OnNotificarStatusImpressora);
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciador.IniciarProcesso();

                // Waits up to 10 000 ms in 5 ms steps.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO &&
                  countTempo < 10000)  // ESTE MÉTODO NÃO DEVE DEMORAR MAIS QUE O VALOR SETADO NA CONDIÇÃO!
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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

            // Closes the connection after the wait, whatever the result.
            gerenciador.EncerrarConexao();
            return _resultadoComunicacao;
        }

        private void gerenciadorStatusImpressoras_OnNotificarParaUsuario(object sender,
            NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }

                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.FALHA)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        private void gerenciadorStatusImpressoras_OnNotificarStatusImpressora(object sender,
            NotificarStatusImpressoraEventArgs e)
        {
            // Each printer is mapped on its own; a value outside the four known constants becomes
            // INDEFINIDO.
            switch (e.Resultado.StatusImpressora1)
            { 
                case Constantes.STATUS_IMPRESSORA.COM_PAPEL:
                    _statusImpressora1 = (Int32)StatusImpressora.COM_PAPEL;
                    break;

                case Constantes.STATUS_IMPRESSORA.SEM_PAPEL:
                    _statusImpressora1 = (Int32)StatusImpressora.SEM_PAPEL;
                    break;

                case Constantes.STATUS_IMPRESSORA.NAO_INSTALADA:
                    _statusImpressora1 = (Int32)StatusImpressora.NAO_INSTALADA;
                    break;

                case Constantes.STATUS_IMPRESSORA.INDEFINIDO:
                    _statusImpressora1 = (Int32)StatusImpressora.INDEFINIDO;
                    break;

                default:
                    _statusImpressora1 = (Int32)StatusImpressora.INDEFINIDO;
                    break;
            }

            switch (e.Resultado.StatusImpressora2)
            {
                case Constantes.STATUS_IMPRESSORA.COM_PAPEL:
                    _statusImpressora2 = (Int32)StatusImpressora.COM_PAPEL;
                    break;

                case Constantes.STATUS_IMPRESSORA.SEM_PAPEL:
                    _statusImpressora2 = (Int32)StatusImpressora.SEM_PAPEL;
                    break;

                case Constantes.STATUS_IMPRESSORA.NAO_INSTALADA:
                    _statusImpressora2 = (Int32)StatusImpressora.NAO_INSTALADA;
                    break;

                case Constantes.STATUS_IMPRESSORA.INDEFINIDO:
                    _statusImpressora2 = (Int32)StatusImpressora.INDEFINIDO;
                    break;

                default:
                    _statusImpressora2 = (Int32)StatusImpressora.INDEFINIDO;
                    break;
            }
        }

        public string LeRelogio()
        {
            // Clock text from the device, or empty before any successful SolicitaRelogio.
            return _relogioNoRep;
        }

        public int SolicitaRelogio()
        {
            if (_repBase == null)
            {
                _repBase = new RepBio(_ipAddress, _port, _repId,
                _chaveComunicacao, _empregador, _local, _senhaRelogio,
                _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);
            }

            try
            {
                countTempo = 0;
                // The manager is fetched and its two handlers attached on each call.
                _gerenciadorSolicitaRelogio = GerenciadorSolicitaRelogioREP.getInstance(_repBase, true);
                _gerenciadorSolicitaRelogio.ChamadaSDK = true;
                _gerenciadorSolicitaRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitaRelogio_OnNotificarParaUsuario);
                _gerenciadorSolicitaRelogio.OnNotificarRelogio += new EventHandler<NotificarRelogioEventArgs>(gerenciadorSolicitaRelogio_OnNotificarRelogio);

                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                _gerenciadorSolicitaRelogio.IniciarProcesso();
                // Waits up to 15 000 ms in 5 ms steps.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO &&
                 countTempo < 15000) //ESTE MÉTODO NÃO DEVE DEMORAR MAIS QUE O VALOR SETADO NA CONDIÇÃO!
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo += 5;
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
            // Closes the connection once the wait ends.
            _gerenciadorSolicitaRelogio.EncerrarConexao();
            return _resultadoComunicacao;
        }

        private void gerenciadorSolicitaRelogio_OnNotificarParaUsuario(object sender,
            NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = ResultadoComunicacao.SUCESSO;
                }

                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.FALHA)
                {
                    _resultadoComunicacao = ResultadoComunicacao.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
        }

        private void gerenciadorSolicitaRelogio_OnNotificarRelogio(object sender,
            NotificarRelogioEventArgs e)
        {
            // Stores the device clock text for LeRelogio.
            _relogioNoRep = e.RelogioNoRep;
        }

        #endregion

        #region VALIDAÇÕES E CONVERSÕES
        private int ValidaParametrosComunicacao(string ipAddress, string chaveComunicacao)
        {
            IPAddress enderecoConvertido;
            // IPAddress.TryParse accepts IPv4 and IPv6 text; a null address throws out of this
            // method, since nothing here catches it.
            bool ipValido = IPAddress.TryParse(ipAddress.Trim(), out enderecoConvertido);
            if (!ipValido)
            {
                return (Int32)ParametrosComunicacao.ERRO_IP;
            }

            // The key is measured as passed, before any trimming, and must be exactly 16
            // characters.
            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
            {
                return (Int32)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;
            }

            return (Int32)ParametrosComunicacao.SUCESSO;
        }

        private int ValidaParametrosEmpregador(string razaoSocial, string cnpj_cpf, string cei,
            int tipoIdentificador)
        {
            UInt64 valorNumerico = 0;
            bool conversaoValida = false;

            try
            {
                string texto = razaoSocial.Trim();
                // Employer name: 1 to 150 characters after trimming, then the character filter.
                if (texto == string.Empty || texto.Length > 150)
                {
                    return (Int32)CadastroEmpregador.ERRO_RAZAO_SOCIAL;
                }

                if (!ValidaCaracteresInvalidos(texto, false))
                {
                    return (Int32)CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;
                }

                // CEI: empty or up to 12 digits; padding turns an empty value into twelve zeros,
                // which parses.
                texto = cei.Trim().PadLeft(12, '0');
                conversaoValida = UInt64.TryParse(texto, out valorNumerico);
                if (texto.Length > 12 || !conversaoValida)
                {
                    return (Int32)CadastroEmpregador.ERRO_CEI;
                }

                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    // CNPJ is padded to 14 digits before the check-digit test, so a 13-digit entry
                    // is tested with a leading zero.
                    texto = cnpj_cpf.Trim().PadLeft(14, '0');
                    conversaoValida = UInt64.TryParse(texto, out valorNumerico);
                    if (texto.Length > 14 || !conversaoValida || !ValidaCNPJ(texto))
                    {
                        return (Int32)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                }
                else if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CPF)
                {
                    // CPF is not padded here, so ValidaCPF then requires exactly 11 digits.
                    texto = cnpj_cpf.Trim();
                    conversaoValida = UInt64.TryParse(texto, out valorNumerico);
                    if (texto.Length > 14 || !conversaoValida || !ValidaCPF(texto))
                    {
                        return (Int32)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                }
                else
                {
                    // Any type other than 1 or 2 is rejected, and only after the name and CEI have
                    // passed.
                    return (Int32)CadastroEmpregador.ERRO_TIPO_IDENTIFICADOR;
                }
            }
            catch
            {
                return (Int32)CadastroEmpregador.ERRO_CONVERSAO;
            }

            return (Int32)CadastroEmpregador.SUCESSO;
        }

        private int ValidaParametrosEmpregado(string nome, string pis, string cartao,
            string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria)
        {
            try
            {
                string textoTeste = nome.Trim();
                // Name: 1 to 52 characters after trimming; display name: up to 16, empty allowed;
                // both then go through the character filter.
                if (textoTeste.Length > 52 || textoTeste == string.Empty)
                {
                    return (Int32)InclusaoEmpregado.ERRO_NOME;
                }

                if (!ValidaCaracteresInvalidos(textoTeste, false))
                {
                    return (Int32)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME;
                }

                textoTeste = nomeExibicao.Trim();
                if (textoTeste.Length > 16)
                {
                    return (Int32)InclusaoEmpregado.ERRO_NOME_EXIBICAO;
                }

                if (!ValidaCaracteresInvalidos(textoTeste, false))
                {
                    return (Int32)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME_EXIBICAO;
                }

                // PIS: empty or up to 11 digits, padded so the duplicate check matches the padded
                // form kept in the list.
                string pisTeste = pis.Trim().PadLeft(11, '0');
                UInt64 pisNumerico;
                bool conversaoValida = UInt64.TryParse(pisTeste, out pisNumerico);
                if (pisTeste.Length > 11 || !conversaoValida)
                {
                    return (Int32)InclusaoEmpregado.ERRO_PIS;
                }

                if (_listaEmpregados.FindIndex(empregadoRepetido => empregadoRepetido.Pis == pisTeste) >= 0)
                {
                    return (Int32)InclusaoEmpregado.ERRO_PIS_REPETIDO;
                }

                textoTeste = senha.Trim();
                Int32 senhaNumerica;
                conversaoValida = Int32.TryParse(textoTeste, out senhaNumerica);
                // Password: empty, or exactly 4 characters that parse as Int32.
                if (textoTeste != string.Empty && (textoTeste.Length != 4 || !conversaoValida))
                {
                    return (Int32)InclusaoEmpregado.ERRO_SENHA;
                }

                // Convert.ToInt64 throws on empty, non-numeric or too-large text, reported as
                // ERRO_DE_CONVERSAO. A negative value becomes a 20-digit unsigned number, -1
                // giving 18446744073709551615, and fails the 16-digit limit.
                UInt64 cartaoTeste = (UInt64)Convert.ToInt64(cartao.Trim());
                if (cartaoTeste.ToString().Length > 16)
                {
                    return (Int32)InclusaoEmpregado.ERRO_CARTAO;
                }

                if (_listaEmpregados.FindIndex(empregadoRepetido => empregadoRepetido.Cartao == cartaoTeste) >= 0)
                {
                    return (Int32)InclusaoEmpregado.ERRO_CARTAO_REPETIDO;
                }

                // Capacity is tested last, against Limites.NUMERO_DE_EMPREGADOS, so a full list
                // still reports the other errors first.
                if (_listaEmpregados.Count >= Limites.NUMERO_DE_EMPREGADOS)
                {
                    return (Int32)InclusaoEmpregado.ERRO_LIMITE_EMPREGADOS;
                }
            }
            catch
            {
                return (Int32)InclusaoEmpregado.ERRO_DE_CONVERSAO;
            }

            return (Int32)InclusaoEmpregado.SUCESSO;
        }

        private int ValidaParametrosInnerRep(ref string local, ref string senhaComunic,
            ref string senhaRelogio, ref string senhaBio, ref string formatoCartao)
        {
            UInt64 valorNumerico = 0;
            bool conversaoValida = false;

            try
            {
                // Location: 1 to 100 characters after trimming, then the character filter.
                string texto = local.Trim();
                if (texto.Length > 100 || texto == string.Empty)
                {
                    return (Int32)ConfigInnerRep.ERRO_LOCAL;
                }

                if (!ValidaCaracteresInvalidos(texto, false))
                {
                    return (Int32)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;
                }

                // Each of the three passwords must be exactly six characters that parse as UInt64.
                texto = senhaComunic.Trim();
                conversaoValida = UInt64.TryParse(texto, out valorNumerico);
                if (texto.Length != 6 || !conversaoValida)
                {
                    return (Int32)ConfigInnerRep.ERRO_SENHA_COMUNIC;
                }

                texto = senhaRelogio.Trim();
                conversaoValida = UInt64.TryParse(texto, out valorNumerico);
                if (texto.Length != 6 || !conversaoValida)
                {
                    return (Int32)ConfigInnerRep.ERRO_SENHA_RELOGIO;
                }

                texto = senhaBio.Trim();
                conversaoValida = UInt64.TryParse(texto, out valorNumerico);
                if (texto.Length != 6 || !conversaoValida)
                {
                    return (Int32)ConfigInnerRep.ERRO_SENHA_BIO;
                }

                // When the trimmed length is not 47, the last two characters are read; a string
                // shorter than two characters makes Substring throw, which returns ERRO_CONVERSAO.
                texto = formatoCartao.Trim();
                if (texto.Length != TAMANHO_FORMATO_CARTAO &&
                    !formatoCartao.Substring(formatoCartao.Length - 2, 2).Equals("01") &&
                    !formatoCartao.Substring(formatoCartao.Length - 2, 2).Equals("02"))
                {
                    return (Int32)ConfigInnerRep.ERRO_FORMATO_CARTAO;
                }

                return (Int32)ConfigInnerRep.SUCESSO;
            }
            catch
            {
                return (Int32)ConfigInnerRep.ERRO_CONVERSAO;
            }
        }

        private int ValidaParametrosHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora,
            int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            try
            {
                // Building the values is the whole check; they are discarded here and built again
                // by the caller.
                new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
                return (Int32)HorarioVerao.SUCESSO;
            }
            catch
            {
                return (Int32)HorarioVerao.ERRO_PARAMETRO;
            }
        }

        private int ValidaParametrosInnerRepClient(ref bool repClient, ref bool portaVariavel,
            ref string ipServidor, ref int portaServidor, ref string mask, ref string gateway,
            ref int intervaloConexao, ref int tempoespera)
        {
            try
            {
                IPAddress enderecoConvertido;

                // Checked in order: server address, mask, gateway; the first failure decides the
                // code.
                if (!IPAddress.TryParse(ipServidor.Trim(), out enderecoConvertido))
                {
                    return (Int32)ParametrosComunicacao.ERRO_IP;
                }

                if (!IPAddress.TryParse(mask.Trim(), out enderecoConvertido))
                {
                    return (Int32)ParametrosComunicacao.ERRO_MASCARA_REDE;
                }

                if (!IPAddress.TryParse(gateway.Trim(), out enderecoConvertido))
                {
                    return (Int32)ParametrosComunicacao.ERRO_GATEWAY;
                }

                return (Int32)ParametrosComunicacao.SUCESSO;
            }
            catch
            {
                return 6;
            }
        }

        private int ValidaParametrosUsuarioBio(string idBiometria, string template1, string template2)
        {
            try
            {
                // ID follows the same conversion rules as the employee card: at most 16 digits and
                // unique within _listaBio.
                UInt64 idTeste = (UInt64)Convert.ToInt64(idBiometria.Trim());
                if (idTeste.ToString().Length > 16)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CARTAO;
                }

                if (_listaBio.FindIndex(usuarioRepetido => usuarioRepetido.IdBiometria == idTeste) >= 0)
                {
                    return (Int32)InclusaoUsuarioListaBio.ERRO_CARTAO_REPETIDO;
                }

                // Templates are checked only if at least one is non-blank, and then both must be
                // 800 or 808 characters after trimming.
                if (template1.Trim() != string.Empty || template2.Trim() != string.Empty)
                {
                    if (template1.Trim().Length != (Int32)TamanhoTemplateString.FIM2030 &&
                        template1.Trim().Length != (Int32)TamanhoTemplateString.FIM3030)
                    {
                        return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;
                    }

                    if (template2.Trim().Length != (Int32)TamanhoTemplateString.FIM2030 &&
                        template2.Trim().Length != (Int32)TamanhoTemplateString.FIM3030)
                    {
                        return (Int32)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
                    }
                }

                // The limit depends on the model; with A_DEFINIR neither branch matches and no
                // limit applies.
                switch (_modeloBio)
                {
                    case (Int32)ModeloBio.MODELO_BIO_4000_USUARIOS:
                        if (_listaBio.Count > 4000)
                        {
                            return (Int32)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_4000;
                        }
                        break;

                    case (Int32)ModeloBio.MODELO_BIO_100_USUARIOS:
                        if (_listaBio.Count > 100)
                        {
                            return (Int32)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_100;
                        }
                        break;
                }
            }
            catch
            {
                return (Int32)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }

            return (Int32)InclusaoUsuarioListaBio.SUCESSO;
        }

        /// <summary>
        /// Filters by code point. Allowed: space (32), backspace (8), 44 to 57, 65 to 90, 97 to
        /// 122, 192 to 255 except 198, 208, 209, 221 to 223, 230, 241, 246 to 248, 253 and 255, and
        /// also 256 to 300; anything above 300 fails. For example é (233) passes and underscore
        /// (95) fails. With autenticacao true an asterisk sets the result back to true, so the last
        /// forbidden character decides; every call in this class passes false.
        /// </summary>
        private bool ValidaCaracteresInvalidos(string texto, bool autenticacao)
        {
            Boolean output = true;

            foreach (Char c in texto)
            {
                Int32 cInt = Char.ConvertToUtf32(c.ToString(), 0);
                Boolean caracterProibido = cInt < 44 ||
                    (cInt > 57 && cInt < 65) ||
                    (cInt > 90 && cInt < 97) ||
                    (cInt > 122 && cInt < 192) ||
                    (cInt > 207 && cInt < 210) ||
                    (cInt > 220 && cInt < 224) ||
                    cInt == 198 || cInt == 230 || cInt == 241 || cInt == 246 ||
                    cInt == 247 || cInt == 248 || cInt == 253 || cInt == 255;

                if ((!caracterProibido || cInt == 32 || cInt == 8) && cInt <= 300)
                {
                    continue;
                }
                else
                {
                    if (autenticacao)
                    {
                        if (cInt != 42)
                        {
                            output = false;
                        }
                        else
                        {
                            output = true;
                        }
                    }
                    else
                    {
                        output = false;
                    }
                }
            }

            return output;
        }

        #endregion

        public int DefinirTempoEsperaConexao(int tempoEspera)
        {
            // Seconds to milliseconds: 20 gives 20000, the default. Only RepBio objects built
            // later get the new value; a _repBase or manager already built keeps the old one.
            // Always returns 0.
            _tempoEsperaConexao = tempoEspera * 1000;
            Int32 resultado = 0;

            return resultado;
        }

        public int DefinirArquivoTLM(string caminhoArquivoTLM)
        {
            try
            {
                // File.Exists returns false for an empty or null path, so those inputs report
                // ARQUIVO_NAO_ENCONTRADO.
                if (!System.IO.File.Exists(caminhoArquivoTLM))
                {
                    return (Int32)ResultadoArquivoTLM.ARQUIVO_NAO_ENCONTRADO;
                }

                if (caminhoArquivoTLM != String.Empty ||
                    _arquivoCFGEnt.CFG != String.Empty)
                {
                    if (caminhoArquivoTLM != String.Empty)
                    {
                        // Loads the file through PadraoTLM.GetCFGHex into the shared configuration
                        // object; if that throws, the earlier content stays and ERRO_LER_ARQUIVO
                        // is returned.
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

        public int EnviarArquivoTLM()
        {
            RepBase repBase = new RepBio(_ipAddress, _port, _repId, _chaveComunicacao,
                _empregador, _local, _senhaRelogio, _senhaComunic, _senhaBio,
                _repClient, _portaServidor, _tempoespera, _tempoEsperaConexao);

            // The extra true argument is the only difference from the getInstance call in
            // EnviaConfiguracoesGerais, which passes the same objects.
            GerenciadorConfigGeraisREP gerenciadorGerais =
                GerenciadorConfigGeraisREP.getInstance(repBase, _entRelogio,
                _formatoCartao, _arquivoCFGEnt, true);
            gerenciadorGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(
                configGerais_OnNotificarParaUsuario);
            gerenciadorGerais.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = ResultadoComunicacao.AGUARDANDO;
                gerenciadorGerais.IniciarProcesso();
                // As in EnviaConfiguracoesRepClient, this wait has no time limit.
                while (_resultadoComunicacao == ResultadoComunicacao.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = ResultadoComunicacao.ERRO;
            }
            return _resultadoComunicacao;
        }
    }
}
