/*
 * Builds the bodyless status request with group 15 and command 6. Enumeration yields those two
 * bytes, followed by whatever DummyBytes holds.
 */
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
	public class MsgTCPAplicacaoStatusPapelREPRepPlus : MsgTcpAplicacaoBase
	{
		#region Const
		private const byte GRP = 15;
		private const byte CMD = 6;
		#endregion
		
		#region Construtores

		public MsgTCPAplicacaoStatusPapelREPRepPlus()
		{
			InitSolicStatusPapelREP();
			// This is assigned here because InitSolicStatusPapelREP does not set it. Enumerating
			// while it is null would throw NullReferenceException.
			dummyBytes = new byte[0];
		}
		
		#endregion

		#region Métodos

		public override IEnumerator GetEnumerator()
		{
			#region Enumerator

			yield return _grp;

			yield return _cmd;

			foreach (byte b in dummyBytes)
			{
				yield return b;
			}

			#endregion
		}

		private void InitSolicStatusPapelREP()
		{
			_grp = GRP;
			_cmd = CMD;
			_tamanhoMsg = 2;
		}

		private byte[] dummyBytes;
		public byte[] DummyBytes
		{
			get { return dummyBytes; }
			set { dummyBytes = value; }
		}

		#endregion
	}
}
