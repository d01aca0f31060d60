using System;
using System.Data;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// A clock with a biometric reader.
    /// </summary>
    public class RepBio : RepBase
    {
        public RepBio()
        {
        }

        public RepBio(string ipAddress, int port, UInt16 repId, string chaveComunicacao, Entidade.Empregador empregador,
            string local, string senhaRelogio, string senhaComunic, string senhaBio, bool repClient, int portaServidor,
            int tempoEspera, int tempoEsperaConexao)
            : base(ipAddress, port, repId, 0, chaveComunicacao, empregador, local, senhaRelogio, senhaComunic, senhaBio)
        {
            this.repClient = repClient;
            this.portaServidor = portaServidor;
            this.tempoEspera = tempoEspera;
            TempoEsperaConexao = tempoEsperaConexao;
        }

        public RepBio(string ipAddress, int port, UInt16 repId, string chaveComunicacao, bool repClient, bool portaVariavel,
            string ipServidor, int portaServidor, string mascaraRede, string gateway, int intervaloConexao, int tempoEspera)
            : base(ipAddress, port, repId)
        {
            ChaveComunicacao = chaveComunicacao;
            this.repClient = repClient;
            this.portaVariavel = portaVariavel;
            this.ipServidor = ipServidor;
            this.portaServidor = portaServidor;
            this.mascaraRede = mascaraRede;
            Gateway = gateway;
            this.intervaloConexao = intervaloConexao;
            this.tempoEspera = tempoEspera;
        }

        /// <summary>
        /// REP Plus: the same settings with the CPF of the person responsible for the clock.
        /// </summary>
        public RepBio(string ipAddress, int port, UInt16 repId, string chaveComunicacao, Entidade.Empregador empregador,
            string local, string senhaRelogio, string senhaComunic, string senhaBio, bool repClient, int portaServidor,
            int tempoEspera, string cpfResponsavel)
            : base(ipAddress, port, repId, 0, chaveComunicacao, empregador, local, senhaRelogio, senhaComunic, senhaBio)
        {
            this.repClient = repClient;
            this.portaServidor = portaServidor;
            this.tempoEspera = tempoEspera;
            CpfResponsavel = cpfResponsavel;
        }

        /// <summary>
        /// REP Plus: the 13-argument settings, the server name and DNS, the clock's name, and how
        /// the clock is reached (host or IP, terminal type, connection wait).
        /// </summary>
        public RepBio(string ipAddress, int port, UInt16 repId, string chaveComunicacao, Entidade.Empregador empregador,
            string local, string senhaRelogio, string senhaComunic, string senhaBio, bool repClient, int portaServidor,
            int tempoEspera, string cpfResponsavel, string hostDNS, string DNS, string nomeRep, bool hostHabilitado,
            string host, int tipoConexao, int tipoTerminal, int tempoEsperaConexao)
            : this(ipAddress, port, repId, chaveComunicacao, empregador, local, senhaRelogio, senhaComunic, senhaBio, repClient,
                portaServidor, tempoEspera, cpfResponsavel)
        {
            DefinirDNS(hostDNS, DNS, nomeRep, hostHabilitado);
            Host = host;
            TipoConexao = tipoConexao;
            TipoTerminalId = tipoTerminal;
            TempoEsperaConexao = tempoEsperaConexao;
        }

        /// <summary>
        /// REP Plus: the network settings of a clock that starts the connection itself, with the
        /// CPF, the server name and DNS and the clock's name.
        /// </summary>
        public RepBio(string ipAddress, int port, UInt16 repId, string chaveComunicacao, bool repClient, bool portaVariavel,
            string ipServidor, int portaServidor, string mascaraRede, string gateway, int intervaloConexao, int tempoEspera,
            string cpfResponsavel, string hostDNS, string DNS, string nomeRep, bool hostHabilitado)
            : this(ipAddress, port, repId, chaveComunicacao, repClient, portaVariavel, ipServidor, portaServidor, mascaraRede,
                gateway, intervaloConexao, tempoEspera)
        {
            CpfResponsavel = cpfResponsavel;
            DefinirDNS(hostDNS, DNS, nomeRep, hostHabilitado);
        }

        /// <summary>
        /// TipoConexaoDNS 1 means the clock reaches its server by name.
        /// </summary>
        private void DefinirDNS(string hostDNS, string dns, string nomeRep, bool hostHabilitado)
        {
            nomeServidor = hostDNS;
            DNS = dns;
            NomeRep = nomeRep;
            TipoConexaoDNS = hostHabilitado ? 1 : 0;
        }

        public string CpfResponsavel { get; set; }

        /// <summary>
        /// The biometric adjustment preset (0 to 4) stored in the database for this clock (the
        /// one RepBase.InserirConfiguracoesBio writes with its configuration).
        /// </summary>
        public int PesquisarAjusteBiometrico(CommandType cmdType)
        {
            return new Da.RepBio().RecuperaAjusteBiometricoPorRep(RepId).AjusteBiometricoId;
        }
    }
}
