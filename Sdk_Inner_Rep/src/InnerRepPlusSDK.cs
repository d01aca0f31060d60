/*
 * Exposes a device to COM callers through a single stateful object. Definir and Incluir methods
 * validate input and store it in private fields and lists. Enviar and Solicitar methods build a
 * device object from those fields, start a manager from the domain library and poll
 * _resultadoComunicacao until one of the notification handlers sets it. Replies and imported RB1
 * or RB2 files are copied into fields that the many Ler getters return, and _tipoComando records
 * which list LerPis, LerResultado and LerQuantidade should read. Record collection is
 * asynchronous: SolicitarRegistroNsr starts it and LerStatusColeta is polled until it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Sdk_Inner_Rep;
using System.Runtime.InteropServices;
using System.Net;
using System.Threading;
using BrimeNo.GerenciadorRep.Bi.Dominio;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using static BrimeNo.Framework.Comunicacao.REPAFD;
using RepBase = BrimeNo.GerenciadorRep.Bi.Dominio.RepBase;

namespace Sdk_Inner_Rep
{
    /// <summary>
    /// ClassInterfaceType.None means COM clients reach the class only through
    /// InnerRepPlusInterface. The fixed Guid keeps the COM class identity the same from build to
    /// build.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1287E41C-9673-8D92-BB32-3827938DF232")]
    public class InnerRepPlusSDK : InnerRepPlusInterface
    {
        /// <summary>
        /// The communication key is compared to this length before it is trimmed. The same constant
        /// also limits display names and card, proximity and keypad numbers to 16 characters.
        /// </summary>
        public const int TAMANHO_CHAVE_COMUNICACAO = 16;
        /// <summary>
        /// A standard card format string has 16 two-character fields joined by 15 spaces, which
        /// makes 47 characters, as in the all-zero defaults set in ConfigInicializa.
        /// </summary>
        public const int TAMANHO_FORMATO_CARTAO = 47;
        /// <summary>
        /// Limit in milliseconds for the timed send loops, which advance 5 at a time, so it allows
        /// about 2000 sleeps. GerenciamentoBio also multiplies it by the list size to get its wait.
        /// </summary>
        public const int TEMPO_ESPERA_ERRO = 10000;

        /// <summary>
        /// Shared elapsed-time counter for the timed wait loops. It is an instance field that each
        /// loop resets, so two waits running on one instance at the same time would corrupt each
        /// other's count.
        /// </summary>
        private int countTempo;
        /// <summary>
        /// Address, port and key stay at the constructor defaults until
        /// DefinirParametrosComunicacao and DefinirPortaComunicacao succeed. Every device object
        /// built afterwards copies them.
        /// </summary>
        private string _ipAddress;
        private int _port;
        /// <summary>
        /// Holds the trimmed key from the last successful DefinirParametros or
        /// DefinirParametrosComunicacaoHost call. Both modes write to this one field.
        /// </summary>
        private string _chaveComunicacao;
        /// <summary>
        /// The responsible CPF is stored as the caller gave it, without trimming, after ValidaCPF
        /// has accepted it, and it goes into every device object.
        /// </summary>
        private string _cpfResponsavel;
        /// <summary>
        /// Location sent with the employer. DefinirLocal sets it, and an employer import or an
        /// employer reply from the device overwrite it. DefinirEmpregador copies it into
        /// _empregador.
        /// </summary>
        private string _local;
        /// <summary>
        /// The three device passwords. _senhaRelogio is filled from the second argument of
        /// DefinirSenhas, which that method calls the pendrive password. They are passed into
        /// device objects, not sent as separate values.
        /// </summary>
        private string _senhaComunic;
        private string _senhaRelogio;
        private string _senhaBio;
        /// <summary>
        /// Written both by the collection handler and by the device information handler, so it
        /// holds the serial from whichever reply arrived last.
        /// </summary>
        private string _serialRep;
        /// <summary>
        /// Raw text of the last record found by a collection request. LerRegistroLinha returns it,
        /// and failed searches leave it unchanged.
        /// </summary>
        private string _linhaAfdNsrSolicitado;
        /// <summary>
        /// The plain Lida fields hold the full date strings used for the numeric comparisons. The
        /// Header fields hold the eight characters cut from the record line, and those are what the
        /// getters and the header return.
        /// </summary>
        private string _menorDataLida;
        private string _menorDataLidaHeader;
        private string _maiorDataLida;
        private string _maiorDataLidaHeader;
        /// <summary>
        /// Empty until a company record is collected, so a header built before that has the serial
        /// directly after the fixed prefix.
        /// </summary>
        private string _ultimaEmpresaLida;
        /// <summary>
        /// Settings for the device's own network mode. DefinirConfiguracoesAvancadas stores them
        /// together, and only after the server IP, mask and gateway pass. DefinirRepIniciaConexao
        /// sets _repClient, _portaServidor and _tempoespera without any check.
        /// </summary>
        private bool _repClient;
        private bool _portaVariavel;
        private string _ipServidor;
        private int _portaServidor;
        private string _mask;
        private string _gateway;
        private int _intervaloConexao;
        private int _tempoespera;
        /// <summary>
        /// One counter per record type. The trailer writes them in the order company, Marcacao,
        /// clock adjustment, employee, sensitive event, which is not the order in which they are
        /// declared here.
        /// </summary>
        private int _contRegsMarcacao;
        private int _contRegsEmpresa;
        private int _contRegsEmpregado;
        private int _contRegsRTC;
        private int _contRegsEventosSensiveis;
        /// <summary>
        /// Last record number reported by the device in the most recent successful collection
        /// reply, kept as text for LerNumUltimoNsr.
        /// </summary>
        private string _ultimoNsrRep;
        /// <summary>
        /// Set to 0 by the constructor and not changed anywhere else in this class. It is copied
        /// into each biometric entry's TipoTemplate and passed to both template managers.
        /// </summary>
        private int _modeloBio;
        /// <summary>
        /// Position chosen by LerPosicaoListaBio. It is not reset when _listaBio is cleared,
        /// imported or replaced by a template process.
        /// </summary>
        private int _indiceResultadoBio;
        /// <summary>
        /// Position chosen by DefinirPosicaoLeituraListaEmpregadosRB1 within the last imported
        /// employee list.
        /// </summary>
        private int _indiceResultadoEmpregadosRB1;
        /// <summary>
        /// Two printer status values. Only the first one is exposed, through LerStatusPapel.
        /// </summary>
        private int _statusImpressora1;
        private int _statusImpressora2;
        /// <summary>
        /// Starts at 0, and StatusLeitura members begin at 1, so LerStatusColeta returns 0 until
        /// the first collection request or connection error sets it.
        /// </summary>
        private StatusLeitura _statusLeitura;
        /// <summary>
        /// Last search result received by the collection handler. LerResultadoColeta returns it as
        /// an int, and a connection error does not change it.
        /// </summary>
        private BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr _resultadoBuscaRegistroNsr;
        /// <summary>
        /// Device object cached by the collection, biometric, printer, clock and information
        /// methods. Once built it keeps the connection values it was given, while the other send
        /// methods build a new device object on every call.
        /// </summary>
        private BrimeNo.GerenciadorRep.Bi.Dominio.RepBase _repBase;
        /// <summary>
        /// Collection manager, created on the first SolicitarRegistroNsr call and reused
        /// afterwards, with its two handlers subscribed once at creation.
        /// </summary>
        private BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorColetaRepPlusSdk _gerenciadorColetaSdk;
        /// <summary>
        /// Template manager created anew by each GerenciamentoBio call. The template handler uses
        /// it to copy the processed list back into _listaBio.
        /// </summary>
        private BrimeNo.GerenciadorRep.Bi.Dominio.TarefasBioAbstract _gerenciadorTemplate;
        /// <summary>
        /// Process kind handed to the template manager. The template handler resets it to
        /// SEM_PROCESSO on each end state it handles.
        /// </summary>
        private BrimeNo.GerenciadorRep.Bi.Dominio.ProcessoTemplates _tipoProcessoTemplates;
        /// <summary>
        /// Number of employees in the last device listing. It equals the row count of
        /// _arrEmpregadosSolicitados and is returned by LerQtdeEmpregados.
        /// </summary>
        private int _quantidadeEmpregadosNoRep;
        /// <summary>
        /// Row counts of the last inclusion and deletion result tables. LerQuantidade picks one of
        /// them according to _tipoComando.
        /// </summary>
        private int _quantidadeAlteracoesEmpregadosNoRep;
        private int _quantidadeExclusoesEmpregadosNoRep;
        /// <summary>
        /// Sizes of the last imported employee and template lists, for LerQtdeEmpregadosRB1 and
        /// LerQtdeTemplatesRB1.
        /// </summary>
        private int _quantidadeEmpregadosRB1;
        private int _quantidadeTemplatesRB1;
        /// <summary>
        /// Whether the device connects by host name. It is both sent to the device and overwritten
        /// by configuration replies and imports, and LerHostHabilitado reports it as Sim or Não.
        /// </summary>
        private bool _HostHabilitado;
        /// <summary>
        /// Connection mode passed to every device object: 0 after DefinirParametros and 2 after the
        /// host variant. Until either call succeeds it keeps the int default 0.
        /// </summary>
        private int _tipoConexao;
        /// <summary>
        /// Duplicate-finger flags read back from the device or from a configuration import. Their
        /// getters report them as Sim or Não.
        /// </summary>
        private bool _bioDedoDuplicado;
        private bool _bioDedoDuplicadoLM;
        /// <summary>
        /// Numeric status of the result row chosen by LerResultado, returned by LerStatus.
        /// </summary>
        private int _statusEmpregado;
        /// <summary>
        /// False by default, so LerPis returns 11 characters unless FormatarPis12Digitos(true) is
        /// called.
        /// </summary>
        private bool _Leitura12Digitos;

        /// <summary>
        /// Shared card configuration entity. DefinirArquivoTLM fills it, and it is handed to the
        /// card format sends and to every file export.
        /// </summary>
        private ArquivoCFGEntity _arquivoCFGEnt = new ArquivoCFGEntity();
        /// <summary>
        /// Known format strings mapped to format IDs. ConfigInicializa fills both dictionaries once
        /// from the constructor, and Dictionary.Add throws on a repeated key, so that method must
        /// not run twice on one instance.
        /// </summary>
        private Dictionary<string, int> dicFormatoCartaoBarras = new Dictionary<string, int>();
        private Dictionary<string, int> dicFormatoCartaoProx = new Dictionary<string, int>();

        /// <summary>
        /// Every device object built here uses device ID 1.
        /// </summary>
        private ushort _repId = 1; // sempre usado como default por este SDK.
        /// <summary>
        /// Connection wait in milliseconds, passed as the last argument of the longer device
        /// constructors and set directly on the device by EnviarConfiguracoesAvancadas.
        /// </summary>
        private int _tempoEsperaConexao = 20000;
        /// <summary>
        /// The single result field that every wait loop polls and every notification handler
        /// writes. REPOUSO means that no command has run yet.
        /// </summary>
        private int _resultadoComunicacao = (int)ResultadoComunicacaoEnum.REPOUSO;

        /// <summary>
        /// Employer entity, starting empty with isCnpj true. DefinirEmpregador fills it, and it
        /// goes into device objects, employer sends and employer exports.
        /// </summary>
        private BrimeNo.GerenciadorRep.Bi.Dominio.Empregador _empregador = new BrimeNo.GerenciadorRep.Bi.Dominio.Empregador();
        /// <summary>
        /// Employee list used for inclusions, deletions and employee exports. Each individual send
        /// and each export sorts it in place by padded ID before use.
        /// </summary>
        private List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> _listaEmpregados = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
        /// <summary>
        /// Biometric entries. The Incluir methods add to it, imports replace it, a successful
        /// template process overwrites it and the template handler empties it on failure.
        /// </summary>
        private List<BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio> _listaBio = new List<BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio>();
        /// <summary>
        /// Daylight saving dates sent by EnviarHorarioVerao and EnviarConfiguracoesGerais and
        /// written into configuration exports.
        /// </summary>
        private Relogio _entRelogio = new BrimeNo.GerenciadorRep.Bi.Entidade.Relogio();
        private FormatoCartao _entFormatoCartaoBarras = new BrimeNo.GerenciadorRep.Bi.Entidade.FormatoCartao();
        private FormatoCartao _entFormatoCartaoProx = new BrimeNo.GerenciadorRep.Bi.Entidade.FormatoCartao();
        /// <summary>
        /// Three special barcode tables filled by DefinirBarrasEspecial1, 2 and 3. They are sent
        /// with the card format and included in the V4 and RB2 configuration exports.
        /// </summary>
        private ConfiguracaoBarras20 _CartaoEspecial = new BrimeNo.GerenciadorRep.Bi.Entidade.ConfiguracaoBarras20();
        /// <summary>
        /// Biometric settings for all three sensor families in one entity. Each Definir setter
        /// fills its own family and zeroes the others.
        /// </summary>
        private AjusteBiometrico _ajusteBiometrico = new BrimeNo.GerenciadorRep.Bi.Entidade.AjusteBiometrico();

        /// <summary>
        /// Terminal type passed to device objects. The only value assigned anywhere in this class
        /// is 13, here and again in DefinirFormatoCartao.
        /// </summary>
        private int _TipoTerminal = 13;
        /// <summary>
        /// Clock text from the last SolicitarRelogio reply. A failed request does not clear it.
        /// </summary>
        private string _relogioNoRep = "";
        /// <summary>
        /// Result tables start with zero rows, so LerPosicaoEmpregado and LerResultado reject every
        /// index until the first reply arrives.
        /// </summary>
        private string[,] _arrEmpregadosSolicitados = new string[0, 0];
        private string[,] _arrResultadoExclusao = new string[0, 0];
        private string[,] _arrResultadoInclusao = new string[0, 0];
        /// <summary>
        /// Employees from the last employee file import, kept apart from _listaEmpregados so an
        /// import does not disturb a list being built for sending.
        /// </summary>
        private List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado> _listaEmpregadosImportacaoIR1 = new List<BrimeNo.GerenciadorRep.Bi.Entidade.Empregado>();
        /// <summary>
        /// Employee fields returned by the Ler getters. LerPosicaoEmpregado fills them from the
        /// device listing, and DefinirPosicaoLeituraListaEmpregadosRB1 fills them from an import.
        /// </summary>
        private string _nomeEmpregado = "";
        private string _nomeExibicaoEmpregado = "";
        private string _pisEmpregado = "";
        private string _senhaEmpregado = "";
        private string _verificaBiometriaEmpregado = "";
        private string _duplaVerificacaoEmpregado = "";
        private string _cartaoEmpregadoBarras = "";
        private string _cartaoEmpregadoProx = "";
        private string _tecladoEmpregado = "";
        /// <summary>
        /// Employer fields returned by the getters, filled by an employer reply or an employer file
        /// import. They are separate from _empregador, which holds what will be sent.
        /// </summary>
        private string _RazaoSocial = "";
        private string _Local = "";
        /// <summary>
        /// Starts at "1", the value the employer handler writes for a CNPJ employer.
        /// </summary>
        private string _Identificador = "1";
        private string _CNPJ = "";
        private string _CPF = "";
        private string _CEI = "";
        /// <summary>
        /// Daylight saving dates as text in the pattern dd/MM/yyyy HH:mm:ss. In a custom .NET
        /// format the slash is replaced by the current culture's date separator.
        /// </summary>
        private string _InicioHorarioVerao = "";
        private string _FimHorarioVerao = "";
        /// <summary>
        /// Card and network settings as read from the device or from a configuration file, kept as
        /// text for the getters.
        /// </summary>
        private string _formatoCartaoBarras = "";
        private string _numDigitosFixos = "";
        private string _formatoCartaoProx = "";
        private string _chaveComunicacaoRep = "";
        private string _gatewayRep = "";
        private string _mascaraRede = "";
        private string _porta = "";
        private string _portaServidorRep = "";
        private string _repIniciaConexao = "";
        /// <summary>
        /// Passwords as read back from the device or a file. They are separate from _senhaComunic,
        /// _senhaRelogio and _senhaBio, which are the ones sent.
        /// </summary>
        private string _senhaComunicacao = "";
        private string _senhaBiometria = "";
        private string _senhasPendrive = "";
        private string _tempoEspera = "";
        private string _ipServidorRep = "";
        private string _intervaloConexaoRep = "";
        /// <summary>
        /// Special barcode tables as read back. Only V4 and RB2 configuration imports fill these;
        /// the device configuration reply does not.
        /// </summary>
        private string _FormatoEspecial1 = "";
        private string _FormatoEspecial2 = "";
        private string _FormatoEspecial3 = "";
        private string _numDigitosEspecial1 = "";
        private string _numDigitosEspecial2 = "";
        private string _numDigitosEspecial3 = "";
        private string _tipoCartaoEspecial1 = "";
        private string _tipoCartaoEspecial2 = "";
        private string _tipoCartaoEspecial3 = "";
        /// <summary>
        /// These DNS and name fields hold both the values that are sent and the values read back,
        /// so a configuration request or import replaces what DefinirConfiguracoesAvancadasComDNS
        /// stored.
        /// </summary>
        private string _hostDNS = "";
        private string _DNS = "";
        private string _nomeRep = "";
        /// <summary>
        /// Host name used in connection mode 2, set only by DefinirParametrosComunicacaoHost.
        /// </summary>
        private string _host = "";
        /// <summary>
        /// Biometric settings as text, filled from a configuration reply or import and returned by
        /// the Nivel, TimeOut and Captura getters.
        /// </summary>
        private string _bioCaptura = "";
        private string _bioFiltro = "";
        private string _bioIdent = "";
        private string _bioTimeOut = "";
        private string _bioVerif = "";
        private string _bioLFD = "";
        private string _bioTimeOutCama = "";
        private string _bioIdentCama = "";
        private string _bioIdentLM = "";
        private string _bioVerifLM = "";
        private string _bioTimeOutLM = "";
        private string _advMachine = "";
        private string _bioFFD = "";
        /// <summary>
        /// Firmware, sensor model and status text from the last device information reply.
        /// </summary>
        private string _versaoFW = "";
        private string _modeloBiometrico = "";
        private string _statusRep = "";
        /// <summary>
        /// Key text delivered by the public-key handler and returned by LerChavePublica.
        /// </summary>
        private string _chavePublica = "";
        /// <summary>
        /// ID from the result row chosen by LerResultado, which LerPis returns while a send command
        /// is the current state.
        /// </summary>
        private string _pisEmpregadoCarregado = "";
        /// <summary>
        /// -1 matches no TipoComunicacao value, so LerPis returns an empty string before any
        /// command and LerResultado reads the deletion table.
        /// </summary>
        private int _tipoComando = -1;
        /// <summary>
        /// Template family used by GerenciamentoBio. The Incluir methods and the device information
        /// handler set it, and InicializarListaBio resets it.
        /// </summary>
        private int _tipoBiometria = TipoBiometria.DESCONHECIDO;

        /// <summary>
        /// A public constructor without parameters, which COM needs to create the object. All
        /// defaults come from InnerRepPlusSDKInicializa.
        /// </summary>
        public InnerRepPlusSDK()
        {
            InnerRepPlusSDKInicializa();
        }

        /// <summary>
        /// Timeout base and network model are process-wide settings, so creating a new instance
        /// resets them for every other instance.
        /// </summary>
        private void InnerRepPlusSDKInicializa()
        {
            // Convert.ToInt32 returns an int argument unchanged, so the base timeout is 7500 for
            // every instance in the process.
            RegistrySingleton.GetInstance().TIMEOUT_BASE = Convert.ToInt32(7500);
            RegistrySingleton.GetInstance().REDE_REMOTA = false;

            // The default address and port stay in use until DefinirParametrosComunicacao and
            // DefinirPortaComunicacao succeed. The default key already has the required 16
            // characters.
            _ipAddress = "10.0.10.10";
            _port = 51000;
            _chaveComunicacao = "**AUTENTICACAO**";
            _local = String.Empty;
            _cpfResponsavel = String.Empty;
            // The employer starts empty with isCnpj true, so an employer send before
            // DefinirEmpregador sends blank identifiers.
            _empregador.RazaoSocial = String.Empty;
            _empregador.Cnpj = String.Empty;
            _empregador.Cpf = String.Empty;
            _empregador.Cei = String.Empty;
            _empregador.isCnpj = true;

            // Both biometric indexes start at 0, pointing at the first entry of whatever list is
            // loaded later.
            _modeloBio = 0;
            _indiceResultadoBio = 0;

            // These use StatusImpressora, where INDEFINIDO is 3. The status handler writes
            // StatusImpressoraRepPlus values, where INDEFINIDO is 13.
            _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;
            // The lowest-date sentinel starts at the highest value and the highest-date sentinel
            // at the lowest, so the first record read replaces both.
            _menorDataLida = "9912312359";
            _maiorDataLida = "0101010101";
            // Both header values start at a fixed placeholder and are only replaced when a record
            // moves the matching bound in the collection handler.
            _maiorDataLidaHeader = "0101010000";
            _menorDataLidaHeader = "0101010000";

            _ultimaEmpresaLida = String.Empty;

            // All five trailer counters start at zero. The constructor is the only place that sets
            // them back to zero.
            _contRegsMarcacao = 0;
            _contRegsEmpresa = 0;
            _contRegsEmpregado = 0;
            _contRegsRTC = 0;
            _contRegsEventosSensiveis = 0;

            // Loads the default passwords, dates, biometric settings, special tables and the two
            // format lookup tables. This is its only call site.
            ConfigInicializa();

            // REPOUSO marks that no command has run yet. Every send changes this value to
            // AGUARDANDO before it starts waiting.
            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.REPOUSO;
        }

        private void ConfigInicializa()
        {
            // The three passwords start from a shared default until DefinirSenhas succeeds.
            _senhaComunic = "123456";
            _senhaRelogio = "123456";
            _senhaBio = "123456";

            // Both daylight saving dates start at the same fixed value until DefinirHorarioVerao
            // or DefinirHorarioVeraoSemMinutos replaces them.
            _entRelogio.InicioHorVerao = new DateTime(2010, 01, 01, 00, 00, 00);
            _entRelogio.FimHorVerao = new DateTime(2010, 01, 01, 00, 00, 00);
            // Defaults for the first sensor family: capture 1, filter 1, identification 8,
            // verification 5, timeout 5 and LFD 0, all within the ranges accepted by
            // ValidaParametrosAjusteBiometricoNitgen. The LM fields are not set here.
            _ajusteBiometrico.BioCaptura = 1;
            _ajusteBiometrico.BioFiltro = 1;
            _ajusteBiometrico.BioIdent = 8;
            _ajusteBiometrico.BioVerif = 5;
            _ajusteBiometrico.BioTimeOut = 5;
            _ajusteBiometrico.BioLFD = 0;
            // Each special table starts with type 255, zero digits and an all-zero pattern until
            // DefinirBarrasEspecial1, 2 or 3 replaces it.
            _CartaoEspecial.tab1TipoCartao = 255;
            _CartaoEspecial.tab1QtdDigitos = 0;
            _CartaoEspecial.tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";
            _CartaoEspecial.tab2TipoCartao = 255;
            _CartaoEspecial.tab2QtdDigitos = 0;
            _CartaoEspecial.tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";
            _CartaoEspecial.tab3TipoCartao = 255;
            _CartaoEspecial.tab3QtdDigitos = 0;
            _CartaoEspecial.tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00";

            // Barcode formats known to DefinirFormatoCartao. The first two keys have 47
            // characters. The last two have 50, which is the standard 47 plus a three-character
            // suffix, and they map to IDs 4 and 3.
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 16 07 08 09 10", 1);
            dicFormatoCartaoBarras.Add("00 00 00 00 00 00 00 00 00 00 00 00 00 13 14 15", 2);
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 01", 4);
            dicFormatoCartaoBarras.Add("01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16 02", 3);

            // Proximity formats. Two keys map to ID 1 and three to ID 2, and every key is
            // different, as Dictionary.Add requires.
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 00 00 12 13 14 15 16", 1);
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16", 2);
            dicFormatoCartaoProx.Add("00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16", 1);
            dicFormatoCartaoProx.Add("00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16", 2);
            dicFormatoCartaoProx.Add("00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16", 2);
        }

        /// <summary>
        /// Host connection mode (type 2). The key must be exactly 16 characters and the CPF must
        /// pass the check digits. Nothing is stored unless all checks pass.
        /// </summary>
        public int DefinirParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            int res;

            // Checks run in the order host, key length, CPF, and the first failure is returned, so
            // a call with several bad values reports only the first one.
            res = ValidaParametrosComunicacaoHost(cpfResponsavel, host, chaveComunicacao);

            if(res == (int)ParametrosComunicacao.SUCESSO)
            {
                // Host and key are trimmed before they are stored, but the CPF is stored as given,
                // including any dots or dash that ValidaCPF removed for its check.
                _host = host.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                // Type 2 is passed as the connection mode to every device object built afterwards.
                // _ipAddress keeps its previous value.
                _tipoConexao = 2;
            }

            return res;
        }

        /// <summary>
        /// The ping setting goes into the process-wide registry singleton and affects every
        /// instance, even when the parameters are then rejected.
        /// </summary>
        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing)
        {
            RegistrySingleton.GetInstance().PINGINATIVO = desativarPing;
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }

        /// <summary>
        /// This overload leaves the process-wide ping setting as it was.
        /// </summary>
        public int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            return DefinirParametros(cpfResponsavel, ipAddress, chaveComunicacao);
        }

        /// <summary>
        /// IP connection mode (type 0), with the same key and CPF rules as the host mode.
        /// </summary>
        private int DefinirParametros(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            int res;

            res = ValidaParametrosComunicacao(cpfResponsavel, ipAddress, chaveComunicacao);

            if (res == (int)ParametrosComunicacao.SUCESSO)
            {
                // The address is stored trimmed. _host is not cleared, so switching back to IP
                // mode keeps the old host text in the field.
                _ipAddress = ipAddress.Trim();
                _chaveComunicacao = chaveComunicacao.Trim();
                _cpfResponsavel = cpfResponsavel;
                // _tipoConexao 0 selects IP mode for every device object built after this.
                _tipoConexao = 0;
            }

            return res;
        }

        public int DefinirPortaComunicacao(int porta)
        {
            int res;
            int tmp = 0;

            // int.ToString followed by TryParse accepts every int, so every value is stored and
            // SUCESSO is returned. No range check is made.
            if(Int32.TryParse(porta.ToString(), out tmp))
            {
                _port = tmp;
                res = (int)ParametrosComunicacao.SUCESSO;
            }
            else
                res = (int)ParametrosComunicacao.ERRO_PORTA_COMUNICACAO;
 
            return res;
        }

        /// <summary>
        /// Returns the first failure in the order IP, key length, CPF. IPAddress.TryParse also
        /// accepts IPv6 text and some short numeric forms. With no catch here, a null argument
        /// throws to the caller.
        /// </summary>
        private int ValidaParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao)
        {
            IPAddress address;
            bool result = false;           

            // The address is trimmed for this check and trimmed again when it is stored.
            result = IPAddress.TryParse(ipAddress.Trim(), out address);
            if (!result)
                return (int)ParametrosComunicacao.ERRO_IP;

            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
                return (int)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;

            if (!ValidaCPF(cpfResponsavel))
                return (int)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;

            return (int)ParametrosComunicacao.SUCESSO;
        }

        private int ValidaParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao)
        {
            // Any host text that is not blank passes. Its characters and format are not checked.
            if(host.Trim().Equals(""))
                return (int)ParametrosComunicacao.ERRO_HOST;

            if (chaveComunicacao.Length != TAMANHO_CHAVE_COMUNICACAO)
                return (int)ParametrosComunicacao.ERRO_CHAVE_COMUNICACAO;

            if (!ValidaCPF(cpfResponsavel))
                return (int)ParametrosComunicacao.ERRO_CPF_RESPONSAVEL;

            return (int)ParametrosComunicacao.SUCESSO;
        }

        /// <summary>
        /// Each setter turns on one sensor family and zeroes the settings of the other two.
        /// EnviarAjusteBiometrico uses non-zero LM identification or verification values to pick
        /// the LM manager.
        /// </summary>
        public int DefinirAjusteBiometricoNitgen(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD)
        {
            // The arguments are passed by ref, but the validator only reads them, so the values
            // stored are exactly the ones given.
            int resultado = ValidaParametrosAjusteBiometricoNitgen(ref captura, ref filtro, ref identificacao, ref verificacao, ref timeOut, ref LFD);

            if (resultado == (int)ParametrosAjusteBiometrico.SUCESSO)
            {
                _ajusteBiometrico.BioCaptura = captura;
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.BioIdent = identificacao;
                _ajusteBiometrico.BioVerif = verificacao;
                _ajusteBiometrico.BioTimeOut = timeOut;
                _ajusteBiometrico.BioLFD = LFD;
                // The LC fields and the duplicate-finger flag are cleared even though this setter
                // takes no such arguments.
                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;

                _ajusteBiometrico.IdentSagem = 0;
                _ajusteBiometrico.VerifSagem = 0;
                _ajusteBiometrico.TimeoutSagem = 0;
                _ajusteBiometrico.DedoDuplicadoSagem = 0;
                _ajusteBiometrico.AdvancedMadchine = 0;
                _ajusteBiometrico.FFD = 0;
            }

            return resultado;
        }

        public int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado)
        {
            int resultado = ValidaParametrosAjusteBiometricoCama(ref identificacao, ref timeOut, ref dedoduplicado);

            if (resultado == (int)ParametrosAjusteBiometrico.SUCESSO)
            {
                // LC values go into the Cama fields and every other family field, the LM ones
                // included, is zeroed. The LM identification and verification values are therefore
                // 0, which makes EnviarAjusteBiometrico use the general manager.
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
                _ajusteBiometrico.AdvancedMadchine = 0;
                _ajusteBiometrico.BioFiltro = 0;
                _ajusteBiometrico.FFD = 0;
            }

            return resultado;
        }

        public int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD)
        {
            int resultado = ValidaParametrosAjusteBiometricoLM(ref identificacao, ref verificacao, ref timeOut, ref dedoduplicado, ref advancedMatchine, ref filtro, ref FFD);

            if (resultado == (int)ParametrosAjusteBiometrico.SUCESSO)
            {
                // DedoDuplicadoSagem stores the flag as 1 or 0. The byte cast is lossless because
                // validation limits advanced matching to 0 to 4. BioFiltro is shared with the
                // first family, so the LM filter overwrites it.
                _ajusteBiometrico.IdentSagem = identificacao;
                _ajusteBiometrico.VerifSagem = verificacao;
                _ajusteBiometrico.TimeoutSagem = timeOut;
                _ajusteBiometrico.DedoDuplicadoSagem = dedoduplicado == true? 1: 0;
                _ajusteBiometrico.AdvancedMadchine = (byte)(advancedMatchine);
                _ajusteBiometrico.BioFiltro = filtro;
                _ajusteBiometrico.FFD = FFD;

                // Validation guarantees IdentSagem is at least 4, so after this setter
                // EnviarAjusteBiometrico always chooses the LM manager.
                _ajusteBiometrico.BioCaptura = 0;
                _ajusteBiometrico.BioIdent = 0;
                _ajusteBiometrico.BioVerif = 0;
                _ajusteBiometrico.BioTimeOut = 0;
                _ajusteBiometrico.BioLFD = 0;
                _ajusteBiometrico.BioIdentCama = 0;
                _ajusteBiometrico.BioTimeOutCama = 0;
                _ajusteBiometrico.BioDedoDuplicado = false;
            }

            return resultado;
        }

        public int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            // On any validation error nothing is stored, and the employer keeps its previous
            // values.
            int resultado = ValidaParametrosEmpregador(razaoSocial, cnpj_cpf, cei, tipoIdentificador);

            if (resultado == (int)CadastroEmpregador.SUCESSO)
            {
                _empregador.RazaoSocial = razaoSocial.Trim();
                // The stored values repeat the padding used in validation, so a short input is
                // saved with leading zeros.
                _empregador.Cei = cei.Trim().PadLeft(12, '0');

                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    // Only the chosen identifier is kept. The other one is cleared, and isCnpj
                    // records which of the two is set.
                    _empregador.Cnpj = cnpj_cpf.Trim().PadLeft(14, '0');
                    _empregador.isCnpj = true;
                    _empregador.Cpf = String.Empty;
                }
                else
                {
                    // Validation already required 11 plain digits, so this padding leaves the
                    // value unchanged.
                    _empregador.Cpf = cnpj_cpf.Trim().PadLeft(11, '0');
                    _empregador.isCnpj = false;
                    _empregador.Cnpj = String.Empty;
                }

                // The location comes from the last DefinirLocal call. It should be set first, or
                // the employer keeps whatever location was there before.
                _empregador.Local = _local;
            }

            return resultado;
        }

        private int ValidaParametrosEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador)
        {
            ulong tmp = 0;
            Boolean result = false;

            try
            {
                // The company name must have 1 to 150 characters after trimming and pass the
                // character whitelist.
                String stringTeste = razaoSocial.Trim();
                if (stringTeste == String.Empty || stringTeste.Length > 150)
                    return (int)CadastroEmpregador.ERRO_RAZAO_SOCIAL;
                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)CadastroEmpregador.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;

                // CEI is padded to 12 digits and must be numeric. An empty value becomes all zeros
                // and is accepted.
                stringTeste = cei.Trim().PadLeft(12, '0');
                result = ulong.TryParse(stringTeste, out tmp);
                if (stringTeste.Length > 12 || !result)
                    return (int)CadastroEmpregador.ERRO_CEI;

                if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CNPJ)
                {
                    // A CNPJ is padded to 14 digits before the check-digit test. A CPF is not
                    // padded and must already have 11 digits.
                    stringTeste = cnpj_cpf.Trim().PadLeft(14, '0');
                    result = ulong.TryParse(stringTeste, out tmp);
                    // ulong.TryParse rejects dots, slashes and dashes, so a CNPJ must be plain
                    // digits here, even though ValidaCNPJ could strip them. A 13-digit input is
                    // padded with one leading zero before the check-digit test.
                    if (stringTeste.Length > 14 || !result || !ValidaCNPJ(stringTeste))
                        return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                }
                else
                    if (tipoIdentificador == TipoEmpregados.EMPREGADOR_CPF)
                    {
                        stringTeste = cnpj_cpf.Trim();
                        result = ulong.TryParse(stringTeste, out tmp);
                        // ulong.TryParse rejects punctuation, so an employer CPF must be given as
                        // 11 plain digits.
                        if (stringTeste.Length > 14 || !result || !ValidaCPF(stringTeste))
                            return (int)CadastroEmpregador.ERRO_CNPJ_CPF;
                    }
                    else
                    {
                        // A tipoIdentificador other than 1 or 2 is reported only after the name
                        // and CEI checks have passed.
                        return (int)CadastroEmpregador.ERRO_TIPO_IDENTIFICADOR;
                    }
            }
            catch
            {
                // Null arguments end up here, because Trim on null throws inside the try.
                return (int)CadastroEmpregador.ERRO_CONVERSAO;
            }

            return (int)CadastroEmpregador.SUCESSO;
        }
        /// <summary>
        /// CPF check-digit test. Dots and dashes are removed, 11 digits are required, and numbers
        /// made of one repeated digit are rejected, as is 12345678909. Each check digit is 11 minus
        /// the weighted sum mod 11, or 0 when the remainder is 0 or 1. Weights run 10 down to 2 for
        /// the first digit and 11 down to 2 for the second. A non-digit returns false.
        /// </summary>
        public static bool ValidaCPF(string vrCPF)
        {
            // Only dots and dashes are removed. Spaces or other separators either break the
            // 11-character length test or fail the digit parse.
            string cpf = vrCPF.Replace(".", "");
            cpf = cpf.Replace("-", "");

            if (cpf.Length != 11)
                return false;

            Boolean todosNumerosIguais = true;

            // The loop stops at the first digit that differs from the first one. For example,
            // 11111111111 keeps the flag true and is rejected.
            for (int i = 1; i < 11 && todosNumerosIguais != false; i++)
                if (cpf[i] != cpf[0])
                    todosNumerosIguais = false;

            if (todosNumerosIguais || cpf == "12345678909")
                return false;

            int[] numeros = new int[11];

            for (int i = 0; i < 11; i++)
                if (!int.TryParse(cpf[i].ToString(), out numeros[i]))
                    return false;

            int soma = 0;
            // Example: for 529.982.247-25 the first sum is 295, 295 % 11 = 9, and 11 - 9 = 2
            // matches the tenth digit.
            for (int i = 0; i < 9; i++)
                soma += (10 - i) * numeros[i];

            int resultado = soma % 11;

            // A remainder of 0 or 1 requires check digit 0. For example, a remainder of 1 would
            // otherwise give 10, which cannot be a single digit.
            if (resultado == 1 || resultado == 0)
            {
                if (numeros[9] != 0)
                    return false;
            }
            else if (numeros[9] != 11 - resultado)
                return false;

            // Second digit of the example 529.982.247-25: the sum with weights 11 down to 2 is
            // 347, 347 % 11 = 6, and 11 - 6 = 5 matches the last digit.
            soma = 0;
            for (int i = 0; i < 10; i++)
                soma += (11 - i) * numeros[i];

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
        /// CNPJ check-digit test with weights taken from the weight string. The first digit uses
        /// offsets 1 to 12 (5,4,3,2,9..2) and the second offsets 0 to 12 (6,5,...,2). Each check
        /// digit is 0 when the remainder is 0 or 1, and 11 minus the remainder otherwise. Fewer
        /// than 14 digits or a non-digit ends in the catch and returns false.
        /// </summary>
        public static bool ValidaCNPJ(string vrCNPJ)
        {
            string CNPJ = vrCNPJ.Replace(".", "");
            CNPJ = CNPJ.Replace("/", "");
            CNPJ = CNPJ.Replace("-", "");

            int[] numeros, soma, resultado;

            int aux;

            string nrDigitoCheck;

            nrDigitoCheck = "6543298765432";

            numeros = new int[14];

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
                // Substring throws past the end of the text, which sends input shorter than 14
                // characters to the catch. For longer input only the first 14 characters are read.
                for (aux = 0; aux < 14; aux++)
                {
                    numeros[aux] = int.Parse(

                    CNPJ.Substring(aux, 1));

                    // Digits at positions 0 to 11 feed the first sum and positions 0 to 12 feed
                    // the second, so each check digit is computed over everything in front of it.
                    if (aux <= 11)

                        soma[0] += (numeros[aux] *
                            int.Parse(

                        nrDigitoCheck.Substring((aux + 1), 1)));

                    if (aux <= 12)

                        soma[1] += (numeros[aux] *
                            int.Parse(

                        nrDigitoCheck.Substring(aux, 1)));

                }

                // Example 11.222.333/0001-81: the first sum is 102, 102 % 11 = 3 and 11 - 3 = 8.
                // The second sum is 120, 120 % 11 = 10 and 11 - 10 = 1. Both digits match.
                for (aux = 0; aux < 2; aux++)
                {
                    resultado[aux] = (soma[aux] % 11);

                    if ((resultado[aux] == 0)

                    || (resultado[aux] == 1))

                        CNPJOk[aux] = (numeros[12 + aux] == 0);

                    else

                        CNPJOk[aux] = (numeros[12 + aux]

                            == (11 - resultado[aux]));

                }

                return (CNPJOk[0] && CNPJOk[1]);

            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// The name suffix is "_" plus the serial number, or nothing when the serial is empty. An
        /// existing file with the same name is deleted before writing.
        /// </summary>
        public int GerarArquivoRB2(String numSerie, String caminho, int tipoArquivo)
        {
            // Stays ERRO_GERACAO unless GerarDados returns true. An unknown type or a failed write
            // keeps this value.
            int res = (int)ResultadoGeracaoArquivoRB1.ERRO_GERACAO;

            String caminhoArquivo = "";
            String numSerieFormatada = "";

            // For example, serial 1234 gives EMPREGADOR_1234.RB2 and an empty serial gives
            // EMPREGADOR.RB2. The path is joined with a backslash after caminho.
            if (!numSerie.Equals(""))
            {
                numSerieFormatada = "_";
            }

            Boolean result = false;
            CriptoBI gravaArquivo = null;

            // An unknown type leaves gravaArquivo null, and the method returns ERRO_GERACAO before
            // any file is touched.
            switch (tipoArquivo)
            {
                case (int)TipoArquivoRB2.TIPO_EMPREGADOR:
                    gravaArquivo = new CriptoBI(true, _empregador);
                    caminhoArquivo = caminho + @"\EMPREGADOR" + numSerieFormatada + numSerie + ".RB2";
                    break;
                case (int)TipoArquivoRB2.TIPO_EMPREGADOS:
                    // The employee list is sorted by ID before export, changing the order of
                    // _listaEmpregados in place.
                    _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
                    gravaArquivo = new CriptoBI(true, _listaEmpregados);
                    caminhoArquivo = caminho + @"\FUNCIONARIOS" + numSerieFormatada + numSerie + ".RB2";
                    break;
                case (int)TipoArquivoRB2.TIPO_CONFIGURACOES:
                    // The configuration export uses the longer constructor, so the DNS, host,
                    // connection type, terminal type and wait time are written along with the
                    // network fields.
                    BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBioRb2 = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                            this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                            this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao)
                    {
                        mascaraRede = this._mask,
                        Gateway = this._gateway,
                        ipServidor = this._ipServidor,
                        intervaloConexao = this._intervaloConexao
                    };

                    // The RB2 configuration carries the clock dates, both card formats, the
                    // biometric settings and the special card tables.
                    gravaArquivo = new CriptoBI(true, repBioRb2, this._entRelogio,
                                                                this._entFormatoCartaoBarras,
                                                                this._entFormatoCartaoProx,
                                                                this._ajusteBiometrico,
                                                               this._CartaoEspecial);
                    caminhoArquivo = caminho + @"\CONFIGURACOES" + numSerieFormatada + numSerie + ".RB2"; ;
                    break;
                case (int)TipoArquivoRB2.TIPO_TEMPLATES_LFD:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    // The file name keeps the "{0}" placeholder. CriptoBI receives it unformatted.
                    caminhoArquivo = caminho + @"\BIOMETRIAS_LFD_{0}" + numSerieFormatada + numSerie + ".RB2";
                    // LFD files may not contain LC-sized templates (996 characters). The check
                    // runs after the path is built but before any file is deleted or written, so
                    // an incompatible list leaves existing files alone.
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.CAMA).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;
                case (int)TipoArquivoRB2.TIPO_TEMPLATES_LC:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    caminhoArquivo = caminho + @"\BIOMETRIAS_LC_{0}" + numSerieFormatada + numSerie + ".RB2";
                    // LC files may not contain FIM2030-sized templates (808 characters) in either
                    // finger slot.
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.FIM2030
                                                || (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030)).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;
                // LM templates are exported without a length check against the other families.
                case (int)TipoArquivoRB2.TIPO_TEMPLATES_LM:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    caminhoArquivo = caminho + @"\BIOMETRIAS_LM_{0}" + numSerieFormatada + numSerie + ".RB2";
                    break;
            }

            if (gravaArquivo == null)
                return res;

            // The old file is deleted before GerarDados writes, so if generation then fails, no
            // file remains at that path.
            if (File.Exists(caminhoArquivo))
                File.Delete(caminhoArquivo);

            // Serial, type and the shared card configuration entity are attached after
            // construction and before GerarDados reads them.
            gravaArquivo.NumeroSerie = numSerie;
            gravaArquivo.TipoExportacao = tipoArquivo;
            gravaArquivo.ArquivoCFGEntSDK = this._arquivoCFGEnt;
            // RB2 files pass the path as the second argument and RB1 files as the first.
            // GerarDados uses the position to choose the format.
            result = gravaArquivo.GerarDados("", caminhoArquivo);

            if (result)
                res = (int)ResultadoGeracaoArquivoRB1.SUCESSO;

            return res;
        }

        /// <summary>
        /// Builds an encrypted import file for the device from the data set in this instance. The
        /// type value chooses both the content and the fixed file name. Import types and unknown
        /// types return ERRO_GERACAO without touching the disk.
        /// </summary>
        public int GerarArquivoRB1(String numSerie, String caminho, int tipoArquivo)
        {
            int res = (int)ResultadoGeracaoArquivoRB1.ERRO_GERACAO;

            String caminhoArquivo = "";
            String numSerieFormatada = "";

            if (!numSerie.Equals(""))
            {
                numSerieFormatada = "_";
            }

            Boolean result = false;
            CriptoBI gravaArquivo = null;

            switch (tipoArquivo)
            {
                case (int)TipoArquivoRB1.TIPO_EMPREGADOS:
                    // The employee export sorts the shared list by padded ID first, the same way
                    // GerarArquivoRB2 does.
                    _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
                    gravaArquivo = new CriptoBI(true, _listaEmpregados);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_EMPREGADOS_REP" + numSerieFormatada + numSerie + ".RB1";
                    break;
                case (int)TipoArquivoRB1.TIPO_EMPREGADOR:
                    gravaArquivo = new CriptoBI(true, _empregador);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_EMPRESA_REP" + numSerieFormatada + numSerie + ".RB1";
                    break;
                case (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP:
                    // The base RB1 configuration uses the shorter constructor, without DNS, host,
                    // connection type or terminal type, and writes no biometric settings or
                    // special tables.
                    BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBioRb1 = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel)
                    {
                        mascaraRede = this._mask,
                        Gateway = this._gateway,
                        ipServidor = this._ipServidor,
                        intervaloConexao = this._intervaloConexao
                    };

                    gravaArquivo = new CriptoBI(true, repBioRb1, this._entRelogio,
                                                this._entFormatoCartaoBarras,
                                                this._entFormatoCartaoProx);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_CONFIG_REP" + numSerieFormatada + numSerie + ".RB1";
                    break;
                // The V3 export adds the biometric settings to the base configuration. V4, below,
                // adds the special card tables as well.
                case (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V3_EXPORTAR:
                    BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio3Rb1 = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                            this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                            this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao)
                    {
                        mascaraRede = this._mask,
                        Gateway = this._gateway,
                        ipServidor = this._ipServidor,
                        intervaloConexao = this._intervaloConexao
                    };

                    gravaArquivo = new CriptoBI(true, repBio3Rb1, this._entRelogio,
                                                this._entFormatoCartaoBarras,
                                                this._entFormatoCartaoProx,
                                                this._ajusteBiometrico);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_CONFIG_2_REP" + numSerieFormatada + numSerie + ".RB1";
                    break;
                case (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V4_EXPORTAR:
                    BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio4Rb1 = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                            this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                            this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                            this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao)
                    {
                        mascaraRede = this._mask,
                        Gateway = this._gateway,
                        ipServidor = this._ipServidor,
                        intervaloConexao = this._intervaloConexao
                    };

                    gravaArquivo = new CriptoBI(true, repBio4Rb1, this._entRelogio,
                                                this._entFormatoCartaoBarras,
                                                this._entFormatoCartaoProx,
                                                this._ajusteBiometrico,
                                                this._CartaoEspecial);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_CONFIG_3_REP" + numSerieFormatada + numSerie + ".RB1";
                    break;
                // The LC exports reject the list when any entry holds an 808-character template in
                // either finger slot, and they do so before deleting or writing anything.
                case (int)TipoArquivoRB1.TIPO_TEMPLATES_LC_EXPORTAR:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_BIO_C1_{0}_REP" + numSerieFormatada + numSerie + ".RB1";
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.FIM2030
                                                || (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030)).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;
                case (int)TipoArquivoRB1.TIPO_TEMPLATES_LC_2_EXPORTAR:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_BIO_C2_{0}_REP" + numSerieFormatada + numSerie + ".RB1";
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.FIM2030
                                                || (!lista.Template2.Equals("") && lista.Template2.Length == (int)TamanhoTemplateString.FIM2030)).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;
                // LM and plain template exports have no template length check.
                case (int)TipoArquivoRB1.TIPO_TEMPLATES_LM_EXPORTAR:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_BIO_M2_{0}_REP" + numSerieFormatada + numSerie + ".RB1";
                    break;
                case (int)TipoArquivoRB1.TIPO_TEMPLATES_NITGEM_2_EXPORTAR:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_BIO_N2_{0}_REP" + numSerieFormatada + numSerie + ".RB1";
                    // The N2 export rejects the list when any first template has the LC length of
                    // 996 characters.
                    if (_listaBio.FindAll(lista => lista.Template1.Length == (int)TamanhoTemplateString.CAMA).Count > 0)
                        return (int)ResultadoGeracaoArquivoRB1.TEMPLATE_INCOMPATIVEL;
                    break;

                case (int)TipoArquivoRB1.TIPO_TEMPLATES:
                    gravaArquivo = new CriptoBI(true, _listaBio);
                    caminhoArquivo = caminho + @"\BASE_IMPORTA_BIO_{0}_REP" + numSerieFormatada + numSerie + ".RB1";
                    break;
                // Import types produce no file here.
                case (int)TipoArquivoRB1.TIPO_TEMPLATES_NITGEM_2_IMPORTAR:
                    break;
                case (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V3_IMPORTAR:
                    break;
                case (int)TipoArquivoRB1.TIPO_TEMPLATES_LC_2_IMPORTAR:
                    break;
                case (int)TipoArquivoRB1.TIPO_TEMPLATES_LM_IMPORTAR:
                    break;
            }

            if (gravaArquivo == null)
                return res;

            if (File.Exists(caminhoArquivo))
                File.Delete(caminhoArquivo);
            gravaArquivo.NumeroSerie = numSerie;
            gravaArquivo.TipoExportacao = tipoArquivo;
            gravaArquivo.ArquivoCFGEntSDK = this._arquivoCFGEnt;
            // For RB1 the path goes in the first argument, which is the reverse of the RB2 call.
            result = gravaArquivo.GerarDados(caminhoArquivo, "");

            if (result)
                res = (int)ResultadoGeracaoArquivoRB1.SUCESSO;

            return res;
        }

        /// <summary>
        /// Reads the whole file and returns the byte at offset 6 as the file type. The file must be
        /// longer than 1540 bytes, or the array built below gets a negative length and throws.
        /// </summary>
        private int RecuperarTipoArquivo(string pathDesCripto)
        {
            byte[] dados;
            // FileMode.Open throws when the file is missing. The caller catches that and returns
            // ERRO_GERACAO. The using block closes the stream before the bytes are examined.
            using (BinaryReader br = new BinaryReader(File.Open(pathDesCripto, FileMode.Open)))
            {
                Int32 tamanho = Int32.Parse(br.BaseStream.Length.ToString());
                dados = br.ReadBytes(tamanho);
            }

            byte[] cnpj = new byte[20];
            Array.Copy(dados, 28, cnpj, 0, 20);

            byte[] objto = new byte[dados.Length - 516 - 1024];
            Array.Copy(dados, 1024, objto, 0, objto.Length);
            
            // ImportarArquivoRB1 compares this byte with the requested type number, for example 13
            // for an LC template import.
            return dados[6];
        }

        /// <summary>
        /// RB2 files are read through the RB1 import path. The numeric type values do not overlap,
        /// so the switch still tells them apart.
        /// </summary>
        public int ImportarArquivoRB2(String numSerie, String caminho, int tipoArquivo)
        {
            return ImportarArquivoRB1(numSerie, caminho, tipoArquivo);
        }
        /// <summary>
        /// Decrypts a file and spreads its content into the fields that the Ler getters return.
        /// Nothing is sent to the device. Employee and template imports also set _tipoComando so
        /// that LerPis reads from the imported list.
        /// </summary>
        public int ImportarArquivoRB1(String numSerie, String caminho, int tipoArquivo)
        {
            int res = (int)ResultadoGeracaoArquivoRB1.ERRO_GERACAO;

            Boolean result = false;
            // The decryptor receives the requested type, and the same type is passed to
            // ImportarDados again below.
            CriptoBI desCriptografa = new CriptoBI(true, tipoArquivo);
            desCriptografa.NumeroSerie = numSerie;

            // For these three template types the type byte stored in the file must equal the
            // requested type. That way a file of one sensor family is not loaded as another.
            if ((int)TipoArquivoRB1.TIPO_TEMPLATES_LC_IMPORTAR == tipoArquivo || (int)TipoArquivoRB1.TIPO_TEMPLATES_NITGEM_2_IMPORTAR == tipoArquivo || (int)TipoArquivoRB1.TIPO_TEMPLATES_LM_IMPORTAR == tipoArquivo)
            {
                // A missing or short file gives ERRO_GERACAO, as ImportarDados gives for it.
                try
                {
                    if (RecuperarTipoArquivo(caminho) != tipoArquivo)
                        return (int)ResultadoImportacaoArquivoRB1.ARQUIVO_TEMPLATES_INCOMPATIVEL;
                }
                catch
                {
                    return res;
                }
            }


            // If ImportarDados returns false, the method returns ERRO_GERACAO and no field is
            // changed.
            result = desCriptografa.ImportarDados(caminho, tipoArquivo);

            #region Switch ArquivosRB

            if (result)
            {
                switch (tipoArquivo)
                {
                    case (int)TipoArquivoRB1.TIPO_EMPREGADOS:
                        {
                            // RB1 and RB2 employee files both replace the imported list. The
                            // device listing from SolicitarListaEmpregados is kept in a different
                            // field.
                            _listaEmpregadosImportacaoIR1 = desCriptografa.ListaEmpregadosSDK;
                            _quantidadeEmpregadosRB1 = desCriptografa.ListaEmpregadosSDK.Count;
                            _tipoComando = (int)TipoComunicacao.EMPREGADO_RB1;
                            break;
                        }
                    case (int)TipoArquivoRB2.TIPO_EMPREGADOS:
                        {
                            _listaEmpregadosImportacaoIR1 = desCriptografa.ListaEmpregadosSDK;
                            _quantidadeEmpregadosRB1 = desCriptografa.ListaEmpregadosSDK.Count;
                            _tipoComando = (int)TipoComunicacao.EMPREGADO_RB1;
                            break;
                        }
                    case (int)TipoArquivoRB1.TIPO_EMPREGADOR:
                    case (int)TipoArquivoRB2.TIPO_EMPREGADOR:
                        {
                            _RazaoSocial = desCriptografa.EntEmpregadorSDK.RazaoSocial;
                            // Imported names are checked with the same character rule used when
                            // entering data. A failure returns before _listaEmpregados or the
                            // device data is changed, but after _RazaoSocial has been stored.
                            if (!ValidaCaracteresInvalidos(_RazaoSocial, false))
                                return (int)ResultadoImportacaoArquivoRB1.ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL;

                            // The location goes through the same character check as the company
                            // name. On failure _RazaoSocial and _Local have already been
                            // overwritten.
                            _Local = desCriptografa.EntEmpregadorSDK.Local;
                            if (!ValidaCaracteresInvalidos(_Local, false))
                                return (int)ResultadoImportacaoArquivoRB1.ERRO_CARACTER_INVALIDO_LOCAL;

                            // The identifier is "Sim" or "Não" for an imported file, while a
                            // device reply stores "1" or "2" in the same field.
                            _Identificador = desCriptografa.EntEmpregadorSDK.isCnpj ? "Sim" : "Não";
                            // CNPJ, CPF and CEI are copied exactly as stored in the file. No
                            // check-digit test runs on this path.
                            _CNPJ = desCriptografa.EntEmpregadorSDK.Cnpj;
                            _CPF = desCriptografa.EntEmpregadorSDK.Cpf;
                            _CEI = desCriptografa.EntEmpregadorSDK.Cei;
                            // _local, the location that is sent, is replaced too, so the next
                            // DefinirEmpregador or EnviarEmpregador uses the imported location.
                            _local = desCriptografa.EntEmpregadorSDK.Local;

                            break;
                        }
                    // Older configuration files only carry the base fields. The card and LM
                    // biometric extensions are read only for the V4 and RB2 types, which also
                    // reach the block below.
                    case (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP:
                        {
                            // This is the base configuration case. The V4 and RB2 types go to the
                            // next case, so the inner V4 test in this block never matches here.
                            _InicioHorarioVerao = desCriptografa.RelogioRepSDK.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                            _FimHorarioVerao = desCriptografa.RelogioRepSDK.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                            _formatoCartaoBarras = desCriptografa.FormatoCartaoBarrasSDK.formatoCartao;
                            _numDigitosFixos = desCriptografa.FormatoCartaoBarrasSDK.numDigitosFixos.ToString();
                            _formatoCartaoProx = desCriptografa.FormatoCartaoProxSDK.formatoCartao;
                            _chaveComunicacaoRep = desCriptografa.EntConfigRepSDK.ChaveComunicacao;
                            _gatewayRep = desCriptografa.EntConfigRepSDK.Gateway;
                            _mascaraRede = desCriptografa.EntConfigRepSDK.mascaraRede;
                            _porta = desCriptografa.EntConfigRepSDK.Porta.ToString();
                            _portaServidorRep = desCriptografa.EntConfigRepSDK.portaServidor.ToString();
                            // The boolean is turned into Sim or Não, the form that
                            // LerRepIniciaConexao returns.
                            _repIniciaConexao = desCriptografa.EntConfigRepSDK.repClient ? "Sim" : "Não";
                            _senhaComunicacao = desCriptografa.EntConfigRepSDK.SenhaComunic;
                            _senhaBiometria = desCriptografa.EntConfigRepSDK.SenhaBio;
                            // The file's SenhaRelogio is reported through LerSenhaPendrive, which
                            // matches how DefinirSenhas names its second argument.
                            _senhasPendrive = desCriptografa.EntConfigRepSDK.SenhaRelogio;
                            _tempoEspera = desCriptografa.EntConfigRepSDK.tempoEspera.ToString();
                            _ipServidorRep = desCriptografa.EntConfigRepSDK.ipServidor;
                            _intervaloConexaoRep = desCriptografa.EntConfigRepSDK.intervaloConexao.ToString();
                            _hostDNS = desCriptografa.EntConfigRepSDK.nomeServidor.ToString();
                            _DNS = desCriptografa.EntConfigRepSDK.DNS.ToString();
                            _HostHabilitado = desCriptografa.EntConfigRepSDK.TipoConexaoDNS == 1 ? true : false;
                            // The location is copied only when the file carries one, so a file
                            // without it leaves the previous _Local in place.
                            if(desCriptografa.EntConfigRepSDK.Local != null)
                                _Local = desCriptografa.EntConfigRepSDK.Local.ToString();
                            _bioCaptura = desCriptografa.AjusteBiometricoSDK.BioCaptura.ToString();
                            _bioFiltro = desCriptografa.AjusteBiometricoSDK.BioFiltro.ToString();
                            _bioIdent = desCriptografa.AjusteBiometricoSDK.BioIdent.ToString();
                            _bioTimeOut = desCriptografa.AjusteBiometricoSDK.BioTimeOut.ToString();
                            _bioVerif = desCriptografa.AjusteBiometricoSDK.BioVerif.ToString();
                            _bioLFD = desCriptografa.AjusteBiometricoSDK.BioLFD.ToString();
                            _bioTimeOutCama = desCriptografa.AjusteBiometricoSDK.BioTimeOutCama.ToString();
                            _bioIdentCama = desCriptografa.AjusteBiometricoSDK.BioIdentCama.ToString();
                            _bioDedoDuplicado = desCriptografa.AjusteBiometricoSDK.BioDedoDuplicado;

                            // These types are also listed in the next case, so this branch is
                            // reached only through the next block.
                            if (tipoArquivo == (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V4_IMPORTAR || tipoArquivo == (int)TipoArquivoRB2.TIPO_CONFIGURACOES)
                            {
                                _FormatoEspecial1 = desCriptografa._Barras20SDK.tab1DigitosLidos;
                                _FormatoEspecial2 = desCriptografa._Barras20SDK.tab2DigitosLidos;
                                _FormatoEspecial3 = desCriptografa._Barras20SDK.tab3DigitosLidos;
                                _numDigitosEspecial1 = desCriptografa._Barras20SDK.tab1QtdDigitos.ToString();
                                _numDigitosEspecial2 = desCriptografa._Barras20SDK.tab2QtdDigitos.ToString();
                                _numDigitosEspecial3 = desCriptografa._Barras20SDK.tab3QtdDigitos.ToString();
                                _tipoCartaoEspecial1 = desCriptografa._Barras20SDK.tab1TipoCartao.ToString();
                                _tipoCartaoEspecial2 = desCriptografa._Barras20SDK.tab2TipoCartao.ToString();
                                _tipoCartaoEspecial3 = desCriptografa._Barras20SDK.tab3TipoCartao.ToString();

                                _bioIdentLM = desCriptografa.AjusteBiometricoSDK.IdentSagem.ToString();
                                _bioVerifLM = desCriptografa.AjusteBiometricoSDK.VerifSagem.ToString();
                                _bioTimeOutLM = desCriptografa.AjusteBiometricoSDK.TimeoutSagem.ToString();
                                _bioDedoDuplicadoLM = desCriptografa.AjusteBiometricoSDK.DedoDuplicadoSagem == 1;
                                _advMachine = desCriptografa.AjusteBiometricoSDK.AdvancedMadchine.ToString();
                                _bioFFD = desCriptografa.AjusteBiometricoSDK.FFD.ToString();
                            }

                            break;
                        }
                    case (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V3_IMPORTAR:
                    case (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V4_IMPORTAR:
                    case (int)TipoArquivoRB2.TIPO_CONFIGURACOES:
                        {
                            // Same copy as the base case. For V4 and RB2 it also fills the special
                            // tables and the LM settings in the block below.
                            _InicioHorarioVerao = desCriptografa.RelogioRepSDK.InicioHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                            _FimHorarioVerao = desCriptografa.RelogioRepSDK.FimHorVerao.ToString("dd/MM/yyyy HH:mm:ss");
                            _formatoCartaoBarras = desCriptografa.FormatoCartaoBarrasSDK.formatoCartao;
                            _numDigitosFixos = desCriptografa.FormatoCartaoBarrasSDK.numDigitosFixos.ToString();
                            _formatoCartaoProx = desCriptografa.FormatoCartaoProxSDK.formatoCartao;
                            _chaveComunicacaoRep = desCriptografa.EntConfigRepSDK.ChaveComunicacao;
                            _gatewayRep = desCriptografa.EntConfigRepSDK.Gateway;
                            _mascaraRede = desCriptografa.EntConfigRepSDK.mascaraRede;
                            _porta = desCriptografa.EntConfigRepSDK.Porta.ToString();
                            _portaServidorRep = desCriptografa.EntConfigRepSDK.portaServidor.ToString();
                            _repIniciaConexao = desCriptografa.EntConfigRepSDK.repClient ? "Sim" : "Não";
                            _senhaComunicacao = desCriptografa.EntConfigRepSDK.SenhaComunic;
                            _senhaBiometria = desCriptografa.EntConfigRepSDK.SenhaBio;
                            _senhasPendrive = desCriptografa.EntConfigRepSDK.SenhaRelogio;
                            _tempoEspera = desCriptografa.EntConfigRepSDK.tempoEspera.ToString();
                            _ipServidorRep = desCriptografa.EntConfigRepSDK.ipServidor;
                            _intervaloConexaoRep = desCriptografa.EntConfigRepSDK.intervaloConexao.ToString();
                            _hostDNS = desCriptografa.EntConfigRepSDK.nomeServidor.ToString();
                            _DNS = desCriptografa.EntConfigRepSDK.DNS.ToString();
                            _HostHabilitado = desCriptografa.EntConfigRepSDK.TipoConexaoDNS == 1 ? true : false;
                            if (desCriptografa.EntConfigRepSDK.Local != null)
                                _Local = desCriptografa.EntConfigRepSDK.Local.ToString();
                            _bioCaptura = desCriptografa.AjusteBiometricoSDK.BioCaptura.ToString();
                            _bioFiltro = desCriptografa.AjusteBiometricoSDK.BioFiltro.ToString();
                            _bioIdent = desCriptografa.AjusteBiometricoSDK.BioIdent.ToString();
                            _bioTimeOut = desCriptografa.AjusteBiometricoSDK.BioTimeOut.ToString();
                            _bioVerif = desCriptografa.AjusteBiometricoSDK.BioVerif.ToString();
                            _bioLFD = desCriptografa.AjusteBiometricoSDK.BioLFD.ToString();
                            _bioTimeOutCama = desCriptografa.AjusteBiometricoSDK.BioTimeOutCama.ToString();
                            _bioIdentCama = desCriptografa.AjusteBiometricoSDK.BioIdentCama.ToString();
                            _bioDedoDuplicado = desCriptografa.AjusteBiometricoSDK.BioDedoDuplicado;

                            if (tipoArquivo == (int)TipoArquivoRB1.TIPO_CONFIGURACOES_REP_V4_IMPORTAR || tipoArquivo == (int)TipoArquivoRB2.TIPO_CONFIGURACOES)
                            {
                                _FormatoEspecial1 = desCriptografa._Barras20SDK.tab1DigitosLidos;
                                _FormatoEspecial2 = desCriptografa._Barras20SDK.tab2DigitosLidos;
                                _FormatoEspecial3 = desCriptografa._Barras20SDK.tab3DigitosLidos;
                                _numDigitosEspecial1 = desCriptografa._Barras20SDK.tab1QtdDigitos.ToString();
                                _numDigitosEspecial2 = desCriptografa._Barras20SDK.tab2QtdDigitos.ToString();
                                _numDigitosEspecial3 = desCriptografa._Barras20SDK.tab3QtdDigitos.ToString();
                                _tipoCartaoEspecial1 = desCriptografa._Barras20SDK.tab1TipoCartao.ToString();
                                _tipoCartaoEspecial2 = desCriptografa._Barras20SDK.tab2TipoCartao.ToString();
                                _tipoCartaoEspecial3 = desCriptografa._Barras20SDK.tab3TipoCartao.ToString();

                                _bioIdentLM = desCriptografa.AjusteBiometricoSDK.IdentSagem.ToString();
                                _bioVerifLM = desCriptografa.AjusteBiometricoSDK.VerifSagem.ToString();
                                _bioTimeOutLM = desCriptografa.AjusteBiometricoSDK.TimeoutSagem.ToString();
                                _bioDedoDuplicadoLM = desCriptografa.AjusteBiometricoSDK.DedoDuplicadoSagem == 1;
                                _advMachine = desCriptografa.AjusteBiometricoSDK.AdvancedMadchine.ToString();
                                _bioFFD = desCriptografa.AjusteBiometricoSDK.FFD.ToString();
                            }

                            break;
                        }
                    // Every template import ends here. Three of these types have already passed
                    // the type-byte check at the start of the method.
                    case (int)TipoArquivoRB2.TIPO_TEMPLATES_LC:
                    case (int)TipoArquivoRB2.TIPO_TEMPLATES_LFD:
                    case (int)TipoArquivoRB2.TIPO_TEMPLATES_LM:
                    case (int)TipoArquivoRB1.TIPO_TEMPLATES_LC_2_IMPORTAR:
                    case (int)TipoArquivoRB1.TIPO_TEMPLATES:
                    case (int)TipoArquivoRB1.TIPO_TEMPLATES_NITGEM_2_IMPORTAR:
                    case (int)TipoArquivoRB1.TIPO_TEMPLATES_LC_IMPORTAR:
                    case (int)TipoArquivoRB1.TIPO_TEMPLATES_LM_IMPORTAR:
                        {
                            // The imported templates replace the biometric list, so the next
                            // biometric send uses the file's content.
                            _listaBio = desCriptografa.ListaTemplatesSDK;
                            _quantidadeTemplatesRB1 = desCriptografa.ListaTemplatesSDK.Count;
                            _tipoComando = (int)TipoComunicacao.TEMPLATES_RB1;
                            break;
                        }
                }

                // A type with no case above still returns SUCESSO when ImportarDados accepted it,
                // and then no field changes.
                res = (int)ResultadoImportacaoArquivoRB1.SUCESSO;
            }

            #endregion
            else
                return (int)ResultadoImportacaoArquivoRB1.ERRO_GERACAO;

            return res;
        }

        public int IncluirEmpregadosLista(String nome, String pis, String cartao, String cartaoProx, String teclado, String nomeExibicao, string senha, bool verificaBiometria)
        {
            // Duplicates are checked only against entries already in the list, so the order of the
            // adds decides which of two clashing entries gets rejected.
            int res = ValidaParametrosEmpregado(nome, pis, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);

            if (res == (int)InclusaoEmpregado.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                empregado.Nome = nome.Trim();
                // The ID is stored padded, for example 12345678901 becomes 012345678901, the same
                // form used for duplicate checks and sorting.
                empregado.Pis = pis.Trim().PadLeft(12, '0');
                // These conversions repeat ones that validation already passed, so they do not
                // throw here.
                empregado.CartaoBarras = (ulong)Convert.ToInt64(cartao.Trim());
                empregado.CartaoProx = (ulong)Convert.ToInt64(cartaoProx.Trim());
                empregado.Teclado = (ulong)Convert.ToInt64(teclado.Trim());
                empregado.NomeExibicao = nomeExibicao.Trim();
                empregado.Senha = senha.Trim();
                empregado.VerificaBiometria = verificaBiometria;

                _listaEmpregados.Add(empregado);
            }

            return res;
        }

        public int IncluirEmpregadosLista(String nome, String pis, String cartao, String cartaoProx, String teclado, String nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao)
        {
            int res = ValidaParametrosEmpregado(nome, pis, cartao, cartaoProx, teclado, nomeExibicao, senha, verificaBiometria);

            if (res == (int)InclusaoEmpregado.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

                empregado.Nome = nome.Trim();
                empregado.Pis = pis.Trim().PadLeft(12, '0');
                empregado.CartaoBarras = (ulong)Convert.ToInt64(cartao.Trim());
                empregado.CartaoProx = (ulong)Convert.ToInt64(cartaoProx.Trim());
                empregado.Teclado = (ulong)Convert.ToInt64(teclado.Trim());
                empregado.NomeExibicao = nomeExibicao.Trim();
                empregado.Senha = senha.Trim();
                empregado.VerificaBiometria = verificaBiometria;
                // This overload also sets DuplaVerificacao. The other overload leaves that
                // property at the entity default.
                empregado.DuplaVerificacao = duplaVerificacao;

                _listaEmpregados.Add(empregado);
            }

            return res;
        }

        /// <summary>
        /// Adds a record that carries only the padded ID. It goes into the same list used for
        /// inclusions, so one list should be cleared before the other is built.
        /// </summary>
        public int IncluirPisEmpregadoListaExclusao(String pis)
        {
            int res = 0;

            // Unlike inclusion there is no duplicate check, so the same ID can be queued twice.
            // res 0 is the SUCESSO value of InclusaoEmpregado.
            String pisString = pis.Trim().PadLeft(12, '0');
            ulong pisEmpregado = 0;
            bool conversao = ulong.TryParse(pisString, out pisEmpregado);

            // Padded text is always at least 12 characters, so a longer length means more than 12
            // digits were given.
            if (pisString.Length > 12 || !conversao)
                return (int)InclusaoEmpregado.ERRO_PIS;

            BrimeNo.GerenciadorRep.Bi.Entidade.Empregado empregado = new BrimeNo.GerenciadorRep.Bi.Entidade.Empregado();

            // Only Pis is set. Name, cards and flags keep the entity defaults.
            empregado.Pis = pis.Trim().PadLeft(12, '0');

            _listaEmpregados.Add(empregado);
            return res;
        }

        private int ValidaParametrosEmpregado(String nome, String pis, String cartao, String cartaoProx, String teclado, String nomeExibicao, string senha, bool verificaBiometria)
        {
            int indice = 0;
            int tmp = 0;
            ulong tmp2 = 0;
            bool result = false;

            try
            {
                String stringTeste = nome.Trim();
                // Names must be 1 to 52 characters after trimming.
                if (stringTeste.Length > 52 || stringTeste == String.Empty)
                    return (int)InclusaoEmpregado.ERRO_NOME;

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME;

                stringTeste = nomeExibicao.Trim();
                // Display names are limited to 16 characters, the same value as the key length
                // constant.
                if (stringTeste.Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_NOME_EXIBICAO;

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)InclusaoEmpregado.ERRO_CARACTER_INVALIDO_NOME_EXIBICAO;

                // Padding comes before parsing, so an empty ID becomes twelve zeros and is
                // accepted, while a sign or space inside the text fails the parse.
                stringTeste = pis.Trim().PadLeft(12, '0');
                result = ulong.TryParse(stringTeste, out tmp2);
                if (stringTeste.Length > 12 || !result)
                    return (int)InclusaoEmpregado.ERRO_PIS;

                // IDs are compared after padding to 12 digits, so "123" and "000000000123" count
                // as the same employee.
                indice = _listaEmpregados.FindIndex(empregadoRepetido => empregadoRepetido.Pis == stringTeste);

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_PIS_REPETIDO;

                stringTeste = senha.Trim();
                // The password is optional. When it is given it must be exactly four digits.
                result = int.TryParse(stringTeste, out tmp);
                if (stringTeste != String.Empty)
                    if (stringTeste.Length != 4 || !result)
                        return (int)InclusaoEmpregado.ERRO_SENHA;

                // Card and keypad numbers go through Int64 and then ulong. Zero means "none" and
                // is exempt from the duplicate checks. Text that is not a number throws and is
                // reported as ERRO_DE_CONVERSAO.
                tmp2 = (ulong)Convert.ToInt64(cartao.Trim());
                // The limit is 16 digits, the same value as the key length constant.
                if (tmp2.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_CARTAO;

                // The lambda captures tmp2 itself, not a copy. Each search runs before tmp2 is
                // reassigned, so it compares against the right number.
                indice = _listaEmpregados.FindIndex(empregadoRepetido => (empregadoRepetido.CartaoBarras == tmp2 && tmp2 != 0));

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_CARTAO_REPETIDO;

                // Example: "-5" converts to -5 and the ulong cast wraps it to
                // 18446744073709551611, which has 20 digits and fails the 16-digit limit.
                tmp2 = (ulong)Convert.ToInt64(cartaoProx.Trim());

                if (tmp2.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_CARTAO_PROX;

                indice = _listaEmpregados.FindIndex(empregadoRepetido => (empregadoRepetido.CartaoProx == tmp2 && tmp2 != 0));

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_CARTAO_PROX_REPETIDO;

                tmp2 = (ulong)Convert.ToInt64(teclado.Trim());

                if (tmp2.ToString().Length > TAMANHO_CHAVE_COMUNICACAO)
                    return (int)InclusaoEmpregado.ERRO_TECLADO;

                indice = _listaEmpregados.FindIndex(empregadoRepetido => (empregadoRepetido.Teclado == tmp2 && tmp2 != 0));

                if (indice >= 0)
                    return (int)InclusaoEmpregado.ERRO_TECLADO_REPETIDO;

                // The list holds at most 10000 employees. The check runs last, so a full list
                // still reports field errors first.
                if (_listaEmpregados.Count >= Limites.NUMERO_DE_EMPREGADOS_REP_PLUS)
                    return (int)InclusaoEmpregado.ERRO_LIMITE_EMPREGADOS;
            }
            catch
            {
                // Convert.ToInt64 throws FormatException for text such as "12a" or an empty string
                // and OverflowException beyond Int64. Trim on a null argument throws too. All of
                // these arrive here.
                return (int)InclusaoEmpregado.ERRO_DE_CONVERSAO;
            }

            return (int)InclusaoEmpregado.SUCESSO;
        }

        public void InicializarListaEmpregados()
        {
            // Clears employees queued for inclusion or deletion. It does not touch the imported
            // list or the device listing.
            _listaEmpregados.Clear();
        }

        /// <summary>
        /// Clears the same list as InicializarListaEmpregados, because inclusions and deletions
        /// share one list.
        /// </summary>
        public void InicializarListaPisEmpregadosExclusao()
        {
            _listaEmpregados.Clear();
        }

        public int LerTamanhoLista()
        {
            return _listaEmpregados.Count;
        }
        public int DefinirLocal(String local)
        {
            int res = 0;

            // Only the characters are checked. There is no length limit, and the check runs on the
            // untrimmed text. A null argument throws from the character loop, because there is no
            // catch.
            if (!ValidaCaracteresInvalidos(local, false))
                return (int)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;

            // res 0 is SUCESSO in ConfigInnerRep. The location reaches the employer only at the
            // next DefinirEmpregador call.
            _local = local.Trim();
            return res;
        }
        public int DefinirSenhas(String senhaComunic, String senhaPendrive, String senhaBio)
        {
            // Each password must be exactly six characters after trimming and parse as a ulong. If
            // any of the three fails, none is stored.
            int res = ValidaParametrosInnerRepSenhas(ref senhaComunic, ref  senhaPendrive, ref senhaBio);

            if (res == (int)ConfigInnerRep.SUCESSO)
            {
                _senhaComunic = senhaComunic.Trim();
                _senhaRelogio = senhaPendrive.Trim();
                _senhaBio = senhaBio.Trim();
            }

            return res;
        }
        /// <summary>
        /// An empty barcode or proximity format is rejected. A barcode format that appears in the
        /// known-format table sets the matching format ID. For IDs 3 and 4 the stored text is cut
        /// to the first 47 characters, because those table keys carry extra trailing characters.
        /// </summary>
        public int DefinirFormatoCartao(String formatoCartao, int numDigitosFixos, String formatoCartaoProx)
        {
            int res = ValidaParametrosInnerRepFormatoCartao(ref formatoCartao, numDigitosFixos, ref formatoCartaoProx);

            if (res == (int)ConfigInnerRep.SUCESSO)
            {
                // Both formats are stored trimmed and the descriptions are cleared. A format
                // string not found in the tables keeps the previous formatoCartaoID.
                _entFormatoCartaoBarras.formatoCartao = formatoCartao.Trim();
                _entFormatoCartaoBarras.numDigitosFixos = numDigitosFixos;
                _entFormatoCartaoProx.formatoCartao = formatoCartaoProx.Trim();
                _entFormatoCartaoBarras.descricaoFormato = String.Empty;
                _entFormatoCartaoProx.descricaoFormato = String.Empty;

                // The lookup uses the untrimmed text, so a table key with surrounding spaces is
                // not recognised, although the trimmed value was what passed validation.
                if (dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                {
                    if (dicFormatoCartaoBarras[formatoCartao] == 3 ||
                        dicFormatoCartaoBarras[formatoCartao] == 4)
                    {
                        // For ID 3 or 4 the 50-character key is cut to its first 47 characters,
                        // which drops the three-character suffix.
                        _entFormatoCartaoBarras.formatoCartao = formatoCartao.Trim().Substring(0, TAMANHO_FORMATO_CARTAO);
                    }

                    _entFormatoCartaoBarras.formatoCartaoID = dicFormatoCartaoBarras[formatoCartao];
                }
                if (dicFormatoCartaoProx.ContainsKey(formatoCartaoProx))
                {
                    _entFormatoCartaoProx.formatoCartaoID = dicFormatoCartaoProx[formatoCartaoProx];
                }
                // _TipoTerminal is set to 13 again on every successful call.
                _TipoTerminal = 13;
            }

            return res;
        }
        public int DefinirBarrasEspecial1(String formatoCartao, int numDigitos, int tipoCartao)
        {
            int res = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (res == (int)ConfigInnerRep.SUCESSO)
            {
                // The pattern is stored trimmed. Which of the three methods is called decides the
                // table number.
                _CartaoEspecial.tab1DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab1QtdDigitos = numDigitos;
                _CartaoEspecial.tab1TipoCartao = tipoCartao;
            }

            return res;
        }
        public int DefinirBarrasEspecial2(String formatoCartao, int numDigitos, int tipoCartao)
        {
            int res = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (res == (int)ConfigInnerRep.SUCESSO)
            {
                _CartaoEspecial.tab2DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab2QtdDigitos = numDigitos;
                _CartaoEspecial.tab2TipoCartao = tipoCartao;
            }

            return res;
        }
        public int DefinirBarrasEspecial3(String formatoCartao, int numDigitos, int tipoCartao)
        {
            int res = ValidaParametrosInnerRepCartaoEspecial(ref formatoCartao, numDigitos, tipoCartao);

            if (res == (int)ConfigInnerRep.SUCESSO)
            {
                _CartaoEspecial.tab3DigitosLidos = formatoCartao.Trim();
                _CartaoEspecial.tab3QtdDigitos = numDigitos;
                _CartaoEspecial.tab3TipoCartao = tipoCartao;
            }

            return res;
        }
        private int ValidaParametrosInnerRep(ref String local, ref String senhaComunic, ref String senhaRelogio, ref String senhaBio, ref String formatoCartao)
        {
            ulong tmp = 0;
            bool result = false;

            try
            {
                String stringTeste = local.Trim();
                if (stringTeste.Length > 100 || stringTeste == String.Empty)
                    return (int)ConfigInnerRep.ERRO_LOCAL;

                if (!ValidaCaracteresInvalidos(stringTeste, false))
                    return (int)ConfigInnerRep.ERRO_CARACTER_INVALIDO_LOCAL;

                stringTeste = senhaComunic.Trim();
                result = ulong.TryParse(stringTeste, out tmp);
                if (stringTeste.Length != 6 || !result)
                    return (int)ConfigInnerRep.ERRO_SENHA_COMUNIC;

                stringTeste = senhaRelogio.Trim();
                result = ulong.TryParse(stringTeste, out tmp);
                if (stringTeste.Length != 6 || !result)
                    return (int)ConfigInnerRep.ERRO_SENHA_PENDRIVE;

                stringTeste = senhaBio.Trim();
                result = ulong.TryParse(stringTeste, out tmp);
                if (stringTeste.Length != 6 || !result)
                    return (int)ConfigInnerRep.ERRO_SENHA_BIO;

                stringTeste = formatoCartao.Trim();
                if (stringTeste.Length != TAMANHO_FORMATO_CARTAO)
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;

            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }

            return (int)ConfigInnerRep.SUCESSO;
        }
        private int ValidaParametrosInnerRepSenhas(ref String senhaComunic, ref String senhaRelogio, ref String senhaBio)
        {
            ulong tmp = 0;
            bool result = false;

            try
            {
                String stringTeste = senhaComunic.Trim();
                result = ulong.TryParse(stringTeste, out tmp);
                // ulong.TryParse allows leading and trailing spaces and a leading plus sign, but
                // the text is trimmed first, so only a plus sign at the start can pass besides
                // digits.
                if (stringTeste.Length != 6 || !result)
                    return (int)ConfigInnerRep.ERRO_SENHA_COMUNIC;

                stringTeste = senhaRelogio.Trim();
                result = ulong.TryParse(stringTeste, out tmp);
                if (stringTeste.Length != 6 || !result)
                    return (int)ConfigInnerRep.ERRO_SENHA_PENDRIVE;

                stringTeste = senhaBio.Trim();
                result = ulong.TryParse(stringTeste, out tmp);
                if (stringTeste.Length != 6 || !result)
                    return (int)ConfigInnerRep.ERRO_SENHA_BIO;

            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }

            return (int)ConfigInnerRep.SUCESSO;
        }
        private int ValidaParametrosInnerRepFormatoCartao(ref String formatoCartao, int numDigitosFixos, ref String formatoCartaoProx)
        {
            try
            {
                // Length checks on the formats that are present come before the emptiness checks.
                // So a wrong-length barcode format is reported before an empty proximity format is
                // noticed.
                if (!formatoCartao.Equals(""))
                {
                    String stringTeste = formatoCartao.Trim();
                    // A barcode format is accepted either by length (47 characters) or by matching
                    // a table key exactly. That second option lets the longer table keys through.
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO && !dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                }

                if (!formatoCartaoProx.Equals(""))
                {
                    String stringTeste1 = formatoCartaoProx.Trim();
                    // Proximity formats have no table exception: they must be exactly 47
                    // characters after trimming.
                    if (stringTeste1.Length != TAMANHO_FORMATO_CARTAO)
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX;
                }

                if (formatoCartao.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;

                if (formatoCartaoProx.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_PROX_VAZIO;

                // Zero fixed digits means none. Otherwise at least 4 are required.
                if (numDigitosFixos < 4 && numDigitosFixos != 0)
                    return (int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }

            return (int)ConfigInnerRep.SUCESSO;
        }

        private int ValidaParametrosInnerRepCartaoEspecial(ref String formatoCartao, int numDigitosFixos, int tipoCartao)
        {
            try
            {
                // Special patterns use the same rule as the standard barcode format: 47
                // characters, or an exact match with a barcode table key.
                if (!formatoCartao.Equals(""))
                {
                    String stringTeste = formatoCartao.Trim();
                    if (stringTeste.Length != TAMANHO_FORMATO_CARTAO && !dicFormatoCartaoBarras.ContainsKey(formatoCartao))
                        return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS;
                }

                if (formatoCartao.Equals(""))
                    return (int)ConfigInnerRep.ERRO_FORMATO_CARTAO_BARRAS_VAZIO;

                // Special formats always need at least 4 digits. Zero is not allowed here, unlike
                // the standard format.
                if (numDigitosFixos < 4)
                    return (int)ConfigInnerRep.ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO;

                if (tipoCartao < 0 && tipoCartao > 5)
                    return (int)ConfigInnerRep.ERRO_TIPO_FORMATO_ERRADO;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }

            return (int)ConfigInnerRep.SUCESSO;
        }
        /// <summary>
        /// The validator only checks that both dates can be built, so any two valid dates are
        /// accepted in any order.
        /// </summary>
        public int DefinirHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            int res = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, iniHora, iniMinuto, fimDia, fimMes, fimAno, fimHora, fimMinuto);

            if (res == (int)HorarioVerao.SUCESSO)
            {
                // Seconds are always zero. The start and end are stored as given, even if the end
                // comes before the start.
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
            }
            return res;
        }
        public int DefinirHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno)
        {
            int res = ValidaParametrosHorarioVerao(iniDia, iniMes, iniAno, 0, 0, fimDia, fimMes, fimAno, 0, 0);

            if (res == (int)HorarioVerao.SUCESSO)
            {
                // Both dates are set at midnight.
                _entRelogio.InicioHorVerao = new DateTime(iniAno, iniMes, iniDia, 0, 0, 0);
                _entRelogio.FimHorVerao = new DateTime(fimAno, fimMes, fimDia, 0, 0, 0);
            }
            return res;
        }
        private int ValidaParametrosHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto)
        {
            try
            {
                // Invalid dates such as 31 February make DateTime throw, and that is reported as
                // ERRO_PARAMETRO.
                DateTime dtVerao = new DateTime(iniAno, iniMes, iniDia, iniHora, iniMinuto, 0);
                // Only construction is tested. DateTime throws for month 13, hour 24 or minute 60,
                // and each of these is reported as ERRO_PARAMETRO.
                DateTime dtFimVerao = new DateTime(fimAno, fimMes, fimDia, fimHora, fimMinuto, 0);
            }
            catch
            {
                return (int)HorarioVerao.ERRO_PARAMETRO;
            }

            return (int)HorarioVerao.SUCESSO;
        }
        public int DefinirConfiguracoesAvancadas(bool repClient, bool portaVariavel, String ipServidor, int portaServidor, String mask, String gateway, int intervaloConexao, int tempoespera)
        {
            int res;

            // Nulls become empty strings so Trim does not throw during validation, but an empty
            // string still fails the IP check.
            String _ipServidor = ipServidor == null ? "" : ipServidor;
            String _mask = mask == null ? "" : mask;
            String _gateway = gateway == null ? "" : gateway;

            res = ValidaParametrosInnerRepClient(ref repClient, ref portaVariavel, ref _ipServidor, ref portaServidor, ref _mask, ref _gateway, ref intervaloConexao, ref tempoespera);

            if (res == (int)ConfigInnerRep.SUCESSO)
            {
                this._repClient = repClient;
                this._portaVariavel = portaVariavel;
                this._ipServidor = _ipServidor;
                this._portaServidor = portaServidor;
                this._mask = _mask;
                this._gateway = _gateway;
                this._intervaloConexao = intervaloConexao;
                // Ports, interval and wait time are stored without any range check.
                this._tempoespera = tempoespera;
            }

            return res;
        }

        /// <summary>
        /// The DNS and host fields are stored even when validation fails. Only the network fields
        /// wait for success.
        /// </summary>
        public int DefinirConfiguracoesAvancadasComDNS(bool repClient, String ipServidor, int portaServidor, String mask, String gateway, int intervaloConexao, int tempoespera, bool HostHabilitado, String hostDNS, String DNS, String nomeRep)
        {
            int res;
            // Forced to true, so this variant always stores a variable port.
            bool portaVariavel = true;

            String _ipServidor = ipServidor == null ? "" : ipServidor;
            String _mask = mask == null ? "" : mask;
            String _gateway = gateway == null ? "" : gateway;
            String _hostDNS = hostDNS == null ? "" : hostDNS;
            String _DNS = DNS == null ? "" : DNS;
            String _nomeRep = nomeRep == null ? "" : nomeRep;

            // hostDNS is not passed to the validator. Only DNS and the device name are checked,
            // besides the IP fields.
            res = ValidaParametrosInnerRepClientDNS(ref repClient, ref portaVariavel, ref _ipServidor, ref portaServidor, ref _mask, ref _gateway, ref intervaloConexao, ref tempoespera, ref _DNS, ref _nomeRep);

            if (res == (int)ConfigInnerRep.SUCESSO)
            {
                this._repClient = repClient;
                this._portaVariavel = portaVariavel;
                this._ipServidor = _ipServidor;
                this._portaServidor = portaServidor;
                this._mask = _mask;
                this._gateway = _gateway;
                this._intervaloConexao = intervaloConexao;
                this._tempoespera = tempoespera;
            }

            // These four fields are written after the validation result is known, whatever that
            // result was.
            this._HostHabilitado = HostHabilitado;
            this._hostDNS = _hostDNS;
            this._DNS = _DNS;
            this._nomeRep = _nomeRep;

            return res;
        }

        private int ValidaParametrosAjusteBiometricoNitgen(ref int captura, ref int filtro, ref int identificacao, ref int verificacao, ref int timeOut, ref int LFD)
        {
            try
            {
                // Capture and filter take 0 or 1. The values are passed by ref but only read.
                if (captura < 0 || captura > 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_CAPTURA;

                // Accepted ranges: identification 6 to 9, verification 1 to 9, timeout 1 to 25,
                // LFD 0 to 4, capture and filter 0 or 1.
                if (identificacao < 6 || identificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                if (verificacao < 1 || verificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;

                if (filtro < 0 || filtro > 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_FILTRO;

                if (timeOut < 1 || timeOut > 25)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;

                if (LFD < 0 || LFD > 4)
                    return (int)ParametrosAjusteBiometrico.ERRO_LFD;
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }

            return (int)ParametrosAjusteBiometrico.SUCESSO;
        }

        private int ValidaParametrosAjusteBiometricoCama(ref int identificacao, ref int timeOut, ref bool dedoduplicado)
        {
            try
            {
                // LC ranges: identification 1 to 5, timeout 0 to 60.
                if (identificacao < 1 || identificacao > 5)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                // The duplicate-finger flag is not checked. Any boolean is accepted.
                if (timeOut < 0 || timeOut > 60)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }

            return (int)ParametrosAjusteBiometrico.SUCESSO;
        }

        private int ValidaParametrosAjusteBiometricoLM(ref int identificacao, 
                                                       ref int verificacao, 
                                                       ref int timeOut, 
                                                       ref bool dedoduplicado, 
                                                       ref int advancedMatchine, 
                                                       ref int filtro,
                                                       ref int FFD)
        {
            try
            {
                // LM ranges: identification 4 to 10, verification 3 to 9, timeout 5 to 10, filter
                // 0 or 1, advanced matching 0 to 4, FFD 0 to 3.
                if (identificacao < 4 || identificacao > 10)
                    return (int)ParametrosAjusteBiometrico.ERRO_IDENTIFICACAO;

                if (verificacao < 3 || verificacao > 9)
                    return (int)ParametrosAjusteBiometrico.ERRO_VERIFICACAO;

                // The LM timeout range of 5 to 10 is narrower than the first family's 1 to 25.
                if (timeOut < 5 || timeOut > 10)
                    return (int)ParametrosAjusteBiometrico.ERRO_TIMEOUT;

                if (filtro < 0 || filtro > 1)
                    return (int)ParametrosAjusteBiometrico.ERRO_FILTRO;

                if (advancedMatchine < 0 || advancedMatchine > 4)
                    return (int)ParametrosAjusteBiometrico.ERRO_ADVANCED_MATCHING;

                if (FFD < 0 || FFD > 3)
                    return (int)ParametrosAjusteBiometrico.ERRO_FFD;
            }
            catch
            {
                return (int)ParametrosAjusteBiometrico.ERRO_CONVERSAO;
            }

            return (int)ParametrosAjusteBiometrico.SUCESSO;
        }

        /// <summary>
        /// Only the server IP, mask and gateway are checked. Null inputs are replaced with empty
        /// strings by the caller, and an empty string fails IPAddress.TryParse.
        /// </summary>
        private int ValidaParametrosInnerRepClient(ref bool _repClient, ref bool _portaVariavel, ref String _ipServidor, ref int _portaServidor, ref String _mask, ref String _gateway, ref int _intervaloConexao, ref int _tempoespera)
        {
            try
            {
                IPAddress address;
                bool result = false;

                // Each address is trimmed only for the test. The caller stores the untrimmed text.
                result = IPAddress.TryParse(_ipServidor.Trim(), out address);
                if (!result)
                    return (int)ConfigInnerRep.ERRO_IP;

                result = IPAddress.TryParse(_mask.Trim(), out address);
                if (!result)
                    return (int)ConfigInnerRep.ERRO_MASCARA_REDE;

                result = IPAddress.TryParse(_gateway.Trim(), out address);
                if (!result)
                    return (int)ConfigInnerRep.ERRO_GATEWAY;
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }

            return (int)ConfigInnerRep.SUCESSO;
        }

        private int ValidaParametrosInnerRepClientDNS(ref bool _repClient, ref bool _portaVariavel, ref String _ipServidor, ref int _portaServidor, ref String _mask, ref String _gateway, ref int _intervaloConexao, ref int _tempoespera, ref String _DNS, ref String _nomeRep)
        {
            try
            {
                IPAddress address;
                bool result = false;

                result = IPAddress.TryParse(_ipServidor.Trim(), out address);
                if (!result)
                    return (int)ConfigInnerRep.ERRO_IP;

                result = IPAddress.TryParse(_mask.Trim(), out address);
                if (!result)
                    return (int)ConfigInnerRep.ERRO_MASCARA_REDE;

                result = IPAddress.TryParse(_gateway.Trim(), out address);
                if (!result)
                    return (int)ConfigInnerRep.ERRO_GATEWAY;

                // DNS is optional. When it is given it must be an IP address.
                if (_DNS != null && !_DNS.Trim().Equals(""))
                {
                    result = IPAddress.TryParse(_DNS.Trim(), out address);
                    if (!result)
                        return (int)ParametrosComunicacao.ERRO_DNS;
                }

                // The device name is optional. When it is given it must pass the character
                // whitelist and must not consist only of digits.
                if (_nomeRep != null && !_nomeRep.Trim().Equals(""))
                {
                    if (!ValidaCaracteresInvalidos(_nomeRep.Trim(), false))
                        return (int)ParametrosComunicacao.ERRO_CARACTER_INVALIDO_NOME_REP;

                    char[] nomeRepLista = _nomeRep.Trim().ToCharArray();
                    bool somenteNumeros = true;
                    int tmp = 0;

                    // A device name made only of digits is rejected. The loop stops changing the
                    // flag at the first non-digit.
                    foreach (char c in nomeRepLista)
                    {
                        // Example: "123" never sets the flag to false and is rejected, while
                        // "R123" sets it to false at its first character.
                        if (somenteNumeros)
                            somenteNumeros = int.TryParse(c.ToString(), out tmp);
                    }

                    if (somenteNumeros && !_nomeRep.Trim().Equals(""))
                        return (int)ParametrosComunicacao.ERRO_NOME_REP_FORMADO_NUMEROS;
                }
            }
            catch
            {
                return (int)ConfigInnerRep.ERRO_CONVERSAO;
            }

            return (int)ConfigInnerRep.SUCESSO;
        }
        public int DefinirRepIniciaConexao(int portaServidor, int tempoEspera)
        {
            // Turns on client mode without validation and always returns SUCESSO. Server IP, mask
            // and gateway keep their earlier values.
            _repClient = true;
            _portaServidor = portaServidor;
            _tempoespera = tempoEspera;
            return (int)ConfigInnerRep.SUCESSO;
        }
        public int IncluirEmpregadoListaBio(String pis, String template1)
        {
            // Passing an empty second template skips the size check for the second finger.
            int res = ValidaParametrosUsuarioBio(pis, template1, String.Empty);

            if (res == (int)ResultadoModeloBio.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio usuario = new BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio();

                // The ID is trimmed but not padded, unlike employee IDs, so "123" and
                // "000000000123" are two different entries here.
                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = String.Empty;
                // _modeloBio is only ever 0 in this class, so every entry gets TipoTemplate 0.
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
                // Each successful add sets the template family used by exports and by the choice
                // of manager in GerenciamentoBio, so mixing families in one list leaves the family
                // of the last add.
                _tipoBiometria = TipoBiometria.LFD;
            }

            return res;
        }
        public int IncluirEmpregadoListaBioDuasDigitais(String pis, String template1, String template2)
        {
            int res = ValidaParametrosUsuarioBio(pis, template1, template2);

            if (res == (int)ResultadoModeloBio.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio usuario = new BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio();

                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LFD;
            }

            return res;
        }
        public int IncluirEmpregadoListaBioLC(String pis, String template1)
        {
            // Uses the LC rules: templates of exactly 996 characters and the LC list limit.
            int res = ValidaParametrosUsuarioBioCama(pis, template1, String.Empty);

            if (res == (int)ResultadoModeloBio.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio usuario = new BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio();

                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = String.Empty;
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LC;
            }

            return res;
        }

        public int IncluirEmpregadoListaBioLCDuasDigitais(String pis, String template1, String template2)
        {
            int res = ValidaParametrosUsuarioBioCama(pis, template1, template2);

            if (res == (int)ResultadoModeloBio.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio usuario = new BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio();

                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LC;
            }

            return res;
        }

        public int IncluirEmpregadoListaBioLM(String pis, String template1)
        {
            // Uses the LM rules: templates of exactly 512 characters and no list limit.
            int res = ValidaParametrosUsuarioBioLM(pis, template1, String.Empty);

            if (res == (int)ResultadoModeloBio.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio usuario = new BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio();

                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = String.Empty;
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LM;
            }

            return res;
        }

        public int IncluirEmpregadoListaBioLMDuasDigitais(String pis, String template1, String template2)
        {
            int res = ValidaParametrosUsuarioBioLM(pis, template1, template2);

            if (res == (int)ResultadoModeloBio.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio usuario = new BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio();

                usuario.Pis = pis.Trim();
                usuario.Template1 = template1;
                usuario.Template2 = template2;
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
                _tipoBiometria = TipoBiometria.LM;
            }

            return res;
        }

        /// <summary>
        /// Adds an ID with no templates, for delete and fetch requests. The template family is left
        /// unchanged.
        /// </summary>
        public int IncluirPisEmpregadoListaBio(String pis)
        {
            // Uses the first family's rules, but with empty templates only the ID, duplicate and
            // list-size checks take effect.
            int res = ValidaParametrosUsuarioBio(pis, String.Empty, String.Empty);

            if (res == (int)ResultadoModeloBio.SUCESSO)
            {
                BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio usuario = new BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio();

                usuario.Pis = pis.Trim();
                usuario.Template1 = String.Empty;
                usuario.Template2 = String.Empty;
                usuario.TipoTemplate = _modeloBio;

                _listaBio.Add(usuario);
            }

            return res;
        }

        /// <summary>
        /// The ID must parse as a number of at most 12 digits. The duplicate check compares the
        /// trimmed text as given, without padding. An empty template is allowed, and
        /// IncluirPisEmpregadoListaBio relies on that to add IDs only.
        /// </summary>
        private int ValidaParametrosUsuarioBio(String idBiometria, String template1, String template2)
        {
            int indice = 0;

            try
            {
                // Example: " 00123" trims and converts to 123, which has 3 digits. A negative ID
                // wraps to a 20-digit ulong and fails the 12-digit limit.
                ulong idUsuarioBio = (ulong)Convert.ToInt64(idBiometria.Trim());

                if (idUsuarioBio.ToString().Length > 12)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS;

                indice = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Pis == idBiometria.Trim());

                if (indice >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS_REPETIDO;

                // Nitgen templates must be 800 or 808 characters after trimming. The untrimmed
                // text is what gets stored.
                if (template1.Trim() != String.Empty)
                    if(template1.Trim().Length != (int)TamanhoTemplateString.FIM3030 
                       && template1.Trim().Length != (int)TamanhoTemplateString.FIM2030)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;

                if (template2.Trim() != String.Empty)
                    if(template2.Trim().Length != (int)TamanhoTemplateString.FIM3030 
                       && template2.Trim().Length != (int)TamanhoTemplateString.FIM2030)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;

                // An add is refused only when Count already exceeds the limit, so the list can
                // reach the limit plus one entry. The limit's value is defined outside this class.
                if (_listaBio.Count > BrimeNo.Framework.Comunicacao.TemplatesBIO.LIMITE_USU_FIM_REP_PLUS_V2)
                    return (int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_10000;
            }
            catch
            {
                return (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }

            return (int)ResultadoModeloBio.SUCESSO;
        }

        private int ValidaParametrosUsuarioBioCama(String idBiometria, String template1, String template2)
        {
            int indice = 0;

            try
            {
                ulong idUsuarioBio = (ulong)Convert.ToInt64(idBiometria.Trim());

                if (idUsuarioBio.ToString().Length > 12)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS;

                indice = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Pis == idBiometria.Trim());

                if (indice >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS_REPETIDO;

                // LC templates must be exactly 996 characters.
                if (template1.Trim() != String.Empty)
                    if (template1.Trim().Length != (int)TamanhoTemplateString.CAMA)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;

                if (template2.Trim() != String.Empty)
                    if (template2.Trim().Length != (int)TamanhoTemplateString.CAMA)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;

                // Same rule as the first family, with the LC limit. Entries of other families
                // already in the list count toward it too.
                if (_listaBio.Count > BrimeNo.Framework.Comunicacao.TemplatesBIO.LIMITE_USU_CAMA)
                    return (int)InclusaoUsuarioListaBio.ERRO_LIMITE_USUARIOS_3000;
            }
            catch
            {
                return (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }

            return (int)ResultadoModeloBio.SUCESSO;
        }

        private int ValidaParametrosUsuarioBioLM(String idBiometria, String template1, String template2)
        {
            int indice = 0;

            try
            {
                ulong idUsuarioBio = (ulong)Convert.ToInt64(idBiometria.Trim());

                if (idUsuarioBio.ToString().Length > 12)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS;

                indice = _listaBio.FindIndex(usuarioRepetido => usuarioRepetido.Pis == idBiometria.Trim());

                if (indice >= 0)
                    return (int)InclusaoUsuarioListaBio.ERRO_PIS_REPETIDO;

                // LM templates must be exactly 512 characters. This family has no list size check.
                if (template1.Trim() != String.Empty)
                    if (template1.Trim().Length != (int)TamanhoTemplateString.LM)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE1;

                if (template2.Trim() != String.Empty)
                    if (template2.Trim().Length != (int)TamanhoTemplateString.LM)
                        return (int)InclusaoUsuarioListaBio.ERRO_TEMPLATE2;
            }
            catch
            {
                return (int)InclusaoUsuarioListaBio.ERRO_DE_CONVERSAO;
            }

            return (int)ResultadoModeloBio.SUCESSO;
        }

        /// <summary>
        /// Clears the list and resets the family to unknown until a template is added or the device
        /// is queried.
        /// </summary>
        public void InicializarListaBio()
        {
            _listaBio.Clear();
            // DESCONHECIDO sends GerenciamentoBio to the general manager unless the device
            // information query sets another family first.
            _tipoBiometria = TipoBiometria.DESCONHECIDO;
        }

        public int LerQtdeListaBio()
        {
            // Counts every entry, including ID-only entries added for deletion or fetching.
            return _listaBio.Count;
        }

        /// <summary>
        /// Selects the entry read by LerPis, LerTemplate, LerTemplate2 and LerResultadoBiometria.
        /// Those getters index the list directly, so they should only be called after a successful
        /// selection on the current list.
        /// </summary>
        public int LerPosicaoListaBio(int posicaoLista)
        {
            if (posicaoLista < 0 || posicaoLista >= _listaBio.Count)
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;
            _indiceResultadoBio = posicaoLista;

            return (int)ErrosResultadoBio.SUCESSO;
        }

        /// <summary>
        /// Loads one row of the last employee file import into the same fields LerPosicaoEmpregado
        /// fills, so the getters show whichever of the two was loaded last.
        /// </summary>
        public int DefinirPosicaoLeituraListaEmpregadosRB1(int posicaoLista)
        {
            if (posicaoLista < 0 || posicaoLista >= _listaEmpregadosImportacaoIR1.Count)
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;
            _indiceResultadoEmpregadosRB1 = posicaoLista;

            // Flags become Sim or Não and card and keypad numbers become decimal text, the same
            // format as the device listing.
            _nomeEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Nome;
            _nomeExibicaoEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].NomeExibicao;
            _pisEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Pis;
            _senhaEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Senha;
            _verificaBiometriaEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].VerificaBiometria ? "Sim" : "Não";
            _duplaVerificacaoEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].DuplaVerificacao ? "Sim" : "Não";
            _cartaoEmpregadoBarras = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].CartaoBarras.ToString();
            _cartaoEmpregadoProx = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].CartaoProx.ToString();
            _tecladoEmpregado = _listaEmpregadosImportacaoIR1[_indiceResultadoEmpregadosRB1].Teclado.ToString();

            return (int)ErrosResultadoBio.SUCESSO;
        }
        /// <summary>
        /// Which source the record ID comes from depends on the last command that set _tipoComando.
        /// Template commands read the selected biometric entry, file imports and device listings
        /// read the selected employee, and send results read the entry chosen by LerResultado. Any
        /// other state returns an empty string.
        /// </summary>
        public string LerPis()
        {
            string pis = ""; 
            // Template states read the entry chosen by LerPosicaoListaBio, and that index is not
            // checked again against the list size here.
            if (_tipoComando == (int)TipoComunicacao.TEMPLATES_RB1 || _tipoComando == (int)TipoComunicacao.MANUTENCAO_TEMPLATES)
                pis = _listaBio[_indiceResultadoBio].Pis.ToString();
            if (_tipoComando == (int)TipoComunicacao.EMPREGADO_RB1 || _tipoComando == (int)TipoComunicacao.SOLICITAR_EMPREGADOS)
                pis = _pisEmpregado;
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO || _tipoComando == (int)TipoComunicacao.ENVIO_EXCLUSAO)
                pis = _pisEmpregadoCarregado;

            // An empty ID is returned as is, without padding.
            if (pis.Equals("")) return "";

            // IDs are always left-padded to 12 digits first. With 11-digit reading the leading
            // character is then dropped. For example "12345678901" becomes "012345678901" and is
            // returned as "12345678901". A 12-digit value loses its first digit.
            if (_Leitura12Digitos)
                return pis.PadLeft(12, '0');
            else
            {
                pis = pis.PadLeft(12, '0');
                return pis.Substring(1, 11);
            }

        }
        /// <summary>
        /// Only affects how LerPis formats its output. Stored lists keep their own padding.
        /// </summary>
        public void FormatarPis12Digitos(bool Formatar)
        {
            _Leitura12Digitos = Formatar;
        }
        public string LerTemplate()
        {
            // Returns the first template of the selected entry exactly as stored, without
            // trimming.
            return _listaBio[_indiceResultadoBio].Template1;
        }
        public string LerTemplate2()
        {
            // Empty for entries that were added with only one finger.
            return _listaBio[_indiceResultadoBio].Template2;
        }
        public int LerResultadoBiometria()
        {
            // IdResultado is not assigned anywhere in this class. Its value comes from the list
            // the template handler copied back.
            return _listaBio[_indiceResultadoBio].IdResultado;
        }
        /// <summary>
        /// Any value other than local or remote also switches the process-wide setting to local
        /// before reporting the error.
        /// </summary>
        public int DefinirModeloRede(int modeloRede)
        {
            int res = (int)ResultadoModeloRede.ERRO_PARAMETRO;
            // Example: 1 sets remote and returns 0, 0 sets local and returns 0, and 2 sets local
            // and returns 1.
            if (modeloRede == (int)ModeloRede.REDE_REMOTA)
            {
                RegistrySingleton.GetInstance().REDE_REMOTA = true;
                res = (int)ResultadoModeloRede.SUCESSO;
            }
            else
                if (modeloRede == (int)ModeloRede.REDE_LOCAL)
                {
                    RegistrySingleton.GetInstance().REDE_REMOTA = false;
                    res = (int)ResultadoModeloRede.SUCESSO;
                }
                else
                {
                    RegistrySingleton.GetInstance().REDE_REMOTA = false;
                    res = (int)ResultadoModeloRede.ERRO_PARAMETRO;
                }

            return res;
        }

        /// <summary>
        /// Returns only the first printer status.
        /// </summary>
        public int LerStatusPapel()
        {
            // The value comes from SolicitarStatusPapel. Before any query it is the INDEFINIDO
            // value of StatusImpressora.
            return _statusImpressora1;
        }

        public int EnviarAjusteBiometrico()
        {
            // A new device object is built from the current fields on every call, so changes made
            // since the last call take effect.
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, 
                                                           this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            TarefaAbstrata enviaTarefa;

            // With both LM values at zero, the last setter used was Nitgen or LC, so the general
            // manager is used.
            if(_ajusteBiometrico.IdentSagem == 0 && _ajusteBiometrico.VerifSagem == 0)
                enviaTarefa = new GerenciadorConfigNivelBiometriaRepPlus(repBio, _ajusteBiometrico);
            else
                enviaTarefa = new GerenciadorConfigNivelBiometriaRepPlusSagem(repBio, _ajusteBiometrico);

            // The handler is subscribed before IniciarProcesso, so a notification raised during
            // that call still reaches it.
            enviaTarefa.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            enviaTarefa.ChamadaSDK = true;
            try
            {
                // The counter and the result are reset before starting. If no final notification
                // arrives within 10000 ms of sleeps, the result becomes ERRO.
                countTempo = 0;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                enviaTarefa.IniciarProcesso();

                // Busy-waits in 5 ms steps until an event handler replaces AGUARDANDO. The result
                // is written from the manager's notification, so these loops depend on that event
                // being raised.
                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                // An exception from IniciarProcesso is reported as ERRO instead of being rethrown
                // to the caller.
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            return _resultadoComunicacao;
        }
        public int EnviarRelogio()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // Uses the manager without an increment. EnviarRelogioComIncremento passes one.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorRelogioRepPlus enviaRelogio = new BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorRelogioRepPlus(repBio);
            enviaRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            enviaRelogio.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                enviaRelogio.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            return _resultadoComunicacao;
        }

        public int EnviarRelogioComIncremento(int incrementoHora)
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // incrementoHora is handed to the manager unchanged. This class does not check its
            // range.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorRelogioRepPlus enviaRelogio = new BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorRelogioRepPlus(repBio, incrementoHora);
            enviaRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(enviaRelogio_OnNotificarParaUsuario);
            enviaRelogio.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                enviaRelogio.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Start and message notifications are ignored, so the wait loop continues until success or
        /// error arrives.
        /// </summary>
        private void enviaRelogio_OnNotificarParaUsuario(object sender, NotificarParaUsuarioEventArgs e)
        {

            // This handler reads EstadoNotificacao, while configGerais_OnNotificarParaUsuario
            // reads EstadoResultadoProcesso from the same event-args type.
            switch (e.EstadoNotificacao)
            {
                case EnumEstadoNotificacaoParaUsuario.SUCESSO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                    break;
                case EnumEstadoNotificacaoParaUsuario.ERRO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                    break;
                case EnumEstadoNotificacaoParaUsuario.INICIO:
                    break;
                case EnumEstadoNotificacaoParaUsuario.MENSAGEM:
                    break;
            }
        }



        public int EnviarHorarioVerao()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // The manager is given the device object and the dates stored by DefinirHorarioVerao.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigHorarioVeraoREPRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBio, _entRelogio);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                // This wait has no time limit. It ends only when a notification handler sets a
                // final result.
                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            // The connection is closed after the wait. EnviarSenhas and EnviarFormatoCartao return
            // without calling EncerrarConexao.
            configGerais.EncerrarConexao();

            return _resultadoComunicacao;
        }

        public int EnviarSenhas()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // The passwords travel inside the device object built above, not as separate
            // arguments.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSenhasREPRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSenhasREPRepPlus.getInstance(repBio);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                // Like EnviarHorarioVerao, this wait has no time limit.
                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            return _resultadoComunicacao;
        }

        public int EnviarFormatoCartao()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // Passes both format entities, the shared card configuration entity and the special
            // tables in one manager.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigFormatoCartaoREPRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBio,
                                                                                                                                _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            return _resultadoComunicacao;
        }
        public int SolicitarListaEmpregados()
        {
            // The command state is set before the request, so LerPis reads the device listing
            // fields even if the request fails.
            _tipoComando = (int)TipoComunicacao.SOLICITAR_EMPREGADOS;

            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSolicitarEmpregadosRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSolicitarEmpregadosRepPlus.getInstance(repBio, true);
            // Three handlers can end the wait. The listing handler and the receipt handler set
            // SUCESSO, and the general handler sets SUCESSO or ERRO.
            configGerais.OnNotificarEmpregadosParaSdk += new EventHandler<NotificarRegistrosEmpregadosEventArgs>(gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk);
            configGerais.OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarEmpregados_OnNotificarParaUsuario);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }
        public int SolicitarDadosEmpregador()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao,this._TipoTerminal,this._tempoEsperaConexao);
            // The employer handler fills the employer getters and also replaces _local, which is
            // the location that is sent.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSolicitarEmpregadorRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSolicitarEmpregadorRepPlus.getInstance(repBio, true);
            configGerais.OnNotificarEmpregadorParaSdk += new EventHandler<NotificarRegistrosEmpregadorEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk);
            configGerais.OnNotificarRecebimentoUsuario += new EventHandler<NotificarRecebimentoParaUsuarioEventArgs>(gerenciadorSolicitarEmpregador_OnNotificarParaUsuario);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        public int SolicitarConfiguracoesRep()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSolicitarConfigGeraisREPRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSolicitarConfigGeraisREPRepPlus.getInstance(repBio, true);

            // The configuration handler fills the settings getters. The general handler can end
            // the wait with an error instead.
            configGerais.OnNotificarConfiguracoesParaSdk += new EventHandler<NotificarRegistrosConfiguracoesEventArgs>(gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();
                // The counter is reset after IniciarProcesso returns, so time spent inside that
                // call does not count toward the 20000 ms limit.
                countTempo = 0;

                // Each 5 ms sleep adds 5 to the counter, so the limit is about 20 seconds, plus
                // any time Sleep oversleeps.
                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                // When the time runs out the result becomes ERRO, so a late notification after
                // this point is not reported to this caller.
                if (countTempo >= 20000)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;

            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }
        public int SolicitarChavePublica()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorChavePublica chavePublica = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorChavePublica.getInstance(repBio);

            // The key handler stores the message text and sets SUCESSO. The general handler can
            // also end the wait.
            chavePublica.OnNotificarChavePublica += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorChavePublica_OnNotificarChavePublica);
            chavePublica.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            chavePublica.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                chavePublica.IniciarProcesso();
                countTempo = 0;

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= 20000)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;

            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        public int EnviarListaCompletaEmpregados()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // Sends the whole list in its current order. Unlike the individual sends, it does not
            // sort the list first.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadosRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadosRepPlus.getInstance(repBio, _listaEmpregados, true);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                // This wait has no limit. It ends only when the general handler reports SUCESSO or
                // ERRO.
                while (_resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            // Closes the connection whatever the result was, before the result is returned.
            configGerais.EncerrarConexao();

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Sends three configurations in order over the same device object: card format, then
        /// daylight saving time, then passwords. Each step overwrites _resultadoComunicacao, so
        /// only the password step's result is returned and earlier failures are not reported.
        /// </summary>
        public int EnviarConfiguracoesGerais()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigFormatoCartaoREPRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBio,
                                                                                                                                _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, _CartaoEspecial);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (_resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            // resultadoGeral keeps the first result that is not SUCESSO, and later steps replace
            // it only while it is still SUCESSO. For example, format ERRO, dates SUCESSO and
            // passwords SUCESSO returns ERRO.
            int resultadoGeral = _resultadoComunicacao;

            // The same device object is reused for all three steps, and each step waits without a
            // time limit.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigHorarioVeraoREPRepPlus configGerais2 = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigHorarioVeraoREPRepPlus.getInstance(repBio, _entRelogio);
            configGerais2.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais2.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais2.IniciarProcesso();

                while (_resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            if (resultadoGeral == (int)ResultadoComunicacaoEnum.SUCESSO)
                resultadoGeral = _resultadoComunicacao;

            // This getInstance call passes true as a second argument, while EnviarSenhas passes
            // only the device object.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSenhasREPRepPlus configGerais3 = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigSenhasREPRepPlus.getInstance(repBio, true);
            configGerais3.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais3.ChamadaSDK = true;
            try
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais3.IniciarProcesso();

                while (_resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            if (resultadoGeral == (int)ResultadoComunicacaoEnum.SUCESSO)
                resultadoGeral = _resultadoComunicacao;

            return resultadoGeral;
        }

        public int EnviarEmpregador()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // Sends _empregador as it stands, including the location copied by the last
            // DefinirEmpregador call.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadorRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadorRepPlus.getInstance(repBio, _empregador);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }
        /// <summary>
        /// The per-employee results arrive in configGerais_OnNotificarParaUsuarioInclusao. They are
        /// read with LerQuantidade, LerResultado, LerPis and LerStatus while _tipoComando stays at
        /// ENVIO_INCLUSAO.
        /// </summary>
        public int EnviarListaIndividualEmpregados()
        {
            _tipoComando = (int)TipoComunicacao.ENVIO_INCLUSAO;
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            // The list is sorted by the padded 12-digit ID before sending. Sorting changes
            // _listaEmpregados in place, so positions the caller knew before will differ.
            _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadosInclusaoRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadosInclusaoRepPlus.getInstance(repBio, _listaEmpregados);
            // Either handler can end the wait. The inclusion handler fills the result table and
            // sets SUCESSO, while the general handler sets SUCESSO or ERRO and leaves the table
            // alone.
            configGerais.OnNotificarEmpregadosInclusaoParaSdk += new EventHandler<NotificarInclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioInclusao);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                countTempo = 0;
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (_resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < TEMPO_ESPERA_ERRO)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= TEMPO_ESPERA_ERRO)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }
        /// <summary>
        /// Sends the current employee list as deletions. The list is normally filled by
        /// IncluirPisEmpregadoListaExclusao, which shares _listaEmpregados with the inclusion list.
        /// </summary>
        public int EnviarListaExclusaoEmpregados()
        {
            _tipoComando = (int)TipoComunicacao.ENVIO_EXCLUSAO;
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            // The list is sorted by padded ID before sending, as for inclusions.
            _listaEmpregados.Sort(delegate(Empregado emp1, Empregado emp2) { return emp1.Pis.CompareTo(emp2.Pis); });
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadosExclusaoRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigEmpregadosExclusaoRepPlus.getInstance(repBio, _listaEmpregados);
            configGerais.OnNotificarEmpregadosExclusaoParaSdk += new EventHandler<NotificarExclusaoEmpregadosEventArgs>(configGerais_OnNotificarParaUsuarioExclusao);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                // This wait has no time limit, unlike the inclusion send.
                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            if (_resultadoComunicacao != ResultadoComunicacao.SUCESSO)
                return _resultadoComunicacao;

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Rebuilds the result table on every notification. Column 0 holds the numeric return code
        /// as text and column 1 the ID. The previous table is discarded.
        /// </summary>
        private void configGerais_OnNotificarParaUsuarioExclusao(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarExclusaoEmpregadosEventArgs e)
        {
            int contador = 0;
            _arrResultadoExclusao = new string[e.ListResultado.Count, 2];
            _quantidadeExclusoesEmpregadosNoRep = e.ListResultado.Count;

            foreach (ResultadoAtualizacaoEmpregados rae in e.ListResultado)
            {
                // Retorno is stored as its ToString text, and LerResultado turns it back into a
                // number with int.Parse.
                _arrResultadoExclusao[contador, 0] = rae.Retorno.ToString();
                _arrResultadoExclusao[contador, 1] = rae.Pis;
                contador++;
            }

            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
        }

        private void configGerais_OnNotificarParaUsuarioInclusao(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarInclusaoEmpregadosEventArgs e)
        {
            int contador = 0;
            // Same layout as the deletion table. The row count goes to the field that
            // LerQuantidade reads after an inclusion send.
            _arrResultadoInclusao = new string[e.ListResultado.Count, 2];
            _quantidadeAlteracoesEmpregadosNoRep = e.ListResultado.Count;

            foreach (ResultadoAtualizacaoEmpregados rae in e.ListResultado)
            {
                _arrResultadoInclusao[contador, 0] = rae.Retorno.ToString();
                _arrResultadoInclusao[contador, 1] = rae.Pis;
                contador++;
            }

            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
        }

        /// <summary>
        /// An error also marks the collection status as a connection failure, because the
        /// collection manager uses this same handler.
        /// </summary>
        private void configGerais_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarParaUsuarioEventArgs e)
        {
            // Final states other than SUCESSO and ERRO leave the result at AGUARDANDO, so through
            // this handler only those two end a wait.
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ERRO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                    _statusLeitura = StatusLeitura.FALHA_DE_CONEXAO;
                    break;
            }
        }

        private void gerenciadorSolicitarEmpregador_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRecebimentoParaUsuarioEventArgs e)
        {
            // A receipt notification from the employer request ends the wait with SUCESSO or ERRO,
            // like the general handler, but does not touch the collection status.
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ERRO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                    break;
            }
        }

        private void gerenciadorSolicitarEmpregados_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRecebimentoParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ERRO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                    break;
            }
        }
        /// <summary>
        /// This call uses a different device constructor and sets the terminal type, host,
        /// connection type and wait time afterwards, so the advanced network fields reach the
        /// device.
        /// </summary>
        public int EnviarConfiguracoesAvancadas()
        {
            // This constructor takes the advanced network settings but not the employer, location
            // or passwords.
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                                this._repClient, this._portaVariavel, this._ipServidor, this._portaServidor, this._mask, this._gateway,
                                                                 this._intervaloConexao, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado);
            // The longer constructors take these four values as arguments. Here they are set as
            // properties after construction.
            repBio.TipoTerminalId = _TipoTerminal;
            repBio.Host = _host;
            repBio.TipoConexao = _tipoConexao;
            repBio.TempoEsperaConexao = _tempoEsperaConexao;
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigREPClientRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigREPClientRepPlus.getInstance(repBio);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            return _resultadoComunicacao;
        }
        private void configGeraisRepClient_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarParaUsuarioEventArgs e)
        {
            switch (e.EstadoResultadoProcesso)
            {
                case EnumEstadoResultadoFinalProcesso.SUCESSO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                    break;
                case EnumEstadoResultadoFinalProcesso.ERRO:
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                    break;
            }
        }
        /// <summary>
        /// The device object and collection manager are created on the first call and then reused.
        /// Connection settings changed afterwards do not reach them, because they are only built
        /// while no collection manager exists.
        /// </summary>
        public int SolicitarRegistroNsr(int nsrSolicitado)
        {
            if (_gerenciadorColetaSdk == null)
            {
                // On the first collection, _repBase is replaced even if another method had already
                // built one.
                _repBase = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                    this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                    this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host,
                    this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
                
                _gerenciadorColetaSdk = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorColetaRepPlusSdk.getInstance(_repBase);
                _gerenciadorColetaSdk.OnNotificarColetaParaSdk += new EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs>(gerenciadorColeta_OnNotificarColetaParaSdk);
                _gerenciadorColetaSdk.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            }
            
            try
            {
                // ChamadaSDK and the status are set on every request before it is sent, so
                // LerStatusColeta shows EM_ANDAMENTO until a handler answers.
                _gerenciadorColetaSdk.ChamadaSDK = true;
                _statusLeitura = StatusLeitura.EM_ANDAMENTO;
                // This call only starts the request. The result arrives in
                // gerenciadorColeta_OnNotificarColetaParaSdk, and callers poll LerStatusColeta
                // until it leaves EM_ANDAMENTO.
                _gerenciadorColetaSdk.SolicitaRegistroDoNsr(nsrSolicitado);

                // This value only reports that the request was started, not that a record was
                // found.
                return (int)InicioLeituraRegistroNsr.LEITURA_INICIADA;
            }
            catch
            {
                // If SolicitaRegistroDoNsr throws, _statusLeitura stays at EM_ANDAMENTO.
                return (int)InicioLeituraRegistroNsr.ERRO_NO_INICIO_DA_LEITURA;
            }
        }

        public int LerStatusColeta()
        {
            // FINALIZADA_COM_REGISTRO and FINALIZADA_SEM_REGISTRO come from the collection
            // handler, and FALHA_DE_CONEXAO from the general handler.
            return (int)_statusLeitura;
        }
        public int LerResultadoColeta()
        {
            // A connection failure leaves this at the result of the previous search.
            return (int)_resultadoBuscaRegistroNsr;
        }
        /// <summary>
        /// Closes the connection held by the shared collection manager. It does nothing when no
        /// collection has been started.
        /// </summary>
        public void FinalizarLeitura()
        {
            // The manager and its device object are kept, so a later SolicitarRegistroNsr reuses
            // them after the connection has been closed.
            if (_gerenciadorColetaSdk != null)
            {
                _gerenciadorColetaSdk.EncerrarConexao();
            }
        }
        public string LerRegistroLinha()
        {
            return _linhaAfdNsrSolicitado;
        }
        public string LerNumUltimoNsr()
        {
            return _ultimoNsrRep;
        }
        public string LerNumSerieRep()
        {
            return _serialRep;
        }
        /// <summary>
        /// Returns the eight-character slice cut from the record line, not the full date used for
        /// the comparisons.
        /// </summary>
        public string LerMaiorDataEntreRegistroLidos()
        {
            return _maiorDataLidaHeader;
        }
        public string LerMenorDataEntreRegistroLidos()
        {
            return _menorDataLidaHeader;
        }
        public string LerUltimaEmpresa()
        {
            return _ultimaEmpresaLida;
        }

        /// <summary>
        /// The header joins a fixed prefix, the last company text, the serial number, the two date
        /// bounds and the current local time as ddMMyyyyHHmm. It holds whatever the collection
        /// handler last stored, so it should be read after the records have been collected.
        /// </summary>
        public string LerCabecalhoRegistrosColetados()
        {
            StringBuilder cabecalho = new StringBuilder();

            // The fixed ten-character prefix is followed directly by the company text, so an empty
            // company text puts the serial right after it.
            cabecalho.Append("0000000001");
            cabecalho.Append(_ultimaEmpresaLida);
            cabecalho.Append(_serialRep);
            cabecalho.Append(_menorDataLidaHeader);
            cabecalho.Append(_maiorDataLidaHeader);
            // DateTime.Now is local time, so headers built in different minutes differ.
            cabecalho.Append(DateTime.Now.ToString("ddMMyyyyHHmm"));

            return cabecalho.ToString();
        }
        /// <summary>
        /// The trailer is "999999999", then five counters each padded to nine digits, then "9". For
        /// example, with 1 company record and 250 punches it starts 999999999000000001000000250.
        /// Its length is fixed at 55 characters while each count fits in nine digits.
        /// </summary>
        public string LerTrailerRegistrosColetados()
        {
            StringBuilder trailer = new StringBuilder();

            trailer.Append("999999999");
            trailer.Append(_contRegsEmpresa.ToString().PadLeft(9, '0'));
            trailer.Append(_contRegsMarcacao.ToString().PadLeft(9, '0'));
            trailer.Append(_contRegsRTC.ToString().PadLeft(9, '0'));
            trailer.Append(_contRegsEmpregado.ToString().PadLeft(9, '0'));
            trailer.Append(_contRegsEventosSensiveis.ToString().PadLeft(9, '0'));
            trailer.Append("9");

            return trailer.ToString();
        }
        /// <summary>
        /// Handles the reply for one requested record number. A successful search stores the record
        /// line, serial number and last record number, updates the date bounds and counts the
        /// record by type. "Not found" and search errors only set the status, and leave the earlier
        /// line and counters untouched.
        /// </summary>
        private void gerenciadorColeta_OnNotificarColetaParaSdk(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRegistroDoNsrSolicitadoEventArgs e)
        {
            // The result is stored before the switch, so LerResultadoColeta reports every outcome,
            // including values that have no case here.
            _resultadoBuscaRegistroNsr = e.ResultadoBuscaRegistroNsr;

            switch (_resultadoBuscaRegistroNsr)
            {
                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.BUSCA_REALIZADA_COM_SUCESSO:
                // Reading the last NSR counts as a found record and updates the same fields and
                // counters.
                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.ULTIMO_NSR_LIDO_COM_SUCESSO:

                    _statusLeitura = StatusLeitura.FINALIZADA_COM_REGISTRO;
                    _serialRep = e.NumeroSerialRep;
                    // The line, serial and last NSR are stored before the date parsing, so a bad
                    // date does not stop them from being updated.
                    _linhaAfdNsrSolicitado = e.RegistroNsrSolicitado;
                    _ultimoNsrRep = e.UltimoNsrRep;
                    // A date or record line that cannot be parsed or sliced is ignored here, so
                    // one bad record leaves both bounds as they were and does not stop the
                    // counting below.
                    try
                    {
                        // Dates are compared as unsigned integers, so a record only moves a bound
                        // when its digit string is numerically larger or smaller than the current
                        // one. The stored header value is the eight characters at offset 10 of the
                        // record line, not the date received in the event.
                        if (ulong.Parse(e.DataRegistro) > ulong.Parse(_maiorDataLida))
                        {
                            _maiorDataLida = e.DataRegistro;
                            _maiorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 8);
                        }

                        if (ulong.Parse(e.DataRegistro) < ulong.Parse(_menorDataLida))
                        {
                            _menorDataLida = e.DataRegistro;
                            _menorDataLidaHeader = e.RegistroNsrSolicitado.Substring(10, 8);
                        }
                    }
                    catch
                    {

                    }

                    if (e.TipoRegistro == (int)TiposRegistrosAfd.Empresa)
                    {
                        // The last company record seen is kept as the 177 characters from offset
                        // 22 and is later written into the header built by
                        // LerCabecalhoRegistrosColetados.
                        _ultimaEmpresaLida = e.RegistroNsrSolicitado.Substring(22, 177);
                    }

                    // These counters only grow. Nothing in this class resets them after
                    // construction, so they cover every record collected since the instance was
                    // created.
                    switch (e.TipoRegistro)
                    {
                        case (int)TiposRegistrosAfd.Marcacao:
                            _contRegsMarcacao++;
                            break;
                        case (int)TiposRegistrosAfd.Empresa:
                            _contRegsEmpresa++;
                            break;
                        case (int)TiposRegistrosAfd.Usuario:
                            _contRegsEmpregado++;
                            break;
                        case (int)TiposRegistrosAfd.AjusteRelogio:
                            _contRegsRTC++;
                            break;
                        case (int)TiposRegistrosAfd.EventoSensivel:
                            _contRegsEventosSensiveis++;
                            break;
                    }

                    break;

                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.ERRO_NA_BUSCA_DA_MARCACAO:
                case BrimeNo.Framework.Comunicacao.REPAFD.ResultadoBuscaRegistroNsr.NSR_NAO_ENCONTRADO:

                    _statusLeitura = StatusLeitura.FINALIZADA_SEM_REGISTRO;
                    break;
            }
        }

        /// <summary>
        /// The employee table has nine columns in a fixed order that LerPosicaoEmpregado reads back
        /// by index: name, display name, ID, password, biometric flag, barcode card, proximity
        /// card, keypad and double check. The two flags are stored as "Sim" or "Não".
        /// </summary>
        private void gerenciadorSolicitarEmpregados_OnNotificarEmpregadosParaSdk(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRegistrosEmpregadosEventArgs e)
        {
            int contador = 0;
            // The table is rebuilt with one row per employee, replacing the previous listing. Its
            // length is also what LerPosicaoEmpregado checks against.
            _arrEmpregadosSolicitados = new string[e.EntEmpregado.Count, 9];
            _quantidadeEmpregadosNoRep = e.EntEmpregado.Count;

            foreach (Empregado emp in e.EntEmpregado)
            {
                _arrEmpregadosSolicitados[contador, 0] = emp.Nome;
                _arrEmpregadosSolicitados[contador, 1] = emp.NomeExibicao;
                // The ID is stored as received. LerPis pads it when it is read.
                _arrEmpregadosSolicitados[contador, 2] = emp.Pis;
                _arrEmpregadosSolicitados[contador, 3] = emp.Senha;
                _arrEmpregadosSolicitados[contador, 4] = emp.VerificaBiometria ? "Sim" : "Não";
                _arrEmpregadosSolicitados[contador, 5] = emp.CartaoBarras.ToString();
                _arrEmpregadosSolicitados[contador, 6] = emp.CartaoProx.ToString();
                _arrEmpregadosSolicitados[contador, 7] = emp.Teclado.ToString();
                _arrEmpregadosSolicitados[contador, 8] = emp.DuplaVerificacao ? "Sim" : "Não";
                contador++;
            }

            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
        }

        /// <summary>
        /// The identifier here is "1" for CNPJ and "2" otherwise. Importing an employer file stores
        /// "Sim" or "Não" in the same field, so LerIdentificador has a different format depending
        /// on where the data came from.
        /// </summary>
        private void gerenciadorSolicitarEmpregador_OnNotificarEmpregadorParaSdk(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRegistrosEmpregadorEventArgs e)
        {
            // Fills the employer getters from the device reply. Unlike the file import, this path
            // runs no character checks.
            _RazaoSocial = e.EntEmpregador.RazaoSocial;
            _Local = e.EntEmpregador.Local;
            _Identificador = e.EntEmpregador.isCnpj ? "1" : "2";
            _CNPJ = e.EntEmpregador.Cnpj;
            _CPF = e.EntEmpregador.Cpf;
            _CEI = e.EntEmpregador.Cei;
            // _local is replaced too, so a later DefinirEmpregador or EnviarEmpregador uses the
            // device's location.
            _local = e.EntEmpregador.Local;
            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
        }

        private void gerenciadorSolicitarConfigGeraisREP_OnNotificarConfigGeraisREPParaSdk(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRegistrosConfiguracoesEventArgs e)
        {
            // Unlike a file import, the device reply always fills the LM settings, never fills the
            // special card tables and does not read Local.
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
            _repIniciaConexao = e.EntRepBase.repClient ? "Sim" : "Não";
            _senhaComunicacao =e.EntRepBase.SenhaComunic;
            _senhaBiometria = e.EntRepBase.SenhaBio;
            _senhasPendrive = e.EntRepBase.SenhaRelogio;
            _tempoEspera = e.EntRepBase.tempoEspera.ToString();
            _ipServidorRep = e.EntRepBase.ipServidor;
            _intervaloConexaoRep = e.EntRepBase.intervaloConexao.ToString();
            // These overwrite the DNS values stored by DefinirConfiguracoesAvancadasComDNS, which
            // are also the values sent to the device.
            _hostDNS = e.EntRepBase.nomeServidor.ToString();
            _DNS = e.EntRepBase.DNS.ToString();
            _HostHabilitado = e.EntRepBase.TipoConexaoDNS == 1 ? true : false;
            _bioCaptura = e.EntAjusteBio.BioCaptura.ToString();
            _bioFiltro = e.EntAjusteBio.BioFiltro.ToString();
            _bioIdent = e.EntAjusteBio.BioIdent.ToString();
            _bioVerif = e.EntAjusteBio.BioVerif.ToString();
            _bioTimeOut = e.EntAjusteBio.BioTimeOut.ToString();
            _bioLFD = e.EntAjusteBio.BioLFD.ToString();
            _bioIdentCama = e.EntAjusteBio.BioIdentCama.ToString();
            _bioTimeOutCama = e.EntAjusteBio.BioTimeOutCama.ToString();
            _bioDedoDuplicado = e.EntAjusteBio.BioDedoDuplicado;
            _bioIdentLM = e.EntAjusteBio.IdentSagem.ToString();
            _bioVerifLM = e.EntAjusteBio.VerifSagem.ToString();
            _bioTimeOutLM = e.EntAjusteBio.TimeoutSagem.ToString();
            _bioDedoDuplicadoLM = e.EntAjusteBio.DedoDuplicadoSagem == 1;
            _advMachine = e.EntAjusteBio.AdvancedMadchine.ToString();
            _bioFFD = e.EntAjusteBio.FFD.ToString();
            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
        }

        /// <summary>
        /// The key text arrives in the notification message field.
        /// </summary>
        private void gerenciadorChavePublica_OnNotificarChavePublica(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarParaUsuarioEventArgs e)
        {
            // Only this handler stores the key. An error ends the wait through the general handler
            // and leaves the previous key.
            _chavePublica = e.Msg;
            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
        }

        /// <summary>
        /// Loads one row of the last device listing into the fields returned by the Ler getters.
        /// The index must be from 0 to Count minus 1, otherwise POSICAO_INVALIDA is returned and
        /// nothing changes.
        /// </summary>
        public int LerPosicaoEmpregado(int index)
        {
            // Rows come from the last device listing, and its first dimension is the employee
            // count.
            if (index < 0 || index >= _arrEmpregadosSolicitados.GetLength(0))
                return (int)ErrosResultadoBio.POSICAO_INVALIDA;

            _nomeEmpregado = _arrEmpregadosSolicitados[index, 0];
            _nomeExibicaoEmpregado = _arrEmpregadosSolicitados[index, 1];
            _pisEmpregado = _arrEmpregadosSolicitados[index, 2];
            _senhaEmpregado = _arrEmpregadosSolicitados[index, 3];
            _verificaBiometriaEmpregado = _arrEmpregadosSolicitados[index, 4];
            _cartaoEmpregadoBarras = _arrEmpregadosSolicitados[index, 5];
            _cartaoEmpregadoProx = _arrEmpregadosSolicitados[index, 6];
            _tecladoEmpregado = _arrEmpregadosSolicitados[index, 7];
            _duplaVerificacaoEmpregado = _arrEmpregadosSolicitados[index, 8];

            return (int)ErrosResultadoBio.SUCESSO;
        }

        /// <summary>
        /// Chooses the inclusion or the deletion table from the last send command. Any state other
        /// than ENVIO_INCLUSAO reads the deletion table. The status text is converted back to int,
        /// so the table must hold the strings written by the handlers.
        /// </summary>
        public int LerResultado(int index)
        {
            if (_tipoComando == (int)TipoComunicacao.ENVIO_INCLUSAO)
            {
                if (index < 0 || index >= _arrResultadoInclusao.GetLength(0))
                    return (int)ErrosResultadoBio.POSICAO_INVALIDA;

                // _pisEmpregadoCarregado is what LerPis returns while a send command is the
                // current state.
                _pisEmpregadoCarregado = _arrResultadoInclusao[index, 1];
                // int.Parse throws if column 0 does not hold integer text. Both result handlers
                // write it with ToString.
                _statusEmpregado = int.Parse(_arrResultadoInclusao[index, 0]);
            }
            else
            {
                if (index < 0 || index >= _arrResultadoExclusao.GetLength(0))
                    return (int)ErrosResultadoBio.POSICAO_INVALIDA;

                _pisEmpregadoCarregado = _arrResultadoExclusao[index, 1];
                _statusEmpregado = int.Parse(_arrResultadoExclusao[index, 0]);
            }
   
            return (int)ErrosResultadoBio.SUCESSO;
        }

        public int LerQtdeEmpregados()
        {
            return _quantidadeEmpregadosNoRep;
        }

        public int LerQtdeEmpregadosRB1()
        {
            return _quantidadeEmpregadosRB1;
        }

        public int LerQtdeTemplatesRB1()
        {
            return _quantidadeTemplatesRB1;
        }
        public string LerNome()
        {
            return _nomeEmpregado;
        }
        public string LerNomeExibicao()
        {
            return _nomeExibicaoEmpregado;
        }
        public string LerSenha()
        {
            return _senhaEmpregado;
        }
        public string LerVerificarBiometria()
        {
            return _verificaBiometriaEmpregado;
        }
        public string LerDuplaVerificacao()
        {
            return _duplaVerificacaoEmpregado;
        }
        public string LerCartaoBarras()
        {
            return _cartaoEmpregadoBarras;
        }
        public string LerCartaoProx()
        {
            return _cartaoEmpregadoProx;
        }
        public string LerTeclado()
        {
            return _tecladoEmpregado;
        }
        public string LerRazaoSocial()
        {
            return _RazaoSocial;
        }
        public string LerLocal()
        {
            return _Local;
        }
        public string LerIdentificador()
        {
            return _Identificador;
        }
        public string LerCNPJ()
        {
            return _CNPJ;
        }
        public string LerCPF()
        {
            return _CPF;
        }

        public string LerCEI()
        {
            return _CEI;
        }
        public string LerInicioHorarioVerao()
        {
            return _InicioHorarioVerao;
        }
        public string LerFimHorarioVerao()
        {
            return _FimHorarioVerao;
        }
        public string LerFormatoCartaoBarras()
        {
            return _formatoCartaoBarras;
        }
        public string LerNumDigitosFixos()
        {
            return _numDigitosFixos;
        }
        public string LerFormatoCartaoProx()
        {
            return _formatoCartaoProx;
        }
        public string LerGatewayRep()
        {
            return _gatewayRep;
        }
        public string LerMascaraRede()
        {
            return _mascaraRede;
        }
        public string LerPorta()
        {
            return _porta;
        }
        public string LerPortaServidorRep()
        {
            return _portaServidorRep;
        }
        public string LerRepIniciaConexao()
        {
            return _repIniciaConexao;
        }
        public string LerSenhaComunicacao()
        {
            return _senhaComunicacao;
        }
        public string LerSenhaBiometria()
        {
            return _senhaBiometria;
        }
        public string LerSenhaPendrive()
        {
            return _senhasPendrive;
        }
        public string LerTempoConexaoEspera()
        {
            return _tempoEspera;
        }
        public string LerIpServidor()
        {
            return _ipServidorRep;
        }
        public string LerIntervaloConexao()
        {
            return _intervaloConexaoRep;
        }
        public string LerChaveComunicacao()
        {
            return _chaveComunicacaoRep;
        }
        public int LerStatus()
        {
            return _statusEmpregado;
        }
        public string LerFormatoEspecial1()
        {
            return _FormatoEspecial1;
        }
        public string LerFormatoEspecial2()
        {
            return _FormatoEspecial2;
        }
        public string LerFormatoEspecial3()
        {
            return _FormatoEspecial3;
        }
        public string LerDigitosEspecial1()
        {
            return _numDigitosEspecial1;
        }
        public string LerDigitosEspecial2()
        {
            return _numDigitosEspecial2;
        }
        public string LerDigitosEspecial3()
        {
            return _numDigitosEspecial3;
        }
        public string LerTipoCartaoEspecial1()
        {
            return _tipoCartaoEspecial1;
        }
        public string LerTipoCartaoEspecial2()
        {
            return _tipoCartaoEspecial2;
        }
        public string LerTipoCartaoEspecial3()
        {
            return _tipoCartaoEspecial3;
        }
        /// <summary>
        /// Follows the same rule as LerResultado: anything other than an inclusion send reports the
        /// deletion count.
        /// </summary>
        public int LerQuantidade()
        {
            if (_tipoComando == (int)InnerRepPlusSDK.TipoComunicacao.ENVIO_INCLUSAO)
                return _quantidadeAlteracoesEmpregadosNoRep;
            else
                return _quantidadeExclusoesEmpregadosNoRep;
        }
        public string LerChavePublica()
        {
            return _chavePublica;
        }

        public int EnviarListaBioEmpregados()
        {
            // Sends every entry in _listaBio. The wait allows 10000 ms per entry.
            return GerenciamentoBio((int)TipoProcessoBio.ENVIAR_USUARIO_BIO);
        }
        public int EnviarListaBioExclusao()
        {
            return GerenciamentoBio((int)TipoProcessoBio.EXCLUIR_USUARIO_BIO);
        }

        public int SolicitarListaBioEmpregados()
        {
            // Fetching the user list uses the fixed 120000 ms limit. On success the returned users
            // replace _listaBio.
            return GerenciamentoBio((int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO);
        }

        /// <summary>
        /// The device is queried once here and again inside GerenciamentoBio, so a template fetch
        /// makes two information requests.
        /// </summary>
        public int SolicitarTemplatesListaBio()
        {
            // If this first query fails, ERRO is returned and GerenciamentoBio does not run.
            if (SolicitarInformacoesRep() == ResultadoComunicacao.SUCESSO)
            {
                return GerenciamentoBio((int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO);
            }
            return ResultadoComunicacao.ERRO;
        }

        /// <summary>
        /// Shared path for all biometric list operations. It sets the command state so LerPis reads
        /// from _listaBio, sizes the wait from the list, checks the device and then runs the
        /// template manager until its event reports a result.
        /// </summary>
        private int GerenciamentoBio(int processoBio)
        {
            // Set before the work starts, so LerPis reads _listaBio even if the operation fails.
            _tipoComando = (int)TipoComunicacao.MANUTENCAO_TEMPLATES;

            _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
            // The 60000 ms default applies only when processoBio matches none of the cases.
            int tempoEstimado = 60000;

            switch (processoBio)
            {
                case (int)TipoProcessoBio.ENVIAR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.ENVIAR_USUARIO_BIO;
                    // The send, delete and template-fetch waits scale with the list, at 10000 ms
                    // per entry, with at least one entry. For example, 3 entries wait up to 30000
                    // ms. Fetching the user list uses a fixed 120000 ms instead.
                    tempoEstimado = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case (int)TipoProcessoBio.EXCLUIR_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.EXCLUIR_USUARIO_BIO;
                    tempoEstimado = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case (int)TipoProcessoBio.RECEBER_TEMPLATES_USUARIO_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.RECEBER_TEMPLATES_USUARIO_BIO;
                    tempoEstimado = (_listaBio.Count > 0 ? _listaBio.Count : 1) * TEMPO_ESPERA_ERRO;
                    break;
                case (int)TipoProcessoBio.RECEBER_LISTA_USUARIOS_BIO:
                    _tipoProcessoTemplates = ProcessoTemplates.RECEBER_LISTA_USUARIOS_BIO;
                    tempoEstimado = 120000;
                    break;
                default:
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                    break;
            }

            // Built only when missing, so it carries the connection values from when it was first
            // needed.
            if (_repBase == null)
            {
                _repBase = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado, this._host,
                                                this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            }

            // The device information query runs before each biometric operation. It refreshes
            // _tipoBiometria from the sensor model the device reports, and that value chooses the
            // template manager below. If the query fails, no template work is started.
            if (SolicitarInformacoesRep() != ResultadoComunicacao.SUCESSO)
                return ResultadoComunicacao.ERRO;

            if (_tipoBiometria == TipoBiometria.LM)
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlusSagem(_repBase, _modeloBio);
            else
                _gerenciadorTemplate = new GerenciadorTemplatesBioRepPlus(_repBase, _modeloBio);

            _gerenciadorTemplate.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorTemplate_OnNotificarParaUsuario);
            _gerenciadorTemplate.ChamadaSDK = true;
            // The list is handed to the manager before the process starts. On success the handler
            // replaces _listaBio with the processed list, so positions read afterwards refer to
            // that new content.
            _gerenciadorTemplate.CarregaListaSdkParaProcessar(_tipoProcessoTemplates, _listaBio);

            try
            {
                // tempoExecutado is a local variable, so this wait does not share countTempo with
                // SolicitarInformacoesRep, which has just used it.
                int tempoExecutado = 0;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                _gerenciadorTemplate.IniciarProcesso(_tipoProcessoTemplates);

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && tempoExecutado < tempoEstimado)
                {
                    System.Threading.Thread.Sleep(5);
                    tempoExecutado += 5;
                }

                if (tempoExecutado >= tempoEstimado)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            // The connection is closed whether the operation succeeded, failed or ran out of time.
            _gerenciadorTemplate.EncerrarConexao();
            return _resultadoComunicacao;

        }
        /// <summary>
        /// Any final state other than success, "no users on the device", data reception error or
        /// error leaves _resultadoComunicacao at AGUARDANDO, so the caller waits until its time
        /// limit runs out. Every end state except success empties _listaBio.
        /// </summary>
        private void gerenciadorTemplate_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    // _listaBio is passed by ref, so the manager may replace the field itself with
                    // the processed list.
                    _gerenciadorTemplate.CarregaListaSdkProcessada(ref _listaBio, _tipoProcessoTemplates);

                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                    _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                }
                else
                    if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.NAO_EXISTE_USUARIOS_NO_REP)
                    {
                        _listaBio.Clear();
                        _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                        _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                    }
                    else
                        if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO_NA_RECEPCAO_DE_DADOS)
                        {
                            _listaBio.Clear();
                            // This path reports TEMPLATE_INCOMPATIVEL (5) rather than a
                            // ResultadoComunicacaoEnum value, so callers can see a value outside
                            // that enum.
                            _resultadoComunicacao = ResultadoComunicacao.TEMPLATE_INCOMPATIVEL;
                            _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                        }
                else if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                        {
                            _listaBio.Clear();
                            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                            _tipoProcessoTemplates = ProcessoTemplates.SEM_PROCESSO;
                        }
            }
            catch
            {
                // An exception while handling ends the wait with ERRO, and the list keeps whatever
                // state it had reached.
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

        }
        /// <summary>
        /// Both printer statuses are reset to undefined first, so a failed query does not leave old
        /// values behind.
        /// </summary>
        public int SolicitarStatusPapel()
        {
            _statusImpressora1 = (int)StatusImpressora.INDEFINIDO;
            _statusImpressora2 = (int)StatusImpressora.INDEFINIDO;

            if (this._repBase == null)
            {
                this._repBase = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            }

            // Uses the cached device object, so connection settings changed after its first use do
            // not reach this query.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorStatusImpressorasREPRepPlus statusImpressora = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorStatusImpressorasREPRepPlus.getInstance(this._repBase);

            try
            {
                countTempo = 0;
                // The handlers are subscribed before IniciarProcesso, inside the try, so a failure
                // while subscribing also reports ERRO.
                statusImpressora.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorStatusImpressoras_OnNotificarParaUsuario);
                statusImpressora.OnNotificarStatusImpressora += new EventHandler<BrimeNo.GerenciadorRep.Bi.Dominio.NotificarStatusImpressoraRepPlusEventArgs>(gerenciadorStatusImpressoras_OnNotificarStatusImpressora);
                statusImpressora.ChamadaSDK = true;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                statusImpressora.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < 20000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }

                if (countTempo >= 20000)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            // EncerrarConexao runs outside the try, so an exception from it reaches the caller.
            statusImpressora.EncerrarConexao();

            return _resultadoComunicacao;
        }
        private void gerenciadorStatusImpressoras_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarParaUsuarioEventArgs e)
        {
            try
            {
                // Any state other than SUCESSO or ERRO leaves AGUARDANDO, and the loop then runs
                // until its 20000 ms limit.
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
        }

        /// <summary>
        /// Values not in the known list are read as undefined. The second printer only reports "not
        /// installed" or undefined.
        /// </summary>
        private void gerenciadorStatusImpressoras_OnNotificarStatusImpressora(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarStatusImpressoraRepPlusEventArgs e)
        {
            // Each known code maps to the member of the same name in StatusImpressoraRepPlus. The
            // chain is checked in the order written.
            if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.SEM_PAPEL)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.SEM_PAPEL;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.PAPEL_ENROSCADO)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.PAPEL_ENROSCADO;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.QUASE_SEM_PAPEL)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.QUASE_SEM_PAPEL;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.NAO_INSTALADA;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.POUCO_PAPEL)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.POUCO_PAPEL;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.MUITO_POUCO_PAPEL)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.MUITO_POUCO_PAPEL;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.COM_PAPEL)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.COM_PAPEL;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.INDEFINIDO)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.INDEFINIDO;
            else if (e.Resultado.StatusImpressoraRepPlus1 == Constantes.STATUS_IMPRESSORA_REP_PLUS.IMPRESSORA_ABERTA)
                _statusImpressora1 = (int)StatusImpressoraRepPlus.IMPRESSORA_ABERTA;
            else
                _statusImpressora1 = (int)StatusImpressoraRepPlus.INDEFINIDO;

            // Any second-printer code other than NAO_INSTALADA becomes INDEFINIDO.
            if (e.Resultado.StatusImpressoraRepPlus2 == Constantes.STATUS_IMPRESSORA_REP_PLUS.NAO_INSTALADA)
                _statusImpressora2 = (int)StatusImpressoraRepPlus.NAO_INSTALADA;
            else
                _statusImpressora2 = (int)StatusImpressoraRepPlus.INDEFINIDO;
        }
        public string LerRelogio()
        {
            return _relogioNoRep;
        }

        public int SolicitarRelogio()
        {
            if (this._repBase == null)
            {
                this._repBase = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            }

            GerenciadorSolicitaRelogioREPPlus solicitaRelogio = null;
            try
            {
                countTempo = 0;
                // getInstance receives true as a second argument. The clock text arrives through
                // OnNotificarRelogio.
                solicitaRelogio = GerenciadorSolicitaRelogioREPPlus.getInstance(this._repBase, true);
                solicitaRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitaRelogio_OnNotificarParaUsuario);
                solicitaRelogio.OnNotificarRelogio += new EventHandler<BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRelogioRepPlusEventArgs>(gerenciadorSolicitaRelogio_OnNotificarRelogio);
                solicitaRelogio.ChamadaSDK = true;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                solicitaRelogio.IniciarProcesso();
                
                // The clock and information queries allow about 30 seconds, in 5 ms steps.
                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < 30000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= 30000)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;

            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            // The connection is closed after both success and failure. This runs outside the try
            // block, so solicitaRelogio has to have been created by getInstance.
            solicitaRelogio.EncerrarConexao();
            
            return _resultadoComunicacao;
        }
        private void gerenciadorSolicitaRelogio_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
        }

        private void gerenciadorSolicitaRelogio_OnNotificarRelogio(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarRelogioRepPlusEventArgs e)
        {
            // Stored as received. This handler does not change the result, so the wait ends
            // through the general handler.
            _relogioNoRep = e.RelogioNoRep;
        }
        public int SolicitarInformacoesRep()
        {
            if (this._repBase == null)
            {
                this._repBase = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);
            }

            GerenciadorTestaConexaoREPRepPlus solicitaRelogio = null;
            try
            {
                countTempo = 0;
                // The local named solicitaRelogio holds the connection-test manager, which reports
                // device information through OnNotificarInfoRep.
                solicitaRelogio = GerenciadorTestaConexaoREPRepPlus.getInstance(this._repBase);
                solicitaRelogio.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(gerenciadorSolicitarInformacoes_OnNotificarParaUsuario);
                solicitaRelogio.OnNotificarInfoRep += new EventHandler<NotificarSolicitacaoInfoRep>(gerenciadorSolicitarInformacoes_OnNotificarInfoRep);
                solicitaRelogio.ChamadaSDK = true;
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                solicitaRelogio.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO && countTempo < 30000)
                {
                    System.Threading.Thread.Sleep(5);
                    countTempo = countTempo + 5;
                }
                if (countTempo >= 30000)
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;

            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
            // The connection is closed whichever way the wait ended.
            solicitaRelogio.EncerrarConexao();

            return _resultadoComunicacao;
        }
        private void gerenciadorSolicitarInformacoes_OnNotificarParaUsuario(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarParaUsuarioEventArgs e)
        {
            try
            {
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.SUCESSO)
                {
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
                }
                if (e.EstadoResultadoProcesso == EnumEstadoResultadoFinalProcesso.ERRO)
                {
                    _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }
        }

        /// <summary>
        /// Besides the firmware and status text, this handler sets _tipoBiometria from the sensor
        /// model. GerenciamentoBio reads that value to choose between the two template managers, so
        /// a device reporting an unknown model falls back to the non-LM manager.
        /// </summary>
        private void gerenciadorSolicitarInformacoes_OnNotificarInfoRep(object sender, BrimeNo.GerenciadorRep.Bi.Dominio.NotificarSolicitacaoInfoRep e)
        {
            // Firmware text is replaced on every reply, whatever the model and status codes are.
            _versaoFW = e.VersaoFWRep;

            switch (e.ModeloBiometrico)
            {
                case (int)BrimeNo.GerenciadorRep.Bi.Entidade.Constantes.MODELO_BIOMETRICO.NITGEN:
                    _modeloBiometrico = "Nitgen";
                    _tipoBiometria = TipoBiometria.LFD;
                    break;
                case (int)BrimeNo.GerenciadorRep.Bi.Entidade.Constantes.MODELO_BIOMETRICO.LC:
                    _tipoBiometria = TipoBiometria.LC;
                    _modeloBiometrico = "LC";
                    break;
                case (int)BrimeNo.GerenciadorRep.Bi.Entidade.Constantes.MODELO_BIOMETRICO.LM:
                    _modeloBiometrico = "LM";
                    _tipoBiometria = TipoBiometria.LM;
                    break;
                default:
                    _modeloBiometrico = "Sem biometria";
                    _tipoBiometria = TipoBiometria.DESCONHECIDO;
                    break;
            }

            // Status codes not listed here keep the previous _statusRep text.
            switch (e.StatusRep)
            {
                case (int)BrimeNo.GerenciadorRep.Bi.Entidade.Constantes.STATUS_REP.LIBERADO:
                    _statusRep = "Liberado";
                    break;
                case (int)BrimeNo.GerenciadorRep.Bi.Entidade.Constantes.STATUS_REP.BLOQUEADO:
                    _statusRep = "Bloqueado";
                    break;
                case (int)BrimeNo.GerenciadorRep.Bi.Entidade.Constantes.STATUS_REP.MEMORIA_CHEIA:
                    _statusRep = "Memória Cheia";
                    break;
            }

            // The serial here also feeds the collection header when that header is read before any
            // record has been collected.
            _serialRep = e.SerialRep;
            _resultadoComunicacao = (int)ResultadoComunicacaoEnum.SUCESSO;
        }
        public string LerVersaoFirmware()
        {
            return _versaoFW;
        }
        public string LerModeloBiometrico()
        {
            return _modeloBiometrico;
        }

        public string LerStatusRep()
        {
            return _statusRep;
        }
        public string LerHostDNS()
        {
            return _hostDNS;
        }
        public string LerDNS()
        {
            return _DNS;
        }
        public string LerHostHabilitado()
        {
            // The flag is reported as Sim or Não text.
            if (!_HostHabilitado)
                return "Não";
            else
                return "Sim";
        }
        public string LerNomeRep()
        {
            return _nomeRep;
        }
        public string LerCapturaAdaptativa()
        {
            return _bioCaptura;
        }
        public string LerFiltroDigitalLatente()
        {
            return _bioFiltro;
        }

        public string LerNivelSegIdentificacao()
        {
            return _bioIdent;
        }
        public string LerTimeOutCaptura()
        {
            return _bioTimeOut;
        }
        public string LerNivelSegVerificacao()
        {
            return _bioVerif;
        }
        public string LerNivelLFD()
        {
            return _bioLFD;
        }

        public string LerNivelSegIdentificacaoLC()
        {
            return _bioIdentCama;
        }
        public string LerTimeOutCapturaLC()
        {
            return _bioTimeOutCama;
        }
        public string LerDedoDuplicado()
        {
            if (!_bioDedoDuplicado)
                return "Não";
            else
                return "Sim";
        }

        public string LerNivelSegIdentificacaoLM()
        {
            return _bioIdentLM;
        }
        public string LerNivelSegVerificacaoLM()
        {
            return _bioVerifLM;
        }
        public string LerTimeOutCapturaLM()
        {
            return _bioTimeOutLM;
        }
        public string LerDedoDuplicadoLM()
        {
            if (!_bioDedoDuplicadoLM)
                return "Não";
            else
                return "Sim";
        }

        public string LerAdvancedMatchine()
        {
            return _advMachine;
        }
        public string LerNivelFFD()
        {
            return _bioFFD;
        }


        /// <summary>
        /// Allows a whitelist of code points: 44 to 57, letters, 192 to 207, 210 to 220 and 224 to
        /// 300 except a listed set, plus space and backspace. With autenticacao set, a character
        /// outside the list is rejected unless it is '*'. Each character reassigns the result, so
        /// the last rejected or accepted character decides.
        /// </summary>
        private bool ValidaCaracteresInvalidos(string texto, bool autenticacao)
        {
            bool res = true;

            foreach (char c in texto)
            {
                // ConvertToUtf32 on a lone surrogate throws ArgumentException. DefinirLocal has no
                // catch, so that exception reaches its caller.
                int valor = Char.ConvertToUtf32(c.ToString(), 0);

                // Example: 'Ç' is 199 and passes, 'ñ' is 241 and is excluded, '@' is 64 and fails,
                // and '-' is 45, inside 44 to 57.
                if ((     ((valor >= 44 && valor <= 57)
                       || (valor >= 65 && valor <= 90)
                       || (valor >= 97 && valor <= 122)
                       || (valor >= 192 && valor <= 207)
                       || (valor >= 210 && valor <= 220)
                       || (valor >= 224 && valor <= 300))
                       && (valor != 241) && (valor != 253) && (valor != 255) && (valor != 248) && (valor != 246) && (valor != 247) && (valor != 230) && (valor != 198))
                       || (valor == 32) || (valor == 8))
                { }
                else
                {
                    // Accepted characters leave res alone. With autenticacao false, which is the
                    // value at every call in this class, one rejected character anywhere makes the
                    // result false.
                    if (autenticacao)
                    {
                        if (valor == 42)
                            res = true;
                        else
                            res = false;
                    }
                    else
                        res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// The value is given in seconds and stored in milliseconds. For example, 20 gives 20000,
        /// which is also the default.
        /// </summary>
        public int DefinirTempoEsperaConexao(int tempoEspera)
        {
            // Any value is stored, including zero and negatives, and the method always returns 0.
            _tempoEsperaConexao = tempoEspera * 1000;
            return 0;
        }

        /// <summary>
        /// Loads the file's configuration as hex into the shared configuration entity.
        /// EnviarArquivoTLM, EnviarFormatoCartao and the file exports all send that entity.
        /// </summary>
        public int DefinirArquivoTLM(string caminhoArquivoTLM)
        {
            try
            {
                // File.Exists returns false instead of throwing for a null or empty path, so those
                // paths report ARQUIVO_NAO_ENCONTRADO.
                if (!File.Exists(caminhoArquivoTLM))
                    return (int)ResultadoArquivoTLM.ARQUIVO_NAO_ENCONTRADO;

                if (caminhoArquivoTLM != String.Empty || _arquivoCFGEnt.CFG != String.Empty)
                {
                    if (caminhoArquivoTLM != String.Empty)
                        _arquivoCFGEnt.CFG = PadraoTLM.GetCFGHex(caminhoArquivoTLM);

                    _arquivoCFGEnt.Tlm10Digitos = false;
                }
                else
                    return (int)ResultadoArquivoTLM.INFORMAR_ARQUIVO_CFG;
            }
            catch
            {
                return (int)ResultadoArquivoTLM.ERRO_LER_ARQUIVO;
            }

            return (int)ResultadoArquivoTLM.SUCESSO;
        }

        public int EnviarArquivoTLM()
        {
            BrimeNo.GerenciadorRep.Bi.Dominio.RepBase repBio = new BrimeNo.GerenciadorRep.Bi.Dominio.RepBio(this._ipAddress, this._port, this._repId, this._chaveComunicacao,
                                                           this._empregador, this._local, this._senhaRelogio, this._senhaComunic, this._senhaBio, this._repClient,
                                                           this._portaServidor, this._tempoespera, this._cpfResponsavel, this._hostDNS, this._DNS, this._nomeRep, this._HostHabilitado,
                                                           this._host, this._tipoConexao, this._TipoTerminal, this._tempoEsperaConexao);

            // The trailing true selects a different getInstance overload from EnviarFormatoCartao,
            // which passes the special tables in this position instead.
            BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigFormatoCartaoREPRepPlus configGerais = BrimeNo.GerenciadorRep.Bi.Dominio.GerenciadorConfigFormatoCartaoREPRepPlus.getInstance(repBio,
                                                                                                                                _entFormatoCartaoBarras, _entFormatoCartaoProx, _arquivoCFGEnt, true);
            configGerais.OnNotificarParaUsuario += new EventHandler<NotificarParaUsuarioEventArgs>(configGerais_OnNotificarParaUsuario);
            configGerais.ChamadaSDK = true;
            try
            {
                this._resultadoComunicacao = (int)ResultadoComunicacaoEnum.AGUARDANDO;
                configGerais.IniciarProcesso();

                while (this._resultadoComunicacao == (int)ResultadoComunicacaoEnum.AGUARDANDO)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            catch
            {
                _resultadoComunicacao = (int)ResultadoComunicacaoEnum.ERRO;
            }

            return _resultadoComunicacao;
        }

        /// <summary>
        /// Return codes of the two daylight saving setters. Only construction of the two dates
        /// decides between them.
        /// </summary>
        public enum HorarioVerao
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }
        public enum ModeloBio
        {
            A_DEFINIR = 0,
            MODELO_BIO_100_USUARIOS = 1,
            MODELO_BIO_4000_USUARIOS = 2
        }
        /// <summary>
        /// Values accepted by DefinirModeloRede. Any other number reports ERRO_PARAMETRO after
        /// switching to local.
        /// </summary>
        public enum ModeloRede
        {
            REDE_LOCAL = 0,
            REDE_REMOTA = 1
        }
        public enum ResultadoModeloBio
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }
        public enum ResultadoModeloRede
        {
            SUCESSO = 0,
            ERRO_PARAMETRO = 1
        }
        public enum ResultadoAlteracaoEmpregados
        {
            INCLUIDO_SUCESSO = 0,
            ALTERADO_SUCESSO =1,
            BASE_CHEIA = 2,
            USUARIO_SEM_ALTERACOES = 3,
            NAO_REALIZOU_OPERACAO = 4,
            REP_SEM_EMPREGADOR_CADASTRADO = 5,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 6
        }
        public enum ResultadoExclusaoEmpregados
        {
            EXCLUIDO_SUCESSO = 0,
            USUARIO_NAO_EXISTE = 1,
            NAO_REALIZOU_OPERACAO = 3,
            CPF_NAO_CADASTRADO = 200,
            ERRO = 4
        }
        /// <summary>
        /// Return codes shared by the position selectors for biometric entries, imported employees,
        /// listings and send results.
        /// </summary>
        public enum ErrosResultadoBio
        {
            SUCESSO = 0,
            POSICAO_INVALIDA = 1
        }
        public struct ArquivoRB1
        {
            public const int SUCESSO = 0;
            public const int ERRO_GERACAO = 1;
            public const int ARQUIVO_NAO_ENCONTRADO = 2;
        }
        /// <summary>
        /// Template imports compare these numbers with the type byte at offset 6. RB1 uses 1 to 22
        /// and RB2 uses 32 to 37, so one switch can handle both.
        /// </summary>
        public enum TipoArquivoRB1
        {
            TIPO_EMPREGADOR = 1,
            TIPO_EMPREGADOS = 2,
            TIPO_CONFIGURACOES_REP = 3,
            TIPO_TEMPLATES = 4,
            TIPO_TEMPLATES_NITGEM_2_EXPORTAR = 10,
            TIPO_TEMPLATES_NITGEM_2_IMPORTAR = 11,
            TIPO_TEMPLATES_LC_EXPORTAR = 12,
            TIPO_TEMPLATES_LC_IMPORTAR = 13,
            TIPO_CONFIGURACOES_REP_V3_EXPORTAR = 15,
            TIPO_CONFIGURACOES_REP_V3_IMPORTAR = 16,
            TIPO_TEMPLATES_LC_2_EXPORTAR = 17,
            TIPO_TEMPLATES_LC_2_IMPORTAR = 18,
            TIPO_TEMPLATES_LM_EXPORTAR = 19,
            TIPO_TEMPLATES_LM_IMPORTAR = 20,
            TIPO_CONFIGURACOES_REP_V4_EXPORTAR = 21,
            TIPO_CONFIGURACOES_REP_V4_IMPORTAR = 22
        }
        public enum TipoArquivoRB2
        {
            TIPO_CONFIGURACOES = 32,
            TIPO_EMPREGADOR = 33,
            TIPO_EMPREGADOS = 34,
            TIPO_TEMPLATES_LC = 35,
            TIPO_TEMPLATES_LFD = 36,
            TIPO_TEMPLATES_LM = 37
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
        /// LEITURA_INICIADA only means that the request was sent.
        /// </summary>
        public enum InicioLeituraRegistroNsr
        {
            LEITURA_INICIADA = 0,
            ERRO_NO_INICIO_DA_LEITURA = 1
        }

        /// <summary>
        /// Values start at 1, so an instance with no request yet reports 0, which matches no
        /// member.
        /// </summary>
        public enum StatusLeitura
        {
            EM_ANDAMENTO = 1,
            FINALIZADA_COM_REGISTRO = 2,
            FINALIZADA_COM_ULTIMO_REGISTRO = 3,
            FINALIZADA_SEM_REGISTRO = 4,
            FALHA_DE_CONEXAO = 5
        }
        public enum ParametrosAjusteBiometrico
        {
            SUCESSO = 0,
            ERRO_CAPTURA = 1,
            ERRO_IDENTIFICACAO = 2,
            ERRO_VERIFICACAO = 3,
            ERRO_FILTRO = 4,
            ERRO_TIMEOUT = 5,
            ERRO_LFD = 6,
            ERRO_CONVERSAO = 7,
            ERRO_ADVANCED_MATCHING = 8,
            ERRO_FFD = 9
        }
        /// <summary>
        /// Also used for two device-name checks inside the DNS validator, whose other codes come
        /// from ConfigInnerRep.
        /// </summary>
        public enum ParametrosComunicacao
        {
            SUCESSO = 0,
            ERRO_IP = 1,
            ERRO_CHAVE_COMUNICACAO = 2,
            ERRO_PORTA_COMUNICACAO = 3,
            ERRO_MASCARA_REDE = 4, 
            ERRO_GATEWAY = 5, 
            ERRO_CPF_RESPONSAVEL = 6, 
            ERRO_DNS = 7, 
            ERRO_CARACTER_INVALIDO_HOST_DNS = 8, 
            ERRO_CARACTER_INVALIDO_NOME_REP = 9, 
            ERRO_NOME_REP_FORMADO_NUMEROS = 10, 
            ERRO_NOME_REP = 11,
            ERRO_HOST = 12
        }
        /// <summary>
        /// Return codes of DefinirEmpregador. ERRO_CNPJ_CPF covers format, length and check-digit
        /// failures alike.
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
        public enum TipoEmpregadosEnum
        {
            EMPREGADOR_CNPJ = 1,
            EMPREGADOR_CPF = 2
        }
        /// <summary>
        /// Int constants for tipoIdentificador. Any other value returns ERRO_TIPO_IDENTIFICADOR.
        /// </summary>
        public struct TipoEmpregados
        {
            public const int EMPREGADOR_CNPJ = 1;
            public const int EMPREGADOR_CPF = 2;
        }
        public enum ConfigInnerRep
        {
            SUCESSO = 0,
            ERRO_LOCAL = 1,
            ERRO_SENHA_COMUNIC = 2,
            ERRO_SENHA_PENDRIVE = 3,
            ERRO_SENHA_BIO = 4,
            ERRO_FORMATO_CARTAO_BARRAS = 5,
            ERRO_CONVERSAO = 6, 
            ERRO_CARACTER_INVALIDO_LOCAL = 7,
            ERRO_FORMATO_CARTAO_PROX = 8,
            ERRO_FORMATO_CARTAO_VAZIO = 9,
            ERRO_FORMATO_CARTAO_BARRAS_VAZIO = 10,
            ERRO_FORMATO_CARTAO_PROX_VAZIO = 11,
            ERRO_NUMERO_DIGITOS_FIXOS_INVALIDO = 12,
            ERRO_TIPO_FORMATO_ERRADO = 13,
            // The advanced-settings checks report these with the ParametrosComunicacao codes, as
            // InnerRepPlus_V5 does.
            ERRO_IP = ParametrosComunicacao.ERRO_IP,
            ERRO_MASCARA_REDE = ParametrosComunicacao.ERRO_MASCARA_REDE,
            ERRO_GATEWAY = ParametrosComunicacao.ERRO_GATEWAY
        }
        /// <summary>
        /// Private states stored in _tipoComando. They choose the source that LerPis, LerResultado
        /// and LerQuantidade read, and -1 means that no command has run.
        /// </summary>
        private enum TipoComunicacao
        {
            ENVIO_INCLUSAO = 0,
            ENVIO_EXCLUSAO = 1,
            EMPREGADO_RB1 = 2,
            TEMPLATES_RB1 = 3,
            SOLICITAR_EMPREGADOS = 4,
            MANUTENCAO_TEMPLATES = 5
        }
        /// <summary>
        /// Return codes of the employee Incluir methods. Duplicate codes are checked only against
        /// entries already in the list.
        /// </summary>
        public enum InclusaoEmpregado
        {
            SUCESSO = 0,
            ERRO_NOME = 1,
            ERRO_PIS = 2,
            ERRO_CARTAO  = 3,
            ERRO_NOME_EXIBICAO = 4,
            ERRO_TECLADO = 5, 
            ERRO_SENHA = 6,
            ERRO_VERIFICA_BIO = 7,
            ERRO_PIS_REPETIDO = 8,
            ERRO_CARTAO_REPETIDO = 9,
            ERRO_LIMITE_EMPREGADOS = 10,
            ERRO_DE_CONVERSAO = 11,
            ERRO_CARTAO_PROX_REPETIDO = 12,
            ERRO_TECLADO_REPETIDO = 13,
            ERRO_CARTAO_PROX = 14,
            ERRO_CARACTER_INVALIDO_NOME = 15,
            ERRO_CARACTER_INVALIDO_NOME_EXIBICAO = 16
        }
        /// <summary>
        /// Return codes of the biometric Incluir methods, although those methods return
        /// ResultadoModeloBio.SUCESSO, which is also 0, on success.
        /// </summary>
        public enum InclusaoUsuarioListaBio
        {
            SUCESSO = 0,
            ERRO_PIS = 1,
            ERRO_TEMPLATE1 = 2,
            ERRO_PIS_REPETIDO = 3,
            ERRO_LIMITE_USUARIOS_10000 = 4,
            ERRO_MODELO_BIO_VALIDO = 5,
            ERRO_DE_CONVERSAO = 6,
            ERRO_LIMITE_USUARIOS_3000 = 7,
            ERRO_TEMPLATE2 = 8
        }

        /// <summary>
        /// Return codes of both Gerar methods. TEMPLATE_INCOMPATIVEL comes back before any file is
        /// deleted or written.
        /// </summary>
        public enum ResultadoGeracaoArquivoRB1
        {
            ERRO_GERACAO = 1,
            SUCESSO = 0,
            TEMPLATE_INCOMPATIVEL = 2
        }

        /// <summary>
        /// Return codes of both Importar methods. Failures while reading the type byte also come
        /// back as ERRO_GERACAO.
        /// </summary>
        public enum ResultadoImportacaoArquivoRB1
        {
            ARQUIVO_NAO_ENCONTRADO = 2,
            ERRO_GERACAO = 1,
            SUCESSO = 0,
            ERRO_CARACTER_INVALIDO_RAZAO_SOCIAL = 3,
            ERRO_CARACTER_INVALIDO_LOCAL = 4,
            ARQUIVO_TEMPLATES_INCOMPATIVEL = 5
        }
        /// <summary>
        /// Values passed to GerenciamentoBio by the four public biometric methods.
        /// </summary>
        public enum TipoProcessoBio
        {
            SEM_PROCESSO = 0,
            ENVIAR_USUARIO_BIO = 1,
            RECEBER_TEMPLATES_USUARIO_BIO = 2, 
            EXCLUIR_USUARIO_BIO = 3,
            RECEBER_LISTA_USUARIOS_BIO = 4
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
            BIO_TEMPLATE_INVALIDO = 22,
        }
        /// <summary>
        /// AGUARDANDO is the value every wait loop polls. Handlers replace it with SUCESSO or ERRO,
        /// and a wait that runs out of time is reported as ERRO.
        /// </summary>
        public enum ResultadoComunicacaoEnum
        {
            SUCESSO = 0,
            ERRO = 1,
            TIMEOUT = 2,
            REPOUSO = 3,
            AGUARDANDO = 4
        }

        public enum ResultadoArquivoTLM
        {
            SUCESSO = 0,
            ARQUIVO_NAO_ENCONTRADO = 1,
            INFORMAR_ARQUIVO_CFG = 2,
            ERRO_LER_ARQUIVO = 3,
        }

        /// <summary>
        /// Template text lengths that tell the families apart: 800 and 808 for the first family,
        /// 996 for LC and 512 for LM. All four differ, so the length alone identifies the family.
        /// </summary>
        public enum TamanhoTemplateString
        {
            FIM3030 = 800,
            FIM2030 = 808,
            CAMA = 996,
            LM = 512
        }

        /// <summary>
        /// Int mirror of ResultadoComunicacaoEnum with one extra code, 5, which the template
        /// handler returns on a data reception error.
        /// </summary>
        public struct ResultadoComunicacao
        {
            public const int SUCESSO = 0;
            public const int ERRO = 1;
            public const int TIMEOUT = 2;
            public const int REPOUSO = 3;
            public const int AGUARDANDO = 4; 
            public const int TEMPLATE_INCOMPATIVEL = 5;
        }

        /// <summary>
        /// DESCONHECIDO is 0xFF, which is 255, well away from the three family values 0 to 2.
        /// </summary>
        public struct TipoBiometria
        {
            public const int DESCONHECIDO = 0xFF;
            public const int LFD = 0;
            public const int LC = 1;
            public const int LM = 2;
        }


        public enum StatusImpressora
        {
            SEM_PAPEL = 0,
            COM_PAPEL = 1,
            NAO_INSTALADA  = 2,
            INDEFINIDO = 3
        }

        /// <summary>
        /// Values written by the status handler into _statusImpressora1 and _statusImpressora2.
        /// They differ from StatusImpressora, which the resets use.
        /// </summary>
        public enum StatusImpressoraRepPlus
        {
            SEM_PAPEL                       = 0,
            NAO_INSTALADA                   = 1,
            IMPRESSORA_ABERTA               = 2,
            PAPEL_ENROSCADO                 = 3,
            QUASE_SEM_PAPEL                 = 4,
            MUITO_POUCO_PAPEL               = 5,
            POUCO_PAPEL                     = 6,
            COM_PAPEL                       = 7,
            IMP_COM_PAPEL_METADE            = 8,
            IMP_COM_PAPEL_QUASE_VAZIO       = 9,
            IMP_COM_PAPEL_QUASE_CHEIO       = 10,
            PAPEL_SUFICIENTE                = 11,
            OCUPADO                         = 12,
            INDEFINIDO                      = 13,
        }
    }
}
