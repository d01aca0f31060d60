using BrimeNo.Framework.Comunicacao;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Base of the REP Plus tasks that ask the clock something: after the key is accepted the
    /// request is sent, and the subclass reads the reply in TratarEnvelope.
    /// </summary>
    public abstract class TarefaConsultaRepPlus : TarefaAbstrata
    {
        protected RepBase _rep;

        protected TarefaConsultaRepPlus(RepBase rep)
        {
            _rep = rep;
        }

        protected override byte Produto
        {
            get { return (byte)EnumProdutos_EnvelopeTCP.RepPlus; }
        }

        protected abstract MsgTcpAplicacaoBase CriarConsulta();

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarMensagem(CriarConsulta());
            }
        }

        /// <summary>
        /// Packed decimal digits, two per byte, as text.
        /// </summary>
        protected static string Bcd(byte[] dados, int inicio, int tamanho)
        {
            System.Text.StringBuilder texto = new System.Text.StringBuilder();
            for (int i = 0; i < tamanho; i++)
            {
                texto.Append(dados[inicio + i].ToString("X2"));
            }
            return texto.ToString();
        }
    }
}
