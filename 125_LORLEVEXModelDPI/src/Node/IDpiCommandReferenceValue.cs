using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Node
{
	/// <summary>
	/// Define the allowed command reference values to send 
	/// to the command reference parameter of the DPI node.
	/// </summary>
	public interface IDpiCommandReferenceValue : IWritableData<CommandReference>
	{
		/// <summary>
		/// Gets the manager of DPI Peripheral Ports Objects.
		/// </summary>
		IDpiNode Manager { get; }
	}
}
