/*
 * Builds a request with group 6 and command 20 that carries a reader number and a user ID, and
 * yields it byte by byte in wire order. Callers set Leitor and NumUsuario before enumerating. The
 * ID string is read two hex characters at a time into eight bytes, and any DummyBytes follow the
 * fixed fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaUsuarioBioRep : MsgTcpAplicacaoBase
    {
        private const byte GRP = 6;
        private const byte CMD = 20;
        private byte _leitor;
        private string _numUsuario;
        private byte[] dummyBytes;
        
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaUsuarioBioRep()
        {
           _grp = MsgTcpAplicacaoSolicitaUsuarioBioRep.GRP;
           _cmd = MsgTcpAplicacaoSolicitaUsuarioBioRep.CMD;
           // Starts empty, so enumeration adds nothing after the fixed fields unless DummyBytes is
           // set.
           dummyBytes = new byte[0];
           // Thirteen bytes: group, command, reader, 8 user-ID bytes and two trailing zero bytes.
           _tamanhoMsg = 13;
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;

            // NumUsuario must hold at least 16 hex characters. A shorter string makes Substring
            // throw, and non-hex characters make Byte.Parse throw.
            for (int i = 0; i < 8; i++ )
            {
                // Example: "0011223344000000" gives 00 11 22 33 44 00 00 00. Characters past the
                // sixteenth are ignored.
                string substring = _numUsuario.Substring(i * 2, 2);
                yield return Byte.Parse(substring, System.Globalization.NumberStyles.HexNumber); 
            }
            yield return (byte)0x00;
            yield return (byte)0x00;

            //{06, 20, 00, 11, 22, 33, 44, 00, 00, 00, 00, 00, 00}

            foreach (byte b in dummyBytes) //dummy
                yield return b;
        }
    }
}
