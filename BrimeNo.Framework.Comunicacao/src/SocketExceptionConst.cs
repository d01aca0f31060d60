/*
 * Winsock error codes 10060 (timed out) and 10061 (refused), plus a REP client timeout.
 */
namespace BrimeNo.Framework.Comunicacao
{
	public struct SocketExceptionConst
	{
		public const int CONNECTION_TIMEOUT = 10060;
		public const int CONNECTION_REFUSED = 10061;
		public const int CONNECTION_REP_CLIENT_TIMEOUT = 600000; // 600000 milissegundos = 10 minutos
	}
}
