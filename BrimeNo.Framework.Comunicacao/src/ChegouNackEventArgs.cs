/*
 * Event data wrapping one Envelope, which the constructor fixes and Data returns read-only.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class ChegouNackEventArgs : System.EventArgs
    {
        private Envelope _envelope;

        public ChegouNackEventArgs(Envelope envelope)
        {
            _envelope = envelope;
        }

        public Envelope Data
        {
            get { return _envelope; }
        }

    }
}
