namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EFacialSensorType
    {
        /// <summary>
        /// None is 255, so an unassigned field (0) reads as sensor type 0, not None.
        /// </summary>
        None = 255,

        /// <summary>
        /// Tipo de sensor facial da empresa visica
        /// </summary>
        Visica = 0,
    }
}
