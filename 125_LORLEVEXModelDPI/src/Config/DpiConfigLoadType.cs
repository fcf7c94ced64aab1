using System;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// The source of data causing the DPI device to complete a load of the parameters and output structures in memory.
	/// </summary>
    [CLSCompliant(false)]
    public enum DpiConfigLoadType
    {
		/// <summary>
		/// used to inicate the enum is not set, should not encounter this data.
		/// </summary>
		Unknown =0,
		/// <summary>
		/// this indicated that the device data was loaded.
		/// </summary>
        RealData,
		/// <summary>
		/// this indicates that the virtual device loaded this module.
		/// </summary>
		VirtualData,
		/// <summary>
		/// this indicates that the dual port already loaded the memory structure.
		/// </summary>
		DualPort,
		/// <summary>
		/// this indicates that the node already has load the memory structure.
		/// </summary>
		NodeLoad
    }
}
