using System;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// this enum represents the descriptors embedded in the data.
	/// </summary>
	/// <remarks>
	/// From the R2.1 API document.
	/// </remarks>
	[CLSCompliant(false), Flags]
    public enum DpiConfigInstanceDescriptor : uint
    {
		/// <summary>
		/// Indicates this is a storage instance.
		/// </summary>
		StorageInstance = 1<<0,
    }
}
