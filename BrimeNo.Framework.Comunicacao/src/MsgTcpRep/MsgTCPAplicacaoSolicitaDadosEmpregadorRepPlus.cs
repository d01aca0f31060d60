using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Pacote de solicitacao dos dados do empregador registrados no Rep.
    /// </summary>
    public class MsgTCPAplicacaoSolicitaDadosEmpregadorRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0B;
        private const byte CMD = 0x02;
       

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
        /// Construtor da Classe
        /// </summary>
        public MsgTCPAplicacaoSolicitaDadosEmpregadorRepPlus()
            : base()
        {
            InitConfigSolicitaDadosEmpresa();
        }

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;         

            foreach (byte item in dummyBytes)
            {
                yield return item;
            }
        }       

        private void InitConfigSolicitaDadosEmpresa()
        {
            _grp = GRP;
            _cmd = CMD;            
            dummyBytes = new byte[0];
            // The request has no payload, so only group 0x0B and command 0x02 are counted.
            _tamanhoMsg = 0x02;
        }
    
    }
}
