namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Indica o tipo de olho utilizado na captura de uma biometria facial
    /// </summary>
    public enum EFingerPrintEye
    {
        /// <summary>
        /// Zero means neither eye and is the value of an unassigned field.
        /// </summary>
        Without = 0,

        LeftEye = 1,

        RightEye = 2,
    }
}
