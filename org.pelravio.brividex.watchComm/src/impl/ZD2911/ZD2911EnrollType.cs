/*
 * Enrollment data kinds: Finger0 to Finger9 equal 0 to 9, then Password, Card and AllFinger are 10
 * to 12, and All jumps to 31.
 */
namespace org.pelravio.brividex.watchComm.impl.ZD2911
{
    public enum ZD2911EnrollType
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
        Password = 10,
        Card = 11,
        AllFinger = 12,
        All = 31,
    }
}
