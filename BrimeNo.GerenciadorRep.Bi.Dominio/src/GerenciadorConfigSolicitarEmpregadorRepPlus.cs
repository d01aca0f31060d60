using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the employer stored in a REP Plus. The employer event and OnNotificarRecebimentoUsuario
    /// come before the final notification.
    /// </summary>
    public class GerenciadorConfigSolicitarEmpregadorRepPlus : TarefaConsultaRepPlus
    {
        public event EventHandler<NotificarRegistrosEmpregadorEventArgs> OnNotificarEmpregadorParaSdk;
        public event EventHandler<NotificarRecebimentoParaUsuarioEventArgs> OnNotificarRecebimentoUsuario;

        public static GerenciadorConfigSolicitarEmpregadorRepPlus getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorConfigSolicitarEmpregadorRepPlus gerenciador = new GerenciadorConfigSolicitarEmpregadorRepPlus(rep);
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorConfigSolicitarEmpregadorRepPlus(RepBase rep) : base(rep)
        {
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTCPAplicacaoSolicitaDadosEmpregadorRepPlus();
        }

        /// <summary>
        /// Reply 11/102 carries the block the clock was sent: identifier ('1' CNPJ, '2' CPF), CNPJ
        /// or CPF, the 6-byte CEI, company name and location; the entity reads that layout as the
        /// one of product 1.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR || envelope.Cmd != CMDConstRepPlus.CMD_RESP_SOLICITA_DADOS_EMPREGADOR)
            {
                return;
            }
            Entidade.Empregador empregador = new Entidade.Empregador(envelope.MsgAplicacaoEmBytes, (int)EnumProdutos_EnvelopeTCP.RepNaoPlus);
            EventHandler<NotificarRegistrosEmpregadorEventArgs> handler = OnNotificarEmpregadorParaSdk;
            if (handler != null)
            {
                handler(this, new NotificarRegistrosEmpregadorEventArgs(empregador));
            }
            EventHandler<NotificarRecebimentoParaUsuarioEventArgs> recebimento = OnNotificarRecebimentoUsuario;
            if (recebimento != null)
            {
                recebimento(this, new NotificarRecebimentoParaUsuarioEventArgs(EnumEstadoResultadoFinalProcesso.SUCESSO));
            }
            FinalizarComSucesso("Empregador recebido.");
        }
    }
}
