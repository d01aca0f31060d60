/*
 * Builds the group 15, command 18 request, which has no payload. It yields only the group and
 * command bytes, for a length of 2.
 */
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{

    public class MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepNomeRepPlus : MsgTcpAplicacaoBase
    {

        #region Constructors

        public MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepNomeRepPlus()
        {
            InitConfigSolicitaConfiguracoesGeraisRepNomeRepPlus();
        }

        #endregion

        #region Implementação de Membros Abstratos

        // Resumo:
        //     Retorna um enumerador que irá iterar através da coleção.
        //
        // Retorna:
        //     Um System.Collections.IEnumerator para a coleção.
        public override IEnumerator GetEnumerator()
        {
            // Nothing follows the command byte, so the byte count is fixed whatever the instance
            // state.
            yield return _grp;
            yield return _cmd;
        }

        #endregion

        #region Constantes privadas

        // ------- Constantes -------
        private const byte GRP = 15; //#define MSGT_PACOTE_GRP_PARAM_REP 15
        private const byte CMD = 18; //#define MSGT_PACOTE_CMD_SOLICITA_CONFIGURA_GERAIS_NOTE 18

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Differs from the command 4 request of the same group only in the command code. Both set
        /// the message length to the two header bytes.
        /// </summary>
        private void InitConfigSolicitaConfiguracoesGeraisRepNomeRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 2;
        }

        #endregion

    }
}
