/*
 * Builds the messages that replace a REP Plus's employee list. Employees go in packets of 8 under
 * the send-employees command, followed by one execution message carrying the total, which orders
 * the clock to synchronize. Sending and reply handling belong to TarefaEnvioRepPlus.
 */
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Replaces the employee list of a REP Plus: the list in packets of 8, then the order to
    /// apply it. A V5 clock keys employees by CPF instead of PIS.
    /// </summary>
    public class GerenciadorConfigEmpregadosRepPlus : TarefaEnvioRepPlus
    {
        private List<Empregado> _empregados;

        /// <summary>
        /// Sets ChamadaSDK from its argument. ChamadaSdkV5, which picks CPF over PIS, stays false
        /// unless the caller sets it afterwards.
        /// </summary>
        public static GerenciadorConfigEmpregadosRepPlus getInstance(RepBase rep, List<Empregado> empregados, bool chamadaSDK)
        {
            GerenciadorConfigEmpregadosRepPlus gerenciador = new GerenciadorConfigEmpregadosRepPlus(rep, empregados);
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorConfigEmpregadosRepPlus(RepBase rep, List<Empregado> empregados) : base(rep)
        {
            _empregados = empregados;
        }

        public bool ChamadaSdkV5 { get; set; }

        protected override void CarregarMensagens()
        {
            MsgTCPAplicacaoRegistroEmpregadosRepPlus pacote = null;
            for (int i = 0; i < _empregados.Count; i++)
            {
                Empregado emp = _empregados[i];
                // A packet's index is the 1-based position of its first employee. For example, 20
                // employees give packets at 1, 9 and 17, holding 8, 8 and 4 employees.
                if (i % 8 == 0)
                {
                    pacote = new MsgTCPAplicacaoRegistroEmpregadosRepPlus();
                    pacote.setRegTotal(_empregados.Count);
                    pacote.setIndex(i + 1);
                    AdicionarMensagem(pacote, GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR, CMDConstRepPlus.CMD_ENVIA_EMPREGADOS);
                }
                // Both card numbers and the keypad setting are sent as text. Null display names
                // and passwords go out as empty text.
                pacote.AddEmpregado(new MsgTCPAplicacaoRegistroEmpregadosRepPlus.ConfigEmpregado(ChamadaSdkV5 ? emp.Cpf : emp.Pis,
                    emp.CartaoBarras.ToString(), emp.CartaoProx.ToString(), emp.Nome, emp.NomeExibicao ?? string.Empty, emp.Senha ?? string.Empty,
                    emp.VerificaBiometria, emp.DuplaVerificacao, emp.Teclado.ToString(), 0));
            }
            // The execution message comes last and carries the total. With an empty list it is the
            // only message, with a total of 0.
            MsgTCPAplicacaoExecucaoEmpregadosSincronizacaoRepPlus execucao = new MsgTCPAplicacaoExecucaoEmpregadosSincronizacaoRepPlus();
            execucao.setRegTotal(_empregados.Count);
            AdicionarMensagem(execucao, GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR, CMDConstRepPlus.CMD_EXECUTAR_SINCRONIZACAO);
        }
    }
}
