/*
 * Outcomes of checking a received envelope: checksum result, bare ACK or NACK, and incomplete,
 * desynchronized or corrupted buffers.
 */
namespace BrimeNo.Framework.Comunicacao
{
	#region Enumeracao de Estado Envelope

    public enum EnumEstadoEnvelope
    {
		bufferTerminado,
        chksumOk,
        chksumNotOk,
        somenteAck,
        somenteNack,
        bufferDesincronizado,
        pushAck,
        bufferIncompleto,
		bufferCorrumpido,
    }

    #endregion
}
