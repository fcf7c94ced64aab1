namespace LORLEVEX.Model.StdDrive
{
    /// <summary>
    /// The values of the ParType attribute that a saved parameter carries. A parameter without the
    /// attribute is a normal one.
    /// </summary>
    public static class StandardParameterTypes
    {
        /// <summary>
        /// A plain parameter, whose value is a number.
        /// </summary>
        public const string Normal = "Normal";
    }
}
