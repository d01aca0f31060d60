using System;
using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// How a read from a REP Plus ended, raised before the final notification.
    /// </summary>
    public class NotificarRecebimentoParaUsuarioEventArgs : EventArgs
    {
        public NotificarRecebimentoParaUsuarioEventArgs(EnumEstadoResultadoFinalProcesso estadoResultadoProcesso)
        {
            EstadoResultadoProcesso = estadoResultadoProcesso;
        }

        public EnumEstadoResultadoFinalProcesso EstadoResultadoProcesso { get; private set; }
    }

    public class NotificarRelogioRepPlusEventArgs : EventArgs
    {
        public NotificarRelogioRepPlusEventArgs(string relogioNoRep)
        {
            RelogioNoRep = relogioNoRep;
        }

        /// <summary>
        /// The clock's date and time as "dd/MM/yy HH:mm:ss".
        /// </summary>
        public string RelogioNoRep { get; private set; }
    }

    /// <summary>
    /// Paper status of a REP Plus: StatusImpressoraRepPlus1 and 2 hold the device codes 0 to 13.
    /// </summary>
    public class NotificarStatusImpressoraRepPlusEventArgs : EventArgs
    {
        public NotificarStatusImpressoraRepPlusEventArgs(ResultadoStatusImpressora resultado)
        {
            Resultado = resultado;
        }

        public ResultadoStatusImpressora Resultado { get; private set; }
    }

    /// <summary>
    /// What a REP Plus tells about itself: biometric model (Constantes.MODELO_BIOMETRICO, 0xFF for
    /// none), serial number, status (Constantes.STATUS_REP) and firmware version.
    /// </summary>
    public class NotificarSolicitacaoInfoRep : EventArgs
    {
        public NotificarSolicitacaoInfoRep(int modeloBiometrico, string serialRep, int statusRep, string versaoFWRep)
        {
            ModeloBiometrico = modeloBiometrico;
            SerialRep = serialRep;
            StatusRep = statusRep;
            VersaoFWRep = versaoFWRep;
        }

        public int ModeloBiometrico { get; private set; }
        public string SerialRep { get; private set; }
        public int StatusRep { get; private set; }
        public string VersaoFWRep { get; private set; }
    }

    /// <summary>
    /// The settings read from a REP Plus.
    /// </summary>
    public class NotificarRegistrosConfiguracoesEventArgs : EventArgs
    {
        public AjusteBiometrico EntAjusteBio { get; set; }
        public FormatoCartao EntFormatoBarras { get; set; }
        public FormatoCartao EntFormatoProx { get; set; }
        public Relogio EntRelogio { get; set; }
        public Entidade.RepBase EntRepBase { get; set; }
    }

    /// <summary>
    /// The clock's answer for each employee sent: the PIS (CPF on a V5) and the result code.
    /// </summary>
    public class NotificarInclusaoEmpregadosEventArgs : EventArgs
    {
        public NotificarInclusaoEmpregadosEventArgs(List<ResultadoAtualizacaoEmpregados> listResultado)
        {
            ListResultado = listResultado;
        }

        public List<ResultadoAtualizacaoEmpregados> ListResultado { get; private set; }
    }

    public class NotificarExclusaoEmpregadosEventArgs : EventArgs
    {
        public NotificarExclusaoEmpregadosEventArgs(List<ResultadoAtualizacaoEmpregados> listResultado)
        {
            ListResultado = listResultado;
        }

        public List<ResultadoAtualizacaoEmpregados> ListResultado { get; private set; }
    }

    public class NotificarFusoHorarioEventArgs : EventArgs
    {
        public NotificarFusoHorarioEventArgs(int utc)
        {
            UTC = utc;
        }

        /// <summary>
        /// The clock's time zone code: 2 to 5 for UTC -1 to -4.
        /// </summary>
        public int UTC { get; private set; }
    }
}
