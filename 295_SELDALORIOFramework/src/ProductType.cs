namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Module product type.
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// General module
        /// </summary>
        GeneralModule = 0,

        /// <summary>
        /// Digital module
        /// </summary>
        DigitalModule = 7,

        /// <summary>
        /// Specialty module
        /// </summary>
        SpecialtyModule = 8,

        /// <summary>
        /// Analog module
        /// </summary>
        AnalogModule = 10,

        /// <summary>
        /// Communication module
        /// </summary>
        CommunicateModule = 12,

        /// <summary>
        /// Power supply
        /// </summary>
        PowerSupply = 161
    }
}
