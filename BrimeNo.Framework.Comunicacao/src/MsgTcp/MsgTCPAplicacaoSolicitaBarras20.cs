using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{
    /// <summary>
    /// Pacote de solicitacao de Configurações de Barras  REP VERSAO BARRAS BARRAS 20.
    /// </summary>
    public class MsgTCPAplicacaoSolicitaBarras20 : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0F;
        private const byte CMD = 0x14;

        /// <summary>
        /// Cosntrutor da Classe
        /// </summary>        
        public MsgTCPAplicacaoSolicitaBarras20() : base()
        {
            InitConfigSolicitaConfiguracoesBarras20();
        }

        /// <summary>
        /// The barcode configuration query carries no payload, only group 0x0F and command 0x14.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;            
        }
      
        private void InitConfigSolicitaConfiguracoesBarras20()
        {
            _grp = GRP;
            _cmd = CMD;
            // The length is 2, matching the two bytes that the enumerator yields.
            _tamanhoMsg = 0x02;
        }
    }
}
