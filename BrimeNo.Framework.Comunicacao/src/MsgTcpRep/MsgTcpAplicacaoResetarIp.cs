/*
 * Builds the message with group 10 and command 8 that carries a default IP address. The string
 * constructor runs InitConfigIpPadrao to allocate the four-byte buffer, then fills it from
 * dotted-decimal text. Enumeration yields the group, the command and the four address bytes, which
 * gives the 6 bytes in _tamanhoMsg.
 */
using System;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTcpAplicacaoResetarIp : MsgTcpAplicacaoBase
    {

        #region Const
        private const byte GRP = 10;
        private const byte CMD = 8;
        #endregion

        #region Variáveis
        private byte[] _ipPadrao;
        #endregion

        #region Construtores

        public MsgTcpAplicacaoResetarIp()
        {
            InitConfigIpPadrao();
        }

        public MsgTcpAplicacaoResetarIp(
            string ipPadrao)
        {
            InitConfigIpPadrao();

            #region Configurações da REP para integração
            ///IP padrão
            string[] valoresIpServidor = ipPadrao.Split('.');
            for (int i = 0; i < _ipPadrao.Length; i++)
            {
                _ipPadrao[i] = byte.Parse(valoresIpServidor[i]);
            }

            #endregion

        }

        #endregion

        #region Propriedades

        public byte[] IPPadrao
        {
            get { return _ipPadrao; }
            set { _ipPadrao = value; }
        }
        #endregion

        #region Métodos

        public override IEnumerator GetEnumerator()
        {
            #region Enumerator

            yield return _grp;

            yield return _cmd;

            foreach (byte b in _ipPadrao)
            {
                yield return b;
            }

            #endregion
        }

        /// <summary>
        /// This must run before any octet is written, because it creates the array that the loop
        /// fills.
        /// </summary>
        private void InitConfigIpPadrao()
        {
            IPPadrao = new byte[4];

            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 6;
        }
        #endregion
    }
}
