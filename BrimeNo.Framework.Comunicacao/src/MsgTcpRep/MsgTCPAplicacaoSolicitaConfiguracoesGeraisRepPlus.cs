/// <summary>
/// Configurações Gerais do REP Plus
/// Mantém os parâmetros de uma mensagem de solicitação das configurações gerais que é adicionada no datagrama.
/// Submundo: REP
/// </summary>
namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    /// <summary>
    /// Request for the general settings of the clock terminal. The payload holds only group and
    /// command.
    /// </summary>
    public class MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0F;
        private const byte CMD = 0x01;
                
        /// <summary>
        /// Construtor.
        /// </summary>
        public MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepPlus()
        {
            InitConfigSolicitaConfiguracoesGeraisRepPlus();
        }

        /// <summary>
        /// Sobrescreve método abstrato que informa como será montado o datagrama na hora do envio ou recebimento da mensagem.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
        }

        /// <summary>
        /// Inicializar parâmetros do objeto.
        /// </summary>
        private void InitConfigSolicitaConfiguracoesGeraisRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;
            // The length of 2 covers the group and command bytes that GetEnumerator yields.
            _tamanhoMsg = 2;
        }
    }
}
