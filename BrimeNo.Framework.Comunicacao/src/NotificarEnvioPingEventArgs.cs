/*
 * Event data pairing a text message with an EnumEstadoEnvioPing state, both set by the constructor
 * and exposed read-only.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class NotificarEnvioPingEventArgs : System.EventArgs
    {

        private string _msg;

        public NotificarEnvioPingEventArgs(string msg, EnumEstadoEnvioPing estadoEnvioPing)
        {
            _msg = msg;
               _estadoEnvioPing = estadoEnvioPing;
        }

        public string msg
        {
            get { return _msg; }
        }

        /// <summary>
        /// Set only by the constructor, with no setter, so the state is fixed for each instance.
        /// </summary>
        private EnumEstadoEnvioPing _estadoEnvioPing;

        public EnumEstadoEnvioPing EstadoEnvioPing
        {
            get { return _estadoEnvioPing; }
        }

    }
}
