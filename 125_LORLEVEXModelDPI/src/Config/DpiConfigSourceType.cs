using System;

namespace LORLEVEX.Model.DPI.Config
{	
	/// <summary>
	/// enum values represent data sources.
	/// </summary>
	[CLSCompliant(false)]
	public enum DpiConfigSourceType : byte
	{
		/// <summary>
		/// will use original format to read or write, this equals 0.
		/// </summary>
		OriginalFormat = 0,
		/// <summary>
		/// will read or write the real device
		/// </summary>
		RealData,
		/// <summary>
		/// will read the virutal deivce
		/// </summary>
		VirtualData,
		/// <summary>
		/// will read the live node data
		/// </summary>
		NodeLoadData,
	}
}
