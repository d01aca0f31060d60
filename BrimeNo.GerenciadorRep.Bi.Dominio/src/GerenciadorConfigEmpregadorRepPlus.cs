/*
 * Queues the employer record as the single message of a REP Plus send task. Connecting, sending
 * and ending on the reply are left to TarefaEnvioRepPlus.
 */
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the employer (CNPJ or CPF, CEI, company name and the clock's location) to a REP Plus.
    /// </summary>
    public class GerenciadorConfigEmpregadorRepPlus : TarefaEnvioRepPlus
    {
        private Entidade.Empregador _empregador;

        public static GerenciadorConfigEmpregadorRepPlus getInstance(RepBase rep, Entidade.Empregador empregador)
        {
            return new GerenciadorConfigEmpregadorRepPlus(rep, empregador);
        }

        public GerenciadorConfigEmpregadorRepPlus(RepBase rep, Entidade.Empregador empregador) : base(rep)
        {
            _empregador = empregador;
        }

        protected override void CarregarMensagens()
        {
            // The message is queued with the group and command it is sent under. A null location
            // goes out as empty text.
            AdicionarMensagem(new MsgTCPAplicacaoRegistroEmpregadorRepPlus(_empregador.isCnpj, _empregador.RazaoSocial,
                _empregador.Cpf, _empregador.Cnpj, _empregador.Cei, _rep.Local ?? string.Empty),
                GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR, CMDConstRepPlus.CMD_ENVIA_EMPREGADOR);
        }
    }
}
