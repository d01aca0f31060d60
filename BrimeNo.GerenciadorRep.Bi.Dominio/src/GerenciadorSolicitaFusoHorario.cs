/*
 * Queries a REP Plus for its time zone. CriarConsulta supplies the request, and TratarEnvelope
 * ignores other envelopes, raises OnNotificarFuso with the decoded code, then finishes with
 * success.
 */
using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the time zone of a REP Plus.
    /// </summary>
    public class GerenciadorSolicitaFusoHorario : TarefaConsultaRepPlus
    {
        public event EventHandler<NotificarFusoHorarioEventArgs> OnNotificarFuso;

        public static GerenciadorSolicitaFusoHorario getInstance(RepBase rep)
        {
            return new GerenciadorSolicitaFusoHorario(rep);
        }

        public GerenciadorSolicitaFusoHorario(RepBase rep) : base(rep)
        {
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTCPAplicacaoSolicitaFusoHorario();
        }

        /// <summary>
        /// Reply 15/122: the time zone code in byte 2, as sent by GerenciadorConfigFusoHorarioREPRepPlus.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS || envelope.Cmd != CMDConstRepPlus.CMD_RESP_SOLICI_FUSO_HORARIO)
            {
                return;
            }
            EventHandler<NotificarFusoHorarioEventArgs> handler = OnNotificarFuso;
            if (handler != null)
            {
                // The byte's two hex digits are read as a decimal number: 0x21 gives "21", which
                // gives 21. A byte with a digit A to F, such as 0x1A, makes int.Parse throw.
                handler(this, new NotificarFusoHorarioEventArgs(int.Parse(envelope.MsgAplicacaoEmBytes[2].ToString("X"))));
            }
            FinalizarComSucesso("Fuso horário recebido.");
        }
    }
}
