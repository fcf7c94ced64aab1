namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf;

	/// <summary>
	/// Defines the custom field object.
	/// </summary>
	/// <remarks>
	/// It is a <see cref="IAcfSymbolicElement"/> with a documentation block.
	/// </remarks>
    public interface IIsa5TargetCustomField : IAcfSymbolicElement
    {
        /// <summary>
        /// Value of this custom field.
        /// </summary>
		/// <returns>Value of this custom field.</returns>
        new string Value
        {
            // The new modifier hides the inherited Value with a string property, so code holding
            // the base interface reads the base member, not this one.
            get;
            set;
        }
    }
}
