/*
 * Builds the request with group 0x0B and command 0x0A; enumerating it yields those two bytes
 * followed by DummyBytes, which starts empty.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    public class MsgTCPAplicacaoSolicitaDadosEmpregadorRepPlusV5 : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0B;
        private const byte CMD = 0x0A;

        byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTCPAplicacaoSolicitaDadosEmpregadorRepPlusV5()
        {
            InitConfigSolicitaDadosEmpresaV5();
        }
        
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            // Any bytes placed in DummyBytes are appended after the command byte, in their array
            // order.
            foreach (byte bt in this.dummyBytes)
            {
                byte bNumero = bt;
                yield return bNumero;
            }
        }
        
        private void InitConfigSolicitaDadosEmpresaV5()
        {
            _grp = GRP;
            _cmd = CMD;

            dummyBytes = new byte[0];
            // Length 2 counts only the group and command bytes, matching the empty dummyBytes set
            // just above.
            this._tamanhoMsg = 2;
        }
    }
}
