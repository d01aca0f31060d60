using System;
using System.Collections.Generic;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    /// <summary>
    /// Classe que verifica a versao do papel.
    /// GRP: 14
    /// CMD: 11
    /// Dummy: 0
    /// </summary>
    public class MsgTcpAplicacaoVersaoPCI : MsgTcpAplicacaoBase
    {
        //Gurpo de byte a ser enviado no protocolo. 
        private const byte GRP = 14;

        //Comando de byte a ser enviado no protocolo
        private const byte CMD = 11;

        //Versao da Impressora.
        private byte[] _versaoPci;

        public MsgTcpAplicacaoVersaoPCI(string versaoProx)
        {
            _grp = MsgTcpAplicacaoVersaoPCI.GRP;
            _cmd = MsgTcpAplicacaoVersaoPCI.CMD;
            _tamanhoMsg = 18;

            // Version "0.00" is sent as four zero bytes rather than as text, the same width a
            // four-character version such as "1.23" encodes to. A null argument throws here.
            if (versaoProx.Equals("0.00"))
            {
                _versaoPci = new byte[4];  
            }
            else
                _versaoPci = Encoding.Default.GetBytes(versaoProx);
        }

        #region Propriedades

        /// <summary>
        /// Propriedade que obtem a versao do Papel.
        /// </summary>
        public byte[] VersaoPci
        {
            get
            {
                return _versaoPci;
            }
            set
            {
                _versaoPci = value;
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
            // Wire order is group, command, then the version bytes as stored, so "1.23" gives six
            // bytes in all.
            yield return _grp;
            yield return _cmd;

            foreach (byte byt in _versaoPci) yield return byt;
        }
    }
}
