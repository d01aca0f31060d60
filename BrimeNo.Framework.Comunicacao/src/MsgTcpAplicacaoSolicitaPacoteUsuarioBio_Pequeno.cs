using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Mensagem Tcp para enviar os dados do firmware PEQUENO
    /// </summary>
    public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio_Pequeno : MsgTcpAplicacaoBase
    {
            /// <summary>
            /// Group 6, command 11 identifies the small-firmware user packet request.
            /// </summary>
            private const byte GRP = 6;
            private const byte CMD = 11;

            private byte _leitor;
            private byte _numPac;
            //apenas para não deixar zerar a mensagem.
            private byte[] dummyBytes;
            public byte[] DummyBytes
            {
                get { return dummyBytes; }
                set { dummyBytes = value; }
            }

            /// <summary>
            /// Construtor de MsgTcpAplicacaoSolicitaPacoteUsuarioBio_Pequeno
            /// </summary>
            public MsgTcpAplicacaoSolicitaPacoteUsuarioBio_Pequeno()
            {
                //Identificadores da mensagem
                _grp = GRP;
                _cmd = CMD;

                //Dummy bytes.
                dummyBytes = new byte[0];

                //Tamanho da mensagem
                _tamanhoMsg = 4;
            }

            

            /// <summary>
            /// Número do pacote solicitado.
            /// </summary>
            public byte NumPac
            {
                get { return _numPac; }
                set { _numPac = value; }
            }

            /// <summary>
            /// Leitor solicitado
            /// </summary>
            public byte Leitor
            {
                get { return _leitor; }
                set { _leitor = value; }
            }

            #region métodos a serem implementados em subclasses

            /// <summary>
            /// Reader comes before packet number. Swapping them changes what the device reads.
            /// </summary>
            public override IEnumerator GetEnumerator()
            {
                yield return _grp;
                yield return _cmd;
                yield return _leitor;
                yield return _numPac;
                // The array is empty by default, so nothing is added unless a caller sets it. A
                // null assignment throws here while the message is being built.
                foreach (byte b in dummyBytes)
                    yield return b;
            }

            #endregion
    }
}
