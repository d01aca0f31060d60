using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl {
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  [Guid("35B96E42-A3D8-4D09-A2DE-CBC7CF89C1EA")]
  public class WatchListener : IDisposable {
    public delegate void DelWatchConnect(short watchID, TcpClient watchConnection);
    public event DelWatchConnect watchConnectEvent;

    public delegate void DelWatchFaceConnect(short watchID, TCPComm tcpCommFace);
    public event DelWatchFaceConnect watchFaceConnectEvent;

    public delegate void DelWatchConnectClientIdentification(short watchID, TcpClient watchConnection, string clientIdentification);
    public event DelWatchConnectClientIdentification watchConnectClientIdentificationEvent;

    private int _listenPort;
    private IPAddress _listenAdress = IPAddress.Parse("0.0.0.0");
    private short[] _watchsId;
    private TCPComm _tcpCommFace;

    private Thread _listeningThread;
    private TcpListener _socketListener;
    private bool listeningThreadStop;

    private WatchProtocolType _protocolType = WatchProtocolType.Modem;

    private string _encryptionKey = "0000000000-0000000000-0000000000-0000000000";

    // Cria e retorna um objeto que escuta a porta listenPort no IP listenAdress e registra
    // a conexão TCP do dispositivo cujo ID está na lista watchsId.
    public WatchListener(string listenAdress, int listenPort, params short[] watchsId)
      : this(listenPort, watchsId) {
      this._listenAdress = IPAddress.Parse(listenAdress);
    }

    public WatchListener(WatchProtocolType ProtocolType, string listenAdress, string EncryptionKey, int listenPort, params short[] watchsId)
      : this(listenPort, watchsId) {
      this._listenAdress = IPAddress.Parse(listenAdress);
      this._protocolType = ProtocolType;
      this._encryptionKey = EncryptionKey;

    }
    // Lista de relógios que já estão se comunicando com este listener
    private Dictionary<short, TcpClient> relogioConexaoList = new Dictionary<short, System.Net.Sockets.TcpClient>();

    // Lista de relógios que já estão se comunicando com este listener
    private Dictionary<short, TCPComm> faceConexaoList = new Dictionary<short, TCPComm>();

    // Cria e retorna um objeto que escuta a porta listenPort em qualquer IP
    // e registra a conexão TCP do dispositivo cujo ID está na lista watchsId.
    // Se watchsId for null, registra qualquer ID.
    public WatchListener(int listenPort, params short[] watchsId) {
      this._listenPort = listenPort;
      this._watchsId = watchsId;
    }

    // Create and return object that listen port listenPort in IP listenAdress
    // and register the TCP connections of any device
    public WatchListener(string listenAdress, int listenPort) : this(listenAdress, listenPort, null) { }



    // Inicia a thread que vai escutar a porta especificada. Fica o tempo todo procurando
    // aceitar conexões, checar se o relógio está na lista de procurados e registrar conexão.
    // Se a conexão não é com um relógio procurado ela é fechada logo após a leitura do
    // ID do relógio
    public void Listening() {

      this.CheckIpAvailable();
      this.CheckPortAvailable();
      this.listeningThreadStop = false;

      if (this._protocolType == WatchProtocolType.FaceAccess) {
        this._listeningThread = new Thread(new ThreadStart(this.ListeningThreadForFace));
      } else if (this._watchsId != null)
        this._listeningThread = new Thread(new ThreadStart(this.ListeningThread));
      else {
        this._listeningThread = new Thread(new ThreadStart(this.ListeningThreadForCloud));
        this._listeningThread.IsBackground = true;
      }
      this._listeningThread.Start();
    }

    private void CheckIpAvailable() {
      if (this._listenAdress.Equals(IPAddress.Any))
        return;
      foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()) {
        foreach (System.Net.NetworkInformation.UnicastIPAddressInformation address in networkInterface.GetIPProperties().UnicastAddresses) {
          if (address.Address.Equals(this._listenAdress))
            return;
        }
      }
      throw new Exception("Invalid IP for this machine");
    }
    private void CheckPortAvailable() {
      System.Net.NetworkInformation.IPGlobalProperties properties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
      IPEndPoint[] endPoints;
      endPoints = properties.GetActiveTcpListeners();
      foreach (IPEndPoint endPoint in endPoints) {
        if (endPoint.Port == this._listenPort)
          throw new Exception("Port already in use");
      }
    }

    // Aborta a thread que está escutando a porta especificada.
    public void StopListening() {
      this.listeningThreadStop = true;

      if (this._socketListener != null) {
        this._socketListener.Stop();
        this._socketListener = null;
      }
      if (this._listeningThread != null) {
        this._listeningThread.Abort();
        this._listeningThread = null;
      }
    }

    private void ListeningThreadForFace() {
      this._socketListener = new TcpListener(this._listenAdress, this._listenPort);

      TcpClient socketClient = null;
      while (!this.listeningThreadStop) {
        try {
          Thread.Sleep(200);
          this._socketListener.Start();

          socketClient = this._socketListener.AcceptTcpClient();

          Thread.Sleep(200);
          this.CheckConnection(socketClient);

          Thread.Sleep(200);
        }
        catch (Exception) {
          if (!listeningThreadStop) {
            this._socketListener = new TcpListener(this._listenAdress, this._listenPort);
            socketClient = null;
            Thread.Sleep(30000);
          }
        }
      }
    }

    private void ListeningThread() {
      TcpClient socketClient = null;

      while (!this.listeningThreadStop) {
        try {
          this._socketListener = new TcpListener(this._listenAdress, this._listenPort);
          this._socketListener.Start();

          while (!listeningThreadStop && this._socketListener != null && !this._socketListener.Pending())
            Thread.Sleep(100);

          lock (this._socketListener) {
            socketClient = this._socketListener.AcceptTcpClient();

            // Carrega a conexão em uma thread que vai checar se o relógio recebido é desejado e
            // registrar a conexão
            Thread relogioConexaoRegister = new Thread(() => {
              this.CheckConnection(socketClient);
            });
            relogioConexaoRegister.Start();
            this._socketListener.Stop();
          }
        }
        catch (Exception) {
          if (!listeningThreadStop) {
            this._socketListener = new TcpListener(this._listenAdress, this._listenPort);
            socketClient = null;

            Thread.Sleep(30000);
          }
        }
      }
    }

    // Thread para escutar a porta. Fica o tempo todo procurando
    // aceitar conexões e registrar a conexão.
    // Não checa ID de dispositivo
    private void ListeningThreadForCloud() {
      TcpClient socketClient = null;

      this._socketListener = new TcpListener(this._listenAdress, this._listenPort);
      this._socketListener.Start();

      while (!this.listeningThreadStop) {
        try {

          if (this._socketListener.Pending()) {
            socketClient = this._socketListener.AcceptTcpClient();

            // Carrega a conexão em uma thread que vai checar se o relógio recebido é desejado e
            // registrar a conexão
            TcpClient acceptedClient = socketClient;
            Thread relogioConexaoRegister = new Thread(() => {
              this.CheckConnection(acceptedClient);
            });
            relogioConexaoRegister.IsBackground = true;
            relogioConexaoRegister.Start();
          } else
            Thread.Sleep(10);
        }
        catch (Exception e) {
          try {
            if (socketClient.Connected) {
              socketClient.Close();
              Thread.Sleep(100);
            }
            this._socketListener.Stop();

            if (!this.listeningThreadStop) {
              Thread.Sleep(500);

              this._socketListener = new TcpListener(this._listenAdress, this._listenPort);
              this._socketListener.Start();
              socketClient = null;
            }


            if (!System.Diagnostics.EventLog.SourceExists("Watchcomm - WatchListener"))
              System.Diagnostics.EventLog.CreateEventSource("Watchcomm - WatchListener", "Watchcomm");

            System.Diagnostics.EventLog.WriteEntry("Watchcomm - WatchListener", e.ToString(), System.Diagnostics.EventLogEntryType.Error);
          }
          catch {
            break;
          }
        }
      }
    }

    // Dispara o evento que sinaliza que um relógio listado foi conectado
    private void WatchConnectEventListener(short watchID, TcpClient watchConnection, string clientIdentification) {
      if (watchConnectEvent != null)
        this.watchConnectEvent(watchID, watchConnection);

      if (this.watchConnectClientIdentificationEvent != null)
        this.watchConnectClientIdentificationEvent(watchID, watchConnection, clientIdentification);
    }

    private void WatchFaceConnectEventListener(short watchID, TCPComm tcpCommFace) {
      if (watchFaceConnectEvent != null)
        this.watchFaceConnectEvent(watchID, tcpCommFace);
    }

    // Chega se o relógio que se conectou tem um ID válido, e caso tenha registra a conexão.
    private void CheckConnection(TcpClient watchConnection) {
      TcpClient c;
      try {
        if (this._protocolType == WatchProtocolType.FaceAccess) {
          this._tcpCommFace = new TCPComm();
          this._tcpCommFace.TCPLClient = watchConnection;

          WatchComm wc = new WatchComm(this._protocolType, this._tcpCommFace, 0, "", this._encryptionKey, WatchConnectionType.ConnectedMode, "01.00.00");
          wc.OnDeviceConectedEvent += new WatchComm.DelOnDeviceConected(watchComm_OnDeviceConectedEvent);
          wc.ServerControlStart();
        } else {
          modem.ModemSoftwareIdentificationMessage clientResponse;
          WatchComm wc = new WatchComm(this._protocolType, watchConnection, 1, "", WatchConnectionType.ConnectedMode, "01.00.00");
          clientResponse = wc.GetModemStatus();

          // Se tem uma lista de relógios checa se o recebido está na lista
          // caso esteja registra a conexão, caso contrário, fecha a conexão
          if (this._watchsId != null) {
            if (this.watchIDInList(clientResponse.WatchIdentification.ToString())) {

              // Cada conexão é checada em sua própria thread: a lista só é lida e alterada sob lock
              lock (this.relogioConexaoList) {
                if (this.relogioConexaoList.TryGetValue(short.Parse(clientResponse.WatchIdentification), out c)) {
                  try {
                    c.Close();
                  } catch {
                    //continua o processo...
                  }
                  c = null;
                  this.relogioConexaoList.Remove(short.Parse(clientResponse.WatchIdentification));

                }

                this.relogioConexaoList.Add(short.Parse(clientResponse.WatchIdentification), watchConnection);
              }
              this.WatchConnectEventListener(short.Parse(clientResponse.WatchIdentification), watchConnection, clientResponse.ClientIdentification);
            } else
              watchConnection.Close();
          }
          // Se não tem lista só dispara evento conectado(não registra conexão)
          // caso não consiga ler o ID, fecha a conexão
          else if ((!String.IsNullOrEmpty(clientResponse.WatchIdentification)) && (!String.IsNullOrEmpty(clientResponse.ClientIdentification)))
            this.WatchConnectEventListener(short.Parse(clientResponse.WatchIdentification), watchConnection, clientResponse.ClientIdentification);
          else
            watchConnection.Close();
        }
      }
      catch {
        watchConnection.Close();
      }
    }

    void watchComm_OnDeviceConectedEvent(TCPComm tcpCommFace) {
      string watchIdentification = "";
      WatchComm wc = new WatchComm(this._protocolType, tcpCommFace, 0, "", this._encryptionKey, WatchConnectionType.ConnectedMode, "01.00.00");

      try {
        watchIdentification = wc.QueryRoomId();
      } catch (Exception e) {
        Console.WriteLine(e.Message);
      }

      if (watchIdentification == "")
        return;

      if (this.watchIDInList(watchIdentification)) {
        TCPComm c;
        lock (this.faceConexaoList) {
          if (this.faceConexaoList.TryGetValue(short.Parse(watchIdentification), out c)) {
            try {
              c.Close();
              c.TCPLClient.Client.Disconnect(false);
            } catch {
              //continua o processo...
            }

            c = null;
            this.faceConexaoList.Remove(short.Parse(watchIdentification));
          }

          this.faceConexaoList.Add(short.Parse(watchIdentification), tcpCommFace);
        }
        this.WatchFaceConnectEventListener(short.Parse(watchIdentification), tcpCommFace);
      } else
        tcpCommFace.TCPLClient.Close();
    }

    // Chega se o ID do relógio está na lista de IDs de relógios passada pelo usuário
    // (lista null: qualquer ID)
    private bool watchIDInList(String watchID) {
      if (this._watchsId == null)
        return true;
      foreach (short i in this._watchsId)
        if (Int64.Parse(watchID).Equals(Int64.Parse(i.ToString())))
          return true;

      return false;
    }

    void IDisposable.Dispose() {
      this.StopListening();
    }
  }
}
