namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    /// <summary>
    /// Defines the IEC61131 defined word viewpoint.
    /// </summary>
    public interface IIsa5DefinedWordProperties
    {
        /// <summary>
        /// Gets or sets the defined word name.
        /// </summary>
        string Word
        {
            // Word is the defined name, and Equivalent holds the text that stands for it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the defined words equivalent.
        /// </summary>
        string Equivalent
        {
            // The equivalent is free text with no type checking at this level.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the defined words comment.
        /// </summary>
        string Comment
        {
            get;
            set;
        }
    }
}
