/*
 * Queues one clock-setting message for the base REP Plus send task, carrying local time shifted by
 * _incrementoHora hours and tagged with the configuration group and the clock command.
 */
using System;
using BrimeNo.Framework.Comunicacao;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sets a REP Plus to this computer's time, moved by incrementoHora hours.
    /// </summary>
    public class GerenciadorRelogioRepPlus : TarefaEnvioRepPlus
    {
        private int _incrementoHora;

        public GerenciadorRelogioRepPlus(RepBase rep) : this(rep, 0)
        {
        }

        public GerenciadorRelogioRepPlus(RepBase rep, int incrementoHora) : base(rep)
        {
            _incrementoHora = incrementoHora;
        }

        protected override void CarregarMensagens()
        {
            // The time is read when the messages are loaded. An increment of -3 at 02:00 on the
            // 1st sends 23:00 of the previous day, with month and year following.
            DateTime agora = DateTime.Now.AddHours(_incrementoHora);
            MsgTcpAplicacaoRelogioRepPlus msg = new MsgTcpAplicacaoRelogioRepPlus();
            msg.Dia = (byte)agora.Day;
            msg.Mes = (byte)agora.Month;
            // Only two year digits are sent: 2031 gives 31.
            msg.Ano = (byte)(agora.Year % 100);
            msg.Hora = (byte)agora.Hour;
            msg.Minuto = (byte)agora.Minute;
            msg.Segundo = (byte)agora.Second;
            AdicionarMensagem(msg, GrupoCMDConstRepPlus.GRP_CONFIGURACAO, CMDConstRepPlus.CMD_CONFIG_RELOGIO);
        }
    }
}
