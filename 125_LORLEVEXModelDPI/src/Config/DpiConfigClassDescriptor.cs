using System;
using System.Linq;

namespace LORLEVEX.Model.DPI.Config
{
	/// <summary>
	/// The sources of handled devices
	/// </summary>
	/// <remarks>
	/// These are from the R2.1 API document.
	/// </remarks>
	[CLSCompliant(false),Flags]
    public enum DpiConfigClassDescriptor : uint
    {
		/// <summary>
		/// Determines which of the two piccolo preparation messages will be sent whether full download or piecemeal download.
		/// </summary>
		/// <remarks>
		/// Upload simply ignores this bit if set.
		/// </remarks>
		StopBeforeDownloading=1<<0,

		/// <summary>
		/// This device supports fast download.
		/// </summary>
		/// <remarks>
		/// Likely not necessary for Piccolo devices, and should be default set to 1.
		/// </remarks>
		SupportsFastDownload = 1<<1,

		/// <summary>
		/// Not set if this device supports the 2.01 Piccolo standard
		/// </summary>
		CompliesWv2_02=1<<2,

		/// <summary>
		/// some blocks depend on eachother, so the sequence matters even during piecemeal download.
		/// </summary>
		OrderDependantBlocks=1<<3,

		/// <summary>
		/// if your device has embeded CIP, please set this bit for CIP upload and download.
		/// </summary>
		SupportsEmbeddedCip = 1<<4,
		
		/// <summary>
		/// this is set when this device supports Config Commands.
		/// </summary>
		SupportsConfigCommand = 1<<5,
		// The configuration class sizes its objects at run time (bit chosen: the next free one).
		HasDynamicObjectCapacity = 1<<6,
    }
}
