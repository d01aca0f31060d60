using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Pacote de solicitacao da configuracao de versao do Rep
    /// </summary>
    public class MsgTCPAplicacaoSolicitaConfigVersaoProxREPPlus : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// Group 0x0F is shared with the model and barcode configuration queries. The command byte
        /// tells them apart.
        /// </summary>
        private const byte GRP = 0x0F;
        private const byte CMD = 0x0D;     
        
        private byte[] dummyBytes;

        /// <summary>
        /// Retorna ou atribui o campo DummyBytes da mensagem
        /// </summary>
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        /// <summary>
        /// Cosntrutor da Classe
        /// </summary>        
        public MsgTCPAplicacaoSolicitaConfigVersaoProxREPPlus() : base()
        {
            InitSolicVersaoProx();
            dummyBytes = new byte[0];
        }

        /// <summary>
        /// Only group and command are sent. DummyBytes is never part of this message.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;            
        }
      
        private void InitSolicVersaoProx()
        {
            _grp = GRP;
            _cmd = CMD;            
            // The length is 2 because the request carries no payload.
            _tamanhoMsg = 0x02;
        }
    }
}
