using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Base of the REP Plus tasks that send one or more messages in order. The clock answers each
    /// with the same group, the command + 100 and 0 (done) in byte 2; any other result ends the
    /// process with a failure.
    /// </summary>
    public abstract class TarefaEnvioRepPlus : TarefaAbstrata
    {
        private readonly List<MsgTcpAplicacaoBase> _mensagens = new List<MsgTcpAplicacaoBase>();
        private readonly List<byte[]> _comandos = new List<byte[]>();
        private int _indice;

        protected RepBase _rep;

        protected TarefaEnvioRepPlus(RepBase rep)
        {
            _rep = rep;
        }

        protected override byte Produto
        {
            get { return (byte)EnumProdutos_EnvelopeTCP.RepPlus; }
        }

        /// <summary>
        /// Adds the messages of the process with AdicionarMensagem.
        /// </summary>
        protected abstract void CarregarMensagens();

        protected void AdicionarMensagem(MsgTcpAplicacaoBase mensagem, byte grp, byte cmd)
        {
            _mensagens.Add(mensagem);
            _comandos.Add(new byte[] { grp, cmd });
        }

        public override void IniciarProcesso()
        {
            _mensagens.Clear();
            _comandos.Clear();
            _indice = 0;
            CarregarMensagens();
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarProxima();
            }
        }

        public override void TratarEnvelope(Envelope envelope)
        {
            if (_indice >= _comandos.Count || envelope.Grp != _comandos[_indice][0] || envelope.Cmd != _comandos[_indice][1] + 100)
            {
                return;
            }
            if (envelope.MsgAplicacaoEmBytes.Length < 3 || envelope.MsgAplicacaoEmBytes[2] != 0)
            {
                FinalizarComFalha("O relógio recusou a configuração.");
                return;
            }
            _indice++;
            EnviarProxima();
        }

        private void EnviarProxima()
        {
            if (_indice < _mensagens.Count)
            {
                EnviarMensagem(_mensagens[_indice]);
            }
            else
            {
                AntesDeFinalizar();
                FinalizarComSucesso("Configuração enviada ao relógio.");
            }
        }

        /// <summary>
        /// Runs after the last reply, before the final notification.
        /// </summary>
        protected virtual void AntesDeFinalizar()
        {
        }
    }
}
