namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Represents a property for sending a link commands.
	/// </summary>
	public interface IDpiLinkCommandValue : IWritableData<LinkCommand>
	{
		/// <summary>
		/// Gets the manager of DPI Parameters.
		/// </summary>
		IDpiParametersClass Manager { get; }
	}

	/// <summary>
	/// All of the allowed commands used with the LinkCommand property of Drive.
	/// </summary>
	/// <remarks>Changed to byte for serialization due to
	/// http://msdn.microsoft.com/en-us/library/system.runtime.serialization.enummemberattribute.value.aspx</remarks>
	[System.Flags]
	public enum LinkCommand : byte
	{
		/// <summary>
		/// The command to specify resetting the links to their default.
		/// </summary>
		ResetDefaultLinks = 0x01,
	}
}
