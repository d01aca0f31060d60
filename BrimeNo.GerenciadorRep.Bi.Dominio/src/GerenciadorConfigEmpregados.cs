/*
 * Replaces a clock's employee list through an atomic operation driven by one state machine. The
 * constructor splits the employees into packets once. The connection notification opens the
 * operation, and each reply in TratarEnvelope moves _estado on and sends the next message through
 * EnviarProximoPacote, which walks the employee packets, then the log packets, then closes the
 * operation. After the close, the status is polled until the clock reports the operation finished
 * or failed.
 */
using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Replaces the clock's employee list in one atomic operation: start, the list in packets of
    /// 10, the inclusion log in packets of 14, end, then the status until the clock reports the
    /// operation finished.
    /// </summary>
    public class GerenciadorConfigEmpregados : TarefaAbstrata
    {
        /// <summary>
        /// Holds the step whose reply is awaited. It is set before each message is sent, so that
        /// each reply is judged against the message just sent.
        /// </summary>
        private enum Estados
        {
            estInicio,
            estEmpregados,
            estLog,
            estFim,
            estVerificarStatus
        }

        private RepBase _rep;
        private List<MsgTCPAplicacaoRegistroEmpregados> _pacotesEmpregados = new List<MsgTCPAplicacaoRegistroEmpregados>();
        private List<MsgTCPAplicacaoRegistroLOGEmpregados> _pacotesLog = new List<MsgTCPAplicacaoRegistroLOGEmpregados>();
        private Estados _estado;
        private int _pacote;

        public static GerenciadorConfigEmpregados getInstance(RepBase rep, List<Empregado> empregados)
        {
            return new GerenciadorConfigEmpregados(rep, empregados);
        }

        public GerenciadorConfigEmpregados(RepBase rep, List<Empregado> empregados)
        {
            _rep = rep;
            // Employee packets hold up to this constant each, and log packets hold 14. A packet
            // starts whenever i is a multiple of its size, and its index is the 1-based position
            // of its first employee. With 25 employees and a size of 10, employee packets start at
            // 1, 11 and 21 (10, 10 and 5 employees), and log packets start at 1 and 15 (14 and 11
            // entries). An empty list builds no packets, so the operation is closed as soon as its
            // start is acknowledged.
            int maxPorMsg = TamPropConst.CadastroEmpregado.MAX_CONFIG_EMPREGADOS_POR_MSG;
            for (int i = 0; i < empregados.Count; i++)
            {
                Empregado emp = empregados[i];
                if (i % maxPorMsg == 0)
                {
                    MsgTCPAplicacaoRegistroEmpregados pacote = new MsgTCPAplicacaoRegistroEmpregados();
                    pacote.setRegTotal(empregados.Count);
                    pacote.setIndex(i + 1);
                    _pacotesEmpregados.Add(pacote);
                }
                // Each employee goes into the newest packet, with the card as text and a null
                // password sent as empty text.
                _pacotesEmpregados[_pacotesEmpregados.Count - 1].AddEmpregado(new MsgTCPAplicacaoRegistroEmpregados.ConfigEmpregado(
                    emp.Pis, emp.Cartao.ToString(), emp.Nome, emp.NomeExibicao, emp.Senha ?? string.Empty, emp.VerificaBiometria));

                if (i % 14 == 0)
                {
                    MsgTCPAplicacaoRegistroLOGEmpregados log = new MsgTCPAplicacaoRegistroLOGEmpregados();
                    log.setRegTotal(empregados.Count);
                    log.setIndex(i + 1);
                    _pacotesLog.Add(log);
                }
                // Each log entry marks the employee with 'I' along with the PIS and name.
                _pacotesLog[_pacotesLog.Count - 1].AddConfigLOG(new MsgTCPAplicacaoRegistroLOGEmpregados.ConfigLOG((byte)'I', emp.Pis, emp.Nome));
            }
        }

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                _estado = Estados.estInicio;
                // Opening the atomic operation is the first message. Nothing more is sent until
                // the clock acknowledges it.
                EnviarMensagem(new MsgTCPAplicacaoOperacaoAtomica(OperacaoAtomicaConst.INICIO));
            }
        }

        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConst.GRP_DADOS_EMPREGADO_EMPREGADOR)
            {
                return;
            }
            // The result byte is read for every reply of this group before the command is checked.
            byte resultado = envelope.MsgAplicacaoEmBytes[2];
            // This command fails the task whatever step is awaited.
            if (envelope.Cmd == CMDConst.CMD_RESP_OPERACAO_ATOMICA_FALHA_LOG_USUARIOS)
            {
                FinalizarComFalha("O relógio não concluiu a gravação dos empregados.");
                return;
            }
            switch (_estado)
            {
                case Estados.estInicio:
                    // Any other reply while waiting for the start is ignored, and the task keeps
                    // waiting.
                    if (envelope.Cmd == CMDConst.CMD_RESP_OPERACAO_ATOMICA && resultado == OperacaoAtomicaRespConst.INICIO_RECEBIDO)
                    {
                        _pacote = 0;
                        EnviarProximoPacote();
                    }
                    break;
                case Estados.estEmpregados:
                case Estados.estLog:
                    // Employee and log packets share one branch. The reply must match the kind of
                    // packet last sent, and a non-zero result fails the task; on 0 the next packet
                    // goes out.
                    byte esperado = _estado == Estados.estEmpregados ? CMDConst.CMD_RESP_ENVIA_EMPREGADOS : CMDConst.CMD_RESP_ENVIA_LOG_EMPREGADOS;
                    if (envelope.Cmd != esperado)
                    {
                        break;
                    }
                    if (resultado != 0)
                    {
                        FinalizarComFalha("O relógio recusou a lista de empregados.");
                        break;
                    }
                    _pacote++;
                    EnviarProximoPacote();
                    break;
                case Estados.estFim:
                    if (envelope.Cmd == CMDConst.CMD_RESP_OPERACAO_ATOMICA && resultado == OperacaoAtomicaRespConst.FIM_RECEBIDO)
                    {
                        // Once the end is acknowledged, the clock is asked for the operation's
                        // status.
                        _estado = Estados.estVerificarStatus;
                        EnviarMensagem(new MsgTCPAplicacaoOperacaoAtomica(OperacaoAtomicaConst.VERIFICAR_STATUS));
                    }
                    break;
                case Estados.estVerificarStatus:
                    if (envelope.Cmd != CMDConst.CMD_RESP_OPERACAO_ATOMICA)
                    {
                        break;
                    }
                    // A finished result ends the task with success. An in-progress result asks for
                    // the status again at once, and any other result fails the task.
                    if (resultado == OperacaoAtomicaRespConst.OPERACAO_FINALIZADA)
                    {
                        FinalizarComSucesso("Empregados enviados.");
                    }
                    else if (resultado == OperacaoAtomicaRespConst.OPERACAO_EM_ANDAMENTO)
                    {
                        EnviarMensagem(new MsgTCPAplicacaoOperacaoAtomica(OperacaoAtomicaConst.VERIFICAR_STATUS));
                    }
                    else
                    {
                        FinalizarComFalha("O relógio não concluiu a gravação dos empregados.");
                    }
                    break;
            }
        }

        /// <summary>
        /// _pacote counts the employee packets first, then the log packets.
        /// </summary>
        private void EnviarProximoPacote()
        {
            // With 3 employee packets and 2 log packets, _pacote values 0 to 2 send employee
            // packets, 3 and 4 send log packets 0 and 1, and 5 closes the operation.
            if (_pacote < _pacotesEmpregados.Count)
            {
                _estado = Estados.estEmpregados;
                EnviarMensagem(_pacotesEmpregados[_pacote]);
            }
            else if (_pacote < _pacotesEmpregados.Count + _pacotesLog.Count)
            {
                _estado = Estados.estLog;
                EnviarMensagem(_pacotesLog[_pacote - _pacotesEmpregados.Count]);
            }
            else
            {
                _estado = Estados.estFim;
                EnviarMensagem(new MsgTCPAplicacaoOperacaoAtomica(OperacaoAtomicaConst.FIM));
            }
        }
    }
}
