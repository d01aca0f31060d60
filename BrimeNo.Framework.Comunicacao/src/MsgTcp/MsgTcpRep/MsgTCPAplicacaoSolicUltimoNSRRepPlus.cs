/*
 * Builds the request for group 15, command 7, whose body is just those two bytes followed by
 * whatever DummyBytes holds. The constructor sets the group, the command, an empty extra array and
 * the length, and GetEnumerator then streams the bytes in that order.
 */
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoSolicUltimoNSRRepPlus : MsgTcpAplicacaoBase
    {
        #region variaveis

        private const byte GRP = 15;
        private const byte CMD = 7;

        #endregion

        #region membros

        private byte[] dummyBytes;

        #endregion

        #region propriedades

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        #endregion

        #region construtor

        public MsgTCPAplicacaoSolicUltimoNSRRepPlus()
        {
            InitConfigSolicUltimoNSR();
        }

        #endregion

        #region funcoes

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            foreach (byte b in dummyBytes)
            {
                yield return b;
            }
        }

        private void InitConfigSolicUltimoNSR()
        {
            _grp = GRP;
            _cmd = CMD;

            dummyBytes = new byte[0];

            // This length is 2 with the empty array. It is computed only here, so assigning
            // DummyBytes later does not change it.
            _tamanhoMsg = (ushort)(1 + 1 + dummyBytes.Length);
        }

        #endregion
    }
}
