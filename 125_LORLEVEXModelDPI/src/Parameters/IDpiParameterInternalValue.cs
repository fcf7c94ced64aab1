using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Utilities;

	/// <summary>
	/// Defines the value object for standard DPI parameters internal value.
	/// </summary>
	public interface IDpiParameterInternalValue : IWritableData<DpiParameterData>, IDpiBasicParameterInternalValue
	{
		/// <summary>
		/// Gets device parameter this object belongs to.
		/// </summary>
		IDpiParameterItem ParameterItem { get; }

		/// <summary>
		/// Gets the manager of DPI Parameters.
		/// </summary>
		IDpiParametersClass Manager { get; }
	}
}
