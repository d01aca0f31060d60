/*
 * Product type codes: 1 for REP and 2 for T1000.
 */
namespace BrimeNo.Framework.Comunicacao
{
	public struct Produto
	{
		public const byte REP = 0x01;
		public const byte T1000 = 0x02;
	}
}
