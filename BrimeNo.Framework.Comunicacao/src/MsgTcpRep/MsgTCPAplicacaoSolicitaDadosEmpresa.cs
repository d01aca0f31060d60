/*
 * Builds a two-byte request with group 11 and command 2; the init helper called from the
 * constructor sets these and a length of 2, which matches what enumeration yields.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicitaDadosEmpresa : MsgTcpAplicacaoBase
    {
        private const byte GRP = 11;
        private const byte CMD = 2;

        public MsgTCPAplicacaoSolicitaDadosEmpresa(): base()
        {
            InitConfigSolicitaDadosEmpresa();
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }

        private void InitConfigSolicitaDadosEmpresa()
        {
            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 2;
        }
    }
}
