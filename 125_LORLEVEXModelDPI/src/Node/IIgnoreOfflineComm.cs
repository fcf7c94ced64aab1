namespace LORLEVEX.Model.DPI.Node
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Represents the object that allows to not to communicate to the node if it's too many faulted in a row.
	/// </summary>
	public interface IIgnoreOfflineComm : IWritableData<int>
	{
		/// <summary>
		/// Gets the manager of DPI Nodes.
		/// </summary>
		IDpiNode Manager { get; }
	}
}
