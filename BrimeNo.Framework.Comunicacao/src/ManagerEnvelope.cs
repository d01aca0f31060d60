/*
 * Holds outgoing envelopes in a first-in, first-out queue shared between threads. Every member
 * locks the queue itself, so adds, removals, clearing and the emptiness check never interleave on
 * it.
 */
using System.Collections.Generic;


namespace BrimeNo.Framework.Comunicacao
{
    public class ManagerEnvelope
    {
        #region Métodos Privados

        #endregion   
        #region Membros privados

        private readonly Queue<Envelope> _envelopeParaEnvioQueue = new Queue<Envelope>();

        #endregion
        #region Membros públicos

        public void AddEnvelopeParaEnvio(Envelope envelope)
        {
            lock(_envelopeParaEnvioQueue)
            _envelopeParaEnvioQueue.Enqueue(envelope);
        }

        /// <summary>
        /// Queue.Dequeue throws InvalidOperationException when the queue is empty, so callers check
        /// EnvelopeParaEnvioDisponivel first. Envelopes come out in the order AddEnvelopeParaEnvio
        /// put them in.
        /// </summary>
        public Envelope GetEnvelopeParaEnvio()
        {
            Envelope envelope = null;
            lock(_envelopeParaEnvioQueue)
            envelope = _envelopeParaEnvioQueue.Dequeue();
            return envelope;
        }

        public void EliminarEnvelope()
        {
            lock (_envelopeParaEnvioQueue)
                _envelopeParaEnvioQueue.Clear();
        }

        /// <summary>
        /// Retorna true quando tem dado no envelope na fila e false quando não tem.
        /// </summary>
        public bool EnvelopeParaEnvioDisponivel
        {
            get
            {
                bool count;
                lock(_envelopeParaEnvioQueue)
                count = _envelopeParaEnvioQueue.Count > 0;
                return count;
            }
        }
        #endregion       
    }
}
