namespace ZalveLia.ObviFen.DeviceManagement
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Iec61131;

	/// <summary>
	/// Defines the target user system variable object.
	/// </summary>
	/// <remarks>It is a named and typed object with a documentation block.</remarks>
    public interface IIsa5TargetUserSystemVariable : IAcfSymbolicElement, IAcfTypedElement, IAcfInitializedData
	{
        /// <summary>
        /// Gets or sets a value indicating if the data is a read-only data.
        /// </summary>
        bool ReadOnly
		{
            get;
            set;
		}

		/// <summary>
		/// Gets or sets the maximum length of the text variable of the variable.
		/// </summary>
		/// <returns>Maximum length of the text variable of the variable.</returns>
		int StringSize
		{
			// This size applies only to text-typed variables.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the target relative address of the variable.
		/// </summary>
		/// <returns>Target relative address of the variable.</returns>
		int VA
		{
			// The address is relative to the target's virtual memory and is an int, unlike the
			// long offsets on IIsa5Target.
			get;
			set;
		}

        /// <summary>
        /// Gets or sets the container (target) of this variable.
        /// </summary>
        IIsa5Target Target
        {
            // This must point to the target whose UserSystemVariables collection contains this
            // variable.
            get;
            set;
        }
	}
}
