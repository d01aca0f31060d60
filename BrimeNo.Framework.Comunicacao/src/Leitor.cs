namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Enumerador dos leitores
	/// </summary>
	public struct Leitor 
	{
		/// <summary>
		/// Número do leitor que desejo em operação
		/// </summary>
		public const byte LEITOR_S1 = 0;

		/// <summary>
		/// Número do leitor que desejo em operação
		/// </summary>
		public const byte LEITOR_S2 = 1;
	}
}
