using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Classe que implementa o protocolo Solicita Pacote de Usuario com Gravacao do Bio. (Grupo 12, Comando 10)
    /// </summary>
    public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio_GrandeRepPlus : MsgTcpAplicacaoBase
    {
        //Grupo de byte a ser enviado no protocolo. 
        private const byte GRP = 12;

        //Comando de byte a ser enviado no protocolo.
        private const byte CMD = 10;

        private byte _leitor; // Leitor.

        private byte _numPac; // Número do Pacote.

        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        #region Propriedades

        /// <summary>
        /// Construtor Solicita Pacote do Usuario Bio.
        /// </summary>
        public MsgTcpAplicacaoSolicitaPacoteUsuarioBio_GrandeRepPlus()
        {
            _grp = MsgTcpAplicacaoSolicitaPacoteUsuarioBio_GrandeRepPlus.GRP;
            _cmd = MsgTcpAplicacaoSolicitaPacoteUsuarioBio_GrandeRepPlus.CMD;

            dummyBytes = new byte[0];
            // The 4 counts group, command, reader and packet number; with the empty default
            // DummyBytes the enumerator yields exactly these.
            _tamanhoMsg = 4;
        }

        /// <summary>
        /// Propriedade que recebe o numero do Pacote.
        /// </summary>
        public byte NumPac
        {
            get
            {
                return _numPac;
            }
            set
            {
                // A packet number is a single byte on the wire, so only 0 to 255 can be requested.
                _numPac = value;
            }
        }

        /// <summary>
        /// Propriedade para obtenção do Leitor de referência do BIO Usuario.
        /// </summary>
        public byte Leitor
        {
            get
            {
                return _leitor;
            }
            set
            {
                _leitor = value;
            }
        }
        #endregion

        /// <summary>
        /// Interface para ação(ões) de atualização
        /// Método de atualizar o estado do iterador.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;
            yield return _numPac;

            // Any bytes assigned to DummyBytes are appended after the packet number, and the
            // length set in the constructor does not change with them. A null array throws when
            // enumeration reaches this loop.
            foreach (byte dummyByte in dummyBytes)
            {
                yield return dummyByte;
            }
        }
    }
}
