/*
 * Event data that carries one Envelope, stored at construction and exposed read-only through Data;
 * null passes through unchanged.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class ChegouAckEventArgs : System.EventArgs
    {
        private Envelope _envelope;

        public ChegouAckEventArgs(Envelope envelope)
        {
            _envelope = envelope;
        }

        public Envelope Data
        {
            get { return _envelope; }
        }

    }
}
