using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// What a task tells its user. A process ends with one notification whose
    /// EstadoResultadoProcesso is final (success or failure).
    /// </summary>
    public class NotificarParaUsuarioEventArgs : EventArgs
    {
        public NotificarParaUsuarioEventArgs(string msg, EnumEstadoNotificacaoParaUsuario estadoNotificacao,
            EnumEstadoResultadoFinalProcesso estadoResultadoProcesso, int repId, string local)
        {
            Msg = msg;
            EstadoNotificacao = estadoNotificacao;
            EstadoResultadoProcesso = estadoResultadoProcesso;
            RepId = repId;
            Local = local;
        }

        public string Msg { get; private set; }
        public EnumEstadoNotificacaoParaUsuario EstadoNotificacao { get; private set; }
        public EnumEstadoResultadoFinalProcesso EstadoResultadoProcesso { get; private set; }
        public int RepId { get; private set; }
        public string Local { get; private set; }
    }

    public class NotificarConexaoEventArgs : EventArgs
    {
        public NotificarConexaoEventArgs(EnumEstadoNotificacaoParaConexao estadoNotificacao)
        {
            EstadoNotificacao = estadoNotificacao;
        }

        public EnumEstadoNotificacaoParaConexao EstadoNotificacao { get; private set; }
    }

    /// <summary>
    /// One record read by NSR: the AFD line, its type and date (yyMMddHHmm), with the clock's
    /// serial number and last NSR.
    /// </summary>
    public class NotificarRegistroDoNsrSolicitadoEventArgs : EventArgs
    {
        public REPAFD.ResultadoBuscaRegistroNsr ResultadoBuscaRegistroNsr { get; set; }
        public string RegistroNsrSolicitado { get; set; }
        public string NumeroSerialRep { get; set; }
        public string UltimoNsrRep { get; set; }
        public string DataRegistro { get; set; }
        public int TipoRegistro { get; set; }
    }

    public class NotificarRelogioEventArgs : EventArgs
    {
        public NotificarRelogioEventArgs(string relogioNoRep)
        {
            RelogioNoRep = relogioNoRep;
        }

        /// <summary>
        /// The clock's date and time as "dd/MM/yy HH:mm:ss".
        /// </summary>
        public string RelogioNoRep { get; private set; }
    }

    public class NotificarStatusImpressoraEventArgs : EventArgs
    {
        public NotificarStatusImpressoraEventArgs(ResultadoStatusImpressora resultado)
        {
            Resultado = resultado;
        }

        public ResultadoStatusImpressora Resultado { get; private set; }
    }

    public class NotificarRegistrosEmpregadosEventArgs : EventArgs
    {
        public NotificarRegistrosEmpregadosEventArgs(List<Empregado> entEmpregado)
        {
            EntEmpregado = entEmpregado;
        }

        public List<Empregado> EntEmpregado { get; private set; }
    }

    public class NotificarRegistrosEmpregadorEventArgs : EventArgs
    {
        public NotificarRegistrosEmpregadorEventArgs(Entidade.Empregador entEmpregador)
        {
            EntEmpregador = entEmpregador;
        }

        public Entidade.Empregador EntEmpregador { get; private set; }
    }

    /// <summary>
    /// The text of one log line, for whoever shows the log (LogManagerBI.OnNotificaEvento).
    /// </summary>
    public class OnUpdateLabelEventArgsBI : EventArgs
    {
        public OnUpdateLabelEventArgsBI(string texto)
        {
            Texto = texto;
        }

        public string Texto { get; private set; }
    }
}
