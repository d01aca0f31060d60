namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Only member, value 0, so an unassigned field already selects it.
    /// </summary>
    public enum EFacialSensorFormatTemplateType
    {
        /// <summary>
        /// Tipo de formato de template da biometria facial da empresa visica (possui 400 Bytes)
        /// </summary>
        Visica = 0,
    }
}
