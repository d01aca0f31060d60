/*
 * Builds the biometric user request with group 12 and command 20. Enumeration yields the two
 * header bytes, then the reader byte Leitor, then eight bytes decoded from NumUsuario.
 */
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaUsuarioBioRepPlus : MsgTcpAplicacaoBase
    {

        #region Const
        private const byte GRP = 12;
        private const byte CMD = 20;
        #endregion

        private byte _leitor;
        private byte[] _pis;
        private string _numUsuario;

        private byte[] dummyBytes;

        #region Construtores

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaUsuarioBioRepPlus()
        {   
            _grp = GRP;
            _cmd = CMD;
            dummyBytes = new byte[0];
            _tamanhoMsg = 13;
            Pis = new byte[6];

        }


         public byte[] Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }






        #endregion

        #region Métodos



        /// <summary>
        /// This is an iterator, so NumUsuario is read only when enumeration reaches it, not at
        /// construction.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            #region Enumerator

            yield return _grp;

            yield return _cmd;

            yield return _leitor;

            // NumUsuario must hold at least 16 hex characters, read as eight pairs. For example,
            // "0000000000001234" yields 00 00 00 00 00 00 12 34. A null value throws
            // NullReferenceException, and a shorter string throws ArgumentOutOfRangeException
            // partway through the enumeration.
            for (int i = 0; i < 8; i++)
            {
                string x = NumUsuario.Substring(i * 2, 2);
                yield return byte.Parse(x, System.Globalization.NumberStyles.HexNumber);
            }

            #endregion
        }
        #endregion

    }
}
