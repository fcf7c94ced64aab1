using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
	/// <summary>
	/// This Manages All Control IO for an DPI device with Networks A - D
	/// </summary>
	[ComVisible(true), Guid("AA2133BD-81CD-479F-B7FB-5E7DE17D588E")]
	[CLSCompliant(false)]
	public interface IDpiCommIoDLEnableClass : IDpiCommIoClass
	{
		/// <summary>
		/// gets the value that controls this class' Config values 
		/// </summary>
		IDpiAbcdNetworkEnableValue ControllerIoConfig { get; }
		/// <summary>
		/// the value that controls this class' Actual values.
		/// </summary>
		IDpiAbcdNetworkEnableValue ControllerIoActual { get; }
    }
}
