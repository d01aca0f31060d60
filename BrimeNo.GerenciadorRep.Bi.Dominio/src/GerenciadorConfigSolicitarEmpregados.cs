/*
 * Pages through the clock's employee list. After connecting it asks for records from index 1. Each
 * reply's records are decoded into _empregados, and a new request, starting just past the last
 * collected record, goes out until the count reaches the reported total or a packet comes back
 * empty. A copy of the list is then raised through OnNotificarEmpregadosParaSdk and the task
 * finishes with success. _empregados is shared by IniciarProcesso, which clears it, and by every
 * reply.
 */
using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the clock's employee list, one packet of up to 10 at a time, and hands it over in
    /// one event before the final notification.
    /// </summary>
    public class GerenciadorConfigSolicitarEmpregados : TarefaAbstrata
    {
        private const int TAMANHO_CABECALHO = 8;
        private const int TAMANHO_REGISTRO = 84;

        private RepBase _rep;
        private List<Empregado> _empregados = new List<Empregado>();

        public event EventHandler<NotificarRegistrosEmpregadosEventArgs> OnNotificarEmpregadosParaSdk;

        public static GerenciadorConfigSolicitarEmpregados getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorConfigSolicitarEmpregados gerenciador = new GerenciadorConfigSolicitarEmpregados(rep);
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorConfigSolicitarEmpregados(RepBase rep)
        {
            _rep = rep;
        }

        public override void IniciarProcesso()
        {
            // Clearing here keeps a rerun of the task from appending to an earlier run's list.
            _empregados.Clear();
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarMensagem(new MsgTCPAplicacaoSolicitaDadosEmpregados(1));
            }
        }

        /// <summary>
        /// Reply: total (2 bytes), records in this packet (2), index of the first (2), then the
        /// 84-byte records from byte 8; all counters big-endian.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConst.GRP_DADOS_EMPREGADO_EMPREGADOR || envelope.Cmd != CMDConst.CMD_RESP_SOLICITA_DADOS_EMPREGADOS)
            {
                return;
            }
            byte[] d = envelope.MsgAplicacaoEmBytes;
            // Big-endian: bytes 0x01, 0x2C give a total of 300.
            int total = (d[2] << 8) | d[3];
            // The index of the first record in bytes 6 and 7 is not read. Records are appended in
            // the order they arrive.
            int quantidade = (d[4] << 8) | d[5];
            for (int i = 0; i < quantidade; i++)
            {
                byte[] registro = new byte[TAMANHO_REGISTRO];
                // Record i starts at 8 + 84 * i, so the third one (i = 2) starts at byte 176. A
                // payload shorter than 8 + 84 * quantidade bytes makes Array.Copy throw.
                Array.Copy(d, TAMANHO_CABECALHO + i * TAMANHO_REGISTRO, registro, 0, TAMANHO_REGISTRO);
                _empregados.Add(new Empregado(registro, false, false));
            }
            // With a total of 25 and packets of 10, requests go out for index 11, then 21, then
            // the list is delivered at 25. An empty packet stops the paging early and delivers
            // what was collected.
            if (quantidade > 0 && _empregados.Count < total)
            {
                // Indexes are 1-based, so after 10 records the next request asks for 11.
                EnviarMensagem(new MsgTCPAplicacaoSolicitaDadosEmpregados((ushort)(_empregados.Count + 1)));
                return;
            }
            EventHandler<NotificarRegistrosEmpregadosEventArgs> handler = OnNotificarEmpregadosParaSdk;
            if (handler != null)
            {
                // Subscribers get a copy, not the task's own list.
                handler(this, new NotificarRegistrosEmpregadosEventArgs(new List<Empregado>(_empregados)));
            }
            FinalizarComSucesso("Empregados recebidos.");
        }
    }
}
