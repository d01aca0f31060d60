/*
 * Connects to the clock and sends the employer request once connected. On the matching reply it
 * builds an Empregador from the whole application payload, raises OnNotificarEmpregadorParaSdk
 * with it, then finishes with success. Envelopes of other groups or commands are ignored, so the
 * task waits until the employer reply arrives.
 */
using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the employer stored in the clock.
    /// </summary>
    public class GerenciadorConfigSolicitarEmpregador : TarefaAbstrata
    {
        private RepBase _rep;

        public event EventHandler<NotificarRegistrosEmpregadorEventArgs> OnNotificarEmpregadorParaSdk;

        public static GerenciadorConfigSolicitarEmpregador getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorConfigSolicitarEmpregador gerenciador = new GerenciadorConfigSolicitarEmpregador(rep);
            // ChamadaSDK is set before the instance is returned, so before IniciarProcesso runs.
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorConfigSolicitarEmpregador(RepBase rep)
        {
            _rep = rep;
        }

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarMensagem(new MsgTCPAplicacaoSolicitaDadosEmpregador());
            }
        }

        /// <summary>
        /// The reply carries the employer block the entity decodes: byte 2 is '1' for CNPJ, then
        /// the identifier, CEI, company name and location.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConst.GRP_DADOS_EMPREGADO_EMPREGADOR || envelope.Cmd != CMDConst.CMD_RESP_SOLICITA_DADOS_EMPREGADOR)
            {
                return;
            }
            // The whole payload, group and command bytes included, goes to the entity, tagged with
            // product RepNaoPlus.
            Entidade.Empregador empregador = new Entidade.Empregador(envelope.MsgAplicacaoEmBytes, (int)EnumProdutos_EnvelopeTCP.RepNaoPlus);
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call can't leave it null.
            EventHandler<NotificarRegistrosEmpregadorEventArgs> handler = OnNotificarEmpregadorParaSdk;
            if (handler != null)
            {
                handler(this, new NotificarRegistrosEmpregadorEventArgs(empregador));
            }
            // Success is reported even with no subscriber. The event is always raised before this
            // final notification.
            FinalizarComSucesso("Empregador recebido.");
        }
    }
}
