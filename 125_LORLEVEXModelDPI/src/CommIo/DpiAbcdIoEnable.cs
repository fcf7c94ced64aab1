using System;

namespace LORLEVEX.Model.DPI.CommIo
{
	/// <summary>
	/// The packed bits of each Host I/O Board's networkenable or networkactual, 1 means on, 0 means off.
	/// </summary>
	/// <remarks>
	/// These enum names can be translated to anything, as long as it uses these major descriptions.
	/// </remarks>
    [Flags]
    public enum DpiAbcdIoEnable
    {
		/// <summary>
		/// Command ref, Status, Feedback
		/// </summary>
		CmdRefStsFdbk = 0x1,
		/// <summary>
		/// Network data link A
		/// </summary>
		DatalinkA = 0x2,
		/// <summary>
		/// Network data link B
		/// </summary>
		DatalinkB =	0x4,
		/// <summary>
		/// Network data link C
		/// </summary>
		DatalinkC = 0x8,
		/// <summary>
		/// Network data link D
		/// </summary>
		DatalinkD = 0x10,
	}
}
