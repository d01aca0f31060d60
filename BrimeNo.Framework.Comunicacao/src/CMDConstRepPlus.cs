namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Command codes for the REP Plus protocol, paired with the groups in GrupoCMDConstRepPlus.
	/// Values differ from CMDConst for the same names, so a caller must pick the table matching the
	/// device type.
	/// </summary>
	public struct CMDConstRepPlus
	{
		#region CMDs

		// ACK
		public const byte CMD_ACK = 0x00;

		// NACK
		public const byte CMD_NACK = 0x01;

		#region CMDs de Cadastro de Chave

		// Chave
		public const byte CMD_CHAVE = GrupoCMDConstRepPlus.GRP_TRANSPORTE;

		// Resposta da Chave
		public const byte CMD_RESP_CHAVE = 102;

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
		/// <summary>
		/// Same value as CMD_CONFIG_GERAL, so both replies below come out as 101 and cannot be told
		/// apart by code.
		/// </summary>
		public const byte CMD_CONFIG_GERAL_HORARIO_VERAO = 0x01;

		// Permiti a configuração do Relogio do REP/REP Plus
		public const byte CMD_CONFIG_RELOGIO = 0x02;

		// Permiti a configuração TLM
		public const byte CMD_BUFFER_CFG_TLM = 0x03;

		// Permiti a configurar dados do Client do Rep
		public const byte CMD_BUFFER_CFG_REP_CLIENT = 0x04;

		// Resposta ao CMD_BUFFER_CFG_TLM = 0x03
		public const byte CMD_RESP_BUFFER_CFG_TLM = 0x03;

		// Resposta ao CMD_BUFFER_CFG_REP_CLIENT = 0x04
		public const byte CMD_RESP_CFG_REP_CLIENT = 0x04;

		// Resposta CMD de configurações gerais
		public const byte CMD_RESP_ENVIO_CONFIG_GERAIS = 100 + CMD_CONFIG_GERAL; //101

		// Resposta CMD de configurações de horário de verão
		public const byte CMD_RESP_ENVIO_CONFIG_HORARIO_VERAO = 100 + CMD_CONFIG_GERAL_HORARIO_VERAO; //101

		// Resposta CMD de configurações de relógio
		public const byte CMD_RESP_ENVIO_RELOGIO = 100 + CMD_CONFIG_RELOGIO; //102

		// Resposta CMD de configurações de TimeLimit
		public const byte CMD_RESP_ENVIO_CONFIG_TLM = 100 + CMD_BUFFER_CFG_TLM; //103

		// Resposta CMD de configurações ClientRep
		public const byte CMD_RESP_ENVIO_CONFIG_CLIENT = 100 + CMD_BUFFER_CFG_REP_CLIENT; //104

		// Cpf do responsável
		public const byte CMD_ENVIO_CPF_RESPONSAVEL = 5;

		// Resposta CMD de envio de cpf do responsavel
		public const byte CMD_RESP_ENVIO_CPF_RESPONSAVEL = 100 + CMD_ENVIO_CPF_RESPONSAVEL; //105

		// Envia as configurações gerais formato cartão
		public const byte CMD_CONFIG_GERAL_FORMATO_CARTAO = 6;

		// Resposta CMD de configurações gerais formato Cartão
		public const byte CMD_RESP_ENVIO_CONFIG_GERAIS_FORMATO_CARTAO = 100 + CMD_CONFIG_GERAL_FORMATO_CARTAO; //106

		/// <summary>
		/// General password settings; reply is 7 + 100 = 107.
		/// </summary>
		public const byte CMD_CONFIG_GERAL_SENHAS = 7;

		// Resposta CMD de configurações gerais formato Senhas
		public const byte CMD_RESP_ENVIO_CONFIG_GERAIS_SENHAS = 100 + CMD_CONFIG_GERAL_SENHAS; //107

		/// <summary>
		/// Client DNS configuration; reply is 10 + 100 = 110.
		/// </summary>
		public const byte CMD_BUFFER_CFG_REP_CLIENT_DNS = 10;

		/// <summary>
		/// 110 is also the value of CMD_RESP_SOLICITA_LISTA_BIO, which is safe only because that
		/// code lives in a different group.
		/// </summary>
		public const byte CMD_RESP_ENVIO_CONFIG_CLIENT_DNS = 100 + CMD_BUFFER_CFG_REP_CLIENT_DNS; //110

		/// <summary>
		/// Request codes 11, 13 and 14 give replies 111, 113 and 114 below; 12 is absent from this
		/// run of configuration codes.
		/// </summary>
		public const byte CMD_BUFFER_CFG_REP_NOME_REP = 11;
		public const byte CMD_BUFFER_CFG_REP_NUVEM = 13;
		public const byte CMD_CONF_FUSO_HORARIO = 14;

		/// <summary>
		/// 111 is also CMD_RESP_CONFIG_VERSAO_PROX, so the reply group must be checked to tell them
		/// apart.
		/// </summary>
		public const byte CMD_RESP_ENVIO_CONFIG_NOME_REP = 100 + CMD_BUFFER_CFG_REP_NOME_REP; //111
		/// <summary>
		/// Fixed reply codes; these do not follow the request-plus-100 rule, so they must be
		/// matched literally.
		/// </summary>
		public const byte CMD_RESP_ENVIO_CONFIG_BARRAS20_REPPLUS = 112;
		public const byte CMD_RESP_ENVIO_CONFIG_NUVEM = 100 + CMD_BUFFER_CFG_REP_NUVEM; //113
		public const byte CMD_RESP_RESPOSTA_BARRAS20_REPPLUS = 120;
		public const byte CMD_RESP_RESPOSTA_CONFIG_NUVEM = 121;
		/// <summary>
		/// 122 matches CMD_SOLICITA_FUSO_HORARIO (22) + 100.
		/// </summary>
		public const byte CMD_RESP_SOLICI_FUSO_HORARIO = 122;
		/// <summary>
		/// 14 + 100 = 114.
		/// </summary>
		public const byte CMD_RESP_ENVIO_FUSO_HORARIO = 100 + CMD_CONF_FUSO_HORARIO; //114

		/// <summary>
		/// 8 + 100 = 108, the same value as CMD_RESP_SOLICITA_CHAVE_PUBLICA in the test group.
		/// </summary>
		public const byte CMD_RESETAR_IP = 8;
		public const byte CMD_RESP_RESETAR_IP = 100 + CMD_RESETAR_IP; //108

		#endregion

		#region CMDs do Grupo GRP_DADOS_EMPREGADO_EMPREGADOR

		// Envia Empregador
		public const byte CMD_ENVIA_EMPREGADOR = 0x01;
		// Resposta CMD de envio de empregador
		public const byte CMD_RESP_ENVIA_EMPREGADOR = CMD_ENVIA_EMPREGADOR + 100;

		// Solicita Dados Empregador
		public const byte CMD_SOLICITA_DADOS_EMPREGADOR = 0x02;
		// Resposta CMD de Solicita Dados Empregador
		public const byte CMD_RESP_SOLICITA_DADOS_EMPREGADOR = CMD_SOLICITA_DADOS_EMPREGADOR + 100;

		// Operacao Atomica
		public const byte CMD_OPERACAO_ATOMICA = 0x03;
		// Resposta CMD de operacao atomica
		public const byte CMD_RESP_OPERACAO_ATOMICA = CMD_OPERACAO_ATOMICA + 100;

		// Envia Empregados
		public const byte CMD_ENVIA_EMPREGADOS = 0x03;
		// Resposta CMD de envio de empregados
		public const byte CMD_RESP_ENVIA_EMPREGADOS = CMD_ENVIA_EMPREGADOS + 100;
		// Resposta CMD de operacao atomica falhou por log maior que o permitido
		public const byte CMD_RESP_OPERACAO_ATOMICA_FALHA_LOG_USUARIOS = 105;

		// Executa Sincronizacao
		public const byte CMD_EXECUTAR_SINCRONIZACAO = 0x04;
		// Resposta CMD de Executa Sincronizacao
		public const byte CMD_RESP_EXECUTAR_SINCRONIZACAO = CMD_EXECUTAR_SINCRONIZACAO + 100;

		//Solicita Dados Empregados
		public const byte CMD_SOLICITA_DADOS_EMPREGADOS = 0x05;
		// Resposta CMD de Solicita Dados Empregados
		public const byte CMD_RESP_SOLICITA_DADOS_EMPREGADOS = CMD_SOLICITA_DADOS_EMPREGADOS + 100;

		// Envia Dados Empregador incluindo novos usuários
		public const byte CMD_ENVIA_DADOS_EMPREGADOR_INCLUIR = 0x06;
		// Resposta CMD de Envia Dados Empregador incluindo novos usuários
		public const byte CMD_RESP_ENVIA_DADOS_EMPREGADOR_INCLUIR = CMD_ENVIA_DADOS_EMPREGADOR_INCLUIR + 100;

		// Inclusao Empregado
		public const byte CMD_INCLUSAO_EMPREGADOS = 0x07;
		// Resposta CMD de Inclusao Empregado
		public const byte CMD_RESP_INCLUSAO_EMPREGADOS = CMD_INCLUSAO_EMPREGADOS + 100;

		// Envio permissão exclusão empregados
		public const byte CMD_ENVIO_INSTRUCAO_EXCLUSAO_EMPREGADOS = 0x08;
		// Resposta CMD de Envio Empregados Exclusão
		public const byte CMD_RESP_INSTRUCAO_EXCLUSAO_EMPREGADOS = CMD_ENVIO_INSTRUCAO_EXCLUSAO_EMPREGADOS + 100;

		// Envia Empregador V5
		public const byte CMD_ENVIA_EMPREGADOR_V5 = 0x09;
		// Resposta CMD de envio de empregador V5
		public const byte CMD_RESP_ENVIA_EMPREGADOR_V5 = CMD_ENVIA_EMPREGADOR_V5 + 100;

		// Solicita Dados Empregador V5
		public const byte CMD_SOLICITA_DADOS_EMPREGADOR_V5 = 0x0A;
		// Resposta CMD de Solicita Dados Empregador V5
		public const byte CMD_RESP_SOLICITA_DADOS_EMPREGADOR_V5 = CMD_SOLICITA_DADOS_EMPREGADOR_V5 + 100;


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
		/// 0x14 + 100 = 120.
		/// </summary>
		public const byte CMD_RESP_SOLICITA_TEMPLATE_BIO = CMD_SOLICITA_TEMPLATE_BIO + 100;

		// Exclusao de template válido de um empregado
		public const byte CMD_SOLICITA_EXCLUSAO_TEMPLATE_BIO = 0x15;
		/// <summary>
		/// 0x15 + 100 = 121.
		/// </summary>
		public const byte CMD_RESP_SOLICITA_EXCLUSAO_TEMPLATE_BIO = CMD_SOLICITA_EXCLUSAO_TEMPLATE_BIO + 100;

		// Inclusao de template válido de um empregado
		public const byte CMD_SOLICITA_INCLUSAO_TEMPLATE_BIO = 0x16;
		/// <summary>
		/// 0x16 + 100 = 122.
		/// </summary>
		public const byte CMD_RESP_SOLICITA_INCLUSAO_TEMPLATE_BIO = CMD_SOLICITA_INCLUSAO_TEMPLATE_BIO + 100;

		#endregion

		#region Bio 1k e 4k Sagem

		// Envia Configuração Bio
		public const byte CMD_ENVIA_CONFIG_BIO_V3 = 4;
		// Resposta CMD de Envia Config Bio V3
		public const byte CMD_RESP_ENVIA_CONFIG_BIO_V3 = 104;

		#endregion

		#region Bio 1k e 4k Nitgem Senior

		/// <summary>
		/// Request 3 gives reply 103, and request 2 gives reply 102; both values also appear as
		/// replies in other groups.
		/// </summary>
		public const byte CMD_CONFIG_CONFIG_AJUSTE_BIO_NITGEN = 3;
		public const byte CMD_RESP_SOLICITA_CONFIG_AJUSTE_BIO_NITGEN =
			CMD_CONFIG_CONFIG_AJUSTE_BIO_NITGEN + 100;

		/// <summary>
		/// 2 + 100 = 102.
		/// </summary>
		public const byte CMD_CONFIG_CONFIG_AJUSTE_BIO_CAMA = 2;
		public const byte CMD_RESP_SOLICITA_CONFIG_AJUSTE_BIO_CAMA =
			CMD_CONFIG_CONFIG_AJUSTE_BIO_CAMA + 100;

		#endregion

		#endregion

		#region CMDs do Gupo GRP_CMDS_TESTE

		// Solicita leitura do relogio
		public const byte CMD_SOLICITA_RELOGIO = 0x02;

		// Solicita Configurações Gerais
		public const byte CMD_SOLICITA_CONFIG_GERAIS = 0x01;

		// Solicita Configurações Gerais Rep_Client
		public const byte CMD_SOLICITA_CONFIG_GERAIS_REP_CLIENT = 0x04;

		// Solicita Status do Papel
		public const byte CMD_SOLICITA_STATUS_PAPEL = 0x06;

		// Solicita leitura de dados do AFD REP Grande
		public const byte CMD_SOLICITA_DADOS_AFD_GRANDE = 0x02;

		// Solicita leitura de dados da Chave Pública
		public const byte CMD_SOLICITA_CHAVE_PUBLICA = 0x08;

		// Solicita leitura de dados do AFD REP Pequeno
		public const byte CMD_SOLICITA_DADOS_AFD_PEQUENO = 0x07;

		// Solicita o Dump da Memória de Dados
		public const byte CMD_SOLICITA_DUMP = 0x00;

		// Solicita o Dump da Memória de Dados com tamanho de 16kb (REP/ID V5)
		public const byte CMD_SOLICITA_DUMPV5 = 0x03;

		// Solicita o último NSR
		public const byte CMD_SOLICITA_ULTIMO_NSR = 0x07;

		/// <summary>
		/// Same value as CMD_SOLICITA_Barras20 below; both are 20.
		/// </summary>
		public const byte CMD_SOLICITA_BARRAS20 = 20;

		// Solicita configuração da nuvem
		public const byte CMD_SOLICITA_CONFIG_NUVEM = 21;

		// solicitar fuso horario
		public const byte CMD_SOLICITA_FUSO_HORARIO = 22;

		// Resposta CMD de Solicita o Dump da Memória de Dados
		public const byte CMD_RESP_SOLICITA_DUMP = 100;

		// Resposta CMD de Solicita o Dump da Memória de Dados com tamanho de 16kb (REP/ID V5)
		public const byte CMD_RESP_SOLICITA_DUMPV5 = 103;

		// Comando de resposta da solicitação do relogio
		public const byte CMD_RESP_SOLICITA_RELOGIO = 102;

		// Comando de resposta da solicitação do status do Papel
		public const byte CMD_RESP_SOLICITA_STATUS_PAPEL = 106;

		// Comando de resposta da solicitação dos dados do AFD REP Grande
		public const byte CMD_RESP_SOLICITA_DADOS_AFD_GRANDE = 102;

		// Comando de resposta da solicitação dos dados da Chave Pública
		public const byte CMD_RESP_SOLICITA_CHAVE_PUBLICA = 108;

		// Comando de resposta da solicitação dos dados do AFD REP Pequeno
		public const byte CMD_RESP_SOLICITA_DADOS_AFD_PEQUENO = 107;

		// Resposta CMD de Solicita o último NSR
		public const byte CMD_RESP_SOLICITA_ULTIMO_NSR = CMD_SOLICITA_ULTIMO_NSR + 100;

		#endregion

		#region CMDs de validação de versão REP

		/// <summary>
		/// Reply 101 also equals CMD_RESP_VALIDACAO_VERSAO, since both requests are 0x01.
		/// </summary>
		public const byte CMD_ENVIA_RSA_CHAVE_PUBLICA = 0x01;
		public const byte CMD_RESP_RSA_CHAVE_PUBLICA = CMD_ENVIA_RSA_CHAVE_PUBLICA + 100;

		#endregion

		#region Recursos Rep Plus

		//Solicita nome do rep
		public const byte CMD_SOLICITA_CONFIG_GERAIS_NOME_REP = 18;

		// Resposta de solicitação de dados do nome do rep plus
		public const byte CMD_RESP_SOLICITA_CONFIG_GERAIS_NOME_REP= CMD_SOLICITA_CONFIG_GERAIS_NOME_REP + 100;

		//Solicita Config Barras20RepPlus
		public const byte CMD_SOLICITA_Barras20 = 20;

		//Solicita config client_dns
		public const byte CMD_SOLICITA_CONFIG_GERAIS_CLIENT_DNS = 17;

		// Resposta de solicitação de dados do CLIENT_DNS_REP_PLUS
		public const byte CMD_RESP_SOLICITA_CONFIG_GERAIS_CLIENT_DNS = CMD_SOLICITA_CONFIG_GERAIS_CLIENT_DNS + 100;

		//solicitando a versao do proximo releaseREP
		public const byte CMD_SOLICITA_CONFIG_VERSAO_PROX = 13;

		//resposta da versao do proximo release
		public const byte CMD_RESP_SOLICITA_CONFIG_VERSAO_PROX = CMD_SOLICITA_CONFIG_VERSAO_PROX + 100;

		//solicita o modelo do rep
		public const byte CMD_SOLICITA_CONFIG_MODELO_REP = 11;

		//resposta da configuração do impressora do rep plus
		public const byte CMD_RESP_SOLICITA_CONFIG_MODELO_REP = CMD_SOLICITA_CONFIG_MODELO_REP +100;

		//solicitação do mac e numero de serie que estão na proxima release
		public const byte CMD_SOLICITA_CONFIG_MAC = 14;

		//resposta da solicitação da configuração do mac e numero de serie.
		public const byte CMD_RESP_SOLICITA_CONFIG_MAC = CMD_SOLICITA_CONFIG_MAC + 100;

		//envio da conf do mac e numero de serie do hrep 
		public const byte CMD_RESP_CONFIG_MAC_SERIAL = 100;

		// Resposta CMD para configurações de impressoras
		public const byte CMD_CONFIG_IMPRESSORAS_REP = GrupoCMDConstRepPlus.GRP_CONFIGURACAO;

		// Resposta CMD para configurações de impressoras
		public const byte CMD_RESP_CONFIG_IMPRESSORAS_REP = 
			CMD_CONFIG_IMPRESSORAS_REP + 100;

		// Resposta CMD para solicitação de versão do próximo release
		public const byte CMD_RESP_CONFIG_VERSAO_PROX = 111;

		// Resposta CMD para solicitação do modelo do COMPOSE+
		public const byte CMD_RESP_CONFIG_MODELO_REP = 
			CMD_SOLICITA_CONFIG_MODELO_REP + 101;

		// Configurações de impressora
		// Resposta CMD para configuração do nome da revenda
		public const byte CMD_RESP_CONFIG_NOME_REVENDA = 101;

		//validação de versão do rep plus
		public const byte CMD_ENVIA_VALIDACAO_VERSAO = 0x01;

		/// <summary>
		/// 1 + 100 = 101.
		/// </summary>
		public const byte CMD_RESP_VALIDACAO_VERSAO = CMD_ENVIA_VALIDACAO_VERSAO + 100;

		// solicitar informações do MRP
		public const byte CMD_SOLICITAR_INFO_MRP = 12;

		// Resposta solicitar info mrp
		public const byte CMD_RESP_SOLICITAR_INFO_MRP = CMD_SOLICITAR_INFO_MRP + 100;
		#endregion
		#endregion
	}
}
