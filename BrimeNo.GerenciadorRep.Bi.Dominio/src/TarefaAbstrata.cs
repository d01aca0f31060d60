/*
 * Drives one exchange with a clock over a ClienteAssincrono. Conectar builds the client from the
 * RepBase and subscribes to its events. A successful ping sends the key, the first envelope after
 * it goes through AutenticacaoAceita and the subclass hook, and every later envelope goes to
 * TratarEnvelope. Each EnviarMensagem arms a one-shot no-reply timer that the next envelope stops.
 * _processoFinalizado, guarded by _sync, lets only the first final notification of a process
 * through, and FinalizarComSucesso and FinalizarComFalha both close the link after notifying.
 */
using System;
using System.Net;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Base of every task that talks to a clock. Conectar opens the link, authenticates with the
    /// communication key and then hands each reply to TratarEnvelope. Every process ends with one
    /// final notification, success or failure, also when the connection, the acknowledgement or
    /// the reply fails.
    /// </summary>
    public abstract class TarefaAbstrata
    {
        /// <summary>
        /// Fallback interval in milliseconds, used when the registry's TIMEOUT_BASE is zero or
        /// negative.
        /// </summary>
        private const int TIMEOUT_BASE_PADRAO = 7500;

        private bool _chamadaSDK;
        private ClienteAssincrono _clienteSocket;
        private RepBase _repConexao;
        /// <summary>
        /// True from the moment the key is sent until the next envelope arrives; while true, the
        /// ack timeout and the timer fail with authentication texts instead of calling the subclass
        /// hooks.
        /// </summary>
        private bool _autenticando;
        /// <summary>
        /// Starts true, so a final notification before any Conectar is dropped; Conectar and
        /// EnviarMensagem set it false, and the first final notification sets it true again.
        /// </summary>
        private bool _processoFinalizado = true;
        private readonly object _sync = new object();
        /// <summary>
        /// Created on the first send and reused for later messages and connections;
        /// System.Timers.Timer raises Elapsed on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer _timerNenhumaResposta;

        public event EventHandler<NotificarParaUsuarioEventArgs> OnNotificarParaUsuario;

        /// <summary>
        /// Set by the SDK: no database and no log file, and the link pings synchronously.
        /// </summary>
        public bool ChamadaSDK
        {
            get { return _chamadaSDK; }
            set { _chamadaSDK = value; }
        }

        protected ClienteAssincrono ClienteSocket
        {
            get { return _clienteSocket; }
        }

        /// <summary>
        /// Product byte of the link: 1 for REP, 2 for REP Plus.
        /// </summary>
        protected virtual byte Produto
        {
            get { return (byte)EnumProdutos_EnvelopeTCP.RepNaoPlus; }
        }

        public abstract void IniciarProcesso();

        public abstract void TratarEnvelope(Envelope envelope);

        public abstract void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e);

        public virtual void TratarTimeoutAck()
        {
            FinalizarComFalha("Tempo esgotado aguardando confirmação do relógio.");
        }

        public virtual void TratarNenhumaResposta()
        {
            FinalizarComFalha("Nenhuma resposta do relógio.");
        }

        protected void Conectar(RepBase rep)
        {
            // Stops the timer and detaches the previous client first, so its events can no longer
            // reach this task.
            EncerrarConexao();
            _repConexao = rep;
            _processoFinalizado = false;
            _autenticando = false;
            int pingInativo = RegistrySingleton.GetInstance().PINGINATIVO;
            // TipoConexao 2 connects by host name; any other value parses rep.Ip, and
            // IPAddress.Parse throws on invalid text, which reaches the caller before any handler
            // is attached.
            if (rep.TipoConexao == 2)
            {
                _clienteSocket = new ClienteAssincrono(rep.Porta, rep.Host, rep.Numero, Produto, rep.TipoConexao, pingInativo);
            }
            else
            {
                _clienteSocket = new ClienteAssincrono(rep.Porta, IPAddress.Parse(rep.Ip), rep.Numero, Produto, pingInativo);
            }
            _clienteSocket.RepPlus = Produto == (byte)EnumProdutos_EnvelopeTCP.RepPlus;
            _clienteSocket.ChamadaSDK = _chamadaSDK;
            _clienteSocket.TempoEsperaConexao = rep.TempoEsperaConexao;
            // Handlers are attached before the client's Conectar, so events raised during that
            // call already reach this task.
            _clienteSocket.OnNotificarEnvioPing += ClienteSocket_OnNotificarEnvioPing;
            _clienteSocket.OnChegouEnvelope += ClienteSocket_OnChegouEnvelope;
            _clienteSocket.OnTimeoutEnvioAck += ClienteSocket_OnTimeoutEnvioAck;
            _clienteSocket.OnSocketExceptionEvento += ClienteSocket_OnSocketExceptionEvento;
            _clienteSocket.Conectar(rep.repClient, rep.portaServidor, rep.tempoEspera);
        }

        public void EncerrarConexao()
        {
            PararTimer();
            // The field is not cleared, so ClienteSocket still returns the disconnected client
            // afterwards.
            ClienteAssincrono cliente = _clienteSocket;
            if (cliente != null)
            {
                cliente.OnNotificarEnvioPing -= ClienteSocket_OnNotificarEnvioPing;
                cliente.OnChegouEnvelope -= ClienteSocket_OnChegouEnvelope;
                cliente.OnTimeoutEnvioAck -= ClienteSocket_OnTimeoutEnvioAck;
                cliente.OnSocketExceptionEvento -= ClienteSocket_OnSocketExceptionEvento;
                cliente.Desconectar();
            }
        }

        /// <summary>
        /// Sends one request and waits TIMEOUT_BASE for its reply.
        /// </summary>
        protected void EnviarMensagem(MsgTcpAplicacaoBase mensagem)
        {
            // Takes the client's current sequence counters and terminal number, so Conectar must
            // have run first or _clienteSocket is null.
            Envelope envio = new Envelope(_clienteSocket.NsuSw, 0, _clienteSocket.NsuRx, _clienteSocket.NumTerminal, 0, Produto);
            envio.MsgAplicacao = mensagem;
            lock (_sync)
            {
                _processoFinalizado = false;
            }
            // The timer is armed before sending: if it were started after Enviar, a fast reply
            // could call PararTimer first, and the late timer would then fire a false no-reply
            // failure.
            IniciarTimer();
            _clienteSocket.Enviar(envio, true);
        }

        /// <summary>
        /// The first message on a new link: the communication key (group 1, command 0; command 2
        /// on a REP Plus).
        /// </summary>
        protected virtual MsgTcpAplicacaoBase CriarMsgAutenticacao(RepBase rep)
        {
            if (Produto == (byte)EnumProdutos_EnvelopeTCP.RepPlus)
            {
                MsgTcpAplicacaoAutenticacaoRepPlus msgRepPlus = new MsgTcpAplicacaoAutenticacaoRepPlus();
                msgRepPlus.ChaveComunicacao = rep.ChaveComunicacao;
                return msgRepPlus;
            }
            MsgTcpAplicacaoAutenticacao msg = new MsgTcpAplicacaoAutenticacao();
            msg.ChaveComunicacao = rep.ChaveComunicacao;
            return msg;
        }

        /// <summary>
        /// The clock answers the key with group 1, command 1 (102 on a REP Plus) and 0 (accepted)
        /// in byte 2.
        /// </summary>
        protected virtual bool AutenticacaoAceita(Envelope envelope)
        {
            byte resposta = Produto == (byte)EnumProdutos_EnvelopeTCP.RepPlus ? CMDConstRepPlus.CMD_RESP_CHAVE : CMDConst.CMD_RESP_CHAVE;
            // A reply with two bytes or fewer counts as refused instead of throwing on index 2.
            return envelope.Grp == GrupoCMDConst.GRP_AUTENTICACAO && envelope.Cmd == resposta
                && envelope.MsgAplicacaoEmBytes.Length > 2 && envelope.MsgAplicacaoEmBytes[2] == CMDConst.CMD_RESP_CHAVE_OK;
        }

        protected void NotificarParaUsuario(string msg, EnumEstadoNotificacaoParaUsuario estadoNotificacao,
            EnumEstadoResultadoFinalProcesso estadoResultado, int repId, string local)
        {
            // INICIO and MENSAGEM always pass and leave the state alone. Any other state is final,
            // and only the first one per process is logged and raised. For example, a socket
            // exception after FinalizarComSucesso makes FinalizarComFalha's notification return
            // silently, but its EncerrarConexao still runs.
            if (estadoNotificacao != EnumEstadoNotificacaoParaUsuario.INICIO && estadoNotificacao != EnumEstadoNotificacaoParaUsuario.MENSAGEM)
            {
                lock (_sync)
                {
                    if (_processoFinalizado)
                    {
                        return;
                    }
                    _processoFinalizado = true;
                }
                PararTimer();
            }
            if (!_chamadaSDK)
            {
                LogManagerBI.GravarLog("Comunicacao", msg, true);
            }
            // Copied to a local, so an unsubscribe between the null check and the call cannot make
            // the call fail.
            EventHandler<NotificarParaUsuarioEventArgs> handler = OnNotificarParaUsuario;
            if (handler != null)
            {
                handler(this, new NotificarParaUsuarioEventArgs(msg, estadoNotificacao, estadoResultado, repId, local));
            }
        }

        /// <summary>
        /// The final notification comes right after the task's own events and before the link is
        /// closed: the SDKs take the result from those events, so a late final notification would
        /// land on their next process.
        /// </summary>
        protected void FinalizarComSucesso(string msg)
        {
            NotificarParaUsuario(msg, EnumEstadoNotificacaoParaUsuario.SUCESSO, EnumEstadoResultadoFinalProcesso.SUCESSO,
                _repConexao.RepId, _repConexao.Local);
            EncerrarConexao();
        }

        protected void FinalizarComFalha(string msg)
        {
            NotificarParaUsuario(msg, EnumEstadoNotificacaoParaUsuario.ERRO, EnumEstadoResultadoFinalProcesso.FALHA,
                _repConexao.RepId, _repConexao.Local);
            EncerrarConexao();
        }

        private void ClienteSocket_OnNotificarEnvioPing(object sender, NotificarEnvioPingEventArgs e)
        {
            try
            {
                if (e.EstadoEnvioPing == EnumEstadoEnvioPing.comSucesso)
                {
                    // Set before sending, so the reply, an ack timeout or the timer take the
                    // authentication paths.
                    _autenticando = true;
                    EnviarMensagem(CriarMsgAutenticacao(_repConexao));
                }
                else
                {
                    TarefaAbstrata_OnNotificarConexao(new NotificarConexaoEventArgs(EnumEstadoNotificacaoParaConexao.semSucesso));
                    FinalizarComFalha("Falha de comunicação com o relógio.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building or sending the key become a failure notification
                // instead of escaping into the client's event.
                FinalizarComFalha(ex.Message);
            }
        }

        private void ClienteSocket_OnChegouEnvelope(object sender, ChegouEnvelopeEventArgs e)
        {
            // Every envelope stops the timer, including one TratarEnvelope ignores; only the next
            // EnviarMensagem re-arms it.
            PararTimer();
            try
            {
                if (_autenticando)
                {
                    // Cleared before the check, so only the first envelope after the key is read
                    // as the authentication reply.
                    _autenticando = false;
                    if (AutenticacaoAceita(e.Data))
                    {
                        // The subclass continues from here, for example by sending its request,
                        // inside this try, so its exceptions also end as a failure.
                        TarefaAbstrata_OnNotificarConexao(new NotificarConexaoEventArgs(EnumEstadoNotificacaoParaConexao.comSucesso));
                    }
                    else
                    {
                        TarefaAbstrata_OnNotificarConexao(new NotificarConexaoEventArgs(EnumEstadoNotificacaoParaConexao.semSucesso));
                        FinalizarComFalha("Chave de comunicação recusada pelo relógio.");
                    }
                }
                else
                {
                    TratarEnvelope(e.Data);
                }
            }
            catch (Exception ex)
            {
                FinalizarComFalha(ex.Message);
            }
        }

        private void ClienteSocket_OnTimeoutEnvioAck(object sender, TimeoutEnvioAckEventArgs e)
        {
            if (_autenticando)
            {
                FinalizarComFalha("Tempo esgotado na autenticação.");
            }
            else
            {
                // After authentication the subclass decides; the base TratarTimeoutAck fails the
                // process.
                TratarTimeoutAck();
            }
        }

        private void ClienteSocket_OnSocketExceptionEvento(object sender, SocketExceptionEventoEventArgs e)
        {
            // Any socket exception ends the process; if it comes after a final notification, the
            // guard drops that notification.
            FinalizarComFalha("Conexão com o relógio interrompida.");
        }

        private void IniciarTimer()
        {
            lock (_sync)
            {
                if (_timerNenhumaResposta == null)
                {
                    _timerNenhumaResposta = new System.Timers.Timer();
                    // Fires once per arming; each EnviarMensagem arms it again.
                    _timerNenhumaResposta.AutoReset = false;
                    // Attached only when the timer is created, so reusing the timer does not stack
                    // handlers.
                    _timerNenhumaResposta.Elapsed += delegate
                    {
                        if (_autenticando)
                        {
                            FinalizarComFalha("Nenhuma resposta na autenticação.");
                        }
                        else
                        {
                            TratarNenhumaResposta();
                        }
                    };
                }
                int timeout = RegistrySingleton.GetInstance().TIMEOUT_BASE;
                // The registry is read on every send: TIMEOUT_BASE 3000 gives 3000 ms, and 0 or a
                // negative value gives 7500 ms.
                _timerNenhumaResposta.Interval = timeout > 0 ? timeout : TIMEOUT_BASE_PADRAO;
                // Stop and then Start restart the countdown from the full interval when an earlier
                // arming is still pending.
                _timerNenhumaResposta.Stop();
                _timerNenhumaResposta.Start();
            }
        }

        private void PararTimer()
        {
            lock (_sync)
            {
                // The timer is null until the first send, so there is nothing to stop before then.
                if (_timerNenhumaResposta != null)
                {
                    _timerNenhumaResposta.Stop();
                }
            }
        }
    }
}
