/*
 * Event data with an optional text message; the parameterless constructor leaves msg null, so
 * handlers must allow for that.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class TimeoutEnvioAckEventArgs : System.EventArgs
    {
        private string _msg;

        public TimeoutEnvioAckEventArgs(string msg)
        {
            _msg = msg;
        }

        public TimeoutEnvioAckEventArgs()
        {
        }

        public string msg
        {
            get { return _msg; }
        }

    }
}
