/*
 * Exposes a WatchListener to VB6 and other COM clients through late-bound dispatch and a COM event
 * source. CreateWatchListenerVb6 must run first: it builds the inner listener and hooks its
 * connect event, and until then Listening and StopListening do nothing. When the inner listener
 * reports a connection, the handler re-raises it as WatchFaceConnectEvent with the same watch id
 * and TCPComm.
 */
#region

using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

#endregion

namespace org.pelravio.brividex.watchComm.impl
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComSourceInterfaces(typeof (IWatchListenerEventVB6), typeof (IWatchListenerVB6))]
 
    public class WatchListenerVB6 : IWatchListenerVB6, IDisposable
    {
        /// <summary>
        /// Null until CreateWatchListenerVb6 runs; both listening methods test it before use.
        /// </summary>
        private WatchListener _watchListener;

        public event  DelwatchFaceConnectEvent WatchFaceConnectEvent;


        public delegate void DelwatchFaceConnectEvent(short watchID, TCPComm tcpCommFace);

        /// <summary>
        /// Metódo que chama a instância do ouvinte.
        /// </summary>
        public void Listening()
        {
            if (_watchListener != null)
            {
                _watchListener.Listening();
            }
        }

        /// <summary>
        /// Metodo que para a instância a escuta.
        /// </summary>
        public void StopListening()
        {
            if (_watchListener != null)
            {
                _watchListener.StopListening();
            }
        }

        /// <summary>
        /// Cria o Objeto para ser usado em VB6
        /// </summary>
        public void CreateWatchListenerVb6(WatchProtocolType ProtocolType, String listenAdress, String EncryptionKey, int listenPort, params short[] watchsId)
        {
            // A second call replaces the held listener with a new one and subscribes the forwarder
            // only to the new one.
            _watchListener = new WatchListener(ProtocolType, listenAdress, EncryptionKey, listenPort, watchsId);
            _watchListener.watchFaceConnectEvent += _watchListener_watchFaceConnectEvent;
        }
        
        private void _watchListener_watchFaceConnectEvent(short watchID, TCPComm tcpCommFace)
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null invocation.
            DelwatchFaceConnectEvent handler = WatchFaceConnectEvent;
            if (handler != null)
            {
                handler(watchID, tcpCommFace);
            }
        }

        /// <summary>
        /// Explicit implementation, so Dispose is reached only through IDisposable, and all it does
        /// is stop listening.
        /// </summary>
        void IDisposable.Dispose()
        {
            StopListening();
        }
    }
}
