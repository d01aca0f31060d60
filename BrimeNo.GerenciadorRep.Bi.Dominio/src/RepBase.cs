/*
 * Extends the clock entity with a connection wait time and a chain of constructors. Each
 * constructor calls the shorter one before setting its own extra fields, so every constructor sets
 * Ip, Porta, Numero and RepId the same way. RelogioRepDominio and CartaoEmpregadoDominio are thin
 * wrappers that pass database searches on to the Da layer.
 */
using System;
using System.Data;
using BrimeNo.GerenciadorRep.Ferramentas;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// A clock as the tasks see it: the entity's settings plus how long to wait for the
    /// connection. The constructors fill the entity fields they are given.
    /// </summary>
    public class RepBase : Entidade.RepBase
    {
        /// <summary>
        /// The default is 20000 milliseconds, or 20 seconds, unless a caller sets another value.
        /// </summary>
        private int _tempoEsperaConexao = 20000;

        public RepBase()
        {
        }

        public RepBase(string ipAddress, int port, UInt16 numTerminal)
        {
            Ip = ipAddress;
            Porta = port;
            Numero = numTerminal;
            // RepId is given the terminal number too. Relogio uses RepId as the key for its
            // daylight-saving lookup.
            RepId = numTerminal;
        }

        /// <summary>
        /// Runs the three-argument constructor first, then adds the terminal type, key, employer,
        /// location and the three passwords.
        /// </summary>
        public RepBase(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string senhaRelogio, string senhaComunic, string senhaBio)
            : this(ipAddress, port, numTerminal)
        {
            TipoTerminalId = tipoTerminalId;
            ChaveComunicacao = chaveComunicacao;
            Empregador = empregador;
            Local = local;
            SenhaRelogio = senhaRelogio;
            SenhaComunic = senhaComunic;
            SenhaBio = senhaBio;
        }

        public RepBase(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string descricao, string senhaRelogio, string senhaComunic, string senhaBio)
            : this(ipAddress, port, numTerminal, tipoTerminalId, chaveComunicacao, empregador, local, senhaRelogio, senhaComunic, senhaBio)
        {
            Desc = descricao;
        }

        public RepBase(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string descricao, string senhaRelogio, string senhaComunic,
            string senhaBio, string host, int tipoConexao)
            : this(ipAddress, port, numTerminal, tipoTerminalId, chaveComunicacao, empregador, local, descricao, senhaRelogio, senhaComunic, senhaBio)
        {
            Host = host;
            TipoConexao = tipoConexao;
        }

        public RepBase(string ipAddress, int port, UInt16 numTerminal, UInt16 tipoTerminalId, string chaveComunicacao,
            Entidade.Empregador empregador, string local, string descricao, string senhaRelogio, string senhaComunic,
            string senhaBio, string host, int tipoConexao, string hostDNS, string DNS, int tipoConexaoDNS, string nomeRep)
            : this(ipAddress, port, numTerminal, tipoTerminalId, chaveComunicacao, empregador, local, descricao, senhaRelogio, senhaComunic, senhaBio, host, tipoConexao)
        {
            // DefinirDNS runs last, so Host and TipoConexao set by the chained constructor are
            // kept.
            DefinirDNS(hostDNS, DNS, tipoConexaoDNS, nomeRep);
        }

        public RepBase(string ipAddress, int port, UInt16 numTerminal, bool multiRep)
            : this(ipAddress, port, numTerminal)
        {
            // Sets only the multi-clock flag on top of the basic address. The other settings keep
            // their defaults.
            MultiRep = multiRep;
        }

        public RepBase(string ipAddress, int port, UInt16 numTerminal, bool multiRep, string host, int tipoConexao, string hostDNS,
            string DNS, int tipoConexaoDNS, string nomeRep)
            : this(ipAddress, port, numTerminal, multiRep)
        {
            Host = host;
            TipoConexao = tipoConexao;
            DefinirDNS(hostDNS, DNS, tipoConexaoDNS, nomeRep);
        }

        private void DefinirDNS(string hostDNS, string dns, int tipoConexaoDNS, string nomeRep)
        {
            // The hostDNS argument is stored in nomeServidor, while dns goes to the DNS property.
            nomeServidor = hostDNS;
            this.DNS = dns;
            TipoConexaoDNS = tipoConexaoDNS;
            NomeRep = nomeRep;
        }

        /// <summary>
        /// Milliseconds to wait for the TCP connection (20000 unless set).
        /// </summary>
        public int TempoEsperaConexao
        {
            get { return _tempoEsperaConexao; }
            set { _tempoEsperaConexao = value; }
        }

        public int TipoTerminalId { get; set; }

        public bool MultiRep { get; set; }

        public Entidade.Empregador Empregador { get; set; }

        /// <summary>
        /// This clock's daylight-saving settings in the database.
        /// </summary>
        public RelogioRepDominio Relogio
        {
            // Each read builds a new object tied to this clock. Nothing is cached between reads.
            get { return new RelogioRepDominio(this); }
        }

        /// <summary>
        /// The employee cards in the database.
        /// </summary>
        public CartaoEmpregadoDominio CartaoEmpregado
        {
            get { return new CartaoEmpregadoDominio(); }
        }
    }

    public class RelogioRepDominio
    {
        private readonly RepBase _rep;

        public RelogioRepDominio(RepBase rep)
        {
            _rep = rep;
        }

        public Entidade.Relogio PesquisarHorVerao(CommandType cmdType)
        {
            // The search uses only the RepId of the clock given at construction.
            return new Da.Relogio().PesquisarHorVerao(_rep.RepId);
        }
    }

    public class CartaoEmpregadoDominio
    {
        public SortableBindingList<Entidade.CartaoEmpregado> PesquisarCartoesEmpregados(CommandType cmdType)
        {
            // Returns the employee cards from the database without filtering by this clock.
            return new Da.CartaoEmpregado().PesquisarCartoesEmpregados();
        }
    }
}
