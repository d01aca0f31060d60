/*
 * Builds a request that carries only group 0x05 and command 0x0A; enumeration yields just those
 * two bytes, and the length of 2 matches them.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaTodasMarcacoes : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x05;
        private const byte CMD = 0x0A;

        public MsgTcpAplicacaoSolicitaTodasMarcacoes()
        {
            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 2;
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }
    }
}
