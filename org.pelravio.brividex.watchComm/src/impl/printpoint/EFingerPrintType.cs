/*
 * Finger codes LeftMinimo 0 to LeftThumb 4, then the right hand 5 to 9 in the same order, so each
 * right code is the left one plus 5.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EFingerPrintType
    {
        LeftMinimo = 0,
        
        LeftRing = 1,
        
        MiddleLeft = 2,
        
        LeftIndicator = 3, 
        
        LeftThumb = 4,
        
        RightMinimo = 5,
        
        RightRing = 6,
        
        MiddleRight = 7,
        
        RightIndicator = 8,

        RightThumb = 9,
    }
}
