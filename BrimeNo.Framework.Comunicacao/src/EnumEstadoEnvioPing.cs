namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Enumeração do estado do envio do Ping.
	/// </summary>
	public enum EnumEstadoEnvioPing
	{
		/// <summary>
		/// Envio de Ping deu certo.
		/// </summary>
		comSucesso,
		/// <summary>
		/// Envio de Ping deu errado.
		/// </summary>
		semSucesso,
		/// <summary>
		/// Envio de Ping deu Timeout.
		/// </summary>
		nenhumaResposta
	}
}
