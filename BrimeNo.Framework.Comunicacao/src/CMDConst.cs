using System;

namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Command codes for the original clock protocol; a code only has meaning together with its
	/// group in GrupoCMDConst, so the same byte value recurs across groups. Most replies are the
	/// request code plus 100, e.g. 0x05 + 100 = 105.
	/// </summary>
	public struct CMDConst
	{
		#region CMDs

		// ACK
		public const byte CMD_ACK = 0x00;

		// NACK
		public const byte CMD_NACK = 0x01;

		#region CMDS de Cadastro de Chave

		// Chave
		public const byte CMD_CHAVE = 0x00;

		// Resposta da Chave
		public const byte CMD_RESP_CHAVE = GrupoCMDConst.GRP_TRANSPORTE;

		// Resposta da Chave - Ok
		public const byte CMD_RESP_CHAVE_OK = CMDConstRepPlus.CMD_ACK;

		// Resposta da Chave - Não Ok
		public const byte CMD_RESP_CHAVE_NOK = CMDConstRepPlus.CMD_NACK;

		#endregion

		#region CMDs do Grupo GPR_GERENCIAMENTO

		// Solicitar informacoes
		public const byte CMD_SOLICITA_INFORMACOES = 0x00;

		// Retorna informacoes
		public const byte CMD_RESP_IDENTIFICACAO = 0x01;

		#endregion

		#region CMDs do Grupo GRP_CONFIGURACAO

		// Resposta CMD para Enviar Configuração
		public const byte CMD_RESP_ENVIO_CONFIG = 0x00;

		// Envia as configurações gerais
		public const byte CMD_CONFIG_GERAL = 0x01;

		// Permiti a configuração do Relogio do REP/REP Plus
		public const byte CMD_CONFIG_RELOGIO = 0x02;

		/// <summary>
		/// Request and reply share the value 0x03 here, so a reply to this command cannot be told
		/// apart from the request by code alone.
		/// </summary>
		public const byte CMD_BUFFER_CFG_TLM = 0x03;

		/// <summary>
		/// Request and reply share the value 0x04 here, as with the TLM buffer above.
		/// </summary>
		public const byte CMD_BUFFER_CFG_REP_CLIENT = 0x04;

		// Resposta ao CMD_BUFFER_CFG_TLM = 0x03
		public const byte CMD_RESP_BUFFER_CFG_TLM = 0x03;

		// Resposta ao CMD_BUFFER_CFG_REP_CLIENT = 0x04
		public const byte CMD_RESP_CFG_REP_CLIENT = 0x04;

		#endregion

		#region CMDs do Grupo GRP_DADOS_EMPREGADO_EMPREGADOR

		// Envia Empregados
		public const byte CMD_ENVIA_EMPREGADOS = 0x01;
		// Resposta CMD de envio de empregados
		public const byte CMD_RESP_ENVIA_EMPREGADOS = CMD_ENVIA_EMPREGADOS + 100;

		// Envia Empregador
		public const byte CMD_ENVIA_EMPREGADOR = 0x02;
		// Resposta CMD de envio de empregador
		public const byte CMD_RESP_ENVIA_EMPREGADOR = CMD_ENVIA_EMPREGADOR + 100;

		// Operacao Atomica
		public const byte CMD_OPERACAO_ATOMICA = 0x03;
		// Resposta CMD de operacao atomica
		public const byte CMD_RESP_OPERACAO_ATOMICA = CMD_OPERACAO_ATOMICA + 100;
		// Resposta CMD de operacao atomica falhou por log maior que 9000
		public const byte CMD_RESP_OPERACAO_ATOMICA_FALHA_LOG_USUARIOS = 105;

		//Envia Log empregados
		public const byte CMD_ENVIA_LOG_EMPREGADOS = 0x04;
		// Resposta CMD de envio de log empregados
		public const byte CMD_RESP_ENVIA_LOG_EMPREGADOS = CMD_ENVIA_LOG_EMPREGADOS + 100;

		//Solicita Dados Empregados
		public const byte CMD_SOLICITA_DADOS_EMPREGADOS = 0x05;
		// Resposta CMD de Solicita Dados Empregados
		public const byte CMD_RESP_SOLICITA_DADOS_EMPREGADOS = CMD_SOLICITA_DADOS_EMPREGADOS + 100;

		// Solicita Dados Empregador
		public const byte CMD_SOLICITA_DADOS_EMPREGADOR = 0x06;
		// Resposta CMD de Solicita Dados Empregador
		public const byte CMD_RESP_SOLICITA_DADOS_EMPREGADOR = CMD_SOLICITA_DADOS_EMPREGADOR + 100;

		// Posição PIS/Index/Reg na memória
		public const byte CMD_POS_PIS_EMPREGADOS = 0x07;
		// Resposta CMD de Posição PIS/Index/Reg na memória
		public const byte CMD_RESP_POS_PIS_EMPREGADOS = CMD_POS_PIS_EMPREGADOS + 100;

		#endregion

		#region CMDs do Grupo GRP_COLETA_BILHETES

		// Solicitar coleta
		// REP plus e não plus
		public const byte CMD_SOLICITA_COLETA = 0x00;

		// Resposta solicitar coleta
		// REP plus e não plus
		public const byte CMD_RESP_SOLICITA_COLETA = 0x01;

		#endregion

		#region CMDs do Grupo GRP_BIO_1K_4K

		// Solicitar Info Bio
		public const byte CMD_SOLICITA_INFO_BIO = 0x00;
		// Resposta CMD de Solicita Info Bio
		public const byte CMD_RESP_SOLICITA_INFO_BIO = 100;

		// Envia Configuração Bio
		public const byte CMD_ENVIA_CONFIG_BIO = 0x01;
		// Resposta CMD de Envia Config Bio
		public const byte CMD_RESP_ENVIA_CONFIG_BIO = 101;
	 
		#region Bio 1k e 4k Nitgen

		// Busca Template válido de um empregado
		public const byte CMD_SOLICITA_LISTA_BIO = 0x0A;
		/// <summary>
		/// 0x0A + 100 = 110.
		/// </summary>
		public const byte CMD_RESP_SOLICITA_LISTA_BIO = CMD_SOLICITA_LISTA_BIO + 100;

		// Busca Template válido de um empregado
		public const byte CMD_SOLICITA_TEMPLATE_BIO = 0x14;
		/// <summary>
		/// 0x14 is 20, so the reply is 120.
		/// </summary>
		public const byte CMD_RESP_SOLICITA_TEMPLATE_BIO = CMD_SOLICITA_TEMPLATE_BIO + 100;

		// Exclusao de template válido de um empregado
		public const byte CMD_SOLICITA_EXCLUSAO_TEMPLATE_BIO = 0x15;
		/// <summary>
		/// 0x15 is 21, so the reply is 121.
		/// </summary>
		public const byte CMD_RESP_SOLICITA_EXCLUSAO_TEMPLATE_BIO = CMD_SOLICITA_EXCLUSAO_TEMPLATE_BIO + 100;

		// Inclusao de template válido de um empregado
		public const byte CMD_SOLICITA_INCLUSAO_TEMPLATE_BIO = 0x16;
		/// <summary>
		/// 0x16 is 22, so the reply is 122; every reply code must stay at or below 255 to fit in a
		/// byte.
		/// </summary>
		public const byte CMD_RESP_SOLICITA_INCLUSAO_TEMPLATE_BIO = CMD_SOLICITA_INCLUSAO_TEMPLATE_BIO + 100;

		#endregion

		#endregion

		#region CMDs do Gupo GRP_CMDS_TESTE

		// Solicita leitura do relogio
		public const byte CMD_SOLICITA_RELOGIO = 0x00;

		// Solicita Status do Papel
		public const byte CMD_SOLICITA_STATUS_PAPEL = 0x01;

		// Solicita leitura de dados do AFD REP Grande
		public const byte CMD_SOLICITA_DADOS_AFD_GRANDE = 0x02;

		// Solicita leitura de dados do AFD REP Pequeno
		public const byte CMD_SOLICITA_DADOS_AFD_PEQUENO = 0x07;

		// Solicita o último NSR
		public const byte CMD_SOLICITA_ULTIMO_NSR = 0x05;
		
		// Comando de resposta da solicitação do relogio
		public const byte CMD_RESP_SOLICITA_RELOGIO = 100 + CMD_SOLICITA_RELOGIO;

		// Comando de resposta da solicitação do status do Papel
		public const byte CMD_RESP_SOLICITA_STATUS_PAPEL = 100 + CMD_SOLICITA_STATUS_PAPEL;

		// Comando de resposta da solicitação dos dados do AFD REP Grande
		public const byte CMD_RESP_SOLICITA_DADOS_AFD_GRANDE = 100 + CMD_SOLICITA_DADOS_AFD_GRANDE;

		// Comando de resposta da solicitação dos dados do AFD REP Pequeno
		public const byte CMD_RESP_SOLICITA_DADOS_AFD_PEQUENO = 100 + CMD_SOLICITA_DADOS_AFD_PEQUENO;

		// Resposta CMD de Solicita o último NSR
		public const byte CMD_RESP_SOLICITA_ULTIMO_NSR = CMD_SOLICITA_ULTIMO_NSR + 100;

		#endregion

		#endregion
	}
}
