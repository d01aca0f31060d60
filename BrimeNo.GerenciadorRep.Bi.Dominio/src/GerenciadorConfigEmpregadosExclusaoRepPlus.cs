using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Deletes employees from a REP Plus, 100 per packet; each packet is answered with the result
    /// of each employee (0 deleted, 1 not found, 3 not done, 200 CPF not registered, 4 error). A
    /// V5 clock keys employees by CPF instead of PIS.
    /// </summary>
    public class GerenciadorConfigEmpregadosExclusaoRepPlus : TarefaEnvioRepPlus
    {
        private List<Empregado> _empregados;
        private List<ResultadoAtualizacaoEmpregados> _resultados = new List<ResultadoAtualizacaoEmpregados>();

        public event EventHandler<NotificarExclusaoEmpregadosEventArgs> OnNotificarEmpregadosExclusaoParaSdk;

        public static GerenciadorConfigEmpregadosExclusaoRepPlus getInstance(RepBase rep, List<Empregado> empregados)
        {
            return new GerenciadorConfigEmpregadosExclusaoRepPlus(rep, empregados);
        }

        public GerenciadorConfigEmpregadosExclusaoRepPlus(RepBase rep, List<Empregado> empregados) : base(rep)
        {
            _empregados = empregados;
        }

        public bool EquipamentoV5 { get; set; }

        protected override void CarregarMensagens()
        {
            _resultados.Clear();
            MsgTCPAplicacaoRegistroEmpregadosExclusaoRepPlus pacote = null;
            for (int i = 0; i < _empregados.Count; i++)
            {
                if (i % 100 == 0)
                {
                    pacote = new MsgTCPAplicacaoRegistroEmpregadosExclusaoRepPlus();
                    pacote.setRegTotal(_empregados.Count);
                    pacote.setIndex(i / 100 + 1);
                    AdicionarMensagem(pacote, GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR, CMDConstRepPlus.CMD_ENVIO_INSTRUCAO_EXCLUSAO_EMPREGADOS);
                }
                pacote.AddEmpregado(new MsgTCPAplicacaoRegistroEmpregadosExclusaoRepPlus.ConfigEmpregado(
                    EquipamentoV5 ? _empregados[i].Cpf : _empregados[i].Pis));
            }
        }

        /// <summary>
        /// Reply 11/108 to each packet: 0 in byte 2, the count (2 bytes), then per employee the
        /// PIS (6 packed bytes) and the result.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp == GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR && envelope.Cmd == CMDConstRepPlus.CMD_RESP_INSTRUCAO_EXCLUSAO_EMPREGADOS)
            {
                ResultadosEmpregados.Ler(envelope.MsgAplicacaoEmBytes, _resultados);
            }
            base.TratarEnvelope(envelope);
        }

        protected override void AntesDeFinalizar()
        {
            EventHandler<NotificarExclusaoEmpregadosEventArgs> handler = OnNotificarEmpregadosExclusaoParaSdk;
            if (handler != null)
            {
                handler(this, new NotificarExclusaoEmpregadosEventArgs(new List<ResultadoAtualizacaoEmpregados>(_resultados)));
            }
        }
    }
}
