/*
 * Builds a six-byte request with group 0x05 and command 0x00 that carries the NSR value given to
 * the constructor. The constructor stores the number before InicializarClasse runs, because that
 * setup converts it to four bytes and reverses them. On a little-endian host this gives big-endian
 * order, so NSR 1000 (0x3E8) goes out as 00 00 03 E8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTcpAplicacaoSolicitaBilheteRep : MsgTcpAplicacaoBase
    {
        public MsgTcpAplicacaoSolicitaBilheteRep(UInt32 intNsr)
        {
            _intNsr = intNsr;
            InicializarClasse();
        }

        private const byte GRP = 0x5;
        private const byte CMD = 0x0;
        private byte[] _nsr;
        private UInt32 _intNsr;
        
        public byte[] Nsr
        {
            get { return _nsr; }
            set { _nsr = value; }
        }

        private void InicializarClasse()
        {
            _grp = MsgTcpAplicacaoSolicitaBilheteRep.GRP;
            _cmd = MsgTcpAplicacaoSolicitaBilheteRep.CMD;
            _tamanhoMsg = 6;
            _nsr = new byte[4];
            _nsr = BitConverter.GetBytes(_intNsr);
            Array.Reverse(_nsr);
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp; //byte 0
            yield return _cmd; //byte 1
            
            foreach (byte valor in _nsr) //byte 2-5
                yield return valor;
        }
    }
}
