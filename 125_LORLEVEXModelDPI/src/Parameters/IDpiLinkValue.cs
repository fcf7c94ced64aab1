namespace LORLEVEX.Model.DPI.Parameters
{
	using System.Collections.Generic;

	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.BasicParameters;
	using LORLEVEX.Model.StdDrive.Parameters;

	/// <summary>
	/// The interface for accessing link values through the parameter.
	/// </summary>
	/// <remarks>Actual type of the class is IDpiParameterInternalValue.</remarks>
	public interface IDpiLinkValue : IDpiBasicParameterItemValue, IWritableData<ushort>, ITrendData
	{
		/// <summary>
		/// Representing link. This object is guaranteed not to be null.
		/// </summary>
		IDpiParameterItem ParameterItem { get; }

		/// <summary>
		/// Retrieves the collection of all available parameter items that are considered to be part 
		/// of the collection of parameters for linkage.
		/// </summary>
		/// <returns>Enumerable collection of links that are considered for links.</returns>
		new ICollection<IStdDriveParameterItem> GetAllAvailableLinks();
	}
}
