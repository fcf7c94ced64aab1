namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.BasicParameters;
	using LORLEVEX.Utilities;

	/// <summary>
	/// Defines the value object for DPI parameter item's internal value, that has On/Off and active and offline values.
	/// </summary>
	public interface IDpiParameterOnOffInternalInfo<TData> : IDpiBasicParameterOnOffInfo<TData>
	{
		/// <summary>
		/// Gets the offline data of the parameter.
		/// </summary>
		Datum<TData> OfflineData { get; }

		/// <summary>
		/// Gets or sets the value that represents the offline data for the active.
		/// </summary>
		Datum<TData> OfflineActiveData { get; set; }

		/// <summary>
		/// Gets the instance of the parameter that is used for comparison,
		/// is different for Comparison, Function Block and Bit/Link Text type.
		/// </summary>
		ushort RefParameterInstance { get; }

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
