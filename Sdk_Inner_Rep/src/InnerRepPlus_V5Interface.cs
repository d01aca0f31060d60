/*
 * Declares the dual COM interface for the Inner Rep Plus V5 SDK class. Its members mostly mirror
 * InnerRepPlusInterface, but employees are keyed by cpf instead of pis, and employee-list names
 * use Funcionarios in place of Empregados. It keeps only the RB2 file members and drops the
 * collected-register header and trailer readers. It adds time-zone members. Readers are again
 * parameterless and mostly string-returning, so state between a request and its reads lives in the
 * implementing object.
 */
using System.Runtime.InteropServices;
namespace Sdk_Inner_Rep
{
    /// <summary>
    /// This Guid sets the V5 interface apart from the Plus one for COM clients, although many
    /// member names and signatures are identical.
    /// </summary>
    [Guid("0F2A9828-CCA2-4BC7-981F-35614531C6CB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InnerRepPlus_V5Interface
    {
        /// <summary>
        /// Same signature as in InnerRepPlusInterface, including the desativarPing default that is
        /// compiled into callers omitting it.
        /// </summary>
        int DefinirParametrosComunicacao(string cpfResponsavel, string ipAddress, string chaveComunicacao, int desativarPing = 0);
        int DefinirPortaComunicacao(int porta);
        int DefinirEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
        /// <summary>
        /// The record key is cpf here, where InnerRepPlusInterface uses pis; duplaVerificacao
        /// defaults to false at callers that omit it.
        /// </summary>
        int IncluirFuncionariosLista(string nome, string cpf, string cartao, string cartaoProx, string teclado, string nomeExibicao, string senha, bool verificaBiometria, bool duplaVerificacao = false);
        /// <summary>
        /// Exclusion entries take only the cpf key.
        /// </summary>
        int IncluirCpfFuncionarioListaExclusao(string cpf);
        void InicializarListaFuncionarios();
        void InicializarListaCpfFuncionariosExclusao();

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
        int EnviarListaIndividualFuncionarios();
        int EnviarListaCompletaFuncionarios();
        int EnviarListaExclusaoFuncionarios();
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

        void InicializarListaBio();
        int IncluirFuncionarioListaBio(string cpf, string template);
        int IncluirCpfFuncionarioListaBio(string cpf);
        int LerQtdeListaBio();
        int LerPosicaoListaBio(int posicaoLista);
        /// <summary>
        /// In this interface LerCPF sits with the biometric-list readers, taking the place of
        /// LerPis in InnerRepPlusInterface, while the employer's CPF is read through
        /// LerCPFEmpregador.
        /// </summary>
        string LerCPF();
        string LerTemplate();
        int LerResultadoBiometria();
        int EnviarListaBioFuncionarios();
        int EnviarListaBioExclusao();
        int SolicitarListaBioFuncionarios();
        int SolicitarTemplatesListaBio();
        int SolicitarStatusPapel();
        int LerStatusPapel();

        int DefinirModeloRede(int modeloRede);
        int DefinirRepIniciaConexao(int portaServidor, int tempoEspera);


        int LerResultado(int index);
        int LerQuantidade();
        int LerStatus();

        int SolicitarListaFuncionarios();
        int LerPosicaoFuncionario(int index);
        int LerQtdeFuncionarios();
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
        /// <summary>
        /// Named LerCPFEmpregador because LerCPF is already the biometric-list reader here; in
        /// InnerRepPlusInterface the employer CPF reader is LerCPF.
        /// </summary>
        string LerCPFEmpregador();
        string LerCEI();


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
        /// Only the RB2 generate and import members exist in this interface; both take serial
        /// number, path and an int file type.
        /// </summary>
        int GerarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
        int ImportarArquivoRB2(string numSerie, string caminho, int tipoArquivo);
        int DefinirLocal(string local);

        /// <summary>
        /// RB2 counterparts of the RB1 position and count members in InnerRepPlusInterface.
        /// </summary>
        int DefinirPosicaoLeituraListaFuncionariosRB2(int posicaoLista);
        int LerQtdeFuncionariosRB2();
        int LerQtdeTemplatesRB2();

        int SolicitarChavePublica();
        string LerChavePublica();

        int SolicitarRelogio();
        string LerRelogio();

        string LerHostDNS();
        string LerDNS();
        string LerHostHabilitado();
        string LerNomeRep();
        string LerTemplate2();
        int IncluirFuncionarioListaBioDuasDigitais(string cpf, string template1, string template2);
        int IncluirFuncionarioListaBioLC(string cpf, string template1);
        int IncluirFuncionarioListaBioLCDuasDigitais(string cpf, string template1, string template2);
        int IncluirFuncionarioListaBioLM(string cpf, string template1);
        int IncluirFuncionarioListaBioLMDuasDigitais(string cpf, string template1, string template2);

        int DefinirConfiguracoesAvancadasComDNS(bool repClient, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera, bool HostHabilitado, string hostDNS, string DNS, string nomeRep);
        /// <summary>
        /// Takes the same six int arguments as DefinirAjusteBiometricoNitgen in
        /// InnerRepPlusInterface under a different name.
        /// </summary>
        int DefinirAjusteBiometricoLFD(int captura, int filtro, int identificacao, int verificacao, int timeOut, int LFD);
        int DefinirAjusteBiometricoLC(int identificacao, int timeOut, bool dedoduplicado);
        int DefinirAjusteBiometricoLM(int identificacao, int verificacao, int timeOut, bool dedoduplicado, int advancedMatchine, int filtro, int FFD);
        int EnviarAjusteBiometrico();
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
        /// Takes the time zone as a single int argument named utc and returns an int status.
        /// </summary>
        int EnviarFusoHorario(int utc);
        /// <summary>
        /// Unlike most readers in this interface, this returns the value as an int rather than a
        /// string.
        /// </summary>
        int LerFusoHorario();
        int SolicitarFusoHorario();
    }
}
