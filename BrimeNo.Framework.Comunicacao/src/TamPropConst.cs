/*
 * Field sizes, per-message limits and buffer offsets for building and parsing device messages,
 * grouped by message kind in nested structs. Most are byte constants, and the two values over 255
 * are int. Each BCD size is half its digit count, because packed BCD stores two digits per byte.
 */
namespace BrimeNo.Framework.Comunicacao
{
	public struct TamPropConst
	{
		public struct CadastroEmpregado
		{
			/// <summary>
			/// At 200 ms per user, a full message of 10 users comes to 2000 ms; a byte caps this
			/// value at 255.
			/// </summary>
			public const byte TEMPO_MS_PROCESSAR_UM_USUARIO = 200;
			/// <summary>
			/// 12 digits pack into 6 BCD bytes; card (16 to 8), password (4 to 2) and keypad (16 to
			/// 8) follow the same rule.
			/// </summary>
			public const byte PIS_SIZE = 12;
			public const byte PIS_BCD_SIZE = 6;
			public const byte POS_PIS_SIZE = 2;
			public const byte CARTAO_SIZE = 16;
			public const byte CARTAO_BCD_SIZE = 8;
			public const byte NOME_SIZE = 52;
			public const byte NOME_EXIBICAO_SIZE = 16;
			public const byte SENHA_SIZE = 4;
			public const byte SENHA_BCD_SIZE = 2;

			/// <summary>
			/// REP Plus messages carry 8 employees when sending or including, and up to 100 when
			/// only excluding.
			/// </summary>
			public const byte MAX_CONFIG_EMPREGADOS_POR_MSG = 10;
			public const byte MAX_CONFIG_EMPREGADOS_POR_MSG_PLUS = 8;
			public const byte MAX_CONFIG_EMPREGADOS_INCLUSAO_POR_MSG_PLUS = 8;
			public const byte MAX_CONFIG_EMPREGADOS_EXCLUSAO_POR_MSG_PLUS = 100;

			public const byte TECLADO_SIZE = 16;
			public const byte TECLADO_BCD_SIZE = 8;
		}

		public struct CadastroEmpresa
		{
			/// <summary>
			/// The 14-digit CNPJ and CNO pack into 7 bytes each, and the 12-digit CEI into 6.
			/// </summary>
			public const byte CNPJ_CPF_BCD_SIZE = 7;
			public const byte CEI_BCD_SIZE = 6;
			public const byte CNO_BCD_SIZE = 7;
			public const byte RAZAO_SOCIAL_SIZE = 150;
			public const byte LOCAL_SIZE = 100;
			public const byte CPF_CNPJ_SIZE = 14;
			public const byte CPF_SIZE = 11;
			public const byte CEI_SIZE = 12;
			public const byte CNO_SIZE = 14;
		}

		public struct CadastroHorarioVerao
		{
			public const byte INICIO_HORARIO_VERAO = 5;
			public const byte FIM_HORARIO_VERAO = 5;
		}

		public struct ChaveAES
		{
			public const byte SIZE = 128;
		}

		public struct Coleta
		{
			public const byte PIS_BCD_SIZE = 6;
			public const byte NSR_BCD_SIZE = 4;
			/// <summary>
			/// The text form of an NSR is 10 characters wide.
			/// </summary>
			public const byte NSR_SIZE = 10;
		}

		public struct ConfigGeral
		{
			public const byte HOR_VERAO_SIZE = 10;
			public const byte SENHA_RELOGIO_SIZE = 3;
			public const byte SENHA_BIO_SIZE = 3;
			public const byte SENHA_COMM_SIZE = 3;
			public const byte SENHA_BCD_SIZE = 3;
			public const byte MASCARA_CARTAO_SIZE = 17;
			/// <summary>
			/// The REP Plus card mask is one byte shorter than the 17-byte one above.
			/// </summary>
			public const byte MASCARA_CARTAO_REP_PLUS_SIZE = 16;
			public const byte SENHA_SIZE = 6;
			public const byte NUM_SERIE = 17;
			public const byte NUM_SERIE_POS = 2;
			public const byte CHAVE_PUBLICA = 64;
			public const byte CHAVE_PUBLICA_POS = 2;
			public const byte NUM_DIGITOS_FIXOS_SIZE = 1;
			public const int NOME_REP_SIZE = 32;
		}

		public struct ConfigRepClient
		{

			public const byte IP_SERVIDOR_SIZE = 4;
			public const byte PORTA_SERVIDOR_SIZE = 4;

			/// <summary>
			/// REP Plus sends the server port in 2 bytes instead of 4.
			/// </summary>
			public const byte PORTA_SERVIDOR_REP_PLUS_SIZE = 2;



			public const byte MASK_SIZE = 4;
			public const byte GATEWAY_SIZE = 4;

			/// <summary>
			/// This is an int because 512 exceeds the byte range.
			/// </summary>
			public const int HOST_DNS_SIZE = 512;
			public const byte DNS_SIZE = 4;
		}

		public struct DadosAFD
		{
			public const byte POS_MEM_BUFFER_SIZE = 4;
		}

		public struct DadosEmpregados
		{
			public const byte INDEX_SIZE = 2;
			public const byte REG_SIZE = 2;
			public const byte EMPREGADO_SIZE = 84;
			public const byte EMPREGADO_REP_PLUS_SIZE = 100;
			/// <summary>
			/// Employee data starts at byte 10 of a received REP Plus buffer and at byte 8
			/// otherwise, with records of 100 and 84 bytes.
			/// </summary>
			public const byte POS_DADOS_EMPREGADO_REP_PLUS_BUFFER_RX = 10;
			public const byte POS_DADOS_EMPREGADO_BUFFER_RX = 8;
		}

		public struct DadosLOG
		{
			public const byte MAX_LOGS_POR_MSG = 14;
		}

		public struct DadosPosPis
		{
			/// <summary>
			/// This is an int because 400 exceeds the byte range.
			/// </summary>
			public const int MAX_POS_PIS_POR_MSG = 400;
		}

		public struct PaginaBilhete
		{
			public const byte TOT_BILHETES = 180;
		}

		public struct Responsavel
		{
			public const byte CPF_BCD_SIZE = 6;
			/// <summary>
			/// 12 digits pack into 6 BCD bytes.
			/// </summary>
			public const byte CPF_CNPJ_SIZE = 12;
		}
	}
}
