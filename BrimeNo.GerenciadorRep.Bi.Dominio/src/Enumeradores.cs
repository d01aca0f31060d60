namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// State of a notification to the user. The SDK classes and the domain spell the same two
    /// outcomes differently, so each outcome carries every name.
    /// </summary>
    public enum EnumEstadoNotificacaoParaUsuario
    {
        SUCESSO = 1,
        PROCESSO_REALIZADO_SUCESSO = SUCESSO,
        NOTIFICAR_OK = SUCESSO,
        comSucesso = SUCESSO,
        ERRO = 2,
        PROCESSO_COM_FALHA = ERRO,
        NOTIFICAR_ERRO = ERRO,
        semSucesso = ERRO,
        INICIO = 3,
        MENSAGEM = 4
    }

    /// <summary>
    /// How a process ended. FALHA, ERRO and finalizadoComFalha are one value, as are SUCESSO and
    /// finalizadoComSucesso.
    /// </summary>
    public enum EnumEstadoResultadoFinalProcesso
    {
        SUCESSO = 1,
        finalizadoComSucesso = SUCESSO,
        FALHA = 2,
        ERRO = FALHA,
        finalizadoComFalha = FALHA,
        TIMED_OUT = 3,
        ERRO_COMUNICACAO = 4,
        ERRO_NA_RECEPCAO_DE_DADOS = 5,
        NAO_EXISTE_USUARIOS_NO_REP = 6,
        TEMPLATE_INCOMPATIVEL = 7
    }

    public enum EnumEstadoNotificacaoParaConexao
    {
        comSucesso,
        semSucesso
    }

    public enum ProcessoTemplates
    {
        NENHUM_PROCESSO = 0,
        SEM_PROCESSO = NENHUM_PROCESSO,
        ENVIA_USUARIO_BIO = 1,
        ENVIAR_USUARIO_BIO = ENVIA_USUARIO_BIO,
        RECEBE_TEMPLATES_USUARIO_BIO = 2,
        RECEBER_TEMPLATES_USUARIO_BIO = RECEBE_TEMPLATES_USUARIO_BIO,
        EXCLUI_USUARIO_BIO = 3,
        EXCLUIR_USUARIO_BIO = EXCLUI_USUARIO_BIO,
        RECEBE_LISTA_USUARIOS_BIO = 4,
        RECEBER_LISTA_USUARIOS_BIO = RECEBE_LISTA_USUARIOS_BIO
    }

    /// <summary>
    /// AFD record types (Portaria 1510 codes).
    /// </summary>
    public enum TiposRegistrosAfd
    {
        Empresa = 2,
        Marcacao = 3,
        AjusteRelogio = 4,
        Usuario = 5,
        EventoSensivel = 6
    }

    /// <summary>
    /// Groups of the configuration replies of the older clock (GerenciadorConfigGerais).
    /// </summary>
    public enum EnumGrupos : byte
    {
        grpAplicacao = 0x03,
        grpCartao = 0x04,
        grpBio = 19
    }

    public enum EnumCmds : byte
    {
        cmdACK = 0x00
    }

    /// <summary>
    /// Acknowledgement codes in byte 2 of a configuration reply, one per step.
    /// </summary>
    public enum EnumACK : byte
    {
        ack1Com = 1,
        ack2Usuario = 2,
        ack3Tipo = 3,
        ack4Hora = 4
    }

    /// <summary>
    /// Result codes of the biometric module; the same codes as InnerRepSdk.RespostaBio.
    /// </summary>
    public enum EnumRetornoBio : byte
    {
        rbErroCmunicacao = 0,
        rbComSucesso = 1,
        rbFalhaComando = 2,
        rbNaoModoMaster = 3,
        rbUsuarioJaCadastrado = 4,
        rbUsuarioNaoCadastrado = 5,
        rbBaseCheia = 6,
        rbTimeOutCmmunicacao = 7,
        rbJaExecutando = 8,
        rbParametroInvalido = 9,
        rbTemplateInvalido = 22
    }
}
