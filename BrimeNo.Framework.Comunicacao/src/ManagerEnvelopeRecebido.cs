/*
 * Collects incoming envelopes in a list, appending under a lock on the list.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class ManagerEnvelopeRecebido
    {
        #region Membros privados
        private List<Envelope> _envelopeRecebidoLst = new List<Envelope>();
        #endregion

        #region    Membros públicos
        /// <summary>
        /// Hands out the list instance itself rather than a copy, so a caller sees envelopes added
        /// later and can change the list directly.
        /// </summary>
        public List<Envelope> EnvelopesRecebidos
        {
            get
            {
                List<Envelope> envelopes;
                lock (_envelopeRecebidoLst)
                    envelopes = _envelopeRecebidoLst;
                return envelopes;
            }
        }
        #endregion

        #region Métodos

        public void AddEnvelopeRecebido(Envelope envelope)
        {
            lock(_envelopeRecebidoLst)
                _envelopeRecebidoLst.Add(envelope);
        }
        #endregion
    }
}
