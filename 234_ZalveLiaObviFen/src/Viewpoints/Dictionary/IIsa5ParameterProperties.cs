namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    using ZalveLia.Acf.Control;

    /// <summary>
    /// Defines the IEC61131 parameter viewpoint.
    /// </summary>
    public interface IIsa5ParameterProperties
    {
	    /// <summary>
        /// Gets or sets the short name of the parameter.
		/// </summary>
		string ShortName
		{
			// The short name is separate from the element's full name and is the one shown in
			// compact views.
			get;
			set;
		}
	
        /// <summary>
        /// Gets the direction.
        /// <para>
        /// Error if not applicable.
        /// </para>
        /// Value can be one of the following:
        /// <para>AcfVariableKind.FORMAL_INPUT_VARIABLE</para>
        /// <para>AcfVariableKind.FORMAL_OUTPUT_VARIABLE</para>
        /// <para>AcfVariableKind.FORMAL_INPUT_OUTPUT_VARIABLE</para>
        /// <para>AcfVariableKind.FORMAL_EXTERNAL_VARIABLE</para>
        /// </summary>
        AcfVariableKind Direction
        {
            // Only the four formal kinds in the summary are valid; using this on an element where
            // direction does not apply is an error.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the string size.
        /// </summary>
        string StringSize
        {
            // The string size is held as text here, matching the other dictionary viewpoints.
            get;
            set;
        }
    }
}
