/*
 * Builds the fixed two-byte request with group 0x0F and command 0x0C, and enumerating it yields
 * exactly those bytes, matching _tamanhoMsg.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaConfigInfoMRPRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0F;
        private const byte CMD = 0x0C;

        public MsgTcpAplicacaoSolicitaConfigInfoMRPRepPlus()
        {
            _grp = 0x0F;
            _cmd = 0x0C;
            _tamanhoMsg = 0x02;
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }
    }
}
