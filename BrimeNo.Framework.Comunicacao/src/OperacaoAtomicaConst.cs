/*
 * Request codes for an atomic operation (start, finish, status check) and the reply codes the
 * device returns.
 */
namespace BrimeNo.Framework.Comunicacao
{
	public struct OperacaoAtomicaConst
	{
		public const byte INICIO = 0x01;
		public const byte FIM = 0x02;
		public const byte VERIFICAR_STATUS = 0x03;
	}

	/// <summary>
	/// Replies 1 to 3 reuse the request values, so read them only in a reply context.
	/// </summary>
	public struct OperacaoAtomicaRespConst
	{
		public const byte INICIO_RECEBIDO = 0x01;
		public const byte FIM_RECEBIDO = 0x02;
		public const byte OPERACAO_EM_ANDAMENTO = 0x03;
		public const byte OPERACAO_FINALIZADA = 0x04;
		public const byte OPERACAO_FALHOU_LOGS_USUARIOS = 0x05;
	}
}
