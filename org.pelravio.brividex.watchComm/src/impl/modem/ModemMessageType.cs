/*
 * Modem message codes: 64 and 65 for inquiry and termination, and 96 and 97 for the response and
 * OK.
 */
namespace org.pelravio.brividex.watchComm.impl.modem
{
    public enum ModemMessageType
    {

        InquirySoftwareIdentification = 64,

        TerminateConnection = 65,

        OK = 97,

        SoftwareIdentificationResponse = 96,
    }
}
