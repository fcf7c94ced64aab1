namespace ZalveLia.Acf.Core.Graphical
{
    /// <summary>
    /// Contains graphical property names.
    /// </summary>
    /// <remarks>
    /// Prefer using properties name directly instead of theses static constants.
    /// These constants will be removed.
    /// </remarks>
    public static class AcfGraphicalPropertiesNames
    {
        /// <summary>
        /// Name of properties of Rectangle object.
        /// </summary>
        public const string Rect = "rect";

        /// <summary>
        /// Name of properties of Point object.
        /// </summary>
        public const string Point = "point";
    }
}
