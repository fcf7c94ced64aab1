using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
	/// <summary>
	/// Defines the value object for DPI parameter item's minimum or maximum or default internal value.
	/// </summary>
	public interface IDpiParameterMMDInternalValue : IDpiParameterOnOffInternalInfo<DpiParameterData>
	{
		/// <summary>
		/// Gets or sets the value that was read from the device, so the minimum/maximum/default Datum
		/// would be returnet that value, instead of taking the one from the definition.
		/// </summary>
		Datum<DpiParameterData> OfflineRatingData { get; set; }

		/// <summary>
		/// Gets defaut value when the range is not online.
		/// </summary>
		Datum<DpiParameterData> OfflineDefault { get; }

		/// <summary>
		/// Gets the type of data this MMD is parameterized to.
		/// </summary>
		MMDVType MMDType { get; }

		/// <summary>
		/// Gets the manager of DPI Parameters.
		/// </summary>
		IDpiParametersClass Manager { get; }
	}

	/// <summary>
	/// Defines the value object for DPI parameter item's scaled min/max/default range.
	/// </summary>
	public interface IDpiParameterMMDScaledValue : IDpiBasicParameterOnOffInfo<DpiParameterData>
	{
		/// <summary>
		/// Gets device parameter this object belongs to.
		/// </summary>
		IDpiParameterItem ParameterItem { get; }

		/// <summary>
		/// Gets the type of data this MMD scaled range is parameterized to.
		/// </summary>
		MMDVType MMDType { get; }
	}
}
