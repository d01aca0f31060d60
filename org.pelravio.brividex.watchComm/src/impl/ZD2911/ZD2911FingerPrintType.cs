/*
 * Finger slots 0 to 9; AllFinger is 1023, binary 1111111111, ten set low bits matching the ten
 * finger numbers.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911FingerPrintType
    {
        Finger0 = 0,
        Finger1 = 1,
        Finger2 = 2,
        Finger3 = 3,
        Finger4 = 4,
        Finger5 = 5,
        Finger6 = 6,
        Finger7 = 7,
        Finger8 = 8,
        Finger9 = 9,
        AllFinger = 1023,
    }
}
