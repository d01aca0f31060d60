/*
 * Backup number codes where FP_n equals n for 0 to 9, so a finger index casts directly, while 10
 * to 13 name other data.
 */
namespace org.pelravio.brividex.watchComm.impl.NU1100
{
    public enum BackupNumberTypeEnum
    {
        FP_0 = 0,
        FP_1 = 1,
        FP_2 = 2,
        FP_3 = 3,
        FP_4 = 4,
        FP_5 = 5,
        FP_6 = 6,
        FP_7 = 7,
        FP_8 = 8,
        FP_9 = 9,
        PASSWORD_DATA = 10,
        CARD_DATA = 11,
        ALL_FP_PASSWORD_CARD = 12,
        ALL_FP_ONLY = 13,
    }
}
