/*
 * Fixed layout of the AFD text file and of the raw MRP memory dump: search result codes, header
 * and trailer markers, record type bytes and sizes, and byte offsets of each field inside a dump
 * record. Offsets chain together, each field starting where the previous one ends. Most V5 offsets
 * sit one or two bytes later than the older layout. Nothing here holds state.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
	public struct REPAFD
	{

		/// <summary>
		/// Enum de Resultado de busca do registro NSR em memória REP
		/// </summary>
		public enum ResultadoBuscaRegistroNsr
		{
			/// <summary>
			/// Registro Lido
			/// </summary>
			REGISTRO_LIDO = 1,

			/// <summary>
			/// Último registro lido
			/// </summary>
			ULTIMO_REGISTRO_LIDO = 2,

			/// <summary>
			/// Registro Inexistente
			/// </summary>
			REGISTRO_INEXISTENTE = 3,

			/// <summary>
			/// Erro ao fazer a busca
			/// </summary>
			ERRO = 4,

			// Names the SDK classes use for the same four results.
			NSR_ENCONTRADO = REGISTRO_LIDO,
			/// <summary>
			/// Aliases share values with the four base members, so a switch can name only one of
			/// them per value, and ToString may return any name for that value.
			/// </summary>
			BUSCA_REALIZADA_COM_SUCESSO = REGISTRO_LIDO,
			REGISTRO_ENCONTRADO = REGISTRO_LIDO,
			NSR_ENCONTRADO_ULTIMO_REGISTRO = ULTIMO_REGISTRO_LIDO,
			ULTIMO_NSR_LIDO_COM_SUCESSO = ULTIMO_REGISTRO_LIDO,
			ENCONTRADO_ULTIMO_REGISTRO = ULTIMO_REGISTRO_LIDO,
			NSR_INICIAL_NAO_ENCONTRADO_REP_SEM_REGISTRO = REGISTRO_INEXISTENTE,
			NSR_NAO_ENCONTRADO = REGISTRO_INEXISTENTE,
			REGISTRO_NAO_ENCONTRADO = REGISTRO_INEXISTENTE,
			NSR_FINAL_NAO_ENCONTRADO_REP_SEM_REGISTRO = ERRO,
			ERRO_NA_BUSCA_DA_MARCACAO = ERRO,
			FIM_ARQUIVO = ERRO
		}
    
		/// <summary>
		/// Ten-character header prefix; the trailer prefix is 9 characters plus
		/// TRAILER_FINALIZADOR, also 10 in all.
		/// </summary>
		public const string HEADER_PREFIXO_AFD = "0000000001";
		/// <summary>
		/// Employer data is read as 177 characters starting at index 22, ending before index 199.
		/// </summary>
		public const int HEADER_DADOS_EMPREGADOR_INI = 22;
		public const int HEADER_DADOS_EMPREGADOR_SIZE = 177;
		public const string TRAILER_PREFIXO_AFD = "999999999";
		public const string TRAILER_FINALIZADOR = "9";
		public const string PREFIX_TABELAS = "AFD_";

		/// <summary>
		/// Four zero-filled three-digit groups, matching the 4 of
		/// TamPropConst.DadosAFD.POS_MEM_BUFFER_SIZE.
		/// </summary>
		public const string POS_MEM_INICIAL = "000 000 000 000";
		/// <summary>
		/// Each MRP marker is its AFD type code below plus 0xA0; for example, marcação 0xA3 pairs
		/// with AFD_TIPO_REGISTRO_MARCACAO 0x03.
		/// </summary>
		public const byte MRP_REGISTRO_TIPO_EMPRESA = 0xA2;
		public const byte MRP_REGISTRO_TIPO_MARCACAO = 0xA3;
		public const byte MRP_REGISTRO_TIPO_AJUSTE_RTC = 0xA4;
		public const byte MRP_REGISTRO_TIPO_EMPREGADO = 0xA5;
		public const byte MRP_REGISTRO_TIPO_EVENTOS_SENSIVEIS = 0xA6;

		public const byte AFD_TIPO_REGISTRO_RTC = 0x04;
		public const byte AFD_TIPO_REGISTRO_EMPRESA = 0x02;
		public const byte AFD_TIPO_REGISTRO_EMPREGADO = 0x05;
		public const byte AFD_TIPO_REGISTRO_MARCACAO = 0x03;
		public const byte AFD_TIPO_REGISTRO_EVENTOS_SENSIVEIS = 0x06;

		/// <summary>
		/// These sizes follow from the offsets below: empresa ends with local de trabalho at 174 +
		/// 100 = 274, marcação with the PIS at 10 + 6 = 16, empregado with the name at 17 + 52 =
		/// 69, and RTC after the second date at 10 + 5 = 15.
		/// </summary>
		public const int MRP_REGISTRO_TIPO_EMPRESA_SIZE = 274;//alterado para REP+
		public const int MRP_REGISTRO_TIPO_MARCACAO_SIZE = 16;
		public const int MRP_REGISTRO_TIPO_AJUSTE_RTC_SIZE = 15;
		public const int MRP_REGISTRO_TIPO_EMPREGADO_SIZE = 69;
		public const int MRP_REGISTRO_TIPO_EVENTOS_SENSIVEIS_SIZE = 12;
		public const int MRP_REGISTRO_TIPO_MARCACAOV5_SIZE = 17;
		public const int MRP_REGISTRO_MENOR_TAMANHO = 15;
		/// <summary>
		/// Dump read sizes in bytes; the large block is four times the small one.
		/// </summary>
		public const int NUMERO_BYTES_DUMP_MRP_GRANDE = 2048;
		public const int NUMERO_BYTES_DUMP_MRP_PEQUENO = 512;
		/// <summary>
		/// Named flags for a first search of a block versus a new search, used in place of a bare
		/// true or false.
		/// </summary>
		public const bool PRIMEIRA_BUSCA_BLOCO_MRP = true;
		public const bool NOVA_BUSCA_BLOCO_MRP = false;

		#region DUMP

		public enum BlocoMemoria
		{
			/// <summary>
			/// Starts at 1, so the default value 0 matches no member.
			/// </summary>
			SEM_REGISTROS = 1,
			CONTEM_NSR = 2,
			SEM_NSR_BUSCAR_MAIOR = 3,
			SEM_NSR_BUSCAR_MENOR = 4
		}

		/// <summary>
		/// Offsets inside one dump record: the marker is at 0, the 4-byte NSR at 1 to 4, the first
		/// date at 1 + 4 = 5 and the second at 5 + 5 = 10, or 11 in V5.
		/// </summary>
		public const byte posMarcador = 0x00;
		public const byte posNSRIni = 0x01;
		public const byte NSRSize = 4;
		public const byte posDataIni = 0x05;
		public const byte posDataFim = 0x0A;
		public const byte posDataFimV5 = 0x0B;
		public const byte DataSize = 5;
		public const byte posCPFResponsavelRTC = 0x10;
		public const byte posCPFResponsavelRTCV5 = 0x11;
		public const byte posCPFResponsavelEmpregado = 0x46;
		/// <summary>
		/// This is a long, unlike the byte offsets, because 0x112 = 274 exceeds the byte range; V5
		/// uses 0x114 = 276, which is where local de trabalho ends at 176 + 100.
		/// </summary>
		public const long posCPFResponsavelEmpregador = 0x112;
		public const long posCPFResponsavelEmpregadorV5 = 0x114;
		public const byte CPFResponsavelSize = 6;

		//Identificador de registro 1 = empresa; 2 = marcação; 3 = ajuste
		public const int identificadorEmpresa = 0x0A;
		public const int identificadorEmpresaV5 = 0x0B;

		//Empresa
		public const int CPF_CNPJIni = 0x0B;
		public const int CPF_CNPJIniV5 = 0x0C;
		/// <summary>
		/// Inclusive last byte of the 7-byte CPF/CNPJ: 11 + 7 - 1 = 17; CEI then runs from 18 to
		/// 23, so razão social begins at 24 (0x18).
		/// </summary>
		public const int empresaCPFFim = 0x11;
		public const int CPF_CNPJSize = 7;
		public const int CEIIni = 0x12;
		public const int CEISize = 6;
		/// <summary>
		/// CNO starts at 19 and ends at 25; V5 razão social begins right after it, at 26 (0x1A).
		/// </summary>
		public const int CNOIni = 0x13;
		public const int CNOSize = 7;
		public const int RazaoSocialIni = 0x18;
		public const int RazaoSocialIniV5 = 0x1A;
		public const int RazaoSocialSize = 150;
		/// <summary>
		/// 174 = 24 + 150 and 176 = 26 + 150, so local de trabalho follows razão social in both
		/// layouts.
		/// </summary>
		public const int LocalTrabalhoIni = 0xAE;
		public const int LocalTrabalhoIniV5 = 0xB0;
		public const int LocalTrabalhoSize = 100;

		//Marcacao
		public const int PISIni = 0x0B;
		public const int CPFIni = 0x0C;
		public const int PISMarcacaoIni = 0x0A;
		public const int PISSize = 0x06;
		/// <summary>
		/// The name follows the 6-byte PIS at 11 + 6 = 17; the V5 start of 18 equals CPFIni + 6.
		/// </summary>
		public const int NomeEmpregadoIni = 0x11;
		public const int NomeEmpregadoIniV5 = 0x12;
		public const int NomeEmpregadoSize = 0x34;
		/// <summary>
		/// The operation type byte sits at 10, just before the PIS at 11, and at 11 in V5.
		/// </summary>
		public const int TpOperacaoEmpregao = 0x0A;
		public const int TpOperacaoEmpregaoV5 = 0x0B;

		//TimeZone
		public const int TimeZoneCabecalhoV5 = 0x0A;
		/// <summary>
		/// V5 time zone data starts at 10 and ends at 0x10 = 16.
		/// </summary>
		public const int TimeZoneFimV5 = 0x10;

		//Evento Sensivel
		public const int TpEventoSensivelSize = 0x01;
		/// <summary>
		/// The one-byte event type sits at 10, or at 11 in V5.
		/// </summary>
		public const int EventoSensivelIni = 0x0A;
		public const int EventoSensivelIniV5 = 0x0B;

		/// <summary>
		/// The V5 marcação CPF at 11 plus 6 bytes ends at 17, the V5 marcação record size.
		/// </summary>
		public const int CPFMarcacaoIniV5 = 0x0B;

		#endregion
	}

}
