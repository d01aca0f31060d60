using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Classe que representa o campo Dados da mensagem de Sucesso em resposta a uma mensagem
    /// </summary>
    public class MsgTcpAplicacaoAck : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x00;
        private const byte CMD = 0x00;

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
        /// Construtor da classe MsgTcpAplicacaoAck
        /// </summary>
        public MsgTcpAplicacaoAck()
            : base()
        {
            _grp = GRP;
            _cmd = CMD;
            dummyBytes = new byte[0];
            // The length is 2 because an acknowledgement carries only group 0x00 and command 0x00.
            _tamanhoMsg = 2;
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            // Any bytes set through DummyBytes follow the group and command. They are empty by
            // default and are not counted in _tamanhoMsg.
            foreach (var item in dummyBytes)
            {
                yield return item;
            }
        }

        
    }
}
