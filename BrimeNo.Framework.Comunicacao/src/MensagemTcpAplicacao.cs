/*
 * Builds application messages for a TCP protocol as sequences of byte values. Each concrete
 * message sets a group byte and a command byte in its constructor, and callers fill in its
 * properties. Its enumerator then yields the message in wire order: group, command, then the
 * message's own fields. Fields are read when enumeration runs, not when they are set, so changes
 * made before enumerating are included. TamanhoMsg holds a fixed length chosen per message type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
	[Serializable]
	public abstract class MsgTcpAplicacaoBase
	{
		protected byte _grp;
		protected byte _cmd;
		protected ushort _tamanhoMsg;
		
		/// <summary>
		/// Non-generic, so every byte comes out boxed as an object and consumers must unbox it as a
		/// byte.
		/// </summary>
		public abstract IEnumerator GetEnumerator();

		internal byte Grp
		{
			get { return _grp; }
		}
		
		internal byte Cmd
		{
			get { return _cmd; }
		}
		
		/// <summary>
		/// Enumeration never checks this value against the number of bytes yielded.
		/// </summary>
		internal ushort TamanhoMsg
		{
			get { return _tamanhoMsg; }
			set { _tamanhoMsg = value; }
		}
	}
	
	public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio_Grande : MsgTcpAplicacaoBase
	{
		private const byte GRP = 6;
		private const byte CMD = 10;
		byte _leitor;
		byte _numPac;
		/// <summary>
		/// Extra bytes appended after the fixed fields; the empty default adds nothing.
		/// </summary>
		private byte[] dummyBytes;
		
		public byte[] DummyBytes
		{
		get {return dummyBytes;}
		set {dummyBytes = value;}
		}
		public MsgTcpAplicacaoSolicitaPacoteUsuarioBio_Grande()
		{
			_grp = GRP;
			_cmd = CMD;
			dummyBytes = new byte[0];
			// Group, command, reader and packet number give 4 bytes while DummyBytes stays empty.
			_tamanhoMsg = 4;
		}
		
		public byte NumPac
		{
			get {return _numPac;}
			set {_numPac = value;}
		}
		
		public byte Leitor
		{
			get {return _leitor;}
			set {_leitor = value;}
		}
		
		public override IEnumerator GetEnumerator()
		{
			yield return _grp;
			yield return _cmd;
			yield return _leitor;
			yield return _numPac;

			foreach (byte b in dummyBytes)
			yield return b;
		}
	}
	
	
	
	public class MsgTcpAplicacaoSolicitaExclusaoUsuarioBio : MsgTcpAplicacaoBase
	{
		private const byte GRP = 6;
		private const byte CMD = 21;

		byte _leitor;
		string _numUsuario;
		byte[] dummyBytes;
		
		public byte[] DummyBytes
		{
		get {return dummyBytes;}
		set {dummyBytes = value;}
		}
		
		public MsgTcpAplicacaoSolicitaExclusaoUsuarioBio()
		{
			_grp = GRP;
			_cmd = CMD;
			
			dummyBytes = new byte[0];
			// Three header bytes plus nine NumUsuario characters plus the terminator give 13;
			// other string lengths break that match.
			_tamanhoMsg = 13;
		}

		public byte Leitor
		{
			get {return _leitor;}
			set {_leitor = value;}
		}

		public string NumUsuario
		{
			get {return _numUsuario;}
			set {_numUsuario = value;}
		}

		public override IEnumerator GetEnumerator()
		{
			yield return _grp;
			yield return _cmd;
			yield return _leitor;
			
			// Casting keeps only the low 8 bits of each char, so 'A' gives 65 and characters above
			// 255 lose their high byte.
			foreach (char c in _numUsuario)
				yield return (byte)c;
			
			// A zero byte terminates the user number on the wire.
			yield return (byte)'\0';

			foreach (byte b in dummyBytes)
				yield return b;
		}
	}

	public class MsgTcpAplicacaoLstFaixaHorarios : MsgTcpAplicacaoBase
	{
		private const byte GRP = 4;
		private const byte CMD = 4;
		ushort _regTotal;
		byte[] _aRegTotal;
		ushort _regMsg;
		byte[] _aRegMsg;
		ushort _index;
		byte[] _aIndex;
		/// <summary>
		/// Entries are yielded in the order Add was called.
		/// </summary>
		List<Faixa> _lstFaixaHorarios;

		public MsgTcpAplicacaoLstFaixaHorarios()
		{
			_grp = GRP;
			_cmd = CMD;
			// Eight header bytes plus 16 ranges of 32 values each gives 8 + 512 = 520.
			_tamanhoMsg = 520;
			
			_lstFaixaHorarios = new List<Faixa>();
		}
		
		#region properties
		public ushort RegTotal
		{
			get {return _regTotal;}
			set {_regTotal = value;}
		}
		
		public ushort RegMsg
		{
			get {return _regMsg;}
			set {_regMsg = value;}
		}
		
		public ushort Index
		{
			get {return _index;}
			set {_index = value;}
		}
		#endregion

		#region methodos

		/// <summary>
		/// Enforces no limit and leaves TamanhoMsg unchanged, so the count stays in step with 520
		/// only if callers add exactly 16 ranges.
		/// </summary>
		public void Add(Faixa faixaHorarios)
		{
			_lstFaixaHorarios.Add(faixaHorarios);
		}
		
		public int ContaLstFaixaHorarios()
		{
			return _lstFaixaHorarios.Count;
		}
		
		public override IEnumerator GetEnumerator()
		{
			yield return _grp;
			yield return _cmd;
			
			// BitConverter uses host byte order, and the reverse puts the high byte first on a
			// little-endian host, so 300 (0x012C) goes out as 0x01, 0x2C.
			_aRegTotal = BitConverter.GetBytes(_regTotal);
			Array.Reverse(_aRegTotal);
			yield return _aRegTotal[0];
			yield return _aRegTotal[1];

			_aRegMsg = BitConverter.GetBytes(_regMsg);
			Array.Reverse(_aRegMsg);
			yield return _aRegMsg[0];
			yield return _aRegMsg[1];

			_aIndex = BitConverter.GetBytes(_index);
			Array.Reverse(_aIndex);
			yield return _aIndex[0];
			yield return _aIndex[1];

			// Each range yields 32 values: start hour, start minute, end hour and end minute for
			// Sunday through Saturday and then holidays.
			foreach (Faixa faixaHorarios in _lstFaixaHorarios)
			{
				yield return faixaHorarios.HoraIniDomingo;
				yield return faixaHorarios.MinutoIniDomingo;
				yield return faixaHorarios.HoraFimDomingo;
				yield return faixaHorarios.MinutoFimDomingo;
				yield return faixaHorarios.HoraIniSegunda;
				yield return faixaHorarios.MinutoIniSegunda;
				yield return faixaHorarios.HoraFimSegunda;
				yield return faixaHorarios.MinutoFimSegunda;
				yield return faixaHorarios.HoraIniTerca;
				yield return faixaHorarios.MinutoIniTerca;
				yield return faixaHorarios.HoraFimTerca;
				yield return faixaHorarios.MinutoFimTerca;
				yield return faixaHorarios.HoraIniQuarta;
				yield return faixaHorarios.MinutoIniQuarta;
				yield return faixaHorarios.HoraFimQuarta;
				yield return faixaHorarios.MinutoFimQuarta;
				yield return faixaHorarios.HoraIniQuinta;
				yield return faixaHorarios.MinutoIniQuinta;
				yield return faixaHorarios.HoraFimQuinta;
				yield return faixaHorarios.MinutoFimQuinta;
				yield return faixaHorarios.HoraIniSexta;
				yield return faixaHorarios.MinutoIniSexta;
				yield return faixaHorarios.HoraFimSexta;
				yield return faixaHorarios.MinutoFimSexta;
				yield return faixaHorarios.HoraIniSabado;
				yield return faixaHorarios.MinutoIniSabado;
				yield return faixaHorarios.HoraFimSabado;
				yield return faixaHorarios.MinutoFimSabado;
				yield return faixaHorarios.HoraIniFeriado;
				yield return faixaHorarios.MinutoIniFeriado;
				yield return faixaHorarios.HoraFimFeriado;
				yield return faixaHorarios.MinutoFimFeriado;
			}
		}


		#endregion
	}
}
