using System;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
	//-------------------------------------------------------------
	//
	// Retornos para requisições de Servidor de aplicação para clientede coletor
	// Grupo = 3 
	//
	//-------------------------------------------------------------
	//

	//105 - Buffer CFG Telemetria
	//ITEM |TAMAN | NOME | INICIO | DESCRIÇÃO                                 | VALOR         
	// (1) | 1    | GRP  |   0    | (IN) Grupo de comando do pacote           | 0x03
	// (2) | 1    | CMD  |   1    | (IN) Comando do pacote Buffer CFG         | 0x03 - Buffer CFG Telemetria
	// (3) | 12   | BUFF |   2    | Buffer de configuração da Telemetria
	// (4) |      | DUMMY|   14   | Bytes complementares
	public class MsgTcpAplicacaoBufferCFGTlm : MsgTcpAplicacaoBase
	{
		private const byte GRP = 3;
		private const byte CMD = 3;

		private byte[] _bufferCFGTlm = new byte[12];
		public byte[] BufferCFGTlm { get { return _bufferCFGTlm; } set { _bufferCFGTlm = value; } }

		private byte[] dummyBytes;

		public byte[] DummyBytes
		{
			get { return dummyBytes; }
			set { dummyBytes = value; }
		}


        

		public MsgTcpAplicacaoBufferCFGTlm()
		{
			_grp = GRP;
			_cmd = CMD;
			this.dummyBytes = new byte[0];
			_tamanhoMsg = 14;
		}

		public MsgTcpAplicacaoBufferCFGTlm(byte[] dadosCFG)
		{
			_grp = GRP;
			_cmd = CMD;
			this.dummyBytes = new byte[0];
			_tamanhoMsg = 14;

			setBufferCFGTlm(dadosCFG);
		}

		public bool setBufferCFGTlm(byte[] dadosCFG)
		{
			// The decoded buffer is 109 bytes; index 0 is never decoded and stays zero, so
			// dadosCFG must hold at least 109 bytes.
			byte[] dadosDecodificados = new byte[109];
			StringBuilder numSerie = new StringBuilder();
			
			for (int i = 1; i < 109; i++)
			{
				dadosDecodificados[i] = (byte)(dadosCFG[i] ^ 0x69);
			}

			// numSerie holds decoded bytes 59..108 as characters (50 chars), so Substring(44, 2)
			// reads decoded bytes 103-104 and Substring(46, 2) reads bytes 105-106.
			for (int i = 59; i < dadosDecodificados.Length; i++)
			{
				numSerie.Append((char)dadosDecodificados[i]);
			}

			for (int i = 0; i < 10; i++)
			{
				// Each ASCII digit at even offsets 84, 86, ... 102 becomes its numeric value; a
				// byte below '0' makes the result negative and Convert.ToByte throws
				// OverflowException.
				_bufferCFGTlm[i] = Convert.ToByte(dadosDecodificados[2 * i + 84] - '0');
			}

			// The two hex pairs are stored in reverse order: chars 46-47 go to byte 10, chars
			// 44-45 to byte 11. Non-hex characters throw FormatException.
			_bufferCFGTlm[10] = byte.Parse(numSerie.ToString().Substring(46, 2), System.Globalization.NumberStyles.HexNumber);
			_bufferCFGTlm[11] = byte.Parse(numSerie.ToString().Substring(44, 2), System.Globalization.NumberStyles.HexNumber);

			// Always returns true; failures surface as exceptions instead.
			return true;
		}

		public override IEnumerator GetEnumerator()
		{
			yield return _grp;
			yield return _cmd;
			foreach (byte b in _bufferCFGTlm)
				yield return b;
				

			foreach (byte by in dummyBytes)
				yield return by;
		}
	}
}
