namespace BrimeNo.Framework.Comunicacao
{
	/// <summary>
	/// Modelos do FIM
	/// </summary>
	public struct ModeloFIM 
	{
		/// <summary>
		/// Não tem sensor biométrico
		/// </summary>
		public const int NENHUM = -1;

		/// <summary>
		/// Não foi possível identificar sensor. Talvez não esteja connectado.
		/// </summary>
		public const int DESCONHECIDO = 255;

		/// <summary>
		/// Biometria NITGEN
		/// </summary>
		public const int NITGEN = 0;
		
		/// <summary>
		/// Biometria CAMA
		/// </summary>
		public const int CAMA = 1;

		/// <summary>
		/// Biometria SAGEM
		/// </summary>
		public const int SAGEM = 2;

		/// <summary>
		/// Biometria NITGEN Senior
		/// </summary>
		public const int NITGEN_Senior = 5;
	}
}
