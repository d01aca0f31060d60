/*
 * Sends the employer record to a clock over a plain connection and ends the task on the clock's
 * answer. IniciarProcesso connects, the connection notification sends the single message, and
 * TratarEnvelope turns the matching reply into success or failure.
 */
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the employer (CNPJ or CPF, CEI, company name and the clock's location).
    /// </summary>
    public class GerenciadorConfigEmpregador : TarefaAbstrata
    {
        private RepBase _rep;
        private Entidade.Empregador _empregador;

        public static GerenciadorConfigEmpregador getInstance(RepBase rep, Entidade.Empregador empregador)
        {
            return new GerenciadorConfigEmpregador(rep, empregador);
        }

        public GerenciadorConfigEmpregador(RepBase rep, Entidade.Empregador empregador)
        {
            _rep = rep;
            _empregador = empregador;
        }

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        /// <summary>
        /// Only a successful connection sends the employer; any other connection state sends
        /// nothing here. A null location goes out as empty text.
        /// </summary>
        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarMensagem(new MsgTCPAplicacaoRegistroEmpregador(_empregador.isCnpj, _empregador.RazaoSocial,
                    _empregador.Cpf, _empregador.Cnpj, _empregador.Cei, _rep.Local ?? string.Empty));
            }
        }

        public override void TratarEnvelope(Envelope envelope)
        {
            // Envelopes of any other group or command are ignored, so the task keeps waiting for
            // this reply.
            if (envelope.Grp != GrupoCMDConst.GRP_DADOS_EMPREGADO_EMPREGADOR || envelope.Cmd != CMDConst.CMD_RESP_ENVIA_EMPREGADOR)
            {
                return;
            }
            // Byte 2 carries the clock's result: 0 accepts the employer, and any other value fails
            // the task.
            if (envelope.MsgAplicacaoEmBytes[2] == 0)
            {
                FinalizarComSucesso("Empregador enviado.");
            }
            else
            {
                FinalizarComFalha("O relógio recusou o empregador.");
            }
        }
    }
}
