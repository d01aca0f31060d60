/*
 * Plain value holder for one user's schedule type, display name and password bytes.
 */
namespace BrimeNo.Framework.Comunicacao
{
	public struct ConfigUsuario
	{
		public uint TipoHorario;
		public string Nome;
		public byte[] Senha;
	}
}
