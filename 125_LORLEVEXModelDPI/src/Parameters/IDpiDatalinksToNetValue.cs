namespace LORLEVEX.Model.DPI.Parameters
{
	using System.Collections.ObjectModel;

	using LORLEVEX.Model.Core;

	/// <summary>
	/// Defines the value object for DPI parameters holding datalinks.
	/// </summary>
	public interface IDpiDatalinksToNetValue : IChangingData<ReadOnlyCollection<ushort>>
	{
		/// <summary>
		/// Gets the manager of DPI Parameters.
		/// </summary>
		IDpiParametersClass Manager { get; }
	}
}
