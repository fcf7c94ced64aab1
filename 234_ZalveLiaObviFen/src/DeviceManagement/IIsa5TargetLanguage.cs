namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;

	/// <summary>
	/// Defines the language object.
	/// </summary>
	/// <remarks>
	/// It is a <see cref="IAcfSymbolicElement"/> with a documentation block.
	/// </remarks>
	public interface IIsa5TargetLanguage : IAcfSymbolicElement
	{
		/// <summary>
		/// Gets the language of the language.
		/// </summary>
		Isa5Language Language
		{
			// Only a getter is declared, so the language identity is fixed and only its support
			// flag can change.
			get;
		}

		/// <summary>
		/// Gets or sets a value indicating if the language is supported.
		/// </summary>
		bool IsSupported
		{
			get;
			set;
		}
	}
}
