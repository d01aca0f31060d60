/*
 * Builds the request with group 10 and command 5 that carries a CPF as six packed bytes. The
 * constructor that takes a string first calls InitConfigCPFResponsavel, which sets the header and
 * allocates the six-byte buffer, and then fills that buffer. GetEnumerator yields the group, the
 * command and the six CPF bytes, in that order.
 */
using System;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    public class MsgTCPAplicacaoCPFResponsavel : MsgTcpAplicacaoBase
    {

        #region Const
        private const byte GRP = 10;
        private const byte CMD = 5;
        #endregion

        #region Variáveis
        private byte[] _CPF;
        #endregion

        #region Construtores

        public MsgTCPAplicacaoCPFResponsavel()
        {
            InitConfigCPFResponsavel();
        }

        public MsgTCPAplicacaoCPFResponsavel(
            String _cpfResponsavel)                                               
        {
            InitConfigCPFResponsavel();


            ///CPF Resposanvel

                string cpfResponsavel = _cpfResponsavel.Replace(",", String.Empty).Replace(".", String.Empty).Replace("-", String.Empty).Replace("/", String.Empty).PadLeft(12, '0');

                // The cleaned string is left-padded with zeros to at least 12 characters, and each
                // pair of characters is read as one hex byte. For example, "123.456.789-01"
                // becomes "012345678901" and packs to 01 23 45 67 89 01. Characters past the
                // twelfth are ignored, and a character that is not a hex digit throws
                // FormatException.
                for (int i = 0; i < 6; i ++)
                {
                    string x = cpfResponsavel.Substring(i * 2, 2);
                    CPF[i] = byte.Parse(x, System.Globalization.NumberStyles.HexNumber);
                }
        }

        #endregion

        #region Propriedades

        public byte[] CPF
        {
            get { return _CPF; }
            set { _CPF = value; }
        }

        #endregion

        #region Métodos

        public override IEnumerator GetEnumerator()
        {
            #region Enumerator

            yield return _grp;

            yield return _cmd;

            foreach (byte b in _CPF)
            {
                yield return b;
            }

            #endregion
        }

        /// <summary>
        /// This must run before CPF is indexed, because the constructor writes into the array it
        /// allocates here.
        /// </summary>
        private void InitConfigCPFResponsavel()
        {
            _CPF = new byte[6];
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 9;
        }
        #endregion
    }
}
