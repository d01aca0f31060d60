/*
 * Declares the dual COM interface for the Inner Rep SDK class. COM clients can reach it through
 * IDispatch or the vtable, and .NET code can call it directly. Member names fall into families:
 * Define, Configura and Inclui setters; Envia senders; Solicita or Leitura requests; and Le
 * readers. Most readers take no argument and return a string, so any position or result they
 * report must be held inside the implementing object between calls. Apart from those readers and
 * the three void methods, every member returns an int.
 */
using System.Runtime.InteropServices;
namespace Sdk_Inner_Rep
{
    /// <summary>
    /// The Guid fixes the interface identifier that registered COM clients bind to; changing it
    /// makes this a different interface to them.
    /// </summary>
    [Guid("0095E40B-8274-4D73-AA46-8913A596C108")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface InnerRepInterface
    {
        /// <summary>
        /// The desativarPing default is compiled into each C# call site that omits it, so changing
        /// it here reaches only callers rebuilt afterwards.
        /// </summary>
        int DefineParametrosComunicacao(string ipAddress, string chaveComunicacao, int desativarPing = 0);
        int DefinePortaComunicacao(int porta);
        int ConfiguraEmpregador(string razaoSocial, string cnpj_cpf, string cei, int tipoIdentificador);
        /// <summary>
        /// Unlike the Plus interfaces, keyboard marking is a bool here and each entry has a single
        /// card field.
        /// </summary>
        int IncluiEmpregadoLista(string nome, string pis, string cartao, string nomeExibicao, bool podeMarcarPeloTeclado, string senha, bool verificaBiometria);
        void LimpaListaEmpregados();

        int ConfiguraInnerRep(string local, string senhaComunic, string senhaRelogio, string senhaBio, string formatoCartao);
        int ConfiguraInnerRepClient(bool repClient, bool portaVariavel, string ipServidor, int portaServidor, string mask, string gateway, int intervaloConexao, int tempoespera);
        int ConfiguraHorarioVerao(int iniDia, int iniMes, int iniAno, int iniHora, int iniMinuto, int fimDia, int fimMes, int fimAno, int fimHora, int fimMinuto);
        int ConfiguraHorarioVeraoSemMinutos(int iniDia, int iniMes, int iniAno, int fimDia, int fimMes, int fimAno);
        int EnviaRelogio();
        int EnviaConfiguracoesGerais();
        int EnviaConfiguracoes();
        int EnviaConfiguracoesRepClient();

        int LeituraTamanhoListaEmpregados();
        int SolicitaRegistroDoNsr(int nsrSolicitado);
        int RecebeStatusLeitura();
        int RecebeResultadoLeitura();
        void FinalizaLeitura();
        string LeLinhaDoRegistro();
        string LeNumeroDoUltimoNsrDoInnerRep();
        string LeNumeroSerialDoInnerRep();
        string LeMaiorDataEntreOsRegistroLidos();
        string LeMenorDataEntreOsRegistroLidos();
        string LeUltimaEmpresaLida();
        string CabecalhoCorrespondenteAosRegistrosColetados();
        string TrailerCorrespondenteAosRegistrosColetados();

        int DefineModeloBio(int modeloBioDefinido);
        void LimpaListaBio();
        int IncluiUsuarioListaBio(string idBiometria, string template1, string template2);
        int IncluiIdUsuarioNaListaBio(string idBiometria);
        int LeituraTamanhoListaBio();
        int DefinePosicaoLeituraListaBio(int posicaoLista);
        string LeIdBiometria();
        string LeTemplate1();
        string LeTemplate2();
        int LeResultadoId();
        int GerenciamentoBio(int processoBio);

        int SolicitaStatusPapel();
        int LeStatusImpressora1();
        int LeStatusImpressora2();
        int DefineModeloRede(int modeloRede);
        int DefineRepIniciaConexao(int portaServidor, int tempoEspera);

        int SolicitarDadosEmpregados();
        /// <summary>
        /// This is the one employee reader in this interface that takes an index; the parameterless
        /// Le readers after it take no position argument.
        /// </summary>
        int LeDadosEmpregados(int index);
        int EnviaRelogioComIncremento(int incremento);
        int QuantidadeEmpregadosNoRep();
        string LeNome();
        string LeNomeExibicao();
        string LePis();
        string LeSenha();
        string LeVerificarBiometria();
        string LeCartao();

        int SolicitarDadosEmpregador();
        string LeRazaoSocial();
        string LeLocal();
        string LeIdentificador();
        string LeCNPJ();
        string LeCPF();
        string LeCEI();

        int SolicitaRelogio();
        string LeRelogio();

        int DefinirTempoEsperaConexao(int tempoEspera);
        int DefinirArquivoTLM(string caminhoArquivoTLM);
        int EnviarArquivoTLM();
    }
}
