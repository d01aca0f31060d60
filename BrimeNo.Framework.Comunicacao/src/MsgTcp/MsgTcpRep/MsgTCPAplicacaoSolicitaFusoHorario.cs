/*
 * Requests the terminal's time zone setting with a two-byte message carrying only group 0x0f and
 * command 0x16, with no payload.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicitaFusoHorario : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0f;
        private const byte CMD = 0x16;
        
        public MsgTCPAplicacaoSolicitaFusoHorario()
        {
            InitConfigSolicitaFusoHorario();
        }

        private void InitConfigSolicitaFusoHorario()
        {
            _grp = GRP;
            _cmd = CMD;
            // The length equals the two bytes the enumerator yields.
            _tamanhoMsg = 2;    
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }
    }
}
