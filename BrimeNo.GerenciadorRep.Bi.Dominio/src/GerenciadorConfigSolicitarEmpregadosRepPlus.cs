/*
 * Pages through a REP Plus employee list. CriarConsulta supplies the first request, for index 1,
 * and TratarEnvelope decodes each reply's 100-byte records into _empregados. It sends the next
 * request itself until the collected count reaches the reported total or a packet comes back
 * empty. It then raises a copy of the list through OnNotificarEmpregadosParaSdk, then
 * OnNotificarRecebimentoUsuario with SUCESSO, then finishes with success.
 */
using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the employee list of a REP Plus, one packet of up to 10 at a time, and hands it over
    /// in one event, with OnNotificarRecebimentoUsuario, before the final notification.
    /// </summary>
    public class GerenciadorConfigSolicitarEmpregadosRepPlus : TarefaConsultaRepPlus
    {
        private const int TAMANHO_CABECALHO = 8;
        private const int TAMANHO_REGISTRO = 100;

        private List<Empregado> _empregados = new List<Empregado>();

        public event EventHandler<NotificarRegistrosEmpregadosEventArgs> OnNotificarEmpregadosParaSdk;
        public event EventHandler<NotificarRecebimentoParaUsuarioEventArgs> OnNotificarRecebimentoUsuario;

        public static GerenciadorConfigSolicitarEmpregadosRepPlus getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorConfigSolicitarEmpregadosRepPlus gerenciador = new GerenciadorConfigSolicitarEmpregadosRepPlus(rep);
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorConfigSolicitarEmpregadosRepPlus(RepBase rep) : base(rep)
        {
        }

        public override void IniciarProcesso()
        {
            // The list is cleared before the base call that starts the run, so a rerun doesn't
            // keep records from the last one.
            _empregados.Clear();
            base.IniciarProcesso();
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTCPAplicacaoSolicitaDadosEmpregadosRepPlus(1);
        }

        /// <summary>
        /// Reply 11/105: total (2 bytes), records in this packet (2), index of the first (2), then
        /// the 100-byte records from byte 8; counters big-endian.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConstRepPlus.GRP_DADOS_EMPREGADO_EMPREGADOR || envelope.Cmd != CMDConstRepPlus.CMD_RESP_SOLICITA_DADOS_EMPREGADOS)
            {
                return;
            }
            byte[] d = envelope.MsgAplicacaoEmBytes;
            // Big-endian: bytes 0x00, 0x0A give a total of 10.
            int total = (d[2] << 8) | d[3];
            int quantidade = (d[4] << 8) | d[5];
            for (int i = 0; i < quantidade; i++)
            {
                byte[] registro = new byte[TAMANHO_REGISTRO];
                // Record i starts at 8 + 100 * i, so a full packet of 10 needs 1008 bytes. A
                // shorter payload makes Array.Copy throw.
                Array.Copy(d, TAMANHO_CABECALHO + i * TAMANHO_REGISTRO, registro, 0, TAMANHO_REGISTRO);
                // The second argument is true here and false in the 84-byte reader of
                // GerenciadorConfigSolicitarEmpregados.
                _empregados.Add(new Empregado(registro, true, false));
            }
            // With a total of 0 and an empty packet, the loop is skipped, 0 < 0 fails, and an
            // empty list is delivered.
            if (quantidade > 0 && _empregados.Count < total)
            {
                // Follow-up pages are sent directly with EnviarMensagem, not through
                // CriarConsulta, and are 1-based like the first.
                EnviarMensagem(new MsgTCPAplicacaoSolicitaDadosEmpregadosRepPlus((ushort)(_empregados.Count + 1)));
                return;
            }
            EventHandler<NotificarRegistrosEmpregadosEventArgs> handler = OnNotificarEmpregadosParaSdk;
            if (handler != null)
            {
                handler(this, new NotificarRegistrosEmpregadosEventArgs(new List<Empregado>(_empregados)));
            }
            // The receipt event always follows the list event and comes before the final
            // notification.
            EventHandler<NotificarRecebimentoParaUsuarioEventArgs> recebimento = OnNotificarRecebimentoUsuario;
            if (recebimento != null)
            {
                recebimento(this, new NotificarRecebimentoParaUsuarioEventArgs(EnumEstadoResultadoFinalProcesso.SUCESSO));
            }
            FinalizarComSucesso("Empregados recebidos.");
        }
    }
}
