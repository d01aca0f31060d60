using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Pacote de solicitacao de modelo de Rep
    /// </summary>
    public class MsgTCPAplicacaoSolicitaConfigModeloRepREPPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0F;
        /// <summary>
        /// Command 0x0B in group 0x0F selects the model query.
        /// </summary>
        private const byte CMD = 0x0B;     
        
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
        public MsgTCPAplicacaoSolicitaConfigModeloRepREPPlus() : base()
        {
            InitSolicModeloRep();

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
      
        private void InitSolicModeloRep()
        {
            _grp = GRP;
            _cmd = CMD;            
            // The length is 2: group and command.
            _tamanhoMsg = 0x02;
        }
    }
}
