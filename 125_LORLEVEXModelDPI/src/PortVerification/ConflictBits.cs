/*
 * Holds one reading of device conflict bits as five separate per-port flag sets, with Conflicts as
 * their union.
 */
using LORLEVEX.Model.DPI.PeripheralPorts;

namespace LORLEVEX.Model.DPI.PortVerification
{
	/// <summary>Actual DeviceConflictBits read data</summary>
	public class ConflictBits
	{
		public PortBitFlags Conflicts { get; private set; }
		public PortBitFlags Changed { get; private set; }
		public PortBitFlags Incompatible { get; private set; }
		public PortBitFlags Broken { get; private set; }
		public PortBitFlags Duplicate { get; private set; }
		public PortBitFlags NvsCorrupt { get; private set; }

		public ConflictBits(PortBitFlags changed, PortBitFlags incompatible, PortBitFlags broken, PortBitFlags duplicate,
							PortBitFlags nvsCorrupt)
		{
			// Conflicts is the bitwise OR of all five sets, so a port flagged only in Changed and
			// another only in Broken both show up in Conflicts.
			Conflicts = changed | incompatible | broken | duplicate | nvsCorrupt;
			Changed = changed;
			Incompatible = incompatible;
			Broken = broken;
			Duplicate = duplicate;
			NvsCorrupt = nvsCorrupt;
		}
	}
}
