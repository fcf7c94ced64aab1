using System;
using System.Linq;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// This Is a list of configuration commands use for DPI devices.
	/// </summary>
	/// <remarks>
	/// Derived from the R2.1 API document.
	/// </remarks>
	[CLSCompliant(false), Flags]
	public enum DpiConfigCommands : byte
	{
		/// <summary>
		/// Clears the non-read-only bit in the command register of all storages.
		/// </summary>
		NOP = 0,
		/// <summary>
		/// Will Clear all Storage in Device prior to downloading. Necessary when there are gaps in file that could include older, invalid or unwanted data.
		/// </summary>
		DeleteAllStorage=1,
	}
}
