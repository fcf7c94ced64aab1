namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Represents a property for sending an NVS command.
	/// </summary>
	public interface IDpiNvsCommandValue : IWritableData<NVSWriteCommand>
	{
		/// <summary>
		/// Gets the manager of DPI Parameters.
		/// </summary>
		IDpiParametersClass Manager { get; }
	}
}
