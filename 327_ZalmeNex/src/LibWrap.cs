/*
 * Gives the rest of the program one static entry point for each communication-library call. Some
 * members are extern imports bound directly to the native CComm library (or kernel32). The rest
 * are expression-bodied forwarders to CCommStandIn.CComm that pass every argument through
 * unchanged. Where a CallBack is involved, a forwarder hands on a new lambda that relays the five
 * callback arguments to the caller's delegate, so the object passed on is not the caller's
 * delegate itself. Results come back as an int status, as out parameters, or as a raw IntPtr that
 * the caller must marshal. The class keeps no state, and its public constructor does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace ZalmeNex
{	
	/// <summary>
	/// Declarations of the native communication library entry points; the ones the device access
	/// calls go to its stand-in (stubs/CCommStandIn). Most calls return an int
	/// status and report their result later through the CallBack delegate, tagged with the MsgID
	/// passed in, so one delegate can tell several outstanding requests apart.
	/// </summary>
	public class LibWrap
	{
#region Win32 API DLL Imports
        /// <summary>
        /// Returns the Win32 count of milliseconds since the system started. Read as a signed int,
        /// it turns negative after about 24.9 days and wraps around after about 49.7 days. A
        /// difference between two readings taken with unchecked subtraction stays correct across
        /// that wrap. Because SetLastError is true, Marshal.GetLastWin32Error can be read after the
        /// call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
		public static extern int GetTickCount();
		//______________________________________________________________________
		public static int ReadPeers(out int peers)
			=> CCommStandIn.CComm.ReadPeers(out peers);
		//______________________________________________________________________
		public static int ReadAcitiveVirtial(out int ActiveVirtuals)
			=> CCommStandIn.CComm.ReadAcitiveVirtial(out ActiveVirtuals);
		//______________________________________________________________________
		public static int GetParmDataArraySize(int port)
			=> CCommStandIn.CComm.GetParmDataArraySize(port);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetSIParmDataArraySize")]
		public static extern int GetSIParmDataArraySize(int port);
		//______________________________________________________________________
		// User Message
		public static int ReadUserText(int port, int MsgID, CallBack x)
			=> CCommStandIn.CComm.ReadUserText(port, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		public static int ReadStatusText(int port, int MsgID, CallBack x)
			=> CCommStandIn.CComm.ReadStatusText(port, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="SendGeneric")]
		public static extern int SendGeneric(int nPortValue,
											 int nService,
											 int nClass,
											 int nInstance,
											 int nAttribute,
											 byte[] sendDataArray,
											 int nSendDataSize,
											 int nMsgID,
											 CallBack x);
		//______________________________________________________________________
		public static int SendGenericExt(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, byte[] sendDataArray, int nSendDataSize, int nMsgID, CallBack x)
			=> CCommStandIn.CComm.SendGenericExt(nPortValue, bPortIsVirtual, nService, nClass, nInstance, nAttribute, sendDataArray, nSendDataSize, nMsgID, (s, b, i, r, d) => x(s, b, i, r, d));	
		//______________________________________________________________________
		public static int ResetDevice(int port, int nMsgID, CallBack x)
			=> CCommStandIn.CComm.ResetDevice(port, nMsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// GetParameterLinkValue
		public static int GetParameterLinkValue(int port, int nParameterNumber, int MsgID, CallBack x)
			=> CCommStandIn.CComm.GetParameterLinkValue(port, nParameterNumber, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		public static int ReadEnumValue(int port, int nParameterNumber, int nParameterValue, int MsgID, CallBack x)
			=> CCommStandIn.CComm.ReadEnumValue(port, nParameterNumber, nParameterValue, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadDiagnosticEnumOffset")]
		public static extern int ReadDiagnosticEnumOffset(int port, bool bVirtual, int MsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadEnumValueExt")]
		public static extern int ReadEnumValueExt(int port, bool bVirtual, int nParameterNumber, int nOffset, int nParameterValue, int MsgID, CallBack x);
		//______________________________________________________________________
		// SetControlState
		public static int SetControlState(int port, int nApplicationTimeOutValue, int MsgID, CallBack x)
			=> CCommStandIn.CComm.SetControlState(port, nApplicationTimeOutValue, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// SetLogicCommandAndReference
		//______________________________________________________________________
		public static int SetLogicCommandAndReference(int port, int nLogicCommandValue, int nReferenceValue, int RefParmType, int MsgID, CallBack x)
			=> CCommStandIn.CComm.SetLogicCommandAndReference(port, nLogicCommandValue, nReferenceValue, RefParmType, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		public static int GetLogicStatusAndFeedBack(int port, int MsgID, CallBack x)
			=> CCommStandIn.CComm.GetLogicStatusAndFeedBack(port, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// ClearFault
		//______________________________________________________________________
		public static int ClearDeviceFaultOrEvent(int port, int MsgID, CallBack x)
			=> CCommStandIn.CComm.ClearDeviceFaultOrEvent(port, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		public static int ClearDeviceFaultOrEventQueue(int port, int MsgID, CallBack x)
			=> CCommStandIn.CComm.ClearDeviceFaultOrEventQueue(port, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// SetParameterValue
		//______________________________________________________________________
		public static int SetParameterValue(int port, int nParameterNumber, int nParameterValue, int nParameterSize, int DataType, int MsgID, CallBack x)
			=> CCommStandIn.CComm.SetParameterValue(port, nParameterNumber, nParameterValue, nParameterSize, DataType, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="SetParameterValueExt")]
		public static extern int SetParameterValueExt(int port,int nParameterNumber, bool bVirtual, bool bDiagnostic, int nParameterValue, int nParameterSize, int DataType, int MsgID, CallBack x);
		//______________________________________________________________________
		// ReadParameterFull
		//______________________________________________________________________
		public static int ReadParameterFull(int port, int nParameterNumber, int MsgID, CallBack x)
			=> CCommStandIn.CComm.ReadParameterFull(port, nParameterNumber, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadParameterFullExt")]
		public static extern int ReadParameterFullExt(int port,bool bVirtual, bool bDiagnostic, int nParameterNumber, int MsgID, CallBack x);
		//______________________________________________________________________
		// SetParameterLinkValue
		//______________________________________________________________________
		public static int SetParameterLinkValue(int port, int nParameterNumber, int nSinkValue, int MsgID, CallBack x)
			=> CCommStandIn.CComm.SetParameterLinkValue(port, nParameterNumber, nSinkValue, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// ReadParamEnums
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadParamEnums")]
		public static extern int ReadParamEnums(int port, int nParameterNumber, int MsgID,CallBack x);
		//______________________________________________________________________
		// Device user text
		//______________________________________________________________________
		public static int SetDeviceUserText(int port, String s, int MsgID, CallBack x)
			=> CCommStandIn.CComm.SetDeviceUserText(port, s, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// ReadDPIRefFbkInfo
		//______________________________________________________________________
		public static int ReadDPIRefFbkInfo(int port, int MsgID,CallBack x)
			=> CCommStandIn.CComm.ReadDPIRefFbkInfo(port, MsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// GetLogicCommandAndReference
		//______________________________________________________________________
		public static int GetLogicCommandAndReference(int port, int nMsgID, CallBack x)
			=> CCommStandIn.CComm.GetLogicCommandAndReference(port, nMsgID, (s, b, i, r, d) => x(s, b, i, r, d));
		//______________________________________________________________________
		// ReadAnalogOutParmNum
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadAnalogOutParmNum")]
		public static extern int ReadAnalogOutParmNum(int port, int nMsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadCommonLogicStatusParmNum")]
		public static extern int ReadCommonLogicStatusParmNum(int port, int nMsgID, CallBack x);
		//______________________________________________________________________
        public static IntPtr ReadConfigText(int port)
        	=> CCommStandIn.CComm.ReadConfigText(port);
		//______________________________________________________________________
		public static IntPtr ReadFamilyText(int port)
			=> CCommStandIn.CComm.ReadFamilyText(port);
		//______________________________________________________________________
		public static int ReadBrandCode(int port, out int nBrandCode)
			=> CCommStandIn.CComm.ReadBrandCode(port, out nBrandCode);
		//______________________________________________________________________
		public static int ReadFamilyCode(int port, out int nFamilyCode)
			=> CCommStandIn.CComm.ReadFamilyCode(port, out nFamilyCode);
		//______________________________________________________________________
		public static int ReadConfigCode(int port, out int nConfigCode)
			=> CCommStandIn.CComm.ReadConfigCode(port, out nConfigCode);
		//______________________________________________________________________
		public static int ReadCustomCode(int port, out int nCustomCode)
			=> CCommStandIn.CComm.ReadCustomCode(port, out nCustomCode);
		//______________________________________________________________________
		public static int GetCustomRev(int nPortValue, out int nCustomRev)
			=> CCommStandIn.CComm.GetCustomRev(nPortValue, out nCustomRev);
		//______________________________________________________________________
		public static int GetProductSeries(int nPortValue, out int nSeries)
			=> CCommStandIn.CComm.GetProductSeries(nPortValue, out nSeries);
		//______________________________________________________________________
		public static bool IsLocalPort(int nPortNumber)
			=> CCommStandIn.CComm.IsLocalPort(nPortNumber);
		//______________________________________________________________________
		public static int GetProductRev(int port, out int nMajorRev, out int nMinorRev)
			=> CCommStandIn.CComm.GetProductRev(port, out nMajorRev, out nMinorRev);
		//______________________________________________________________________
		public static IntPtr GetProductRevText(int port, out int ret)
			=> CCommStandIn.CComm.GetProductRevText(port, out ret);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetDeviceType")]
		public static extern int GetDeviceType(int port, out int nDeviceType );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="IsGX2")]
		public static extern int IsGX2(int port);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="IsRS1")]
		public static extern int IsRS1(int port);
		//______________________________________________________________________
		public static IntPtr ConvertInternalToEngineering(int nParameterValue, int MaxVal, int nMult, int nBase, int nDiv, int nOffset, int nDescriptor, int DecPts, int nDataType, out int ret)
			=> CCommStandIn.CComm.ConvertInternalToEngineering(nParameterValue, MaxVal, nMult, nBase, nDiv, nOffset, nDescriptor, DecPts, nDataType, out ret);
		//______________________________________________________________________
		[DllImport("CComm",         EntryPoint="ConvertInternalToEngineeringExt",              CharSet=CharSet.Auto)]
		public static extern IntPtr ConvertInternalToEngineeringExt(int nParameterValue, int MaxVal, int nMult, 
								  int nBase, int nDiv, int nOffset, int nDescriptor,
								  int DecPts, int nDataType, int FloatingPointMaxDecimals, out int ret);
		//______________________________________________________________________
		public static void ConvertParameterEngineerValueStringToInternal(double val, int nParamType, int nMult, int nBase, int nDiv, int nOffset, int nDecPts, out int ret)
			=> CCommStandIn.CComm.ConvertParameterEngineerValueStringToInternal(val, nParamType, nMult, nBase, nDiv, nOffset, nDecPts, out ret);
		//______________________________________________________________________
		public static int IsMultiDriveMode(out bool bIsMultiDriveMode)
			=> CCommStandIn.CComm.IsMultiDriveMode(out bIsMultiDriveMode);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="IsDSI")]
		public static extern int IsDSI(out bool bIsDSI);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="DeviceLinksSupported")]
		public static extern bool DeviceLinksSupported( int nPortNumber ); 
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="Reconnect")]
		public static extern void Reconnect();
		//______________________________________________________________________
		public static int PortIsDualPort(int nPortNumber, out bool bIsDualPort)
			=> CCommStandIn.CComm.PortIsDualPort(nPortNumber, out bIsDualPort);
		//______________________________________________________________________
		public static int PortIsVirtualPort(int nPortNumber, out bool bIsVirtualPort)
			=> CCommStandIn.CComm.PortIsVirtualPort(nPortNumber, out bIsVirtualPort);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="DoesUnicodeSupport")]
		public static extern bool DoesUnicodeSupport( int nPortNumber );
		//______________________________________________________________________
		public static int DeviceSupportsRatingCode(int nPortNumber, out bool bSupportsRatingCode)
			=> CCommStandIn.CComm.DeviceSupportsRatingCode(nPortNumber, out bSupportsRatingCode);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetDeviceRatingCode")]
		public static extern int GetDeviceRatingCode( int nPortNumber, out int nRatingCode );
		//______________________________________________________________________
		[DllImport("CComm",         EntryPoint="ReadDeviceRatingText",              CharSet=CharSet.Auto)]
		public static extern IntPtr ReadDeviceRatingText(int nPortNumber);
		//______________________________________________________________________
		public static int IsSIConnection(out bool bIsDSI)
			=> CCommStandIn.CComm.IsSIConnection(out bIsDSI);
#endregion
		//______________________________________________________________________
		public LibWrap() { }
	}
}
