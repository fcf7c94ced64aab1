namespace ZalveLia.Workbench.DisplayNameMapper.Internal
{
	/// <summary>
	/// Gives the display name mapping of a name (a POU or I/O name), as exported to the component
	/// model (096's WbPouAdditionalInfo, 021's cross reference display names).
	/// </summary>
	public interface IWbDisplayNameMapper
	{
		/// <summary>
		/// The mapping of the name, or null when the name has none.
		/// </summary>
		IWbDisplayNameMapping GetDisplayNameMapping(string name);
	}
}
