using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace ZalmeNex
{	
	/// <summary>
	/// Declarations of the native communication library entry points. Most calls return an int
	/// status and report their result later through the CallBack delegate, tagged with the MsgID
	/// passed in, so one delegate can tell several outstanding requests apart.
	/// </summary>
	public class LibWrap
	{
#region Win32 API DLL Imports
        /// <summary>
        /// Used for elapsed-time checks; the value is in milliseconds and wraps to negative after
        /// about 24.8 days of uptime because it is returned as a signed int, so compare differences
        /// rather than absolute values.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
		public static extern int GetTickCount();
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadPeers")]
		public static extern int ReadPeers( out int peers );
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadAcitiveVirtial")]
		public static extern int ReadAcitiveVirtial( out int ActiveVirtuals );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetParmDataArraySize")]
		public static extern int GetParmDataArraySize(int port);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetSIParmDataArraySize")]
		public static extern int GetSIParmDataArraySize(int port);
		//______________________________________________________________________
		// User Message
		[DllImport("CComm",
			 EntryPoint="ReadUserText")]
		public static extern int ReadUserText(int port, int MsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadStatusText")]
		public static extern int ReadStatusText(int port, int MsgID, CallBack x);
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
		[DllImport("CComm",
			 EntryPoint="SendGenericExt")]
		public static extern int SendGenericExt(int nPortValue,
												bool bPortIsVirtual,
											    int nService,
											    int nClass,
											    int nInstance,
											    int nAttribute,
											    byte[] sendDataArray,
											    int nSendDataSize,
											    int nMsgID,
											    CallBack x);	
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ResetDevice")]
		public static extern int ResetDevice(int port, int nMsgID, CallBack x);
		//______________________________________________________________________
		// GetParameterLinkValue
		[DllImport("CComm",
			 EntryPoint="GetParameterLinkValue")]
		public static extern int GetParameterLinkValue(int port,int nParameterNumber, int MsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadEnumValue")]
		public static extern int ReadEnumValue(int port, int nParameterNumber, int nParameterValue, int MsgID, CallBack x);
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
		[DllImport("CComm",
			 EntryPoint="SetControlState")]
		public static extern int SetControlState(int port,int nApplicationTimeOutValue, int MsgID, CallBack x);
		//______________________________________________________________________
		// SetLogicCommandAndReference
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="SetLogicCommandAndReference")]
		public static extern int SetLogicCommandAndReference(int port,int nLogicCommandValue,int nReferenceValue,int RefParmType, int MsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="GetLogicStatusAndFeedBack")]
		public static extern int GetLogicStatusAndFeedBack(int port,  int MsgID, CallBack x);
		//______________________________________________________________________
		// ClearFault
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ClearDeviceFaultOrEvent")]
		public static extern int ClearDeviceFaultOrEvent(int port, int MsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ClearDeviceFaultOrEventQueue")]
		public static extern int ClearDeviceFaultOrEventQueue(int port, int MsgID, CallBack x);
		//______________________________________________________________________
		// SetParameterValue
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="SetParameterValue")]
		public static extern int SetParameterValue(int port,int nParameterNumber,int nParameterValue,int nParameterSize,int DataType, int MsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="SetParameterValueExt")]
		public static extern int SetParameterValueExt(int port,int nParameterNumber, bool bVirtual, bool bDiagnostic, int nParameterValue, int nParameterSize, int DataType, int MsgID, CallBack x);
		//______________________________________________________________________
		// ReadParameterFull
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadParameterFull")]
		public static extern int ReadParameterFull(int port,int nParameterNumber, int MsgID, CallBack x);
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadParameterFullExt")]
		public static extern int ReadParameterFullExt(int port,bool bVirtual, bool bDiagnostic, int nParameterNumber, int MsgID, CallBack x);
		//______________________________________________________________________
		// SetParameterLinkValue
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="SetParameterLinkValue")]
		public static extern int SetParameterLinkValue(int port,int nParameterNumber,int nSinkValue, int MsgID, CallBack x);
		//______________________________________________________________________
		// ReadParamEnums
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadParamEnums")]
		public static extern int ReadParamEnums(int port, int nParameterNumber, int MsgID,CallBack x);
		//______________________________________________________________________
		// Device user text
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="SetDeviceUserText")]
		public static extern int SetDeviceUserText(int port, [MarshalAs(UnmanagedType.LPStr)] String s, int MsgID,CallBack x);
		//______________________________________________________________________
		// ReadDPIRefFbkInfo
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="ReadDPIRefFbkInfo")]
		public static extern int ReadDPIRefFbkInfo(int port, int MsgID,CallBack x);
		//______________________________________________________________________
		// GetLogicCommandAndReference
		//______________________________________________________________________
		[DllImport("CComm",
			 EntryPoint="GetLogicCommandAndReference")]
		public static extern int GetLogicCommandAndReference(int port,  int nMsgID, CallBack x);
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
        [DllImport("CComm",                         
			 EntryPoint="ReadConfigText", CharSet = CharSet.Auto)]
		public static extern IntPtr ReadConfigText( int port);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="ReadFamilyText", CharSet=CharSet.Auto)]
		public static extern IntPtr ReadFamilyText( int port );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="ReadBrandCode")]
		public static extern int ReadBrandCode( int port, out int nBrandCode);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="ReadFamilyCode")]
		public static extern int ReadFamilyCode( int port, out int nFamilyCode );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="ReadConfigCode")]
		public static extern int ReadConfigCode( int port, out int nConfigCode );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="ReadCustomCode")]
		public static extern int ReadCustomCode( int port, out int nCustomCode );
		//______________________________________________________________________
		[DllImport("CComm", 
			EntryPoint="GetCustomRev")]
		public static extern int GetCustomRev( int nPortValue, out int nCustomRev );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetProductSeries")]
		public static extern int GetProductSeries( int nPortValue, out int nSeries );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="IsLocalPort")]
		public static extern bool IsLocalPort( int nPortNumber );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetProductRev")]
		public static extern int GetProductRev( int port, out int nMajorRev, out int nMinorRev );
		//______________________________________________________________________
		[DllImport("CComm",         EntryPoint="GetProductRevText",        CharSet=CharSet.Auto)]
		public static extern IntPtr GetProductRevText( int port,out int ret );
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
		[DllImport("CComm",         EntryPoint="ConvertInternalToEngineering",              CharSet=CharSet.Auto)]
		public static extern IntPtr ConvertInternalToEngineering(int nParameterValue, int MaxVal, int nMult, 
				   int nBase, int nDiv, int nOffset, int nDescriptor,
				   int DecPts, int nDataType, out int ret);
		//______________________________________________________________________
		[DllImport("CComm",         EntryPoint="ConvertInternalToEngineeringExt",              CharSet=CharSet.Auto)]
		public static extern IntPtr ConvertInternalToEngineeringExt(int nParameterValue, int MaxVal, int nMult, 
								  int nBase, int nDiv, int nOffset, int nDescriptor,
								  int DecPts, int nDataType, int FloatingPointMaxDecimals, out int ret);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="ConvertParameterEngineerValueStringToInternal")]
		public static extern void ConvertParameterEngineerValueStringToInternal(double val, int nParamType, int nMult, int nBase, int nDiv, int nOffset,
													int nDecPts, out int ret);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="IsMultiDriveMode")]
		public static extern int IsMultiDriveMode(out bool bIsMultiDriveMode);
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
		[DllImport("CComm",				 
			EntryPoint="PortIsDualPort")]
		public static extern int PortIsDualPort( int nPortNumber, out bool bIsDualPort );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="PortIsVirtualPort")]
		public static extern int PortIsVirtualPort( int nPortNumber, out bool bIsVirtualPort );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="DoesUnicodeSupport")]
		public static extern bool DoesUnicodeSupport( int nPortNumber );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="DeviceSupportsRatingCode")]
		public static extern int DeviceSupportsRatingCode( int nPortNumber, out bool bSupportsRatingCode );
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="GetDeviceRatingCode")]
		public static extern int GetDeviceRatingCode( int nPortNumber, out int nRatingCode );
		//______________________________________________________________________
		[DllImport("CComm",         EntryPoint="ReadDeviceRatingText",              CharSet=CharSet.Auto)]
		public static extern IntPtr ReadDeviceRatingText(int nPortNumber);
		//______________________________________________________________________
		[DllImport("CComm",                         
			 EntryPoint="IsSIConnection")]
		public static extern int IsSIConnection(out bool bIsDSI);
#endregion
		//______________________________________________________________________
		public LibWrap() { }
	}
}
