namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.BasicParameters;

	/// <summary>
	/// Defines the drive's parameter scaled value.
	/// </summary>
	public interface IDpiParameterScaledValue : IDpiBasicParameterScaledValue, IWritableData<DpiParameterData>
	{
		/// <summary>
		/// Gets device parameter this object belongs to.
		/// </summary>
		IDpiParameterItem ParameterItem { get; }
	}
}
