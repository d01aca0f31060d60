/*
 * Declares the dual COM interface for the Inner Rep Plus SDK class, a larger counterpart of
 * InnerRepInterface that uses Definir, Incluir, Enviar, Solicitar and Ler prefixes. Employees are
 * keyed by pis in the include list and also in the separate exclusion and biometric lists. Beyond
 * InnerRepInterface it adds card-format, DNS, biometric-tuning, RB1/RB2 file, public-key and
 * special bar-code members. Most readers take no argument and return strings, including numeric
 * settings such as ports, timeouts and digit counts, so callers must parse those values
 * themselves.
 */
using System.Runtime.InteropServices;
namespace Sdk_Inner_Rep
{
    /// <summary>
    /// This Guid differs from those of the other two interfaces, so COM clients see three unrelated
    /// interfaces even where member names match.
    /// </summary>
    [Guid("1287E41C-9673-8D92-BB32-3827938DF235")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InnerRepPlusInterface
    {
        /// <summary>
        /// Compared with DefineParametrosComunicacao in InnerRepInterface, this adds a leading
        /// cpfResponsavel. The desativarPing default is compiled into callers that omit it.
        /// </summary>
        int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing = 0);
        int DefinirPortaComunicacao(int porta);
        int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
        /// <summary>
        /// Cards are split into bar-code and proximity strings, and keyboard marking is a string
        /// rather than a bool. duplaVerificacao defaults to false at callers that omit it.
        /// </summary>
        int IncluirEmpregadosLista(string nome, string pis, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao = false);
        /// <summary>
        /// Exclusion entries take only a pis, unlike the full record that IncluirEmpregadosLista
        /// takes.
        /// </summary>
        int IncluirPisEmpregadoListaExclusao(string pis);
        /// <summary>
        /// Both list initialisers return void, so callers get no status from them.
        /// </summary>
        void InicializarListaEmpregados();
        void InicializarListaPisEmpregadosExclusao();

        int DefinirSenhas(string senhaComunic, string senhaPendrive, string senhaBio);
        int DefinirFormatoCartao(string formatoCartaoBarras, int numDigitosFixos, string formatoCartaoProx);
        int DefinirConfiguracoesAvancadas(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera);
        int DefinirHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto);
        int DefinirHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno);
        int EnviarRelogio();
        int EnviarHorarioVerao();
        int EnviarSenhas();
        int EnviarFormatoCartao();
        int EnviarEmpregador();
        int EnviarConfiguracoesGerais();
        int EnviarListaIndividualEmpregados();
        int EnviarListaCompletaEmpregados();
        int EnviarListaExclusaoEmpregados();
        int EnviarConfiguracoesAvancadas();
        int LerTamanhoLista();
        int SolicitarRegistroNsr(int nsrSolicitado);
        int LerStatusColeta();
        int LerResultadoColeta();
        void FinalizarLeitura();

        string LerRegistroLinha();
        string LerNumUltimoNsr();
        string LerNumSerieRep();
        string LerMaiorDataEntreRegistroLidos();
        string LerMenorDataEntreRegistroLidos();
        string LerUltimaEmpresa();
        string LerCabecalhoRegistrosColetados();
        string LerTrailerRegistrosColetados();

        void InicializarListaBio();
        /// <summary>
        /// Takes a single template. The DuasDigitais, LC and LM variants further down take one or
        /// two templates for the same pis key.
        /// </summary>
        int IncluirEmpregadoListaBio(string pis, string template);
        int IncluirPisEmpregadoListaBio(string pis);
        int LerQtdeListaBio();
        int LerPosicaoListaBio(int posicaoLista);
        string LerPis();
        string LerTemplate();
        int LerResultadoBiometria();
        int EnviarListaBioEmpregados();
        int EnviarListaBioExclusao();
        int SolicitarListaBioEmpregados();
        int SolicitarTemplatesListaBio();
        int SolicitarStatusPapel();
        int LerStatusPapel();

        int DefinirModeloRede(int modeloRede);
        int DefinirRepIniciaConexao(int portaServidor, int tempoEspera);


        /// <summary>
        /// LerResultado, LerPosicaoEmpregado and LerPosicaoListaBio are the readers here that take
        /// a position argument; the other readers take none.
        /// </summary>
        int LerResultado(int index);
        int LerQuantidade();
        int LerStatus();

        int SolicitarListaEmpregados();
        int LerPosicaoEmpregado(int index);
        int LerQtdeEmpregados();
        string LerNome();
        string LerNomeExibicao();
        string LerSenha();
        string LerVerificarBiometria();
        string LerDuplaVerificacao();
        string LerCartaoBarras();
        string LerCartaoProx();
        string LerTeclado();

        int SolicitarDadosEmpregador();
        string LerRazaoSocial();
        string LerLocal();
        string LerIdentificador();
        string LerCNPJ();
        string LerCPF();
        string LerCEI();

        /// <summary>
        /// The readers that follow return every setting group as strings, passwords and ports
        /// included.
        /// </summary>
        int SolicitarConfiguracoesRep();

        string LerInicioHorarioVerao();
        string LerFimHorarioVerao();
        string LerFormatoCartaoBarras();
        string LerNumDigitosFixos();
        string LerFormatoCartaoProx();
        string LerGatewayRep();
        string LerMascaraRede();
        string LerPorta();
        string LerPortaServidorRep();
        string LerRepIniciaConexao();
        string LerSenhaComunicacao();
        string LerSenhaBiometria();
        string LerSenhaPendrive();
        string LerTempoConexaoEspera();
        string LerIpServidor();
        string LerIntervaloConexao();
        string LerChaveComunicacao();

        int EnviarRelogioComIncremento(int incremento);

        /// <summary>
        /// The RB1 and RB2 generate and import members all share one signature: serial number, path
        /// and an int file type.
        /// </summary>
        int GerarArquivoRB1(string numSerie, string caminho, int tipoArquivo);
        int GerarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
        int ImportarArquivoRB1(string numSerie, string caminho, int tipoArquivo);
        int ImportarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
        int DefinirLocal(string local);

        int DefinirPosicaoLeituraListaEmpregadosRB1(int posicaoLista);
        int LerQtdeEmpregadosRB1();
        int LerQtdeTemplatesRB1();

        int SolicitarChavePublica();
        string LerChavePublica();

        int SolicitarRelogio();
        string LerRelogio();

        string LerHostDNS();
        string LerDNS();
        string LerHostHabilitado();
        string LerNomeRep();
        string LerTemplate2();
        int IncluirEmpregadoListaBioDuasDigitais(string pis, string template1, string template2);
        int IncluirEmpregadoListaBioLC(string pis, string template1);
        int IncluirEmpregadoListaBioLCDuasDigitais(string pis, string template1, string template2);
        int IncluirEmpregadoListaBioLM(string pis, string template1);
        int IncluirEmpregadoListaBioLMDuasDigitais(string pis, string template1, string template2);

        /// <summary>
        /// Unlike DefinirConfiguracoesAvancadas, this variant has no portaVariavel argument and
        /// adds host-enabled, host, DNS and device-name settings.
        /// </summary>
        int DefinirConfiguracoesAvancadasComDNS(bool repClient, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera, bool HostHabilitado, string hostDNS, string DNS, string nomeRep);
        /// <summary>
        /// The three tuning setters take different argument sets, and their values come back
        /// through the string readers from LerCapturaAdaptativa to LerNivelFFD.
        /// </summary>
        int DefinirAjusteBiometricoNitgen(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD);
        int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado);
        int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD);
        int EnviarAjusteBiometrico();
        /// <summary>
        /// Takes a host string in place of an IP address and, unlike DefinirParametrosComunicacao,
        /// has no desativarPing argument.
        /// </summary>
        int DefinirParametrosComunicacaoHost(string cpfResponsavel, string host, string chaveComunicacao);
        string LerCapturaAdaptativa();
        string LerFiltroDigitalLatente();
        string LerNivelSegIdentificacao();
        string LerTimeOutCaptura();
        string LerNivelSegVerificacao();
        string LerNivelLFD();
        string LerNivelSegIdentificacaoLC();
        string LerTimeOutCapturaLC();
        string LerDedoDuplicado();
        string LerNivelSegIdentificacaoLM();
        string LerNivelSegVerificacaoLM();
        string LerTimeOutCapturaLM();
        string LerDedoDuplicadoLM();
        string LerAdvancedMatchine();
        string LerNivelFFD();

        int SolicitarInformacoesRep();
        string LerVersaoFirmware();
        string LerModeloBiometrico();

        string LerStatusRep();

        int DefinirTempoEsperaConexao(int tempoEspera);
        int DefinirArquivoTLM(string caminhoArquivoTLM);
        int EnviarArquivoTLM();

        /// <summary>
        /// The three special bar-code slots share one signature, and each slot has its own format,
        /// digit and card-type readers below.
        /// </summary>
        int DefinirBarrasEspecial1(string formatoCartao, int numDigitos, int tipoCartao);
        int DefinirBarrasEspecial2(string formatoCartao, int numDigitos, int tipoCartao);
        int DefinirBarrasEspecial3(string formatoCartao, int numDigitos, int tipoCartao);

        string LerFormatoEspecial1();
        string LerFormatoEspecial2();
        string LerFormatoEspecial3();
        string LerDigitosEspecial1();
        string LerDigitosEspecial2();
        string LerDigitosEspecial3();
        string LerTipoCartaoEspecial1();
        string LerTipoCartaoEspecial2();
        string LerTipoCartaoEspecial3();

        /// <summary>
        /// Returns void, so callers get no status showing whether the setting was applied.
        /// </summary>
        void FormatarPis12Digitos(bool Formatar);
    }
}
