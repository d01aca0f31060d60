/*
 * Builds the request with group 0x10 and command 3 for a memory position. The payload is four
 * bytes from PosMem, followed by any DummyBytes. The string constructor runs
 * InitConfigSolicDadosAFD first, so that _posMem exists before it is filled.
 */
using System;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
	public class MsgTCPAplicacaoSolicDadosAFDV5 : MsgTcpAplicacaoBase
	{
		#region Const
		private const byte GRP = 0x10;
		private const byte CMD = 3;
		#endregion

		#region Variáveis
		private byte[] _posMem;
		#endregion

		#region Construtores

		public MsgTCPAplicacaoSolicDadosAFDV5()
        {
            InitConfigSolicDadosAFD();
        }

        public MsgTCPAplicacaoSolicDadosAFDV5(string strPosMem)
		{
			InitConfigSolicDadosAFD();

			#region Configurações da REP para integração
			// The position must be space-separated decimal values. A token over 255 throws
			// OverflowException, and a doubled space gives an empty token, which throws
			// FormatException.
			string[] posMem = strPosMem.Split(' ');
			// More than four tokens throw IndexOutOfRangeException. With fewer than four, the
			// remaining bytes stay zero.
			for (int i = 0; i < posMem.Length; i++)
			{
				_posMem[i] = byte.Parse(posMem[i].ToString());
			}
			#endregion
		}
		
		#endregion

		#region Métodos
		
		private void InitConfigSolicDadosAFD()
		{
			_grp = GRP;
			_cmd = CMD;
            _tamanhoMsg = 6;
			// An empty default keeps the enumeration at six bytes, which matches _tamanhoMsg.
			dummyBytes = new byte[0];
			_posMem = new byte[4];
		}

		private byte[] dummyBytes;
		public byte[] DummyBytes
		{
			get { return dummyBytes; }
			set { dummyBytes = value; }
		}

		public override IEnumerator GetEnumerator()
		{
			#region Enumerator

			yield return _grp;

			yield return _cmd;

			foreach (byte b in _posMem)
			{
				yield return b;
			}

			foreach (byte b in dummyBytes)
			{
				yield return b;
			}

			#endregion
		}
		#endregion

		#region Propriedades
		public byte[] PosMem
		{
			get { return _posMem; }
			set { _posMem = value; }
		}
		#endregion
	}
}
