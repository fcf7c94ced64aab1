namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Contains all properties names in acf authoring.
    /// </summary>
    /// <remarks>
    /// Prefer using properties name directly instead of theses static constants.
    /// These constants will be removed.
    /// </remarks>
    public static class AcfAuthoringPropertiesNames
    {
        #region Property names

        /// <summary>
        /// The name of the IsReadOnly property.
        /// </summary>
        public const string IsReadOnly = "IsReadOnly";

        /// <summary>
        /// Constant for TextBufferCharIndex.
        /// </summary>
        public const string TextBufferCharIndex = "TextBufferCharIndex";

        /// <summary>
        /// Constant for TextBufferColumn.
        /// </summary>
        public const string TextBufferColumn = "TextBufferColumn";

        /// <summary>
        /// Constant for TextBufferLine.
        /// </summary>
        public const string TextBufferLine = "TextBufferLine";

        /// <summary>
        /// Moniker properties name.
        /// </summary>
        public const string Moniker = "moniker";

        /// <summary>
        /// FileInfo properties name.
        /// </summary>
        public const string FileInfo = "fileInfo";

        /// <summary>
        /// Provides access to the "documentation" properties that is available
        /// for some specific <see cref="IAcfElement"/>
        /// </summary>
        public const string Documentation = "documentation";

        #endregion
    }
}
