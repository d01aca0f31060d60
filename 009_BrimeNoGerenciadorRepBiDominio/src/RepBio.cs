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
        /// The biometric adjustment preset (0 to 4) stored in the database.
        /// </summary>
        public int PesquisarAjusteBiometrico(CommandType cmdType)
        {
            return new Da.RepBio().PesquisarAjusteBiometrico();
        }
    }
}
