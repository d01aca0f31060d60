/*
 * Holds fixed message lengths as ushort constants in three sets, one per device or firmware
 * family, plus int device-type codes and a struct carrying a biometric user id as a string.
 * Callers pick a length by qualifying a constant name with one of these structs, so the struct
 * chosen, not the name, decides how many bytes are expected. Being const, each value is copied
 * into calling code at compile time, so changing one needs dependent assemblies rebuilt.
 */
namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Estrutura que contém o tamanho das mensagens da comunicação via TCP/IP recebidas pelo REP
    /// </summary>
    public struct TamanhoMsgConstRep
    {
        /// <summary>
        /// Several requests in this set share the length 2, so a length alone cannot tell which
        /// message arrived.
        /// </summary>
        public const ushort MSG_SOLICIT_RELOGIO = 2;
        public const ushort MSG_CONFIG_GERAL = 38;
        public const ushort MSG_CONFIG_REP_CLIENT = 18;
        /// <summary>
        /// This set gives 848 bytes for this name while TamanhoMsgConstRepRepPlus gives 810, so
        /// swapping the struct changes how many bytes are handled.
        /// </summary>
        public const ushort MSG_CONFIG_EMPREGADOS = 848;
        public const ushort MSG_CONFIG_EMPRESA = 266;
        public const ushort MSG_LOG_EMPREGADOS = 834;


        public const ushort MSG_POS_PIS = 808;
        public const ushort MSG_SOLICIT_DADOS_EMPREGADOS = 4;
        public const ushort MSG_OPERACAO_ATOMICA = 3;
        public const ushort MSG_SOLICIT_DADOS_EMPRESA = 2;
        public const ushort MSG_SOLICIT_ULTIMO_NSR = 2;
        public const ushort MSG_SOLICIT_STATUS_PAPEL = 2;
        public const ushort MSG_SOLICIT_DADOS_AFD = 6;
        /// <summary>
        /// Zero, so adding it to any length leaves the length unchanged.
        /// </summary>
        public const ushort DUMMY_BYTES_SYZE = 0;

    }

    /// <summary>
    /// Estrutura que contém o tamanho das mensagens
    /// da comunicação via TCP/IP recebidas pelo REP Plus
    /// </summary>
    public struct TamanhoMsgConstRepPlus
	{
		/// <summary>
		/// Most names here also appear in TamanhoMsgConst with equal values, but not all of them,
		/// so the struct a caller names matters.
		/// </summary>
		public const ushort MSG_ACK = 2;
		public const ushort MSG_BUFFER_CFG_TLM = 14;
        public const ushort MSG_AUTENTICACAO = 18;
		public const ushort MSG_CONFIG_GERAL = 127;
		public const ushort MSG_LST_CARTOES = 208;
		public const ushort MSG_LST_FAIXA_HORARIOS = 520;
		public const ushort MSG_LST_TIPO_HORARIOS = 264;
		public const ushort MSG_LST_USUARIOS = 278;
		public const ushort MSG_CONFIG_BIO = 7;
        public const ushort MSG_CONFIG_BIO_CAMA = 6;
        /// <summary>
        /// The biometric configuration lengths are 6 for _CAMA, 7 for the base and 9 for _V3, so
        /// picking the wrong one is off by one to three bytes.
        /// </summary>
        public const ushort MSG_CONFIG_BIO_V3 = 9;

		public const ushort MSG_SOLICIT_INFO_BIO = 4;
		public const ushort MSG_SOLICIT_PACOTE_USUARIOS_BIO = 4;
        public const ushort MSG_SOLICIT_PACOTE_USUARIOS_BIO_1_4K = 4;
		public const ushort MSG_SOLICIT_EXCLUSAO_USUARIO_BIO = 13;
        /// <summary>
        /// Each _1_4K request here is one byte longer than its base form, 14 against 13.
        /// </summary>
        public const ushort MSG_SOLICIT_EXCLUSAO_USUARIO_BIO_1_4K = 14;

		public const ushort MSG_SOLICIT_USUARIO_BIO = 13;
        public const ushort MSG_SOLICIT_USUARIO_BIO_1_4K = 14;

		public const ushort MSG_SOLICIT_INCLUSAO_USUARIO_BIO = 830;
        /// <summary>
        /// Inclusion lengths vary by variant, from 475 here to 879 for _V3; TamanhoMsgConst gives
        /// 847 under this same name, the value of the _Versao_1_1 field below.
        /// </summary>
        public const ushort MSG_SOLICIT_INCLUSAO_USUARIO_BIO_1_4K = 475;
        public const ushort MSG_SOLICIT_INCLUSAO_USUARIO_BIO_1_4K_CAMA = 573;
        public const ushort MSG_SOLICIT_INCLUSAO_USUARIO_BIO_1_4K_V3 = 879;
        public const ushort MSG_SOLICIT_INCLUSAO_USUARIO_BIO_1_4K_Versao_1_1 = 847;

		public const ushort MSG_SOLICIT_INFO_CONFIG = 3;
		public const ushort MSG_SOLICIT_RECUPERAR_TODAS_MARCACOES = 2;
		public const ushort MSG_SOLICIT_BILHETE_REP = 6;
		public const ushort MSG_ENVIAR_TIPO_EQUIPAMENTO = 3;
        public const ushort DUMMY_BYTES_SYZE = 0;

        public const ushort MSG_SOLICIT_CHAVE_PUBLICA = 2;

        public const ushort MSG_SOLICIT_RELOGIO = 2;

        public const ushort MSG_SOLICIT_INFO_MRP_CONFIG = 2;
        public const ushort MSG_SOLICITA_CONFIG_MAC = 2;
        public const ushort MSG_SOLICITA_CONFIG_VERSAO_PROX = 2;
        public const ushort MSG_SOLICITA_CONFIG_MODELO_REP = 2;
    }
    /// <summary>
    /// Estrutura que contém o tamanho das mensagens enviadas
    /// para o REP Plus que tem o versão de sistema maior-igual a 0.130 e
    /// o release maior-igual a 17
    /// </summary>
    public struct TamanhoMsgConstRepRepPlus
    {
        /// <summary>
        /// Same-named messages can differ from TamanhoMsgConstRep, 56 against 38 here, while
        /// company, log and PIS-position sizes (266, 834, 808) are equal.
        /// </summary>
        public const ushort MSG_CONFIG_GERAL = 56;
        public const ushort MSG_CONFIG_GERAL_HORARIO_VERAO = 12;
        public const ushort MSG_CONFIG_GERAL_SENHAS = 11;
        public const ushort MSG_CONFIG_GERAL_FORMATO_CARTAO = 37;

        public const ushort MSG_CONFIG_REP_CLIENT = 18;
        public const ushort MSG_CONFIG_EMPREGADOS = 810;
        /// <summary>
        /// The exclusion form is 604 bytes, 206 fewer than the 810-byte employee configuration.
        /// </summary>
        public const ushort MSG_CONFIG_EMPREGADOS_EXCLUSAO = 604;
        public const ushort MSG_EXECUCAO_INCLUSAO_EMPREGADOS = 4;
        public const ushort MSG_EXECUCAO_SINCRONIZACAO_EMPREGADOS = 4;
        public const ushort MSG_CONFIG_EMPRESA = 266;
        /// <summary>
        /// One byte longer than MSG_CONFIG_EMPRESA, 267 against 266.
        /// </summary>
        public const ushort MSG_CONFIG_EMPRESA_V5 = 267;
        public const ushort MSG_LOG_EMPREGADOS = 834;
        public const ushort MSG_POS_PIS = 808;
        public const ushort MSG_SOLICIT_DADOS_EMPREGADOS = 4;
        public const ushort MSG_OPERACAO_ATOMICA = 3;
        public const ushort MSG_SOLICIT_DADOS_EMPRESA = 2;
        public const ushort MSG_SOLICIT_ULTIMO_NSR = 2;
        public const ushort MSG_SOLICIT_STATUS_PAPEL = 2;
        public const ushort MSG_SOLICIT_CHAVE_PUBLICA = 2;
        public const ushort MSG_SOLICIT_DADOS_AFD = 6;
        public const ushort DUMMY_BYTES_SYZE = 0;
        public const ushort MSG_CONFIG_CPF_RESPONSAVEL = 9;
        public const ushort MSG_CONFIG_GERAL_MAC_SERIAL = 20;
        public const ushort MSG_CONFIG_IMPRESSORAS = 4;
        public const ushort MSG_CONFIG_GERAL_VERSAO_PCI = 18;
        public const ushort MSG_CONFIG_GERAL_MODELO_REP_PLUS = 18;
        public const ushort MSG_CONFIG_GERAL_NOME_REVENDA = 28;
        public const ushort MSG_CONFIG_REP_CLIENT_DNS = 519;
        public const ushort MSG_CONFIG_REP_NOME_REP = 34;
        public const ushort MSG_CONFIG_RESETAR_IP = 6;
        public const ushort MSG_CONFIG_REP_NUVEM = 26;

    }

    /// <summary>
    /// Codes run from 13 to 35 with no constant for 22 or 23, so a lookup over them needs a default
    /// case.
    /// </summary>
    public struct TipoInnerRepPlus
    {
        public const int INNER_REP_PLUS = 13;
        public const int INNER_REP_PLUS_BIO_PROX = 14;
        public const int INNER_REP_PLUS_BIO_BARRAS = 15;
        public const int INNER_REP_PLUS_DEMO = 16;
        public const int INNER_REP_PLUS_LC = 17;
        public const int INNER_REP_PLUS_DEMO_LC = 18;
        public const int INNER_REP_PLUS_LFD = 19;
        public const int INNER_REP_PLUS_DEMO_LFD = 20;
        public const int TASK_INOVA3 = 21;
        public const int INNER_373_LFD = 24;
        public const int INNER_373_LC = 25;
        public const int INNER_REP_PLUS_LM = 26;
        public const int INNER_REP_PLUS_DEMO_LM = 27;
        public const int TASK_INOVA4_LM = 28;
        public const int TASK_INOVA4_LFD = 29;
        public const int TASK_INOVA4_373_LM = 30;
        public const int TASK_INOVA4_373_LFD = 31;
        public const int INNER_373_LM = 32;
        public const int INNER_PONTO4_LFD = 33;
        public const int INNER_PONTO4_LC = 34;
        public const int INNER_PONTO4_LM = 35;
    }

    /// <summary>
    /// Estrutura que contém as informações de biometria do usuário
    /// </summary>
    public struct UsuarioBio
    {
        /// <summary>
        /// A default UsuarioBio has IdBiometria null, so readers must handle that before use.
        /// </summary>
        public string IdBiometria;
    }
}
