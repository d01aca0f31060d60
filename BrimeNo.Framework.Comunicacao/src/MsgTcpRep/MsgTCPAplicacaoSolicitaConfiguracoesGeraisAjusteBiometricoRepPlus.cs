using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Requests the general biometric-adjustment settings as a 4-byte message. The caller supplies
    /// the group and command, and the info byte is fixed at 1.
    /// </summary>
    public class MsgTCPAplicacaoSolicitaConfiguracoesGeraisAjusteBiometricoRepPlus : MsgTcpAplicacaoBase
    {
        private byte _leitor;
        private byte _info = 1;

        public MsgTCPAplicacaoSolicitaConfiguracoesGeraisAjusteBiometricoRepPlus(byte grupo, byte comando)
        {
            _grp = grupo;
            _cmd = comando;
            _tamanhoMsg = 4;
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _info;  
            // _leitor has no setter here, so it is sent as zero.
            yield return _leitor;  
        }
    }
}
