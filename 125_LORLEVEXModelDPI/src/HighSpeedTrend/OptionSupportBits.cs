namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
	using System;

	/// <summary>
	/// Flag specifying option support for the feature.
	/// </summary>
	[Flags]
	public enum OptionSupportBits : ulong
	{
		/// <summary>
		/// No options are supported.
		/// </summary>
		None = 0L,

		/// <summary>
		/// If set, persistent trigger option is supported.
		/// </summary>
		PersistentTrigger = 0x01,
	}
}
