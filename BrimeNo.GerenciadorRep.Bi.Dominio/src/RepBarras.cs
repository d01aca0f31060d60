/*
 * Defines RepBarras, a RepBase variant whose constructors only forward their arguments to the
 * matching base constructors, plus two company-code methods. Each method builds a new data-access
 * RepBarras, passes the call through and returns its integer result. Failures go to Enterprise
 * Library exception policies: AppBrimenoException to "Politica Erro Tratado", any other exception
 * first tagged with a resource message and sent to "Politica Dominio". The exception is rethrown
 * only when the policy asks; otherwise the method returns 0. The file also holds an EventArgs type
 * carrying one notification-type string.
 */
using System.Data;
using System;
using BrimeNo.Framework.Core;
using BrimeNo.GerenciadorRep.Da;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    public class RepBarras : RepBase
    {
        public RepBarras() : base()
        {

        }

        public RepBarras(string ipAddress, int port, UInt16 numTerminal) :
            base(ipAddress, port, numTerminal)
        {

        }

        public RepBarras(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string senhaRelogio, string senhaComunic, string senhaBio)
            : base(ipAddress, port, numTerminal, tipoTerminalId, chaveComunicacao, empregador, local, senhaRelogio,
                   senhaComunic, senhaBio)
        {

        }

        public RepBarras(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string descricao, string senhaRelogio, string senhaComunic, string senhaBio)
            : base(ipAddress, port, numTerminal, tipoTerminalId, chaveComunicacao, empregador, local, descricao, senhaRelogio,
                   senhaComunic, senhaBio)
        {

        }

        public RepBarras(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string descricao, string senhaRelogio, string senhaComunic,
            string senhaBio, string host, int tipoConexao, string hostDNS, string DNS, int tipoConexaoDNS, string nomeRep)
            : base(ipAddress, port, numTerminal, tipoTerminalId, chaveComunicacao, empregador, local, descricao, senhaRelogio,
                   senhaComunic, senhaBio, host, tipoConexao, hostDNS, DNS, tipoConexaoDNS, nomeRep)
        {

        }

        public RepBarras(string ipAddress, int port, UInt16 numTerminal, bool multiRep)
            : base(ipAddress, port, numTerminal, multiRep)
        {

        }

        public RepBarras(string ipAddress, int port, UInt16 numTerminal, bool multiRep, string host, int tipoConexao, string hostDNS,
            string DNS, int tipoConexaoDNS, string nomeRep) : base(ipAddress, port, numTerminal, multiRep, host, tipoConexao, hostDNS,
                   DNS, tipoConexaoDNS, nomeRep)
        {

        }

        public RepBarras(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string descricao, string senhaRelogio, string senhaComunic, string senhaBio, string host, int tipoConexao)
            : base(ipAddress, port, numTerminal, tipoTerminalId, chaveComunicacao, empregador, local, descricao, senhaRelogio,
                   senhaComunic, senhaBio, host, tipoConexao)
        {

        }

        #region Metodos de Consulta
        /// <summary>
        /// A result of 0 can come from the data layer or from a handled exception that was not
        /// rethrown, and callers cannot tell the two apart.
        /// </summary>
        public int PesquisarCodigoEmpresa(CommandType cmdType)
        {
            int result = 0;
            try
            {
                // No data-access object is kept on this instance; each call builds its own.
                BrimeNo.GerenciadorRep.Da.RepBarras RepDal = new BrimeNo.GerenciadorRep.Da.RepBarras();

                result = RepDal.PesquisarCodigoEmpresa(cmdType);
            }
            catch (AppBrimenoException e)
            {
                // HandleException returns true when the named policy wants the exception rethrown;
                // the bare throw keeps the original stack trace.
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(e, "Politica Erro Tratado");

                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                // The resource message is attached under the key "mensagem"; Data.Add throws
                // ArgumentException if that key is already present.
                e.Data.Add("mensagem", mensagem);

                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(e, "Politica Dominio");

                if (rethrow)
                    throw;
            }
            return result;
        }

        /// <summary>
        /// Same flow as PesquisarCodigoEmpresa: the entity and command type go straight to the data
        /// layer, whose result is returned, or 0 after a handled exception that is not rethrown.
        /// </summary>
        public int AtualizarCodigoEmpresa(BrimeNo.GerenciadorRep.Bi.Entidade.RepBarras RepBarrasEnt, CommandType cmdType)
        {
            int result = 0;
            try
            {
                BrimeNo.GerenciadorRep.Da.RepBarras RepDal = new BrimeNo.GerenciadorRep.Da.RepBarras();

                result = RepDal.AtualizarCodigoEmpresa(RepBarrasEnt, cmdType);
            }
            catch (AppBrimenoException e)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(e, "Politica Erro Tratado");

                if (rethrow)
                    throw;
            }
            catch (Exception e)
            {
                string mensagem = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.errACONTECEU_ERRO_INESPERADO;

                e.Data.Add("mensagem", mensagem);

                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(e, "Politica Dominio");

                if (rethrow)
                    throw;
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Carries a notification-type string that is set once in the constructor and can afterwards
    /// only be read through TipoNotificacao.
    /// </summary>
    public class NotificarTerminoNotificacaoSeniorEventArgs : EventArgs
    {
        private string _tipoNotificacao;

        public NotificarTerminoNotificacaoSeniorEventArgs(string tipoNotificacao)
        {
            _tipoNotificacao = tipoNotificacao;
        }

        public string TipoNotificacao
        {
            get { return _tipoNotificacao; }
        }
    }
}
