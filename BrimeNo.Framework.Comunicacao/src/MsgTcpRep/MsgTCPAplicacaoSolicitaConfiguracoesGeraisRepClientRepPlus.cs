/*
 * Builds the group 15, command 4 request, which has no payload: enumeration yields only the group
 * and command bytes.
 */
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{

    public class MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepClientRepPlus : MsgTcpAplicacaoBase
    {

        #region Constructors

        public MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepClientRepPlus()
        {
            InitConfigSolicitaConfiguracoesGeraisRepClientRepPlus();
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
            // Group comes first, then command, the same header order as the other messages in this
            // namespace.
            yield return _grp;
            yield return _cmd;
        }

        #endregion

        #region Constantes privadas

        // ------- Constantes -------
        private const byte GRP = 15; //#define MSGT_PACOTE_GRP_PARAM_REP 15;
        private const byte CMD = 4;  //#define MSGT_PACOTE_CMD_SOLICITA_CONFIGURA_GERAIS_CLIENT 4;

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Sets the header codes and a length of 2, matching the two bytes the enumerator yields.
        /// The constructor calls this before the instance is used.
        /// </summary>
        private void InitConfigSolicitaConfiguracoesGeraisRepClientRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 2;
        }

        #endregion

    }
}
