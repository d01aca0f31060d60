/*
 * Builds a card-list message: group 0x04 and command 0x01, then three 16-bit header values
 * (RegTotal, RegMsg, Index), then every card number passed to Add, in insertion order. Each 16-bit
 * value goes through BitConverter and is reversed, so on a little-endian host it is emitted high
 * byte first. The bytes are produced lazily, each time the message is enumerated, from the field
 * values current at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoLstCartoes : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x04;
        private const byte CMD = 0x01;

        private UInt16 _regTotal;
        private byte[] _aRegTotal;
        private UInt16 _regMsg;
        private byte[] _aRegMsg;
        private UInt16 _index;
        private byte[] _aIndex;
        /// <summary>
        /// Lista de cartões que serão enviados no comando Cartões
        /// </summary>
        private List<UInt16> _lstCartoes;
        private byte[] _aCartao;
        

        public MsgTcpAplicacaoLstCartoes()
        {
            _grp = GRP;
            _cmd = CMD;

            // The length is set to 208 here, and neither Add nor GetEnumerator changes it.
            _tamanhoMsg = 208;
            _lstCartoes = new List<UInt16>();
        }

        public UInt16 RegTotal
        {
            get { return _regTotal; }
            set { _regTotal = value; }
        }

        public UInt16 RegMsg
        {
            get { return _regMsg; }
            set { _regMsg = value; }
        }

        public UInt16 Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public void Add(UInt16 cartao) 
        {
            // Adds with no limit or duplicate check; nothing in this class removes cards.
            _lstCartoes.Add(cartao);
        
        }

        public int ContaLstCartao() 
        {
            return _lstCartoes.Count;
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            _aRegTotal = BitConverter.GetBytes(_regTotal);
            // Example: _regTotal 0x0102 gives {0x02, 0x01} from GetBytes on a little-endian host,
            // reversed to {0x01, 0x02}.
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

            // Adding cards while this loop runs makes the List enumeration throw
            // InvalidOperationException.
            foreach (UInt16 t in _lstCartoes) 
            {
                _aCartao = BitConverter.GetBytes(t);
                Array.Reverse(_aCartao);
                yield return _aCartao[0];
                yield return _aCartao[1];
            }
        }        
    }
}
