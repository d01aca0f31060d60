/*
 * Serializes a group 0x04, command 0x03 message as the two header bytes, then RegTotal, RegMsg and
 * Index as two bytes each, then the TipoUser bytes. The stated length of 21 leaves 13 bytes for
 * TipoUser after those eight. The conversion happens inside the enumerator, so the _a* arrays only
 * hold bytes once an enumeration has reached them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoLstTipoUsuarios : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x04;
        private const byte CMD = 0x03;

        private ushort _regTotal;
        private byte[] _aRegTotal;

        private ushort _regMsg;
        private byte[] _aRegMsg;

        private ushort _index;
        private byte[] _aIndex;

        private byte[] _tipoUser;

        public MsgTcpAplicacaoLstTipoUsuarios()
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 21;
        }


        public ushort RegTotal
        {
            get { return _regTotal; }
            set { _regTotal = value; }
        }
        
        public ushort RegMsg
        {
            get { return _regMsg; }
            set { _regMsg = value; }
        }
        public ushort Index
        {
            get { return _index; }
            set { _index = value; }
        }
        
        public byte[] TipoUser
        {
            get { return _tipoUser; }
            set { _tipoUser = value; }
        }

        

        

        public override IEnumerator GetEnumerator()
        {
            yield return this._grp;
            yield return this._cmd;
            // GetBytes gives host byte order and Reverse swaps it. On a little-endian host the
            // high byte therefore goes first: 0x0102 yields 0x01 then 0x02.
            this._aRegTotal = BitConverter.GetBytes(this._regTotal);
            Array.Reverse(this._aRegTotal);

            yield return this._aRegTotal[0];
            yield return this._aRegTotal[1];

            this._aRegMsg = BitConverter.GetBytes(this._regMsg);
            Array.Reverse(this._aRegMsg);

            yield return this._aRegMsg[0];
            yield return this._aRegMsg[1];

            this._aIndex = BitConverter.GetBytes(this._index);
            Array.Reverse(this._aIndex);

            yield return this._aIndex[0];
            yield return this._aIndex[1];
            // The constructor never assigns TipoUser, so it must be set before enumeration reaches
            // this loop, or the loop throws.
            foreach (byte _valor in this._tipoUser)
            {
                yield return _valor;
            }
        }
    }
}
