/*
 * Holds one weekly time band as raw start and end hour and minute bytes for Sunday through
 * Saturday plus a holiday slot, which makes 8 slots of 4 bytes, 32 in all. Nothing checks the
 * ranges, so a caller must keep hours at 0 to 23 and minutes at 0 to 59.
 */
namespace BrimeNo.Framework.Comunicacao
{
	public struct Faixa
	{
		public byte HoraIniDomingo;
		public byte MinutoIniDomingo;
		public byte HoraFimDomingo;
		public byte MinutoFimDomingo;
		public byte HoraIniSegunda;
		public byte MinutoIniSegunda;
		public byte HoraFimSegunda;
		public byte MinutoFimSegunda;
		public byte HoraIniTerca;
		public byte MinutoIniTerca;
		public byte HoraFimTerca;
		public byte MinutoFimTerca;
		public byte HoraIniQuarta;
		public byte MinutoIniQuarta;
		public byte HoraFimQuarta;
		public byte MinutoFimQuarta;
		public byte HoraIniQuinta;
		public byte MinutoIniQuinta;
		public byte HoraFimQuinta;
		public byte MinutoFimQuinta;
		public byte HoraIniSexta;
		public byte MinutoIniSexta;
		public byte HoraFimSexta;
		public byte MinutoFimSexta;
		public byte HoraIniSabado;
		public byte MinutoIniSabado;
		public byte HoraFimSabado;
		public byte MinutoFimSabado;
		/// <summary>
		/// The holiday slot comes after Saturday and uses the same four-byte pattern as each
		/// weekday.
		/// </summary>
		public byte HoraIniFeriado;
		public byte MinutoIniFeriado;
		public byte HoraFimFeriado;
		public byte MinutoFimFeriado;
	}
}
