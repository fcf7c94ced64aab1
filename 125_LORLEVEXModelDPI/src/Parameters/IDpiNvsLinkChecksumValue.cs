namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;

	/// <summary>
	/// Represents a property for getting the link checksum.
	/// </summary>
	public interface IDpiNvsLinkChecksumValue : IChangingData<ushort>, ITrendData
	{
		/// <summary>
		/// Gets the manager of DPI Parameters.
		/// </summary>
		IDpiParametersClass Manager { get; }
	}
}
