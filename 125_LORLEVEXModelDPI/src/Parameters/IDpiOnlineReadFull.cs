namespace LORLEVEX.Model.DPI.Parameters
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.BasicParameters;

	/// <summary>
	/// Defines the value object for DPI parameters online read full value.
	/// </summary>
	public interface IDpiOnlineReadFull : IDpiBasicOnlineReadFull, IChangingData<DpiOnlineFull>
	{
		/// <summary>
		/// Gets device parameter this object belongs to.
		/// </summary>
		IDpiParameterItem ParameterItem { get; }
	}
}
