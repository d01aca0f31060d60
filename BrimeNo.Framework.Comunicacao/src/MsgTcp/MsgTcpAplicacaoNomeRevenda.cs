/*
 * Builds a message with group 0x63 and command 0x01 that carries a name as a fixed 26-byte field;
 * enumerating it yields the group, the command and then those 26 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    public class MsgTcpAplicacaoNomeRevenda : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x63;
        private const byte CMD = 0x01;

        private byte[] _nomeRevenda;

        public MsgTcpAplicacaoNomeRevenda(String nomeRevenda)
        {
            this._grp = GRP;
            this._cmd = CMD;

            // 28 is the 2 header bytes plus the 26-byte name field.
            this._tamanhoMsg = 28;
            // The name is encoded with Encoding.Default and copied into a zero-filled 26-byte
            // array. A 30-byte encoding is cut to its first 26 bytes, and a 10-byte one leaves 16
            // trailing zeros.
            byte[] bytesNomeRevenda = Encoding.Default.GetBytes(nomeRevenda);
            this._nomeRevenda = new byte[26];
            Array.Copy(bytesNomeRevenda, 0, this._nomeRevenda, 0, Math.Min(bytesNomeRevenda.Length, this._nomeRevenda.Length));
        }

        public byte[] NomeRevenda
        {
            get { return _nomeRevenda; }
            set { _nomeRevenda = value; }
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return this._grp;
            yield return this._cmd;

            foreach (byte bt in this._nomeRevenda)
            {
                byte bNumero = bt;
                yield return bNumero;
            }

        }
    }
}
