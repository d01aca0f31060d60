namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Command groups for REP Plus; only transport, authentication, management and ticket
	/// collection keep the same values as GrupoCMDConst.
	/// </summary>
	public struct GrupoCMDConstRepPlus
	{
		#region Grupos de CMDs

		// Grupo GRP_TRANSPORTE - Recursos de Transporte de Dados
		public const byte GRP_TRANSPORTE = 0x01;

		// Grupo GRP_AUTENTICACAO - Recursos de Autenticacao de Mensagens
		public const byte GRP_AUTENTICACAO = 0x01;

		// Grupo GPR_GERENCIAMENTO - Recursos restritos ao Gerenciamento do Dispositivo
		public const byte GPR_GERENCIAMENTO = 0x02;

		// Grupo GRP_CONFIGURACAO - Recursos restritos ao Gerenciamento do Dispositivo Tropic1000 Rep/T1000 id
		public const byte GRP_CONFIGURACAO = 0x0A;

		// Grupo GRP_DADOS_EMPREGADO_EMPREGADOR - Recursos de troca de informações dos dados dos empregados e empregador
		public const byte GRP_DADOS_EMPREGADO_EMPREGADOR = 0x0B;

		// Grupo GRP_COLETA_BILHETES - Recursos de transferencia de Bilhetes do AFD do REP
		public const byte GRP_COLETA_BILHETES = 0x05;

		// Grupo GRP_BIO_LIGHT - Recursos de Configuração do Sensor do Modelo Light
		public const byte GRP_BIO_LIGHT = 0x0C;

		// Grupo GRP_BIO_1K_4K - Recursos de Configuração do Sensor do Modelo 1K e 4K
		public const byte GRP_BIO_1K_4K = 0x0D;

		// Grupo GRP_LIBERACAO - Recursos de Liberação do Dispositivo Tropic1000 Rep PLus
		public const byte GRP_LIBERACAO = 0x0E;

		// Grupo GRP_CMDS_TESTE - Comandos de Teste REP Plus
		public const byte GRP_CMDS_TESTE_REP_PLUS = 0x0F;

		// Grupo GRP_CMDS_DUMP - Comandos de dump REP Plus
		public const byte GRP_CMDS_DUMP = 0x10;

		//Grupo GRP_CMDS_VALIDAR_VERSAO - Comando de validação de versão
		public const byte GRP_VALIDACAO_VERSAO = 0x11;

		// Grupo GRP_DEMONSTRAÇÃO -Recursos de demonstração.
		public const byte GRP_DEMONSTRACAO = 99;

		// Grupo GRP_TESTE_PRODUCAO -Recursos de teste de produção.
		public const byte GRP_TESTE_PRODUCAO = 200;

		/// <summary>
		/// Biometric template groups: 0x13 (19), 0x14 (20) and 0x15 (21), with a separate group for
		/// each sensor make.
		/// </summary>
		public const byte GRP_BIO_TEMPLATES = 0x13;
		public const byte GRP_BIO_TEMPLATES_CAMA = 0x14;
		public const byte GRP_BIO_TEMPLATES_SAGEM = 0x15;
		#endregion
	}
}
