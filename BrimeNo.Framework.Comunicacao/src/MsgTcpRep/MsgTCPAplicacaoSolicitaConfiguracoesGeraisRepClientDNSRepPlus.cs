/*
 * Builds a request with no payload, group 15 and command 17 in decimal, so enumeration yields
 * exactly two bytes. The constructor runs the base constructor, then the init helper that sets
 * group, command and a length of 2.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepClientDNSRepPlus: MsgTcpAplicacaoBase
    {
        private const byte GRP = 15;
        private const byte CMD = 17;

        public MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepClientDNSRepPlus(): base()
        {
            InitConfigSolicitaConfiguracoesGeraisRepClientDNSRepPlus();
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }

        private void InitConfigSolicitaConfiguracoesGeraisRepClientDNSRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 2;
        }
    }
}
