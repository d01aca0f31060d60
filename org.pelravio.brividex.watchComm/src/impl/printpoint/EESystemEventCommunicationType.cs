/*
 * Internal communication event codes, numbered 0 to 9 and then 16 to 19, with 10 to 15 unnamed;
 * being internal, the enum is usable only inside this assembly.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    enum EESystemEventCommunicationType
    {
        Connection = 0,

        ConnectionFailure = 1,

        Disconnection = 2,

        CleanEmployees = 3,

        IncludeEmployee = 4,

        ExcludeEmployee = 5,

        CleanCredentials  = 6,

        IncludeCredential = 7,

        ExcludeCredential = 8,

        CleanFingerPrints = 9,

        CleanFingerPrintsWithoutPIS = 16,

        IncludeFingerPrint = 17,

        ExcludeFingerPrint = 18,

        MarkingCollection = 19,
    }
}
