using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Classe que define a mensagem de solicitar a chave RSA de criptografia
    /// </summary>
    public class MsgTcpAplicacaoSolicitaChavePublica : MsgTcpAplicacaoBase
    {   
        private const byte GRP = 0x0F;
        private const byte CMD = 0x08;

        public MsgTcpAplicacaoSolicitaChavePublica()
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 2;
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }
    }
}
