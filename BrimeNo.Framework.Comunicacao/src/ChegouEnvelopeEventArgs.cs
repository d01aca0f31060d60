/*
 * Event data holding one Envelope given at construction; Data only reads it back, so handlers
 * cannot replace it.
 */
using System;

namespace BrimeNo.Framework.Comunicacao
{
    public class ChegouEnvelopeEventArgs : System.EventArgs
    {
        private Envelope _envelope;

        public ChegouEnvelopeEventArgs(Envelope envelope)
        {
            _envelope = envelope;
        }

        public Envelope Data
        {
            get { return _envelope; }
        }

    }
}
