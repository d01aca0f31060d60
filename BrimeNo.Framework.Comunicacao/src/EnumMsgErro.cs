namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Enumeração mensagens de erro
	/// </summary>
	public enum EnumMsgErro
	{
		/// <summary>
		/// Ocorreu algum erro durante o recebimento dos dados.
		/// </summary>
		erroComunicacaoNoRecebimento,

		/// <summary>
		/// Ocorreu algum erro durante o envio dos dados.
		/// </summary>
		erroComunicacaoNoEnvio,

		/// <summary>
		/// Foi gerada uma falha da aplicação ao receber os dados.
		/// </summary>
		erroConexaoResetada
	}
}
