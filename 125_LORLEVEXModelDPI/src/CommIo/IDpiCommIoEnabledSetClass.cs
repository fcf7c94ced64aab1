using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.CommIo;


namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// this tells if we can compare datalinks or parameters
	/// If is for a module that has dynamic I/O like host i/o, don't compare Datalinks.
	/// Use this interface and check for HostIoClass to determine if we can Compare the I/O
    /// </summary>
    [CLSCompliant(false), Guid("37B5A0A1-A399-46FF-9531-E0D16B783E9D")]
	internal interface IDpiCommIoEnabledSetClass :
        IDpiCommIoClass
    {
		/// <summary>
		/// Gets a sorted list of Datalinks filtered to only include to device.
		/// </summary>
		IEnumerable<IStdDriveDatalinkValue> EnabledToDeviceDatalinks { get; }
		/// <summary>
		/// Gets a sorted list of Datalinks filtered to only include to network.
		/// </summary>
		IEnumerable<IStdDriveDatalinkValue> EnabledToNetworkDatalinks { get; }
    }
}
