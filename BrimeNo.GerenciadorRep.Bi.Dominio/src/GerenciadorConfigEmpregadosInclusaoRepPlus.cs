using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Includes or updates employees in a REP Plus one by one: the list in packets of 8, then the
    /// order to apply them, answered with the result of each employee (0 included, 1 updated, 2
    /// base full, 3 unchanged, 4 not done, 5 no employer, 200 CPF not registered, 6 error). A V5
    /// clock keys employees by CPF instead of PIS.
    /// </summary>
    public class GerenciadorConfigEmpregadosInclusaoRepPlus : TarefaEnvioRepPlus
    {
        private List<Empregado> _empregados;
        private List<ResultadoAtualizacaoEmpregados> _resultados = new List<ResultadoAtualizacaoEmpregados>();

        public event EventHandler<NotificarInclusaoEmpregadosEventArgs> OnNotificarEmpregadosInclusaoParaSdk;

        public static GerenciadorConfigEmpregadosInclusaoRepPlus getInstance(RepBase rep, List<Empregado> empregados)
        {
            return new GerenciadorConfigEmpregadosInclusaoRepPlus(rep, empregados);
        }

        public GerenciadorConfigEmpregadosInclusaoRepPlus(RepBase rep, List<Empregado> empregados) : base(rep)
        {
            _empregados = empregados;
        }

        public bool EquipamentoV5 { get; set; }

        protected override void CarregarMensagens()
        {
            _resultados.Clear();
            MsgTCPAplicacaoRegistroEmpregadosAtualizacaoRepPlus pacote = null;
            for (int i = 0; i < _empregados.Count; i++)
            {
                Empregado emp = _empregados[i];
                if (i % 8 == 0)
                {
                    pacote = new MsgTCPAplicacaoRegistroEmpregadosAtualizacaoRepPlus();
                    pacote.setRegTotal(_empregados.Count);
                    pacote.setIndex(i + 1);
                    AdicionarMensagem(pacote, GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR, CMDConstRepPlus.CMD_ENVIA_DADOS_EMPREGADOR_INCLUIR);
                }
                pacote.AddEmpregado(new MsgTCPAplicacaoRegistroEmpregadosAtualizacaoRepPlus.ConfigEmpregado(string.Empty,
                    EquipamentoV5 ? emp.Cpf : emp.Pis, emp.CartaoBarras.ToString(), emp.CartaoProx.ToString(), emp.Nome,
                    emp.NomeExibicao ?? string.Empty, emp.Senha ?? string.Empty, emp.VerificaBiometria, emp.DuplaVerificacao,
                    emp.Teclado.ToString(), 0));
            }
            MsgTCPAplicacaoExecucaoEmpregadosAtualizacaoRepPlus execucao = new MsgTCPAplicacaoExecucaoEmpregadosAtualizacaoRepPlus();
            execucao.setRegTotal(_empregados.Count);
            AdicionarMensagem(execucao, GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR, CMDConstRepPlus.CMD_INCLUSAO_EMPREGADOS);
        }

        /// <summary>
        /// Reply 11/107: 0 in byte 2, the count (2 bytes), then per employee the PIS (6 packed
        /// bytes) and the result.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp == GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR && envelope.Cmd == CMDConstRepPlus.CMD_RESP_INCLUSAO_EMPREGADOS)
            {
                ResultadosEmpregados.Ler(envelope.MsgAplicacaoEmBytes, _resultados);
            }
            base.TratarEnvelope(envelope);
        }

        protected override void AntesDeFinalizar()
        {
            EventHandler<NotificarInclusaoEmpregadosEventArgs> handler = OnNotificarEmpregadosInclusaoParaSdk;
            if (handler != null)
            {
                handler(this, new NotificarInclusaoEmpregadosEventArgs(new List<ResultadoAtualizacaoEmpregados>(_resultados)));
            }
        }
    }

    /// <summary>
    /// The per-employee results of an inclusion or exclusion reply.
    /// </summary>
    internal static class ResultadosEmpregados
    {
        private const int TAMANHO_RESULTADO = 7;

        public static void Ler(byte[] d, List<ResultadoAtualizacaoEmpregados> resultados)
        {
            if (d.Length < 5 || d[2] != 0)
            {
                return;
            }
            int quantidade = (d[3] << 8) | d[4];
            for (int i = 0; i < quantidade; i++)
            {
                int inicio = 5 + i * TAMANHO_RESULTADO;
                string pis = BitConverter.ToString(d, inicio, 6).Replace("-", "");
                resultados.Add(new ResultadoAtualizacaoEmpregados(string.Empty, pis, d[inicio + 6]));
            }
        }
    }
}
