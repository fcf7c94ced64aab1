using System;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// the configuration item interface
	/// </summary>
    [CLSCompliant(false), SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T")]
    public interface IDpiConfigItem
    {
		/// <summary>
		/// the manager of this configuration item
		/// </summary>
		IDpiConfigClass Manager { get; }
		/// <summary>
		/// the instance number of this configuration item
		/// </summary>
		UInt16 Instance { get; }
		/// <summary>
		/// the human readable name of this item
		/// </summary>
		String Name { get; }
		/// <summary>
		/// This item descriptor determines if this is a parameter instance or storage instance.
		/// </summary>
		DpiConfigInstanceDescriptor Descriptor { get; }
		/// <summary>
		/// This reads and writes configuration item data for device.
		/// </summary>
		IDpiConfigLoadValue ConfigLoad { get; }
    }
}
