namespace ZalveLia.Workbench.DisplayNameMappingSetProvider.Internal
{
	/// <summary>
	/// Exported when display name mapping sets are in use: with one, 096's WbPouAdditionalInfo takes
	/// a POU's display name from the mapping only, not from its block shape.
	/// </summary>
	public interface IWbDisplayNameMappingSetProvider
	{
	}
}
