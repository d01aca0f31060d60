/*
 * Keeps one TCP link to a peer and exchanges framed envelopes over it, either by connecting out
 * (optionally after a ping) or, in rep-client mode, by listening on a local port and accepting a
 * single incoming socket. Received bytes go from OnChegouDados through AnalisarBuffer into
 * VerificarEnvelope, which splits the stream into frames checked by a 16-bit sum or, when RepPlus
 * is set, by an HMAC-SHA1 keyed with the AES key and IV; each result is then acked, nacked or
 * raised as an event. Outgoing application envelopes leave through Enviar, are held in the two
 * envelope managers, and are resent by AvaliarEstadoParaReenvio when a nack arrives or the ack
 * timer runs out. The sequence counters and the key material are shared by the receive callback,
 * the timer threads and the sending caller, and are reset each time a connection is made. Most
 * receive and timer failures reach callers through OnSocketExceptionEvento and
 * OnNotificarEnvioPing, while Conectar and DesCriptografaMenssagemAES throw.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Timers;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Connection state, sequence counters and keys all live in instance fields, so one instance
    /// serves one link at a time; timers and socket callbacks run on pool threads and touch the
    /// same fields as the calling thread.
    /// </summary>
    public class ClienteAssincrono
    {
        /// <summary>
        /// When true, Conectar uses the blocking EnviarPingSDK instead of the asynchronous
        /// EnviarPing before connecting.
        /// </summary>
        private bool _chamadaSDK;
        /// <summary>
        /// Holds the IAsyncResult of the most recent BeginReceive posted by EsperandoDados.
        /// </summary>
        private IAsyncResult _asynResult;
        /// <summary>
        /// Holds the IAsyncResult of the pending BeginAcceptSocket started by IniciarListening.
        /// </summary>
        private IAsyncResult _asynResultClient;
        /// <summary>
        /// Receive callback built once, on the first EsperandoDados call, and reused for every
        /// later BeginReceive.
        /// </summary>
        private AsyncCallback _pfnCallBack;
        private int _port;
        private IPAddress _ipAddress;
        /// <summary>
        /// Written into every ack and nack envelope built by EnviarAck and EnviarNack.
        /// </summary>
        private ushort _numTerminal;
        private Socket _cliente;
        /// <summary>
        /// Used only in rep-client mode; it is stopped as soon as one peer is accepted, when the
        /// wait timer expires, or when starting it fails.
        /// </summary>
        private TcpListener _listener;
        /// <summary>
        /// Set true by ConnectCallback and OnClientConnect; set false by Desconectar, by a failing
        /// Conectar and when Enviar meets a NullReferenceException. Conectado also requires it to
        /// be true.
        /// </summary>
        private bool _conectado;
        /// <summary>
        /// One-shot 3500 ms timer armed after each application send; ack, push-ack and nack frames
        /// disable it, and when it elapses timerAck_Elapsed decides whether to resend.
        /// </summary>
        private System.Timers.Timer _timerAck;
        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        /// <summary>
        /// Our send sequence number: reset to 0 on each connection, incremented once per ack frame
        /// parsed in VerificarEnvelope, read through NsuSw, which turns 256 back into 1.
        /// </summary>
        private int _nsuSw;
        /// <summary>
        /// Sequence number the next data frame from the peer must carry; -1 disables the check
        /// until the first data frame after a connection arrives.
        /// </summary>
        private int _nsuEsperado;
        /// <summary>
        /// Last value read from byte 7 of a received frame; it is echoed back in acks and nacks.
        /// </summary>
        private int _nsuRx;
        /// <summary>
        /// Selects the four-byte frame marker that VerificarEnvelope searches for, and is copied
        /// into ServicoEnvelope.Produto and into every ack and nack envelope.
        /// </summary>
        private byte _produto;
        /// <summary>
        /// Set true when the rep-client wait expires or the accept fails; Conectar clears it.
        /// </summary>
        private bool _timeoutRep;
        /// <summary>
        /// Local port the listener binds to in rep-client mode; it is kept so the reconnect in
        /// OnChegouDados can reuse it.
        /// </summary>
        private int _portServidor;
        /// <summary>
        /// Together with RepPlus it turns on AES for outgoing payloads in Enviar;
        /// DesCriptografaMenssagemAES also returns its input unchanged while it is false.
        /// </summary>
        private bool _enviaCriptografado;
        private bool _repClient;
        /// <summary>
        /// Rep-client wait in seconds as passed to Conectar; kept so the reconnect in OnChegouDados
        /// can reuse it.
        /// </summary>
        private int _timeoutConexao;
        /// <summary>
        /// Retries made by ConnectCallback for the current connect; reset to 0 before each fresh
        /// socket, and after 10 retries the connect is reported as failed.
        /// </summary>
        private int _qtdTentativasSocket;
        /// <summary>
        /// When 0, Conectar pings the peer first and connects only after a successful reply; any
        /// other value connects straight away.
        /// </summary>
        private int _pingInativo;
        /// <summary>
        /// The rep-client flag from the latest Conectar call, passed again when OnChegouDados
        /// reconnects after an aborted receive.
        /// </summary>
        private bool _repCliente;
        /// <summary>
        /// The value 2 makes every connect and ping use _host; any other value uses _ipAddress.
        /// </summary>
        private int _tipoConexao;
        /// <summary>
        /// Switches the frame trailer between a 2-byte sum and a 20-byte HMAC, and changes the
        /// length VerificarEnvelope needs before a frame counts as complete.
        /// </summary>
        private bool _repPlus;
        /// <summary>
        /// One-shot timer bounding how long the listener waits for a peer; Conectar sets its
        /// interval from timeoutConexao before IniciarListening starts it.
        /// </summary>
        private System.Timers.Timer _timerAguardaConexaoRep;
        /// <summary>
        /// One-shot timer bounding an outgoing connect, including ConnectCallback retries;
        /// ConnectCallback stops it on success.
        /// </summary>
        private System.Timers.Timer _timerTimeoutConexao;
        /// <summary>
        /// Milliseconds, used both as the ping timeout and as the interval of the connect timeout
        /// timer.
        /// </summary>
        private int _tempoEsperaConexao = 20000;
        /// <summary>
        /// Set by AnalisarBuffer when a frame was cut short; the next VerificarEnvelope call clears
        /// it and puts _bufferIncompleto in front of the new bytes.
        /// </summary>
        private bool _deveTratarBufferIncompleto;
        private byte[] _bufferIncompleto;   // Guarda os dados devido a problemas na conexao, quando o resto do dado chega o GetEnvelopeRecebido verifica se gerará mais envelopes
        /// <summary>
        /// Attempt counter for the pending envelope, kept between 1 and 3 by
        /// AvaliarEstadoParaReenvio and reset to 1 when an ack or push-ack arrives.
        /// </summary>
        private int _tentativa = 1;
        /// <summary>
        /// Holds the last application envelope sent and not yet acknowledged; each new connection
        /// replaces it with an empty manager.
        /// </summary>
        private ManagerEnvelope _managerEnvelope = new ManagerEnvelope();
        /// <summary>
        /// Second copy of a sent envelope, filled only when empty and cleared on the next normal
        /// receive; OnChegouDados puts it back as the pending envelope after reconnecting from an
        /// aborted receive.
        /// </summary>
        private ManagerEnvelope _managerEnvelopeAux = new ManagerEnvelope();
        private string _host = "";
        /// <summary>
        /// 16-byte AES key, also the first half of the HMAC key; ConnectCallback and the rep wait
        /// timeout replace it with a new 16-byte array.
        /// </summary>
        private byte[] _chaveAES = new byte[16];
        /// <summary>
        /// 16-byte AES IV, also the second half of the HMAC key; it is replaced at the same points
        /// as _chaveAES.
        /// </summary>
        private byte[] _IV = new byte[16];
        /// <summary>
        /// Passed as the user state of the asynchronous ping; pingSender_Complete sets it when the
        /// ping is cancelled or fails.
        /// </summary>
        private AutoResetEvent resetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Lock that keeps AvaliarEstadoParaReenvio from running at once on the ack timer thread
        /// and the receive thread.
        /// </summary>
        private object _syncRoot = new object();

        /// <summary>
        /// Milliseconds; a new value takes effect at the next ping or connect, because the connect
        /// timer interval is copied from it just before it starts.
        /// </summary>
        public int TempoEsperaConexao
        {
            get { return _tempoEsperaConexao; }
            set { _tempoEsperaConexao = value; }
        }

        // Esse atributo é setado pela classe SdkTcp
        public bool ChamadaSDK
        {
            get { return _chamadaSDK; }
            set { _chamadaSDK = value; }
        }
        /// <summary>
        /// Must match the peer's framing, because VerificarEnvelope and Enviar choose the trailer
        /// format from it.
        /// </summary>
        public bool RepPlus
        {
            get { return _repPlus; }
            set { _repPlus = value; }
        }
        public bool EnviaCriptografado
        {
            get { return _enviaCriptografado; }
            set { _enviaCriptografado = value; }
        }
        /// <summary>
        /// The setter stores the caller's array; each new outgoing connection and each rep timeout
        /// replaces it, so the key has to be set again after connecting. GerarHMAC copies 16 bytes
        /// from it.
        /// </summary>
        public byte[] ChaveAES
        {
            get { return _chaveAES; }
            set { _chaveAES = value; }
        }
        /// <summary>
        /// Same lifetime rules as ChaveAES; 16 bytes are read from it for the HMAC key and it is
        /// used as the AES IV.
        /// </summary>
        public byte[] IV
        {
            get { return _IV; }
            set { _IV = value; }
        }

        #region Eventos
        /// <summary>
        /// Raised from the receive thread for data frames that passed the check, after the ack for
        /// them has been sent.
        /// </summary>
        public event EventHandler<ChegouEnvelopeEventArgs> OnChegouEnvelope;
        /// <summary>
        /// Raised from the receive thread for a pure ack frame, after the pending envelope has been
        /// dropped and the ack timer stopped.
        /// </summary>
        public event EventHandler<ChegouAckEventArgs> OnChegouAck;
        /// <summary>
        /// Raised when AvaliarEstadoParaReenvio is called with the attempt counter already at 3.
        /// </summary>
        public event EventHandler<TimeoutEnvioAckEventArgs> OnTimeoutEnvioAck;
        /// <summary>
        /// Carries an error code and an EnumMsgErro for receive, send and listener failures.
        /// </summary>
        public event EventHandler<SocketExceptionEventoEventArgs> OnSocketExceptionEvento;
        /// <summary>
        /// Reports the outcome of connecting: comSucesso when a socket is up, semSucesso or
        /// nenhumaResposta when the ping or connect fails.
        /// </summary>
        public event EventHandler<NotificarEnvioPingEventArgs> OnNotificarEnvioPing; 

        #endregion

        #region Singleton

        /// <summary>
        /// Each getInstance overload returns this field when it is non-null; when it is null they
        /// build and return a fresh object without assigning it.
        /// </summary>
        public static ClienteAssincrono _clienteAssincrono;

        public static ClienteAssincrono getInstance()
        {
            if (_clienteAssincrono != null)
            {
                return _clienteAssincrono;
            }
            return new ClienteAssincrono();
        }

        /// <summary>
        /// The extra arguments are applied only when a new object is built; an existing instance
        /// comes back unchanged.
        /// </summary>
        public static ClienteAssincrono getInstance(int port,IPAddress ip, ushort numTerminal)
        {
            if (_clienteAssincrono != null)
            {
                return _clienteAssincrono;
            }
            return new ClienteAssincrono(port,ip,numTerminal);
        }

        public static ClienteAssincrono getInstance(int port, IPAddress ip, ushort numTerminal, byte produto, int pingInativo)
        {
            if (_clienteAssincrono != null)
            {
                return _clienteAssincrono;
            }
            return new ClienteAssincrono(port, ip, numTerminal, produto, pingInativo);
        }

        public static ClienteAssincrono getInstance(int port, string host, ushort numTerminal, byte produto, int tipoConexao, int pingInativo)
        {
            if (_clienteAssincrono != null)
            {
                return _clienteAssincrono;
            }
            return new ClienteAssincrono(port, host, numTerminal, produto, tipoConexao, pingInativo);
        }

        #endregion
        
        /// <summary>
        /// Creates no timers, so _timerAck is null until Enviar builds it and the connect and rep
        /// timers are null.
        /// </summary>
        public ClienteAssincrono()
        {
        }

        /// <summary>
        /// Connects by IP address; product and ping mode keep their defaults, so a ping is sent
        /// first and product 0 matches neither marker case in VerificarEnvelope.
        /// </summary>
        public ClienteAssincrono(int port,IPAddress ip, ushort numTerminal)
        {
            this._port = port;
            this._ipAddress = ip;
            _numTerminal = numTerminal;
            InicializarTimers();
        }

        public ClienteAssincrono(int port, IPAddress ip, ushort numTerminal,byte produto, int pingInativo)
        {
            this._port = port;
            this._ipAddress = ip;
            _numTerminal = numTerminal;
            _produto = produto;
            _pingInativo = pingInativo;
            InicializarTimers();
        }

        /// <summary>
        /// With tipoConexao 2 the host name is used for ping and connect; otherwise _ipAddress is
        /// used, which this constructor leaves null.
        /// </summary>
        public ClienteAssincrono(int port, string host, ushort numTerminal, byte produto, int tipoConexao, int pingInativo)
        {
            this._port = port;
            this._host = host;
            this._tipoConexao = tipoConexao;
            _numTerminal = numTerminal;
            _produto = produto;
            _pingInativo = pingInativo;
            InicializarTimers();
        }

        /// <summary>
        /// Closes the socket when the object is collected and ignores any error, since a finalizer
        /// must not throw.
        /// </summary>
        ~ClienteAssincrono()
        {
            try
            {
                if (_cliente != null)
                    _cliente.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the three one-shot timers and hooks their handlers; AutoReset false means each
        /// fires at most once per Start or Enabled = true.
        /// </summary>
        private void InicializarTimers()
        {
           
                _timerAck = new System.Timers.Timer();
                _timerAck.Interval = 3500;
                _timerAck.AutoReset = false; 
                _timerAck.Elapsed += new System.Timers.ElapsedEventHandler(timerAck_Elapsed); 

                // Starts with the constant's interval; Conectar overwrites it before the listener
                // is started.
                _timerAguardaConexaoRep = new System.Timers.Timer(SocketExceptionConst.CONNECTION_REP_CLIENT_TIMEOUT);
                _timerAguardaConexaoRep.AutoReset = false;
                _timerAguardaConexaoRep.Elapsed += new System.Timers.ElapsedEventHandler(_timerAguardaConexaoRep_Elapsed);

            // The 20 s value is a default; ShowPingResults and Conectar copy _tempoEsperaConexao
            // into it before each start.
            _timerTimeoutConexao = new System.Timers.Timer(20000);
            _timerTimeoutConexao.AutoReset = false;
            _timerTimeoutConexao.Elapsed += new System.Timers.ElapsedEventHandler(_timerTimeoutConexao_Elapsed);
        }

        /// <summary>
        /// Runs when no peer connected in time: clears the key material, stops the listener, closes
        /// any open socket and raises CONNECTION_REFUSED with erroConexaoResetada.
        /// </summary>
        private void _timerAguardaConexaoRep_Elapsed(object sender, ElapsedEventArgs e)
        {
            _timeoutRep = true;
            _chaveAES = new byte[16];
            _IV = new byte[16];
            if (_timeoutRep)
            {
                // Stopping the listener makes the pending accept complete, so OnClientConnect runs
                // and handles the resulting exception.
                _listener.Stop();
                if (_cliente != null && _cliente.Connected)
                {
                    _cliente.Close();
                }
                SocketExceptionEventoEventArgs exceptionArgs = new SocketExceptionEventoEventArgs(SocketExceptionConst.CONNECTION_REFUSED, EnumMsgErro.erroConexaoResetada);
                if (OnSocketExceptionEvento != null)
                {
                    OnSocketExceptionEvento(this, exceptionArgs);
                }
            }
        }

        ///<summary>
        /// Propriedade referente ao numero do terminal. Esta propriedade identifica o cliente em quaisquer tipo de comunicacao com o servidor. 
        ///</summary> 
        ///<value> 
        /// Por regra, o valor do NumTerminal, quando criado o CLiente, é atribuído na próxima propriedade.
        ///</value> 
        public ushort NumTerminal
        {
            get { return _numTerminal; }
            set { _numTerminal = value; }
        }

        ///<summary>
        /// Propriedade referente a porta do servidor.
        ///</summary> 
        ///<value> 
        /// Deve ser o mesmo valor do objeto que está escutando o servidor.
        ///</value> 
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        ///<summary>
        /// Propriedade referente ao IP do servidor.
        ///</summary> 
        ///<value> 
        /// Deve ser o mesmo valor do objeto que está escutando o servidor.
        ///</value> 
        public IPAddress Ip
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public int TipoConexao
        {
            get { return _tipoConexao; }
            set { _tipoConexao = value; }
        }
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        ///<summary>
        /// Informa o status da conexão atual.
        ///</summary> 
        ///<value> 
        /// Retorna o estado da conexão como true ou false.
        /// O primeiro checa se o socket de comunicação foi instanciado e se a propriedade Connected do socket tem valor true. 
        /// O segundo, é uma variável que pode assumir valor falso mesmo com a conexão estabelecida. Isto, porque, em alguns momentos, 
        /// ao enviar uma menssagem, a conexão pode ser "quebrada" do ladoidor. E essa variel serve para impedir novos envios porque, se 
        /// uma nova menssagem for enviada e o ladoidor nao tiver recebido toda a menssagem, ocorrerá um erro. 
        /// Para mudar a variável segundo, é necessário que o cliente seja desconectado, e depois reconectado.
        ///</value> 
        public bool Conectado
        {
            get { return (_cliente != null && _cliente.Connected == true && _conectado == true); }
        }

        ///<summary>
        /// Variável números de sequência de envio ao servidor.
        ///</summary> 
        ///<value> 
        /// O número de sequência deve estar contido entre 1 e 255, inclusive. Se o valor da _nsuSq estiver fora desse intervalo, ela é setada para 1.
        /// O _nsuSq não controla números de sequência para max_global, os quais são parte da menssagem.
        ///</value> 
        public byte NsuSw
        {
            // Worked case: after 255 acks the Interlocked.Increment in VerificarEnvelope leaves
            // 256, this getter swaps it to 1 and returns 1.
            get
            {
                //esta checagem colabora pra minimizar as chances de duas threads modificarem múltiplas vezes _nsuSq. Como assim? Se duas threads chegarem juntas nessa verificação 
                //comparando com o valor de _nsuSq, o valor so será modificado uma vez. Porém, o valor de nsu varia ciclicamente de 1 a 255. Assim, _nsuSq pode permanecer nesse intervalo, e enviar dois envelopes com o mesmo nsu
                Interlocked.CompareExchange(ref _nsuSw, 1, 256); // O int _nsuSq so pode assumir o valor 1 se estiver acima de 255, no caso, o valor 256
                return Convert.ToByte(_nsuSw);
            }
            set { _nsuSw = value; }
        }

        /// <summary>
        /// The cast keeps only the low byte of the stored value.
        /// </summary>
        public byte NsuRx
        {
            get { return (byte)_nsuRx; }
            set { _nsuRx = value; }
        }

        
        /// <summary>
        /// Sends the ping asynchronously; pingSender_Complete receives the reply and passes it to
        /// ShowPingResults, which opens the socket on success. Returns before any of that happens.
        /// </summary>
        public void EnviarPing()
        {
            Ping pingSender = new Ping();
            pingSender.PingCompleted += new PingCompletedEventHandler(pingSender_Complete);
            if (_tipoConexao == 2)
            {
                pingSender.SendAsync(_host, _tempoEsperaConexao, resetEvent);
            }
            else
            {
                pingSender.SendAsync(_ipAddress.ToString(), _tempoEsperaConexao, resetEvent);
            }

            
        }

        /// <summary>
        /// Blocks the caller for up to _tempoEsperaConexao milliseconds, then runs ShowPingResults
        /// on the same thread.
        /// </summary>
        public void EnviarPingSDK()
        {
            Ping pingSender = new Ping();
            if (_tipoConexao == 2)
            {
                ShowPingResults(pingSender.Send(_host, _tempoEsperaConexao));
            }
            else
            {
                ShowPingResults(pingSender.Send(_ipAddress.ToString(), _tempoEsperaConexao));
            }
        }

        /// <summary>
        /// Turns a ping reply into a connect attempt: a null reply reports nenhumaResposta, a
        /// Success status creates a new socket, starts an asynchronous connect and starts the
        /// connect timer, and any other status reports semSucesso.
        /// </summary>
        public void ShowPingResults(PingReply pingResponse)
        {
            NotificarEnvioPingEventArgs notificacao;
            if (pingResponse == null)
            {
                notificacao = new NotificarEnvioPingEventArgs("Falha de comunicação", EnumEstadoEnvioPing.nenhumaResposta);
                if (OnNotificarEnvioPing != null)
                {
                    OnNotificarEnvioPing(this, notificacao);
                }
                return;
            }
            if (pingResponse.Status == IPStatus.Success)
            {
                //Connect with the async socket object                
                _cliente = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Disables Nagle batching so short frames such as acks go out without waiting to
                // be combined.
                _cliente.NoDelay = true;
                // Gives this connect attempt its own budget of 10 retries in ConnectCallback.
                _qtdTentativasSocket = 0;
                try
                {
                    if (_tipoConexao == 2)
                    {
                        Connect(_host, _port, _cliente);
                    }
                    else
                    {
                        IPEndPoint remoteEP = new IPEndPoint(_ipAddress, _port);
                        Connect(remoteEP, _cliente);
                    }
                }
                catch
                {
                    // Only exceptions thrown while starting BeginConnect land here; later failures
                    // surface in ConnectCallback.
                    notificacao = new NotificarEnvioPingEventArgs("Falha de comunicação", EnumEstadoEnvioPing.semSucesso);
                    if (OnNotificarEnvioPing != null)
                    {
                        OnNotificarEnvioPing(this, notificacao);
                    }
                    return;
                }
                // If the timer elapses before ConnectCallback stops it, the socket is closed,
                // which makes the pending connect fail and ends the retries.
                _timerTimeoutConexao.Interval = _tempoEsperaConexao;
                _timerTimeoutConexao.Start();
                Thread.Sleep(10);
            }
            else
            {
                notificacao = new NotificarEnvioPingEventArgs("Falha de comunicação", EnumEstadoEnvioPing.semSucesso);
                if (OnNotificarEnvioPing != null)
                {
                    OnNotificarEnvioPing(this, notificacao);
                }
            }
        }
        
        ///<summary> 
        /// Método que cria o socket de conexão e estabelece a conexão com o servidor.
        ///</summary> 
        public void Conectar(bool repClient, int portaServidor, int timeoutConexao)
        {
            _portServidor = portaServidor;
            _timeoutRep = false;
            _repClient = repClient;
            // Both the timeout and the rep flag are kept so OnChegouDados can call Conectar again
            // with the same arguments.
            _timeoutConexao = timeoutConexao;
            _repCliente = repClient;
            try
            {
                if (!repClient)
                {
                    if (_pingInativo == 0)
	                {
                        if (_chamadaSDK)
                        {
                            EnviarPingSDK();
                        }
                        else
                        {
                            EnviarPing();
                        }
                        
	                }
                    else
                    {
                        //Connect with the async socket object                
			            _cliente = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        _cliente.NoDelay = true;
                        _qtdTentativasSocket = 0;
                        if (_tipoConexao == 2)
                        {
                            Connect(_host, _port, _cliente);
                        }
                        else
                        {
                            IPEndPoint remoteEP = new IPEndPoint(_ipAddress, _port);
                            Connect(remoteEP, _cliente);
                        }
                        _timerTimeoutConexao.Interval = _tempoEsperaConexao;
                        _timerTimeoutConexao.Start();
                        Thread.Sleep(10);
                    }
                }
                else
                {
                    // Converts seconds to milliseconds with a floor of 5 s: timeoutConexao 12
                    // gives 12000 ms, while 3 or 0 gives 5000 ms.
                    if (timeoutConexao >= 5)
                    {
                        _timerAguardaConexaoRep.Interval = (timeoutConexao * 1000);
                    }
                    else
                    {
                        _timerAguardaConexaoRep.Interval = 5000; //Intervalo de 5 segundos
                    }
                    IniciarListening();
                }
            }
            catch (SocketException) // SocketException
            {
                // Any exception raised while starting leaves the object marked disconnected before
                // it reaches the caller.
                _conectado = false;
                throw;
            }
            catch (System.Exception) // Erro generico
            {
                _conectado = false;
                throw;
            }
        }

        /// <summary>
        /// Starts the wait timer before binding, so a peer that never shows up is bounded by the
        /// timer; a bind or listen failure stops everything started so far and raises
        /// CONNECTION_REFUSED with erroConexaoResetada.
        /// </summary>
        public void IniciarListening()
        {
            try
            {
                _timerAguardaConexaoRep.Start();
                IPEndPoint localEP = new IPEndPoint(IPAddress.Any, _portServidor);
                _listener = new TcpListener(localEP);
                lock(_listener)
                {
                    // Backlog of one, matching the single BeginAcceptSocket posted right after.
                    _listener.Start(1);
                    _asynResultClient = _listener.BeginAcceptSocket(
                                            new AsyncCallback(OnClientConnect), null);
                }
            }
            catch (SocketException)
            {
                if (_listener != null)
                {
                    _listener.Stop();
                }
                if (_cliente != null)
                {
                    if (_cliente.Connected)
                    {
                        _cliente.Close();
                    }
                }
                SocketExceptionEventoEventArgs exceptionargs = new SocketExceptionEventoEventArgs(SocketExceptionConst.CONNECTION_REFUSED, EnumMsgErro.erroConexaoResetada);
                if (OnSocketExceptionEvento != null)
                {
                    OnSocketExceptionEvento(this, exceptionargs);
                }
                //Erro ao tentar subir o servidor em rep, erro esperado após timeout do rep
            }
        }

        /// <summary>
        /// Stops the wait timer before anything else so it cannot fire while the accepted socket is
        /// being set up. On success it stops the listener, marks the link up, replaces the
        /// pending-envelope manager, resets the counters, reports comSucesso and starts the receive
        /// loop; the AES key and IV are left as they are.
        /// </summary>
        public void OnClientConnect(IAsyncResult asyn)
        {
            _timerAguardaConexaoRep.Stop();
            try
            {
                _cliente = _listener.EndAcceptSocket(asyn);
                _listener.Stop();
                string[] endpointCliente = _cliente.RemoteEndPoint.ToString().Split(':'); //Pega o host client
                _conectado = true;
                _managerEnvelope = new ManagerEnvelope();

                // Counters start at 0 and the expected number is disabled, matching what
                // ConnectCallback does for outgoing connects.
                Interlocked.Exchange(ref _nsuSw, 0);
                Interlocked.Exchange(ref _nsuRx, 0);
                Interlocked.Exchange(ref _nsuEsperado, -1);
                NotificarEnvioPingEventArgs notificacao = new NotificarEnvioPingEventArgs("", EnumEstadoEnvioPing.comSucesso);
                if (OnNotificarEnvioPing != null)
                {
                    OnNotificarEnvioPing(this, notificacao);
                }                
                EsperandoDados();
            }
            catch (ObjectDisposedException)
            {
                // Reached when the listener was stopped, for example by the wait timeout, before a
                // peer connected.
                System.Diagnostics.Debugger.Log(0, "1", "\n OnClientConnection: Socket has been closed\n");
            }
            catch (SocketException)
            {
                _timeoutRep = true;
                if (_cliente != null)
                {
                    // Shuts down both directions and disconnects with reuse allowed, then spins
                    // until Connected turns false.
                    _cliente.Shutdown(SocketShutdown.Both);
                    _cliente.Disconnect(true);
                    while (_cliente.Connected)
                        Thread.Sleep(1);
                }
            }
            finally
            {
                // The listener is stopped on every path, so at most one peer is ever accepted per
                // IniciarListening call.
                if (_listener != null)
                    _listener.Stop();
            }

        }


        /// <summary>
        /// Passes the socket as the async state so ConnectCallback can finish the connect on the
        /// same socket, including during retries.
        /// </summary>
        public void Connect(EndPoint remoteEP, Socket client)
        {
            client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), client);
        }

        public void Connect(string host, int porta, Socket client)
        {
            client.BeginConnect(host, porta, new AsyncCallback(ConnectCallback), client);
        }

        /// <summary>
        /// Completes the connect; on success it stops the timeout timer and raises comSucesso
        /// before marking the link up and resetting counters, keys and the pending-envelope
        /// manager, so handlers of that event still see Conectado as false. It then starts the
        /// receive loop.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;
                // Complete the connection.
                client.EndConnect(ar);                
                _timerTimeoutConexao.Stop();
                NotificarEnvioPingEventArgs notificacao = new NotificarEnvioPingEventArgs("", EnumEstadoEnvioPing.comSucesso);
                if (OnNotificarEnvioPing != null)
                {
                    OnNotificarEnvioPing(this, notificacao);
                }
                _conectado = true;
                _managerEnvelope = new ManagerEnvelope();
                Interlocked.Exchange(ref _nsuSw, 0);
                Interlocked.Exchange(ref _nsuRx, 0);
                Interlocked.Exchange(ref _nsuEsperado, -1);
                // Fresh 16-byte arrays per connection; any key or IV set before the connect
                // completed is discarded here.
                _chaveAES = new byte[16];
                _IV = new byte[16];
                EsperandoDados();
            }
            catch (SocketException exceptionSocket) //Caso de erro tentar conectar novamente
            {
                Console.WriteLine(exceptionSocket.ToString());

                // Retries 0 to 9 each call novaTentativa, so a refused peer gets 10 more attempts
                // about 100 ms apart before semSucesso is raised.
                if (_qtdTentativasSocket < 10)
                {
                    novaTentativa();
                }
                else
                {
                    NotificarEnvioPingEventArgs envioPingEventArgs = 
                        new NotificarEnvioPingEventArgs("Falha de comunicação",EnumEstadoEnvioPing.semSucesso);
                    if (OnNotificarEnvioPing != null)
                    {
                        OnNotificarEnvioPing(this, envioPingEventArgs);
                    }
                }
            }
            catch (Exception e)
            {
                // Non-socket failures, such as the socket being closed by the connect timeout
                // timer, report semSucesso without retrying.
                Console.WriteLine(e.ToString());
                NotificarEnvioPingEventArgs envioPingEventArgs =
                    new NotificarEnvioPingEventArgs("Falha de comunicação", EnumEstadoEnvioPing.semSucesso);
                if (OnNotificarEnvioPing != null)
                {
                    OnNotificarEnvioPing(this, envioPingEventArgs);
                }
            }
        }
        /// <summary>
        /// Waits 100 ms, counts the attempt and reconnects on the same _cliente socket; it runs on
        /// the callback thread of the failed attempt.
        /// </summary>
        private void novaTentativa()
        {
            try
            {
                Thread.Sleep(100);
                _qtdTentativasSocket++;
                if (_tipoConexao == 2)
                {
                    Connect(_host, _port, _cliente);
                }
                else
                {
                    IPEndPoint remoteEP = new IPEndPoint(_ipAddress, _port);
                    Connect(remoteEP, _cliente);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                NotificarEnvioPingEventArgs envioPingEventArgs =
                    new NotificarEnvioPingEventArgs("Falha de comunicação", EnumEstadoEnvioPing.semSucesso);
                if (OnNotificarEnvioPing != null)
                {
                    OnNotificarEnvioPing(this, envioPingEventArgs);
                }
            }
        }
        /// <summary>
        /// Posts one BeginReceive into a new CSocketPacket, so each callback reads its own buffer;
        /// when the socket is null or not connected nothing is posted and the receive loop stops.
        /// </summary>
        private void EsperandoDados()
        {
            if (_pfnCallBack == null)
            {
                _pfnCallBack = new AsyncCallback(OnChegouDados);
            }
            CSocketPacket socketPacket = new CSocketPacket();
            socketPacket.thisSocket = _cliente;

            if (_cliente != null && _cliente.Connected)
            {
                _asynResult = _cliente.BeginReceive(socketPacket.dataBuffer, 0,
                                        socketPacket.dataBuffer.Length, 0,
                                        _pfnCallBack, socketPacket);
            }            
        }
        
        /// <summary>
        /// Handles one completed receive: an aborted operation triggers a reconnect and replay,
        /// zero bytes means the peer closed, and otherwise the bytes are parsed and the next
        /// receive is posted. Any exception out of parsing or from an event handler is reported and
        /// the loop is not re-armed.
        /// </summary>
        private void OnChegouDados(IAsyncResult asyn)
        {
            try
            {
                int iRx = 0;
                byte[] ltmp = null;
                CSocketPacket theSockId = (CSocketPacket)asyn.AsyncState;
                Socket handle = theSockId.thisSocket;
                SocketError err = SocketError.Fault; //Esse valor nao pode ser nulo
                try
                {
                    iRx = handle.EndReceive(asyn, out err);
                    // After reconnecting, the envelope saved in _managerEnvelopeAux becomes the
                    // pending one and the counter is set to 1, so AvaliarEstadoParaReenvio resends
                    // it and moves the counter to 2.
                    if (err == SocketError.OperationAborted)
                    {
                        //Desconectar, conectar denovo e reenviar caso necessário.
                        Desconectar();
                        Thread.Sleep(100);
                        Conectar(_repCliente, _portServidor, _timeoutConexao);
                        _managerEnvelope = _managerEnvelopeAux;
                        _tentativa = 1;
                        AvaliarEstadoParaReenvio();
                        if (_managerEnvelopeAux.EnvelopeParaEnvioDisponivel == true)
                        {
                            _managerEnvelopeAux.EliminarEnvelope();
                        }
                        return;
                    }
                }
                catch (ObjectDisposedException)
                {
                    // The socket was disposed, for example by Desconectar, so the receive loop
                    // ends without raising anything.
                    return;
                }

                // A receive that finished normally shows the link is still up, so the replay copy
                // kept for aborted receives is dropped.
                if (_managerEnvelopeAux.EnvelopeParaEnvioDisponivel == true)
                {
                    _managerEnvelopeAux.EliminarEnvelope();
                }
                
                ltmp = theSockId.dataBuffer;
                // Only the iRx bytes actually received are kept; the rest of the packet buffer
                // holds stale data.
                byte[] dadosBuffer = new byte[iRx];
                Array.Copy(ltmp, 0, dadosBuffer, 0, dadosBuffer.Length);
                ltmp = dadosBuffer;

                // A completed TCP receive of zero bytes means the peer closed its side; this
                // raises code 1006 with erroConexaoResetada and ends the loop.
                if (ltmp.Length == 0)
                {

                    if (socketIsConnected(handle))
                    {
                        handle.Disconnect(false);
                    }
                    SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                        = new SocketExceptionEventoEventArgs(1006, EnumMsgErro.erroConexaoResetada);
                    if (OnSocketExceptionEvento != null)
                    {
                        OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                    }
                    return;
                }
                AnalisarBuffer(ltmp);
                
                EsperandoDados();
            }
            catch (ObjectDisposedException)
            {
                SocketExceptionEventoEventArgs socketExceptionEventoEventArgs 
                    = new SocketExceptionEventoEventArgs(1006, EnumMsgErro.erroConexaoResetada);
                if (OnSocketExceptionEvento != null)
                {
                    OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                }
            }
            catch (SocketException exceptionSocket)
            {
                // 10054 is the Windows socket code for a connection reset by the peer; other codes
                // are reported as receive errors with the original code.
                if (exceptionSocket.ErrorCode == 10054)
                {
                    //Servidor desconectou
                    SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                        = new SocketExceptionEventoEventArgs(exceptionSocket.ErrorCode, EnumMsgErro.erroConexaoResetada);
                    if (OnSocketExceptionEvento != null)
                    {
                        OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                    }
                }
                else
                {
                    SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                    = new SocketExceptionEventoEventArgs(exceptionSocket.ErrorCode, EnumMsgErro.erroComunicacaoNoRecebimento);
                    if (OnSocketExceptionEvento != null)
                    {
                        OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                    }
                }
            }
            catch (Exception)
            {
                SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                    = new SocketExceptionEventoEventArgs(0, EnumMsgErro.erroComunicacaoNoRecebimento);
                if (OnSocketExceptionEvento != null)
                {
                    OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                }
            }
        }

        /// <summary>
        /// Poll with a 1 microsecond wait reports readable when data is waiting or the peer has
        /// closed; readable with nothing available is read as closed, and a SocketException also
        /// yields false.
        /// </summary>
        static bool socketIsConnected(Socket workSocket)
        {
            // Testa se o socket está conectado.
            try
            {
                return !(workSocket.Poll(1, SelectMode.SelectRead) && (workSocket.Available == 0));
            }
            //Socket is closed
            catch (SocketException)
            {
                return false;
            }
        }

        ///<summary>
        /// Evento chamado quando o servidor envia uma menssagem ao cliente.
        ///</summary> 
        ///<value> 
        /// Verifica a integridade dos dados. Se estiver tudo ok, envia uma mensagem ao servidor confirmando a integridade (ack). 
        /// Se o banco de dados estiver correto, repassa o pacote para o objeto que utiliza esse objeto de comunicação. Senão, o 
        /// pacote é desconsiderado.
        ///</value> 
        private void AnalisarBuffer(byte[] dadosBuffer)
        {
            ManagerEnvelopeRecebido managerEnvelopeRecebido = new ManagerEnvelopeRecebido();
            try
            {
                VerificarEnvelope(dadosBuffer, managerEnvelopeRecebido);
            }
            catch (Exception)
            {
                throw;
            }
            foreach (var envelopeRecebido in managerEnvelopeRecebido.EnvelopesRecebidos)
            {
                switch (envelopeRecebido.ResultadoEstadoEnvelope)
                {
                    case EnumEstadoEnvelope.bufferIncompleto:
                        // The partial bytes were already saved by VerificarEnvelope; the flag
                        // makes the next receive prepend them.
                        _deveTratarBufferIncompleto = true;
                        break;
                    case EnumEstadoEnvelope.chksumOk:
                        // The ack is sent before the event, so it goes out even when a handler
                        // throws.
                        EnviarAck();
                        ChegouEnvelopeEventArgs envelope = new ChegouEnvelopeEventArgs(envelopeRecebido);
                        if (OnChegouEnvelope != null)
                        {
                            OnChegouEnvelope(this, envelope);
                        }
                        break;
                    case EnumEstadoEnvelope.chksumNotOk:
                        EnviarNack();
                        break;
                    case EnumEstadoEnvelope.pushAck:
                        // A push-ack is a data frame that also confirms our last send: it stops
                        // the ack timer, resets attempts, drops the pending envelope, then acks
                        // and raises it like a normal data frame.
                        _timerAck.Enabled = false;
                        Interlocked.Exchange(ref _tentativa, 1);
                        if (_managerEnvelope.EnvelopeParaEnvioDisponivel == true)
                        {
                            _managerEnvelope.EliminarEnvelope();
                        }
                        //Envia o ack 
                        EnviarAck();
                        //Executa o evento
                        ChegouEnvelopeEventArgs envelope2 = new ChegouEnvelopeEventArgs(envelopeRecebido);
                        if (OnChegouEnvelope != null)
                        {
                            OnChegouEnvelope(this, envelope2);
                        }
                        break;
                    case EnumEstadoEnvelope.somenteAck:
                        _timerAck.Enabled = false;
                        Interlocked.Exchange(ref _tentativa, 1);
                        if (_managerEnvelope.EnvelopeParaEnvioDisponivel == true)
                        {
                            _managerEnvelope.EliminarEnvelope();
                        }
                        ChegouAckEventArgs ack = new ChegouAckEventArgs(envelopeRecebido);
                        if (OnChegouAck != null)
                        {
                            OnChegouAck(this, ack);
                        }
                        break;
                    case EnumEstadoEnvelope.somenteNack:
                        _timerAck.Enabled = false;                        
                        // A nack resends at once instead of waiting for the ack timer, using the
                        // same attempt budget.
                        AvaliarEstadoParaReenvio();
                        break;
                    case EnumEstadoEnvelope.bufferTerminado:
                        break;
                    case EnumEstadoEnvelope.bufferCorrumpido:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a 32-byte HMAC key from the 16-byte AES key followed by the 16-byte IV; HMAC-SHA1
        /// yields 20 bytes, the size of the RepPlus trailer.
        /// </summary>
        private byte[] GerarHMAC(byte[] buffer)
        {
            byte[] key = new byte[32];
            Array.Copy(_chaveAES, 0, key, 0, 16);
            Array.Copy(_IV, 0, key, 16, 16);
            HMACSHA1 hmac = new HMACSHA1(key, true);
            return hmac.ComputeHash(buffer);
        }

        /// <summary>
        /// Parses one frame from the front of the buffer, records its state and recurses on the
        /// bytes after its trailer, so each frame adds one entry. The walk ends with a
        /// bufferTerminado, bufferCorrumpido or bufferIncompleto entry; an empty remainder gives
        /// bufferCorrumpido, which AnalisarBuffer ignores. Layout as read here: 4-byte marker, Term
        /// at 4 to 5, sequence bytes at 6 and 7, SeqCripto at 9 and 10, big-endian length at 11 and
        /// 12, payload from 13, then a 2-byte sum or a 20-byte HMAC.
        /// </summary>
        private void VerificarEnvelope(byte[] dadosBuffer, ManagerEnvelopeRecebido managerEnvelopeRecebido)
        {
            int iCkixsum = 0;
            byte[] checksum = new byte[2];
            int iCksum = 0;
            Envelope envelope = new Envelope();

            int lcontadorLoopRecursivo = 0;
            bool deveTerminarRecursividade = false;
            byte[] dadosBufferNovo;
            ushort tamanhoMensagem;

            byte protParamByte0 = 0;
            byte protParamByte1 = 0;
            byte protParamByte2 = 0;
            byte protParamByte3 = 0;

            byte produto = _produto;
            switch(produto)
            {
                case 1:
                    protParamByte0 = 0x90;
                    protParamByte1 = 0XA9;
                    protParamByte2 = 0XC4;
                    protParamByte3 = 0xE1;
                    break;
                case 2:
                    protParamByte0 = 0x37;
                    protParamByte1 = 0x59;
                    protParamByte2 = 0x90;
                    protParamByte3 = 0xE9;
                    break;
            }

            // Prepends the bytes saved from the cut-short frame, which start at its marker, so the
            // frame is parsed again whole.
            if (_deveTratarBufferIncompleto == true)
            {
                _deveTratarBufferIncompleto = false;
                byte[] ltmp = new byte[dadosBuffer.Length + _bufferIncompleto.Length];
                Array.Copy(_bufferIncompleto, 0, ltmp, 0, _bufferIncompleto.Length);
                Array.Copy(dadosBuffer, 0, ltmp, _bufferIncompleto.Length, dadosBuffer.Length);
                dadosBuffer = new byte[ltmp.Length];
                dadosBuffer = ltmp;
            }

            //Procurar o prot_param a partir do primeiro (0x1) na ordem
            try
            {
                // After a match the counter is one past the marker start, so 1 means the marker
                // sits at index 0. When fewer than four bytes remain to test without a match, the
                // walk stops with bufferTerminado.
                foreach (byte bufferUnicoByte in dadosBuffer)
                {
                    if (lcontadorLoopRecursivo + 3 <= (dadosBuffer.Length - 1))
                    {
                        if (dadosBuffer[lcontadorLoopRecursivo] == protParamByte0 && dadosBuffer[lcontadorLoopRecursivo + 1] == protParamByte1 && dadosBuffer[lcontadorLoopRecursivo + 2] == protParamByte2 && dadosBuffer[lcontadorLoopRecursivo + 3] == protParamByte3)
                        {
                            //Garantir que o primeiro (0x01), nao faça parte do byte final do checksum
                            lcontadorLoopRecursivo++;
                            break;
                        }
                    }
                    else
                    {
                        deveTerminarRecursividade = true;
                        break;
                    }

                    lcontadorLoopRecursivo++;
                }
            }
            catch
            {
                throw;
            }

            try
            {
                // Caso Envelope estiver com final incorreto ou for menor q 2
                if (deveTerminarRecursividade == true || lcontadorLoopRecursivo == (dadosBuffer.Length - 1))
                {
                    envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.bufferTerminado;
                    managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                    return;
                }

                // Caso envelope comece com dados diferente de prot_param ajustar o inicio
                if (lcontadorLoopRecursivo > 1)
                {
                    //Novo tamanho do array = tamanho maximo - tamanho do prot_param + 1
                    dadosBufferNovo = new byte[dadosBuffer.Length - lcontadorLoopRecursivo + 1];

                    //Copia todos os dados a partir do prot_param
                    Array.Copy(dadosBuffer, (lcontadorLoopRecursivo - 1), dadosBufferNovo, 0, dadosBufferNovo.Length);

                    //Inicio do envelope sera a partir do prot_param
                    dadosBuffer = dadosBufferNovo;
                    lcontadorLoopRecursivo = 1;
                }

                //Envelope com tamanho menor q 13
                if (dadosBuffer.Length < 13)
                {
                    envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.bufferCorrumpido;
                    managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                    return;
                }

                //Resgata o tamanho da mensagem
                checksum[0] = dadosBuffer[11];
                checksum[1] = dadosBuffer[12];
                // Reversing the two bytes lets BitConverter on a little-endian machine read them
                // big-endian: 0x00 0x12 gives 18.
                Array.Reverse(checksum);
                tamanhoMensagem = BitConverter.ToUInt16(checksum, 0);

                int limite;
                // Without RepPlus a frame needs header, payload and the 2-byte sum, so length 18
                // needs 33 bytes; with RepPlus the check requires only header and payload, 31
                // bytes.
                if (_repPlus)
                {
                    limite = tamanhoMensagem + 13;
                }
                else
                {
                    limite = tamanhoMensagem + 15;
                }
                if (limite > (dadosBuffer.Length))
                {
                    envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.bufferIncompleto;
                    // Keeps the frame from its marker onward so the next receive can complete it.
                    _bufferIncompleto = new byte[dadosBuffer.Length];
                    Array.Copy(dadosBuffer, 0, _bufferIncompleto, 0, _bufferIncompleto.Length);
                    managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                    return;
                }
            }
            catch
            {
                throw;
            }

            //"prot_param" + "tamanho da mensagem" + "produto" + "flag" + "nsuRx" + "nsuSw" + "numero de sequencia crip" [12 bytes]
            int posicaoAux = lcontadorLoopRecursivo + tamanhoMensagem + 12;
            //Somar o checksum dos bytes restantes - Necessário fazer esse acerto(tamanho - 1) para realizar a soma somente dos bytes da mensagem mais os bytes do FLAG, NSURX e NSUSW
            try
            {
                if (!_repPlus)
                {
                    // Sums every byte from the marker to the end of the payload and compares the
                    // total modulo 65536 with the big-endian trailer; a sum of 70000 must match a
                    // trailer of 0x11 0x70, that is 4464.
                    for (int lcontador = lcontadorLoopRecursivo - 1; lcontador < posicaoAux; lcontador++)
                    {
                        iCkixsum = iCkixsum + dadosBuffer[lcontador];
                    }
                    checksum[0] = dadosBuffer[posicaoAux];
                    checksum[1] = dadosBuffer[posicaoAux + 1];
                    Array.Reverse(checksum);
                    iCksum = BitConverter.ToUInt16(checksum, 0);
                    if (iCksum == (iCkixsum % 65536))
                    {
                        envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.chksumOk;
                    }
                    else
                    {
                        envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.chksumNotOk;
                    }
                }
                else
                {
                    byte[] hmacRecebidoByte = new byte[20];
                    byte[] hmacGeradoByte = new byte[20];
                    // The HMAC is computed over the same range as the sum, marker through payload,
                    // and compared with the 20 received bytes as hex strings.
                    Array.Copy(dadosBuffer, posicaoAux, hmacRecebidoByte, 0, 20);
                    byte[] dadosBufferCopia = new byte[posicaoAux];
                    Array.Copy(dadosBuffer, 0, dadosBufferCopia, 0, posicaoAux);
                    hmacGeradoByte = GerarHMAC(dadosBufferCopia);
                    if (ImprimeHexadecimal(hmacRecebidoByte).Replace(" ", "").Equals(ImprimeHexadecimal(hmacGeradoByte).Replace(" ", "")))
                    {
                        envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.chksumOk;
                    }
                    else
                    {
                        envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.chksumNotOk;
                    }
                }

                envelope.NsuSw = dadosBuffer[6];
                envelope.NsuTerminal = dadosBuffer[7];
                // A data frame whose byte 7 differs from the expected number is marked out of
                // sync, skipped and not acked, but _nsuRx is still taken from it just below.
                if (_nsuEsperado != -1)
                {
                    if (envelope.NsuTerminal != _nsuEsperado)
                    {
                        envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.bufferDesincronizado;
                    }
                }
                Interlocked.Exchange(ref _nsuRx, dadosBuffer[7]);
                envelope.NsuRx = dadosBuffer[7];

                byte[] term = new byte[2];
                term[0] = dadosBuffer[4];
                term[1] = dadosBuffer[5];
                envelope.Term = term;

                // A frame that failed the check is recorded for a nack and parsing goes on after
                // its trailer, so later frames in the same buffer are still handled.
                if (envelope.ResultadoEstadoEnvelope == EnumEstadoEnvelope.chksumNotOk)
                {
                    if (!_repPlus)
                    {
                        dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 2)];
                        Array.Copy(dadosBuffer, posicaoAux + 2, dadosBufferNovo, 0, dadosBufferNovo.Length);
                    }
                    else
                    {
                        dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 20)];
                        Array.Copy(dadosBuffer, posicaoAux + 20, dadosBufferNovo, 0, dadosBufferNovo.Length);
                    }
                    managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                    VerificarEnvelope(dadosBufferNovo, managerEnvelopeRecebido);
                    return;
                }
                if (envelope.ResultadoEstadoEnvelope == EnumEstadoEnvelope.bufferDesincronizado)
                {
                    if (!_repPlus)
                    {
                        dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 2)];
                        Array.Copy(dadosBuffer, posicaoAux + 2, dadosBufferNovo, 0, dadosBufferNovo.Length);
                    }
                    else
                    {
                        dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 20)];
                        Array.Copy(dadosBuffer, posicaoAux + 20, dadosBufferNovo, 0, dadosBufferNovo.Length);
                    }
                    managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                    VerificarEnvelope(dadosBufferNovo, managerEnvelopeRecebido);
                    return;
                }

                byte[] seqCripto = new byte[2];
                // The two bytes are stored in reverse order: byte 10 becomes element 0 and byte 9
                // becomes element 1.
                seqCripto[1] = dadosBuffer[9];
                seqCripto[0] = dadosBuffer[10];
                envelope.SeqCripto = seqCripto;
                // Group and command are read from the raw payload here only to spot acks and
                // nacks; for data frames they are read again after the payload is processed.
                envelope.Grp = dadosBuffer[13];
                envelope.Cmd = dadosBuffer[14];
            }
            catch
            {
                throw;
            }

            try
            {
                //Analisa se é um ack ou nack para desconsiderar o prot_param e continuar a verificação a partir do próximo prot_param
                bool seqCriptoEZero = true;
                // In RepPlus mode a frame counts as an ack or nack only when SeqCripto is zero,
                // which is what Enviar writes for them.
                if (_repPlus)
                {
                    seqCriptoEZero = (envelope.SeqCripto[0] == 0 && envelope.SeqCripto[1] == 0);
                }
                if (envelope.Grp == 0 && seqCriptoEZero)
                {
                    switch (envelope.Cmd)
                    {
                        case 0: //Ack
                            try
                            {
                                // Each parsed ack moves our send number forward by one; ack and
                                // nack frames do not touch _nsuEsperado.
                                Interlocked.Increment(ref _nsuSw);
                                if (!_repPlus)
                                {
                                    dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 2)];
                                    Array.Copy(dadosBuffer, posicaoAux + 2, dadosBufferNovo, 0, dadosBufferNovo.Length);
                                }
                                else
                                {
                                    dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 20)];
                                    Array.Copy(dadosBuffer, posicaoAux + 20, dadosBufferNovo, 0, dadosBufferNovo.Length);
                                }
                                envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.somenteAck;
                                managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                                VerificarEnvelope(dadosBufferNovo, managerEnvelopeRecebido); // Continuar verificando a partir do proximo prot_param
                            }
                            catch
                            {
                                throw;
                            }
                            return;
                        case 1: //Nack
                            try
                            {
                                if (!_repPlus)
                                {
                                    dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 2)];
                                    Array.Copy(dadosBuffer, posicaoAux + 2, dadosBufferNovo, 0, dadosBufferNovo.Length);
                                }
                                else
                                {
                                    dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 20)];
                                    Array.Copy(dadosBuffer, posicaoAux + 20, dadosBufferNovo, 0, dadosBufferNovo.Length);
                                }
                                envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.somenteNack;
                                managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                                VerificarEnvelope(dadosBufferNovo, managerEnvelopeRecebido);
                            }
                            catch
                            {
                                throw;
                            }
                            return;
                    }
                }
                //O proximo nsu esperado e o nsu do terminal recebido mais 1
                Interlocked.Exchange(ref _nsuEsperado, envelope.NsuTerminal + 1);
                //Se o valor de _nsuEsperado for maior que 255, força para 1.
                Interlocked.CompareExchange(ref _nsuEsperado, 1, 256);

                //Confere se ocorreu resposta (Push Ack) do nsu anterior depois do recebimento de um envelope
                if (_nsuSw == envelope.NsuRx)
                {
                    envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.pushAck;
                }
                //Pegar a menssagem relativa a aplicacao
                byte[] mensagemAplicacao = new byte[tamanhoMensagem];
                try
                {
                    Array.Copy(dadosBuffer, 13, mensagemAplicacao, 0, mensagemAplicacao.Length);
                    // The payload is replaced by the result of embaralha_buffer with this frame's
                    // SeqCripto before it is stored on the envelope.
                    mensagemAplicacao = ServicoEnvelope.embaralha_buffer(mensagemAplicacao, envelope.SeqCripto);
                }
                catch
                {
                    throw;
                }

                    envelope.MsgAplicacaoEmBytes = mensagemAplicacao;
                    envelope.Grp = mensagemAplicacao[0];
                    envelope.Cmd = mensagemAplicacao[1];
               

                //Copiar o resto do conteudo depois da mensagem - Bytes checksum
                try
                {
                    if (!_repPlus)
                    {
                        dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 2)];
                        Array.Copy(dadosBuffer, posicaoAux + 2, dadosBufferNovo, 0, dadosBufferNovo.Length);
                    }
                    else
                    {
                        dadosBufferNovo = new byte[dadosBuffer.Length - (posicaoAux + 20)];
                        Array.Copy(dadosBuffer, posicaoAux + 20, dadosBufferNovo, 0, dadosBufferNovo.Length);
                    }
                    managerEnvelopeRecebido.AddEnvelopeRecebido(envelope);
                }
                catch
                {
                    throw;
                }
            }
            catch
            {
                throw;
            }
            // Continues with whatever follows this frame's trailer.
            VerificarEnvelope(dadosBufferNovo, managerEnvelopeRecebido);
        }

        /// <summary>
        /// Serializes the envelope with the current key and IV, then rebuilds the payload and its
        /// trailer: acks and nacks get a zeroed SeqCripto, and application messages are processed
        /// with embaralha_buffer and optionally encrypted. The send is synchronous; application
        /// messages then become the pending envelope and arm the ack timer. Socket exceptions reach
        /// the caller, while a NullReferenceException, as when the socket was cleared by
        /// Desconectar, only marks the link down.
        /// </summary>
        public void Enviar(Envelope envelope, bool msgAplicacao)
        {
            try
            {
                envelope.ChaveAES = _chaveAES;
                envelope.IV = _IV;
                byte[] dadosParaEnviar = envelope.GetArrayBytes(_repPlus);
                Console.WriteLine(envelope.MsgAplicacao.GetType().ToString());

                if (msgAplicacao == true)
                {
                    byte[] msgAplEmBytes = new byte[envelope.MsgAplicacao.TamanhoMsg];
                    Array.Copy(dadosParaEnviar, 13, msgAplEmBytes, 0, envelope.MsgAplicacao.TamanhoMsg);
                    ServicoEnvelope.Produto = _produto;
                    // Only with both flags set are the 16 payload bytes after group and command
                    // encrypted as one AES block; the 18 bytes go out as the whole payload, so a
                    // message needs at least 18 bytes and nothing past the 18th is sent.
                    if (_enviaCriptografado && _repPlus)
                    {
                        byte[] lparaCriptografar = new byte[16];
                        byte[] grpcmd = new byte[2];
                        Array.Copy(msgAplEmBytes, 0, grpcmd, 0, 2);
                        Array.Copy(msgAplEmBytes, 2, lparaCriptografar, 0, 16);
                        byte[] msgCriptografada = CriptografaMenssagemAES(lparaCriptografar, _enviaCriptografado);
                        byte[] msgPrepradaParaEnvio = new byte[18];
                        Array.Copy(grpcmd, 0, msgPrepradaParaEnvio, 0, 2);
                        Array.Copy(msgCriptografada, 0, msgPrepradaParaEnvio, 2, 16);
                        msgPrepradaParaEnvio = ServicoEnvelope.embaralha_buffer(msgPrepradaParaEnvio, envelope.SeqCripto);
                        byte[] aux = new byte[13 + 18];
                        Array.Copy(dadosParaEnviar, 0, aux, 0, 13);
                        Array.Copy(msgPrepradaParaEnvio, 0, aux, 13, 18);
                        dadosParaEnviar = envelope.GetArrayBytesComCheckSum(aux, msgPrepradaParaEnvio, true);
                    }
                    else
                    {
                        msgAplEmBytes = ServicoEnvelope.embaralha_buffer(msgAplEmBytes, envelope.SeqCripto);
                        Array.Copy(msgAplEmBytes, 0, dadosParaEnviar, 13, envelope.MsgAplicacao.TamanhoMsg);
                        dadosParaEnviar = envelope.GetArrayBytesComCheckSum(dadosParaEnviar, msgAplEmBytes, _repPlus);
                    }
                }
                else
                {
                    // A zero SeqCripto is what VerificarEnvelope looks for in RepPlus mode to
                    // recognize acks and nacks.
                    dadosParaEnviar[10] = 0x00;
                    dadosParaEnviar[9] = 0x00;
                    dadosParaEnviar = envelope.GetArrayBytesComCheckSum(dadosParaEnviar, null, _repPlus);
                }
                _cliente.Send(dadosParaEnviar);

                if (msgAplicacao == true)
                {
                    // Only one envelope waits for an ack at a time; a new send replaces the
                    // previous one.
                    if (_managerEnvelope.EnvelopeParaEnvioDisponivel == true)
                        _managerEnvelope.EliminarEnvelope();

                    _managerEnvelope.AddEnvelopeParaEnvio(envelope);

                    if (_managerEnvelopeAux == null)
                    {
                        _managerEnvelopeAux = new ManagerEnvelope();
                    }

                    // The replay copy keeps the first envelope stored since it was last cleared;
                    // it is cleared when a normal receive completes.
                    if (_managerEnvelopeAux.EnvelopeParaEnvioDisponivel == false)
                    {
                        _managerEnvelopeAux.AddEnvelopeParaEnvio(envelope);
                    }

                    // Needed when the object came from the parameterless constructor, which
                    // creates no timers.
                    if (_timerAck == null)
                    {
                        _timerAck = new System.Timers.Timer();
                        _timerAck.Interval = 3500;
                        _timerAck.AutoReset = false;
                        _timerAck.Elapsed += new System.Timers.ElapsedEventHandler(timerAck_Elapsed);
                    }

                    _timerAck.Enabled = true;
                }

                Thread.Sleep(30);
                //Foi necessário usar o thread.Sleep(30)
                //pois o SuaT deu falho quando rodando com sdk. As vezes o Send não completava e
                //as próximas operações davam erro.
            }
            catch (NullReferenceException) //Caso de erro de conexao para enviar a menssagem
            {
                // Acho que simplesmente ignorar a excecao é o caminho a seguir:
                // tenho que avaliar o estado da variavel _Conectado, seja true ou false
                _conectado = false;
            }
        }

        private void Send(Socket handler, byte[] data)
        {
            try
            {
                SocketError err = SocketError.Fault;
                handler.BeginSend(data, 0, data.Length, 0,out err,
                    new AsyncCallback(SendCallback), handler);
            }
            catch
            {
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retieve the socket from the state object.
                Socket handler = (Socket)ar.AsyncState;
                // Complete sending the data to the remote device.
                handler.EndSend(ar);
            }
            catch
            {
                SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                    = new SocketExceptionEventoEventArgs(SocketExceptionConst.CONNECTION_REFUSED, EnumMsgErro.erroConexaoResetada);
                if (OnSocketExceptionEvento != null)
                {
                    OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                }
            }
        }
        /// <summary>
        /// A intenção do método é criptografar uma mensagem passando a chave no construtor da classe e um array com a mensagem. Usado para criptografar mensagens
        /// do cliente para o servidor a fim de tornar a comunicação mais segura. A chave e vetor de inicialização utilizados neste método e no seu análogo (pegaMenssagemDescriptografada(byte[] dadosParaDesCriptografar))
        /// devem ser obtidos através do handshake de chaves.
        /// </summary>
        /// <param name="dadosParaCriptografar"></param>
        /// <returns></returns>
        public byte[] CriptografaMenssagemAES(byte[] dadosParaCriptografar, bool enviaCriptografado)
        {
            if (!enviaCriptografado)
            {
                return dadosParaCriptografar;
            }
            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                // A 128-bit key size means _chaveAES must hold exactly 16 bytes.
                rijAlg.KeySize = 128;
                rijAlg.Key = _chaveAES;
                rijAlg.IV = _IV;
                rijAlg.Padding = PaddingMode.Zeros;
                rijAlg.Mode = CipherMode.CBC;
                // Create a decrytor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);
                // Create the streams used for encryption.
                byte[] outputBuffer;
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(dadosParaCriptografar, 0, dadosParaCriptografar.Length);
                        outputBuffer = msEncrypt.ToArray();
                    }
                }
                return outputBuffer;
            }
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits and a space: 0x0A and 0xFF give "0A FF ".
        /// </summary>
        private string ImprimeHexadecimal(byte[] dado)
        {
            uint uiValor;
            string stHEx = "";
            foreach (byte bloco in dado)
            {
                uiValor = bloco;
                stHEx = stHEx + (bloco <= 0x0F ? "0" : "") + string.Format("{0:X}", uiValor) + " ";
            }
            return stHEx;
        }
        /// <summary>
        /// A intenção do método é descriptografar uma mensagem recebida do servidor. A chave e vetor de inicialização utilizados neste método e no seu análogo (CriptografaMenssagemAES)
        /// devem ser obtidos através do handshake de chaves.
        /// </summary>
        /// <param name="dadosParaDesCriptografar"></param>
        /// <returns></returns>
        public byte[] DesCriptografaMenssagemAES(byte[] dadosParaDesCriptografar)
        {
            try
            {
                if (_chaveAES == null) //Caso que ocorreu logon na SuaT mas nao será enviado a chave do servidor
                {
                    return dadosParaDesCriptografar;
                }
                if ((dadosParaDesCriptografar[10] == 0x00 && dadosParaDesCriptografar[9] == 0x00) || _enviaCriptografado == false) //Caso de mensagem sem criptografia do servidor
                {
                    return dadosParaDesCriptografar;
                }

                byte[] plaintext = new byte[0];
                // Create an RijndaelManaged object
                // with the specified key and IV.
                using (var rijAlg = new RijndaelManaged())
                {
                    // No padding mode is set, so the algorithm default (PKCS7) applies here,
                    // unlike the zero padding used for encryption.
                    rijAlg.Key = _chaveAES;
                    rijAlg.IV = _IV;
                    byte[] encryptedText = new byte[dadosParaDesCriptografar.Length - 15];                    
                    Array.Copy(dadosParaDesCriptografar, 15, encryptedText, 0, encryptedText.Length);
                    // Create a decrytor to perform the stream transform.
                    ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);
                    // Create the streams used for encryption.
                    using (MemoryStream msDecrypt = new MemoryStream(encryptedText))
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (MemoryStream msPlain = new MemoryStream())
                            {
                                // Read the decrypted bytes from the decrypting stream
                                // and place them in a byte array.
                                byte[] bloco = new byte[256];
                                int lidos;
                                while ((lidos = csDecrypt.Read(bloco, 0, bloco.Length)) > 0)
                                {
                                    msPlain.Write(bloco, 0, lidos);
                                }
                                plaintext = msPlain.ToArray();
                            }
                        }
                    }
                }
                byte[] dadosCriptografados = new byte[(plaintext.Length + 15)];
                Array.Copy(dadosParaDesCriptografar, 0, dadosCriptografados, 0, 15);
                Array.Copy(plaintext, 0, dadosCriptografados, 15, plaintext.Length);
                return dadosCriptografados;
            }
            catch (Exception e)
            {
                throw new ApplicationException("Erro ao descriptografar", e);
            }
        }

        /// <summary>
        /// Builds an ack carrying the current send number and echoing the last received number; it
        /// is sent with msgAplicacao false, so it is never stored for resend and does not arm the
        /// ack timer.
        /// </summary>
        private void EnviarAck()
        {
            byte aux = 0;
            Envelope envelope = new Envelope(NsuSw, aux, (byte)_nsuRx, _numTerminal, 0, _produto);
            MsgTcpAplicacaoAck msgAck = new MsgTcpAplicacaoAck();
            envelope.MsgAplicacao = msgAck;
            Enviar(envelope, false);
        }

        /// <summary>
        /// Same as EnviarAck with a nack message, sent when a frame fails its checksum or HMAC.
        /// </summary>
        private void EnviarNack()
        {
            byte aux = 0;
            Envelope envelope = new Envelope(NsuSw, aux, (byte)_nsuRx, _numTerminal, 0, _produto);
            MsgTcpAplicacaoNack msgNack = new MsgTcpAplicacaoNack();
            envelope.MsgAplicacao = msgNack;
            Enviar(envelope, false);
        }

        /// <summary>
        /// Close(1) waits up to one second for queued data before closing; clearing _cliente makes
        /// later Enviar calls take the NullReferenceException path.
        /// </summary>
        public void Desconectar()
        {
            if (_cliente != null)
            {
                _conectado = false;
                _cliente.Close(1);
                _cliente = null;
            }
        }

        /// <summary>
        /// Worked sequence from _tentativa 1: the first call resends and sets 2, the second resends
        /// and sets 3, the third raises OnTimeoutEnvioAck and resets to 1. When no envelope is
        /// pending the counter still advances.
        /// </summary>
        private void AvaliarEstadoParaReenvio()
        {
            lock(_syncRoot)
            { 
                if (_tentativa < 3)
                {
                    _tentativa++;
                    if (_managerEnvelope.EnvelopeParaEnvioDisponivel == true)
                    {
                        Envelope envelope = _managerEnvelope.GetEnvelopeParaEnvio();
                        Enviar(envelope, true);
                    }
                }
                else
                {
                    _tentativa = 1;
                    TimeoutEnvioAckEventArgs timeoutEnvioAckEventArgs = new TimeoutEnvioAckEventArgs("Time out");
                    if (OnTimeoutEnvioAck != null)
                    {
                        OnTimeoutEnvioAck(this, timeoutEnvioAckEventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Closing the socket makes a pending connect fail in ConnectCallback, which stops its
        /// retries; semSucesso is raised here as well.
        /// </summary>
        private void _timerTimeoutConexao_Elapsed(Object source, ElapsedEventArgs e)
        {
            _timerTimeoutConexao.Stop();
            if (_cliente != null)
            {
                _cliente.Close();
            }
            NotificarEnvioPingEventArgs envioPingEventArgs =
                new NotificarEnvioPingEventArgs("Falha de comunicação", EnumEstadoEnvioPing.semSucesso);
            if (OnNotificarEnvioPing != null)
            {
                OnNotificarEnvioPing(this, envioPingEventArgs);
            }
            
        }


        /// <summary>
        /// Runs on a timer thread when no ack came within 3.5 s. Send errors from the resend
        /// surface here: a connection reset (10054) gets one more try after 10 ms, and any other
        /// failure is reported as erroComunicacaoNoEnvio.
        /// </summary>
        private void timerAck_Elapsed(Object source, ElapsedEventArgs e)
        {
            _timerAck.Enabled = false;
            try
            {
                AvaliarEstadoParaReenvio();
            }
            catch (SocketException excep)
            {
                if (excep.ErrorCode == 10054)
                {
                    Thread.Sleep(10);
                    try
                    {
                        AvaliarEstadoParaReenvio();
                    }
                    catch (Exception)
                    {
                        SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                            = new SocketExceptionEventoEventArgs(0, EnumMsgErro.erroComunicacaoNoEnvio);
                        if (OnSocketExceptionEvento != null)
                        {
                            OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                        }
                    }
                }
                else
                {
                    SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                        = new SocketExceptionEventoEventArgs(excep.ErrorCode, EnumMsgErro.erroComunicacaoNoEnvio);
                    if (OnSocketExceptionEvento != null)
                    {
                        OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                    }
                }
            }
            catch (Exception)
            {
                SocketExceptionEventoEventArgs socketExceptionEventoEventArgs
                    = new SocketExceptionEventoEventArgs(0, EnumMsgErro.erroComunicacaoNoEnvio);
                if (OnSocketExceptionEvento != null)
                {
                    OnSocketExceptionEvento(this, socketExceptionEventoEventArgs);
                }
            }
        }

        /// <summary>
        /// Passes the reply to ShowPingResults unless the ping was cancelled; on error the reply
        /// may be null, which ShowPingResults reports as nenhumaResposta. The Ping object is
        /// disposed afterwards because EnviarPing creates a new one for each call.
        /// </summary>
        void pingSender_Complete(object sender, PingCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                // Let the main thread resume. 
                // UserToken is the AutoResetEvent object that the main thread 
                // is waiting for.
                ((AutoResetEvent)e.UserState).Set();
            }
            else if (e.Error != null)
            {
                PingReply reply = e.Reply;

                ShowPingResults(reply);
                // Let the main thread resume. 
                ((AutoResetEvent)e.UserState).Set();
            }
            else
            {
                PingReply reply = e.Reply;

                ShowPingResults(reply);

            }

            //Tentando evitar vazamento de memória
            try
            {
                Ping pingSender = (Ping)sender;
                pingSender.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
