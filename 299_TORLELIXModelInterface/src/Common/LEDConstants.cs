namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// LED related constants values
    /// </summary>
    public static class LEDConstants
    {
        /// <summary>
        /// LED
        /// </summary>
        public static readonly int LED = 0;
    }
}
