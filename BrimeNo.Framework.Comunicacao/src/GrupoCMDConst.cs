namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Command groups for the original protocol.
	/// </summary>
	public struct GrupoCMDConst
	{
		#region Grupos de CMDs

		// Grupo GRP_TRANSPORTE - Recursos de Transporte de Dados
		public const byte GRP_TRANSPORTE = 0x01;

		// Grupo GRP_AUTENTICACAO - Recursos de Autenticacao de Mensagens
		public const byte GRP_AUTENTICACAO = 0x01;

		// Grupo GPR_GERENCIAMENTO - Recursos restritos ao Gerenciamento do Dispositivo Tropic1000 Rep/T1000 id
		public const byte GPR_GERENCIAMENTO = 0x02;

		// Grupo GRP_CONFIGURACAO - Recursos restritos ao Gerenciamento do Dispositivo Tropic1000 Rep/T1000 id
		public const byte GRP_CONFIGURACAO = 0x03;

		// Grupo GRP_DADOS_EMPREGADO_EMPREGADOR - Recursos de troca de informações dos dados dos empregados e empregador
		public const byte GRP_DADOS_EMPREGADO_EMPREGADOR = 0x04;

		// Grupo GRP_COLETA_BILHETES - Recursos de transferencia de Bilhetes do AFD do REP
		public const byte GRP_COLETA_BILHETES = 0x05;

		// Grupo GRP_BIO_LIGHT - Recursos de Configuração do Sensor do Modelo Light
		public const byte GRP_BIO_LIGHT = 0x06;

		// Grupo GRP_BIO_1K_4K - Recursos de Configuração do Sensor do Modelo 1K e 4K
		public const byte GRP_BIO_1K_4K = 0x07;

		// Grupo GRP_CMDS_TESTE - Comandos de Teste
		public const byte GRP_CMDS_TESTE = 0xFA;
		#endregion
	}
}
