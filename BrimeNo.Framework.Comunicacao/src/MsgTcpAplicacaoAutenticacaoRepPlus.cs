using System;
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Classe que representa o campo Dados da mensagem de Autenticacao caso o Rep Possua Uno 2.0
    /// </summary>
    public class MsgTcpAplicacaoAutenticacaoRepPlus : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// Group and command bytes lead every authentication message, ahead of the communication
        /// key.
        /// </summary>
        private const byte GRP = 0x01;
        private const byte CMD = 0x02;

        private String _chaveComunicacao;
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
        /// Construtor da classe MsgTcpAplicacaoAutenticacaoRepPlus
        /// </summary>
        public MsgTcpAplicacaoAutenticacaoRepPlus() : base()
        {            
            _grp = GRP;
            _cmd = CMD;
            // 18 counts the group and command bytes plus 16 key bytes, so the key is expected to
            // have 16 characters.
            _tamanhoMsg = 18;
            dummyBytes = new byte[0];
        }                  

        /// <summary>
        /// Retorna ou atribui a chave de comunicacao
        /// </summary>
        public String ChaveComunicacao
        {
            get { return _chaveComunicacao; }
            set { this._chaveComunicacao = value; }
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;            
            yield return _cmd;
            // Each character is cast to a byte, which keeps only its low 8 bits. A null key throws
            // here when the message is enumerated.
            foreach (char item in _chaveComunicacao)
            {
                yield return (byte)item;                
            }

            // Any extra bytes set through DummyBytes follow the key. They are empty by default.
            foreach (var item in dummyBytes)
            {
                yield return item;
            }
        }
      
    }
}
