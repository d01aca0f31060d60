namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Estrutura que contém o tamanho dos templates
    /// por tipo de leitor biométrico (este valor leva em consideração o tamanho dos CPT)
    /// </summary>
    public struct TemplatesBIO
    {
        //3030
        public const int LIMITE_USU_FIM_3030 = 100;

        //2030
        public const int LIMITE_USU_FIM_2030 = 4000;

        //5060 antigo
        public const int LIMITE_USU_FIM_5360 = 1000;

        //5060 novo
        public const int LIMITE_USU_FIM_5060 = 5000;

        //Limite Informado no REP PLUS V1
        public const int LIMITE_USU_FIM_REP_PLUS_V1 = 4000;

        //Limite Informado no REP PLUS V2 
        public const int LIMITE_USU_FIM_REP_PLUS_V2 = 10000;

        //4000 e outros em CAMA
        public const int LIMITE_USU_CAMA = 3000;

        /// <summary>
        /// Some reader codes share a value: FIM_5360 equals CAMA (4) and FIM_5060 equals Sagem (5),
        /// so a switch on these codes cannot hold both names of a pair as separate cases.
        /// </summary>
        public const int FIM_3030 = 1;
        public const int FIM_2030 = 2;
        public const int FIM_ANSY = 3;
        public const int CAMA = 4;
        public const int Sagem = 5;
        public const int FIM_NAO_RECONHECIDA = 0;
        public const int FIM_5360 = 4;
        public const int FIM_5060 = 5;
        /// <summary>
        /// Firmware generation codes for the reader, separate from the VersaoFW values.
        /// </summary>
        public const int VERSAO_FW_1 = 1;
        public const int VERSAO_FW_2 = 2;
    }

    /// <summary>
    /// Estrutura que contém o tamanho das mensagens da comunicação via TCP/IP
    /// </summary>
    public struct TamanhoMsgConst
    {
        public const ushort MSG_ACK = 2;
        public const ushort MSG_BUFFER_CFG_TLM = 14;
        public const ushort MSG_AUTENTICACAO = 18;
        public const ushort MSG_CONFIG_GERAL = 127;
        public const ushort MSG_LST_CARTOES = 208;
        public const ushort MSG_LST_FAIXA_HORARIOS = 520;
        public const ushort MSG_LST_TIPO_HORARIOS = 264;
        public const ushort MSG_LST_USUARIOS = 278;
        public const ushort MSG_CONFIG_BIO = 7;

        public const ushort MSG_SOLICIT_INFO_BIO = 4;
        public const ushort MSG_SOLICIT_PACOTE_USUARIOS_BIO = 4;
        public const ushort MSG_SOLICIT_PACOTE_USUARIOS_BIO_1_4K = 4;
        public const ushort MSG_SOLICIT_EXCLUSAO_USUARIO_BIO = 13;
        public const ushort MSG_SOLICIT_EXCLUSAO_USUARIO_BIO_1_4K = 14;

        public const ushort MSG_SOLICIT_USUARIO_BIO = 13;
        public const ushort MSG_SOLICIT_USUARIO_BIO_1_4K = 14;

        public const ushort MSG_SOLICIT_INCLUSAO_USUARIO_BIO = 830;
        /// <summary>
        /// This 847 matches the REP Plus _Versao_1_1 inclusion size and not the plain 1/4K size of
        /// 475 used there.
        /// </summary>
        public const ushort MSG_SOLICIT_INCLUSAO_USUARIO_BIO_1_4K = 847;

        public const ushort MSG_SOLICIT_INFO_CONFIG = 3;
        public const ushort MSG_SOLICIT_RECUPERAR_TODAS_MARCACOES = 2;
        public const ushort MSG_SOLICIT_BILHETE_REP = 6;
        public const ushort MSG_ENVIAR_TIPO_EQUIPAMENTO = 3;
        public const ushort DUMMY_BYTES_SYZE = 0;

        //Criptografia
        public const ushort MSG_SOLICIT_CHAVE_PUBLICA = 2;
        public const ushort MSG_ENVIO_RSA_CHAVE_PUBLICA = 133;
    }

    /// <summary>
    /// Estrutura que contém a versão do firmware do REP Plus
    /// </summary>
    public struct VersaoFW
    {
        /// <summary>
        /// V3_TESTE is 0 and INNER_373 is 1, so neither one overlaps the numbered versions 2 to 5.
        /// </summary>
        public const int V3_TESTE = 0;
        public const int V2 = 2;
        public const int V3 = 3;
        public const int V4 = 4;
        public const int V5 = 5;
        public const int INNER_373 = 1;
    }

    /// <summary>
    /// Estrutura que contém a menor versão e o release do REP Plus
    /// </summary>
    public struct VersaoFWBaixo
    {
        /// <summary>
        /// These are minimum release numbers that go with a major firmware version, for example
        /// V3_26 as the lowest release accepted for V3.
        /// </summary>
        public const int V2_24 = 24;
        public const int V3_26 = 26;

        public const int V3_47 = 47;
        /// <summary>
        /// Holds 3, which is smaller than the other V3 releases listed, so compare it together with
        /// its major version.
        /// </summary>
        public const int V3_03 = 3;
    }

    /// <summary>
    /// Estrutura que contém o tipo de um usuário
    /// </summary>
    public struct TipoUsuario
    {
        public const byte NORMAL = 0x00;
        public const byte MASTER = 0x01;
    }

    /// <summary>
    /// Estrutura que contém o tipo de operacao para uma pre marcacao
    /// </summary>
    public struct TipoOperacao
    {
        /// <summary>
        /// Operations are sent as single ASCII letters, 'I' being 0x49, 'A' 0x41 and 'E' 0x45.
        /// </summary>
        public const byte INCLUSAO = ((byte)'I');
        public const byte ALTERACAO = ((byte)'A');
        public const byte EXCLUSAO = ((byte)'E');
    }

    public struct TempoEspera
    {
        /// <summary>
        /// Milliseconds in one second; the default wait works out to 5 × 1000 = 5000 ms.
        /// </summary>
        public const int SEGUNDOS = 1000;
        public const int ESPERA_PADRAO_S = 5;
        public const int ESPERA_PADRAO_MS = TempoEspera.ESPERA_PADRAO_S * TempoEspera.SEGUNDOS;
    }

    public struct TipoEmpregadorConst
    {
        /// <summary>
        /// Employer document type codes on the wire, where 1 is CNPJ and 2 is CPF.
        /// </summary>
        public const byte CNPJ = 1;
        public const byte CPF = 2;
    }
}
