using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Diagnostics;
using DALMELIO.DrvAPI;

namespace ZenmeTro
{
	#region DeviceAccess class definition

	/// <summary>
	/// Every operation returns 5 until a derived driver overrides it; the two support-bit overloads
	/// that take a virtual flag are abstract and must be implemented.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public abstract class DeviceAccess : Attribute, IRADeviceAccess, IDisposable, IRADeviceObject, IRADeviceDataAcquisition, ICloneable
	{
		#region Constructors

		protected DeviceAccess()
		{
		}

		protected DeviceAccess(eClientApp New_eClientApp)
		{
			m_eClientApp = New_eClientApp;
		}

		#endregion

		#region IDisposable implementation

		private bool m_bIsDisposed = false;

		/// <summary>
		/// Performs resource de-allocation when an instance of this class disposes.
		/// </summary>
		public void Dispose()
		{
			// Dispose runs at most once; the flag is set before Dispose(true) so a re-entrant call
			// returns early.
			if (m_bIsDisposed) return;

			m_bIsDisposed = true;
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer for the <see cref="DeviceAccess"/> class.
		/// </summary>
		~DeviceAccess()
		{
			// The finalizer passes false, so overrides must not touch other managed objects on
			// that path.
			m_bIsDisposed = true;
			Dispose(false);
		}

		/// <summary>
		/// Override this method to perform resource
		/// de-allocation when an instance of this class disposes.
		/// </summary>
		/// <param name="disposing">
		/// Pass true if disposing; otherwise pass false.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
		public bool IsDisposed
		{
			[DebuggerStepThrough]
			get { return m_bIsDisposed; }
		}

		#endregion

		#region Original IRADeviceAccess implementation

		/// <summary>
		/// en: Method: GetParameterValue()
		///     Description: Returns the Internal Value of a Parameter.
		///     
		///     Parameters: nPortValue = Port to access.
		///                 nParameterNumber = Parameter Number to access.
		///                 nParameterValue (ref) = Parameter Value variable to update.
		///     
		///     Returns: Success/Error Code.
		///     
		///     Notes:
		///         This function Gets the current Internal Value
		///         of the requested Parameter.
		///         This value updates the nParameterValue pass-by-reference
		///         parameter.
		/// </summary>
		public virtual int GetParameterValue(int nPortValue, int nParameterNumber, out int nParameterValue)
		{
			nParameterValue = 0;
			return 5;
		}

		/// <summary>
		/// en: <p><b>Method:</b> SetParameterValue()<br/>
		///     <p><b>Description:</b> Sets the Internal Value of a Parameter.</p>
		///     <p><b>Returns:</b> Success/Error Code.</p>
		///     <p><b>Parameters:</b>nPortValue = Port to access.<br/>
		///     nParameterNumber = Parameter Number to set.<br/>
		///     nParameterValue = Parameter Value to set.</p>
		///     <p><b>Notes:</b>This function Sets the current Internal Value of the requested Parameter.</p>
		/// </summary>
		public virtual int SetParameterValue(int nPortValue, int nParameterNumber, int nParameterValue)
		{
			return 5;
		}

		/// <summary>
		/// en: <p><b>Method:</b> GetParameterEngineerValueString()<p>
		///     <p><b>Description:</b> Retrieves the User-friendly String of a given Parameter.</p>
		///     <p><b>Returns:</b> Success/Error Code.</p>
		///     <p><b>Parameters:</b> nPortValue = Port to access.<br/>
		///     nParameterNumber = Parameter Number to get.<br/>
		///     strParameterEngineerValue = Parameter Engineer Value (ref) string to update.</p>
		///     <p><b>Notes:</b> This function Gets the current Engineer Value (User-friendly representation)
		///     (i.e. has units, abbreviated words, exponents, formulas, etc.) of the requested Parameter.</p>
		/// </summary>
		public virtual int GetParameterEngineerValueString(int nPortValue, int nParameterNumber, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = null;
			return 5;
		}

		/// <summary>
		/// Sets the user-friendly string of a given parameter.
		/// </summary>
		public virtual int SetParameterEngineerValueString(int nPortValue, int nParameterNumber,
			string strParameterEngineerValue)
		{
			return 5;
		}

		/// <summary>
		/// Gets the current engineer's representation (string)
		/// of a specific parameter by its internal value.
		/// </summary>
		public virtual int ConvertParameterInternalValueToEngineer(
			int nPortValue, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = null;
			return 5;
		}

		/// <summary>
		/// Get internal (binary) value from Engineer's (user) representation,
		/// for ratios and indirect selects.
		/// Use SetParameterEngineerValueString() for all other types.
		/// </summary>
		public virtual int ConvertParameterEngineerValueStringToInternal(
			int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue)
		{
			nParameterValue = 0;
			return 5;
		}

		/// <summary>
		/// Method: GetParameterLinkValue()
		/// Description: Returns the Link Value of a Parameter.
		///     
		/// Parameters: nPortValue = Port to access.
		///             nParameterNumber = Parameter Number to access.
		///             nLinkValue (ref) = Link Value variable to update.
		///     
		/// Returns: Success/Error Code.
		///     
		/// Notes: This function Gets the current Link Value of the requested Parameter.
		/// This value updates the nLinkValue pass-by-reference parameter.
		/// </summary>
		public virtual int GetParameterLinkValue(int nPortValue, int nParameterNumber, out int nLinkValue)
		{
			nLinkValue = 0;
			return 5;
		}

		/// <summary>
		/// Method: SetParameterLinkValue()
		/// Description: Sets the Link Value of a Parameter.
		///     
		/// Parameters: nPortValue = Port to access.
		///             nParameterNumber = Parameter Number to set.
		///             nSinkValue = Parameter Link Value to set.
		///     
		/// Returns: Success/Error Code.
		///     
		/// Notes: This function Sets the current Links Value of the requested Parameter.
		/// </summary>
		public virtual int SetParameterLinkValue(int nPortValue, int nParameterNumber, int nSinkValue)
		{
			return 5;
		}

		/// <summary>
		/// Resets the Device present in the given port.
		/// </summary>
		public virtual int ResetDevice(int nPortValue)
		{
			return 5;
		}

		/// <summary>
		/// Clears the Device present in the given port from any faults or events.
		/// </summary>
		public virtual int ClearDeviceFaultOrEvent(int nPortValue)
		{
			return 5;
		}

		/// <summary>
		/// Clears the fault or event queue of the Device present in the given port.
		/// </summary>
		public virtual int ClearDeviceFaultOrEventQueue(int nPortValue)
		{
			return 5;
		}

		/// <summary>
		/// Gets the device user text for the device in the given port.
		/// </summary>
		public virtual int GetDeviceUserText(int nPortValue, out string strDeviceUserText)
		{
			strDeviceUserText = null;
			return 5;
		}

		/// <summary>
		/// Method: GetFullParameterDescription()
		/// Description: Gets the full information on a parameter.
		///     
		/// Parameters: nPortValue = Port to access.
		///             nParameterNumber = Parameter Number to get.
		///             structFullParameter = The structure to hold the parameter's full description.
		///     
		/// Returns: Success/Error Code.
		///     
		/// Notes: This function Gets the current full description of the requested
		///     Parameter.
		/// This value updates the structFullParameter pass-by-reference
		/// parameter.
		/// </summary>
		public virtual int GetFullParameterDescription(int nPortValue, int nParameterNumber, out structFullParameterInfo structFullParameter)
		{
			structFullParameter = new structFullParameterInfo();
			return 5;
		}

		/// <summary>
		/// This function Sets the current state for a given device.
		/// </summary>
		public virtual int SetControlState(int nApplicationTimeOutValue)
		{
			return 5;
		}

		/// <summary>
		/// This function Sets the current Logic Command/Reference Values for a given device.
		/// </summary>
		public virtual int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
		{
			return 5;
		}

		/// <summary>
		/// This function gets the current Logic Status/Feed Back Values for a given device.
		/// </summary>
		public virtual int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
		{
			nLogicStatusValue = 0;
			nFeedBackValue = 0;
			return 5;
		}

		/// <summary>
		/// This function gets the current Logic Status/Feed Back Values for a given device.
		/// </summary>
		public virtual int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue)
		{
			nLogicStatusValue = 0;
			nFeedBackValue = 0;
			return 5;
		}

		/// <summary>
		/// This function gets the current Logic Status/Feed Back Values for a given device as a floating point value.
		/// </summary>
		public virtual int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out float fFeedBackValue)
		{
			nLogicStatusValue = 0;
			fFeedBackValue = 0;
			return 5;
		}

		/// <summary>
		/// This function gets the current Logic Status/Feed Back Values for a given device as a floating point value.
		/// </summary>
		public virtual int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue)
		{
			nLogicStatusValue = 0;
			fFeedBackValue = 0;
			return 5;
		}

		/// <summary>
		/// This function gets the reference or feedback information.
		/// </summary>
		public virtual int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
		{
			structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo();
			return 5;
		}

		/// <summary>
		/// This function gets the reference or feedback information.
		/// </summary>
		public virtual int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo, bool bForceRefreshRefFdbkInfo)
		{
			structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo();
			return 5;
		}

		/// <summary>
		/// This function Sends a generic command to a device in port <paramref name="nPortValue"/>.  The information
		/// related to the message, can be provided or hand over in full through this method using
		/// the pass-by-reference parameters. This calls returns the response of the message as well if
		/// the service generates a response.
		/// </summary>
		public virtual int SendGeneric(
			int nPortValue, int nService, int nClass, int nInstance, int nAttribute,
			ref byte[] DataArray, ref int nDataSize)
		{
			return 5;
		}

		/// <summary>
		/// This function returns an array containing the Port Numbers that have functional objects
		/// in use.
		/// </summary>
		public virtual int GetPortsInUse(out int[] ArrayPorts)
		{
			ArrayPorts = null;
			return 5;
		}

		/// <summary>
		/// This function gets the port device information.
		/// </summary>
		public virtual int GetPortDeviceInfo(int nPortValue,
			out int nVendorCode,
			out int nFamilyCode,
			out int nConfigurationCode,
			out bool bCurrentNodeConnection,
			out string strFamilyText,
			out string strConfigurationText)
		{
			nVendorCode = nFamilyCode = nConfigurationCode = 0;
			bCurrentNodeConnection = false;
			strFamilyText = strConfigurationText = null;
			return 5;
		}

		/// <summary>
		/// en: This function gets the initialization port value.
		///     
		///     Parameters:
		///         InitializePortValue = A pass by reference integer to update a
		///                               initialization static port value.
		/// </summary>
		public virtual int GetPortValue(out int InitializePortValue)
		{
			InitializePortValue = 0;
			// Unlike most stubs, this returns 1 instead of 5, with the port set to 0.
			return 1;
		}

		/// <summary>
		/// This function returns the port this device access is presently connected to.
		/// </summary>
		public virtual int GetConnectedPortValue(out int nConnectedPortValue)
		{
			nConnectedPortValue = -1;
			// Returns 1 with -1 as the port; callers must not read -1 as a real port.
			return 1;
		}

		/// <summary>
		/// This function gets a reference or feedback value, for use with 
		/// live devices.
		/// </summary>
		public virtual int GetReference(int nPortValue, out int nReference)
		{
			nReference = 0;
			return 5;
		}

		/// <summary>
		/// This function returns the descriptor attributes of a desired parameter.
		/// </summary>
		public virtual int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes)
		{
			DescriptorAttributes = new structParameterDescriptorAttributes();
			return 5;
		}

		#endregion

		#region IRADeviceObject implementation

		public virtual int GetParameterValue(ParameterID parameterID, out int nParameterValue)
		{
			nParameterValue = 0;
			return 5;
		}

		public virtual int SetParameterValue(ParameterID parameterID, int nParameterValue)
		{
			return 5;
		}

		public virtual int GetParameterEngineerValueString(ParameterID parameterID, out string strParameterEngineerValue)
		{
			// The ParameterID overloads give empty strings where the port-number overloads give
			// null, so callers must handle both.
			strParameterEngineerValue = "";
			return 5;
		}

		/// <summary>
		/// Sets the user-friendly (i.e. converted) parameter value.
		/// </summary>
		public virtual int SetParameterEngineerValueString(ParameterID parameterID, string strParameterEngineerValue)
		{
			return 5;
		}

		/// <summary>
		/// Gets the current engineer's representation (string)
		/// of a specific parameter by its internal value.
		/// </summary>
		public virtual int ConvertParameterInternalValueToEngineer(
			ParameterID parameterID, int nParameterValue, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = "";
			return 5;
		}

		/// <summary>
		/// Gets the current engineer's representation (string)
		/// of a specific parameter zero value (for extended exponential format parameters.)
		/// </summary>
		public virtual int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = "";
			return 5;
		}

		/// <summary>
		/// Gets the current engineer's representation (string)
		/// of a specific parameter DISABLED value (for extended exponential format parameters.)
		/// </summary>
		public virtual int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = "";
			return 5;
		}

		/// <summary>
		/// Get internal (binary) value from Engineer's (user) representation,
		/// for ratios and indirect selects.
		/// Use SetParameterEngineerValueString() for all other types.
		/// </summary>
		public virtual int ConvertParameterEngineerValueStringToInternal(
			ParameterID parameterID, string strParameterEngineerValue, out int nParameterValue)
		{
			nParameterValue = 0;
			return 5;
		}


		public virtual int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue)
		{
			nLinkValue = 0;
			return 5;
		}

		public virtual int SetParameterLinkValue(ParameterID parameterID, int nSinkValue)
		{
			return 5;
		}

		public virtual int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText)
		{
			strEnumText = "";
			return 5;
		}

		public virtual int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter)
		{
			structFullParameter = new structFullParameterInfo();
			return 5;
		}

		public virtual int GetLastParameterNumber(int nPortValue, ParameterType Type, out ParameterID lastParameter)
		{
			lastParameter = null;
			return 5;
		}

		public virtual int GetParameterFormulaLinks(
			ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
		{
			nMultiplierLink = 0;
			nDivisorLink = 0;
			nBaseLink = 0;
			nOffsetLink = 0;
			return 5;
		}

		public virtual int GetFileCount(
			int nPortValue, ParameterType Type, out int nFileCount)
		{
			nFileCount = 0;
			return 5;
		}

		public virtual int GetFileName(
			int nPortValue, ParameterType Type, int nFileNumber, out string strFileName)
		{
			strFileName = "";
			return 5;
		}

		public virtual int GetGroupCount(
			int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount)
		{
			nGroupCount = 0;
			return 5;
		}

		public virtual int GetGroupName(
			int nPortValue, ParameterType Type,
			int nFileNumber, int nGroupNumber, out string strGroupName)
		{
			strGroupName = "";
			return 5;
		}

		public virtual int GetGroupParameters(
			int nPortValue, ParameterType Type,
			int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs)
		{
			parameterIDs = new ParameterID[0];
			return 5;
		}

		/// <summary>
		/// This function gets the port device information.
		/// </summary>
		public virtual int GetPortDeviceInfo(int nPortValue,
			out int nVendorCode,
			out int nFamilyCode,
			out int nConfigurationCode,
			out bool bCurrentNodeConnection,
			out string strFamilyText,
			out string strConfigurationText,
			out int nRatingCode,
			out string strRatingText)
		{
			nVendorCode = nFamilyCode = nConfigurationCode = 0;
			bCurrentNodeConnection = false;
			strFamilyText = strConfigurationText = strRatingText = null;
			nRatingCode = 0;
			return 5;
		}

		public virtual int GetPortDeviceType(int nPortValue,
			out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
		{
			bCurrentNodeConnection = false;
			bHasRealPort = false;
			bHasVirtualPort = false;
			return 5;
		}

		/// <summary>
		/// This function Sends a generic command to a device in port <paramref name="nPortValue"/>.  The information
		/// related to the message, can be provided or hand over in full through this method using
		/// the pass-by-reference parameters. This calls returns the response of the message as well if
		/// the service generates a response.
		/// </summary>
		public virtual int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass,
			int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
		{
			return 5;
		}

		/// <summary>
		/// Gets the full offline description of a parameter.
		/// </summary>
		public virtual int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline)
		{
			structFullParameterOffline = new structFullParameterOfflineInfo();
			return 5;
		}

		/// <summary>
		/// This function displays the properties window for a particular parameter.
		/// </summary>
		public virtual int ShowParameterPropertiesWindow(ParameterID parameterID)
		{
			return 5;
		}

		/// <summary>
		/// Method: GetNonValueOnlineParameterInfo()
		/// Description: Gets the read-only online portions of the full information
		/// on a parameter.
		///     
		/// Parameters: parameterID = ID for a specific parameter.
		///             structFullParameter = The structure to hold the parameter's 
		///             full description.
		///     
		/// Returns: Success/Error Code.
		/// </summary>
		public virtual int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter)
		{
			structFullParameter = new structFullParameterInfo();
			return 5;
		}

		/// <summary>
		/// Gets the current language being used by the active device.
		/// </summary>
		public virtual int GetLanguageCode(out int nLanguageCode)
		{
			nLanguageCode = -1;
			return 5;
		}

		/// <summary>
		/// Method: GetDoesParameterExists()
		/// Description: Tells if a parameter requested currently exists.
		/// Parameters: parameterID = ID for a specific parameter.
		///             bDoesExist (out boolean) = a flag to say if the parameter
		///             exists.
		///     
		/// Returns: Success/Error Code.
		/// </summary>
		public virtual int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist)
		{
			bDoesExist = false;
			return 5;
		}

		/// <summary>
		/// en: Indicates if the device access supports fast offline launching.
		/// </summary>
		public virtual bool FastOfflineLaunch { get { return false; } }

		/// <summary>
		/// Gets the product revision, as two integers and a string.
		/// First: revision number
		/// Second: minor revision number
		/// </summary>
		public virtual int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
		{
			nMajorRev = 0;
			nMinorRev = 0;
			strProductRev = null;
			return 5;
		}

		/// <summary>
		/// Gets the brand code for the device in the given port.
		/// </summary>
		public virtual int GetBrandCode(int nPortValue, out int nBrandCode)
		{
			nBrandCode = 0;
			return 5;
		}

		/// <summary>
		/// Gets the family code for the device in the given port.
		/// </summary>
		public virtual int GetFamilyCode(int nPortValue, out int nFamilyCode)
		{
			nFamilyCode = 0;
			return 5;
		}

		/// <summary>
		/// Gets the configuration code for the device in the given port.
		/// </summary>
		public virtual int GetConfigCode(int nPortValue, out int nConfigCode)
		{
			nConfigCode = 0;
			return 5;
		}

		/// <summary>
		/// Gets the custom code for the device in the given port.
		/// </summary>
		public virtual int GetCustomCode(int nPortValue, out int nCustomCode)
		{
			nCustomCode = 0;
			return 5;
		}

		/// <summary>
		/// Gets the custom revision for the device in the given port.
		/// </summary>
		public virtual int GetCustomRev(int nPortValue, out int nCustomRev)
		{
			nCustomRev = 0;
			return 5;
		}

		/// <summary>
		/// Tells if the device is online or appears to be online.
		/// </summary>
		public virtual int IsDeviceOnline(out bool bDeviceIsOnline)
		{
			bDeviceIsOnline = false;
			return 5;
		}

		/// <summary>
		/// Gets the protocol assignment.
		/// </summary>
		public virtual int GetProtocol(out ProtocolFlags eProtocol)
		{
			eProtocol = ProtocolFlags.None;
			return 5;
		}

		/// <summary>
		/// Gets the product series, for devices that distinguish between different members
		/// of the family.
		/// </summary>
		public virtual int GetProductSeries(int nPortValue, out int nSeries)
		{
			nSeries = 0;
			return 5;
		}

		#region less-frequently used interface supplements (made overridable)

		/// <summary>
		/// This function Sets the device user text (on online devices)
		/// </summary>
		public virtual int SetDeviceUserText(int nPortValue, string strDeviceUserText)
		{
			return 5;
		}

		/// <summary>
		/// This function Gets the enumeration text of a given Parameter.
		/// </summary>
		public virtual int GetEnumText(int nPortValue, int nParameterNumber, int nEnumValue, out string strEnumText)
		{
			strEnumText = null;
			return 5;
		}

		/// <summary>
		/// This function Gets the family text of a given port.
		/// </summary>
		public virtual int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
		{
			strFamilyText = null;
			return 5;
		}

		/// <summary>
		/// This function Gets the Status text of a given device (not given port!)
		/// </summary>
		public virtual int GetDeviceStatusText(int nPortValue, out string strStatusText)
		{
			strStatusText = null;
			return 5;
		}

		/// <summary>
		/// This function gets the configuration text of a given port.
		/// </summary>
		public virtual int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText)
		{
			strConfigurationText = null;
			return 5;
		}

		/// <summary>
		/// This function verifies if the device is controlling
		/// another port (i.e. Multi-Drive mode).
		/// </summary>
		public virtual int IsMultiDriveMode(out bool bMultiDriveMode)
		{
			bMultiDriveMode = false;
			return 5;
		}

		/// <summary>
		/// This function gets the last parameter number in the device list.
		/// </summary>
		public virtual int GetLastParameterNumber(int nPortValue, out int nParameterNumber)
		{
			nParameterNumber = -1;
			return 5;
		}

		/// <summary>
		/// This function gets the file number in the device parameter database.
		/// </summary>
		public virtual int GetFileCount(int nPortValue, out int nFileCount)
		{
			nFileCount = 0;
			return 5;
		}

		/// <summary>
		/// This function gets the file name of the requested file number in the device list database.
		/// </summary>
		public virtual int GetFileName(int nPortValue, int nFileNumber, out string strFileName)
		{
			strFileName = null;
			return 5;
		}

		/// <summary>
		/// This function gets the group count for the specified file in nFileNumber.
		/// </summary>
		public virtual int GetGroupCount(int nPortValue, int nFileNumber, out int nGroupCount)
		{
			nGroupCount = 0;
			return 5;
		}

		/// <summary>
		/// This function gets the group name for the specified file in nFileNumber and
		/// specified group in nGroupNumber.
		/// </summary>
		public virtual int GetGroupName(int nPortValue,
			int nFileNumber, int nGroupNumber, out string strGroupName)
		{
			strGroupName = null;
			return 5;
		}

		/// <summary>
		/// Method: GetGroupParameters()
		/// Description: This method gets the parameters associated with the specified group.
		///     
		/// Parameters: nPortValue = Port Value.
		///             nFileNumber = Group File Number.
		///             nGroupNumber = Group Number.
		///             ParameterNumbers (out parameter) = Parameter Numbers array to update.
		///     
		/// Returns: Success/Error Code.
		/// </summary>
		public virtual int GetGroupParameters(int nPortValue,
			int nFileNumber, int nGroupNumber, out int[] ParameterNumbers)
		{
			ParameterNumbers = null;
			return 5;
		}
		
		/// <summary>
		/// Method: GetParameterFormulaLinks()
		/// </summary>
		public virtual int GetParameterFormulaLinks(int nPortValue, int nParameterNumber,
			out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
		{
			nMultiplierLink = 0;
			nDivisorLink = 0;
			nBaseLink = 0;
			nOffsetLink = 0;
			return 5;
		}

		/// <summary>
		/// Describes whether any parameters implemented here use real indirect
		/// pairs (for dynamic selections.)
		/// </summary>
		public virtual int GetPortSupportsIndirectSelections(int nPortValue, ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
		{
			IncludesIndirectTypesLists = false;
			return 5;
		}

		/// <summary>
		/// This method returns a list of parameters that are involved with an indirect parameter.
		/// </summary>
		public virtual int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterID[] parameterIDs)
		{
			parameterIDs = null;
			return 5;
		}

		/// <summary>
		/// This method returns a list of parameters that are involved with an indirect parameter.
		/// </summary>
		public virtual int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs)
		{
			parameterIDs = null;
			return 5;
		}

		/// <summary>
		/// This function verifies if the port provided is a dual port device.
		/// </summary>
		public virtual int PortIsDualPort(int nPortValue, out bool bDualPort)
		{
			bDualPort = false;
			return 5;
		}

		/// <summary>
		/// This function indicates to the user which functional objects a given device can use.
		/// </summary>
		public virtual int GetPortDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits)
		{
			supportBits = new ProductOptionSupportBits();
			return 5;
		}

		/// <summary>
		/// This function indicates to the user which functional objects a given device,
		/// on its real or virtual port, can use.
		/// </summary>
		public abstract int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits);

		/// <summary>
		/// This function indicates to the user the support bits for extended features.
		/// </summary>
		public virtual int GetPortDeviceExtendedSupportBits(int nPortValue, out ExtendedProductOptionSupportBits extendedSupportBits)
		{
			extendedSupportBits = new ExtendedProductOptionSupportBits();
			return 5;
		}

		/// <summary>
		/// This function indicates to the user the support bits for extended features,
		/// on a real or virtual port.
		/// </summary>
		public abstract int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits);

		#endregion

		#region image fetch method (made overridable)

		/// <summary>
		/// Gets an image of the device in the given port.
		/// The base implementation returns null.
		/// </summary>
		public virtual System.Drawing.Image GetImage(int nPortValue)
		{
			return null;
		}

		#endregion

		#region indirect/reference/feedback type methods

		public virtual int GetLinkCanWrite(ParameterID parameterID, out bool isWritable)
		{
			// Both write checks report writable with a return of -1 rather than 5, so callers must
			// check the return code before trusting the flag.
			isWritable = true;
			return -1;
		}

		public virtual int GetParameterCanWrite(ParameterID pid, out bool isWritable)
		{
			isWritable = true;
			return -1;
		}

		#endregion

		#region acquisition mode

		/// <summary>
		/// Returns a new acquisition update object tied to this device access.
		/// Classes which support data acquisition for the device override this method;
		/// the base implementation returns null.
		/// </summary>
		public virtual IRAAcquisitionUpdate GetNewAcquisitionUpdate(CommLostEventHandler commLostEventHandler)
		{
			// Null means this device does not support acquisition; callers must check for it.
			return (null);
		}

		#endregion

		#endregion

		protected string m_strLastError = "";

		/// <summary>
		/// Gets the string description of the last method error that occurred for this
		/// <see cref="DeviceAccess"/> object.
		/// </summary>
		[Browsable(false)]
		public virtual string LastError { get { return (m_strLastError); } }

		protected eClientApp m_eClientApp;

		/// <summary>
		/// eAccessMode is never assigned by the constructors, so until SetAccessMode is called it
		/// holds the enum's zero value.
		/// </summary>
		protected AccessModes eAccessMode;

		/// <summary>
		/// en: Gets the registered client application for this
		///     device access.
		/// </summary>
		public virtual eClientApp ClientAppType { get { return (m_eClientApp); } }

		/// <summary>
		/// en: Gets a value indicating whether the current access mode
		///     is read-only.
		/// </summary>
		[Browsable(false)]
		public virtual bool ReadOnlyMode { get { return (eAccessMode == AccessModes.ReadOnly); } }

		/// <summary>
		/// en: Method: GetAccessMode()
		///     Description: Returns the current Access Mode.
		///     
		///     Parameters: None.
		///     
		///     Returns: Current Access Mode.
		///     
		///     Notes: This function Gets the current Access Mode that this
		///            Device Interface is currently using.  Please refer to
		///            the AccessModes Enum for more details of the Access
		///            Modes supported.
		/// </summary>
		public AccessModes GetAccessMode()
		{
			return (eAccessMode);
		}

		/// <summary>
		/// Occurs when the access mode changes.
		/// </summary>
		public event EventHandler<EventArgs> AccessModeChanged
		{
			add { m_accessModeChanged.Add(value); }
			remove { m_accessModeChanged.Remove(value); }
		}
		/// <summary>
		/// Handlers are held through WeakEventHandler, so subscribers need not unsubscribe to be
		/// collected.
		/// </summary>
		private WeakEventHandler<EventArgs> m_accessModeChanged = new WeakEventHandler<EventArgs>();

		/// <summary>
		/// Raises the <see cref="AccessModeChanged"/> event.
		/// </summary>
		protected virtual void OnAccessModeChanged(EventArgs e)
		{
			m_accessModeChanged.Invoke(this, e);
		}
		
		/// <summary>
		/// Occurs when the security bit changes
		/// for devices supporting this feature.
		/// </summary>
		public event EventHandler<EventArgs> SecurityBitChanged
		{
			add { m_securityBitChanged.Add(value); }
			remove { m_securityBitChanged.Remove(value); }
		}
		private WeakEventHandler<EventArgs> m_securityBitChanged = new WeakEventHandler<EventArgs>();

		/// <summary>
		/// Raises the <see cref="SecurityBitChanged"/> event.
		/// </summary>
		protected virtual void OnSecurityBitChanged(EventArgs e)
		{
			m_securityBitChanged.Invoke(this, e);
		}
		
		/// <summary>
		/// en: Method: SetAccessMode()
		///     Description: Sets the Access Mode to be use in the next communication
		///     transaction.
		///     
		///     Parameters: eNewAccessMode = New Access mode to set.
		///     
		///     Returns: Previous Access Mode.
		///     
		///     Notes: This function Sets a new Access Mode to be use in the next
		///         Communications and Data transaction made by the Device Access.
		///         Please refer to the AccessModes Enum for more details of the
		///         Access Modes supported.
		/// </summary>
		public AccessModes SetAccessMode(AccessModes eNewAccessMode)
		{
			AccessModes eOldAccessMode = eAccessMode;
			// The access-mode event is not raised here; derived classes must call
			// OnAccessModeChanged themselves.
			eAccessMode = eNewAccessMode;
			return (eOldAccessMode);
		}

		/// <summary>
		/// Gets the available port count.
		/// </summary>
		public static int PortCount { get { return (16); } }

		/// <summary>
		/// Gets or sets whether the access level is set to the highest level.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool AccessLevelSetToHighest {
			[DebuggerStepThrough]
			get { return m_AccessLevelSetToHighest; }
			[DebuggerStepThrough]
			set { m_AccessLevelSetToHighest = value; }
		}
		private bool m_AccessLevelSetToHighest;

		protected internal virtual int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
		{
			structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo();
			return 5;
		}

		protected internal virtual int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo structSIRefenceFeedBackInfo)
		{
			structSIRefenceFeedBackInfo = new StructSIReferenceOrFeedBackInfo();
			return 5;
		}

		/// <summary>
		/// <p>Clones this device access; for internal use.</p>
		/// <p><b>NOTE:</b><br/>
		/// The base implementation is a stub and throws an exception.
		/// </p>
		/// </summary>
		public virtual DeviceAccess Clone()
		{
			// Derived classes that need cloning must override this, since ICloneable.Clone routes
			// here.
			throw (new Exception("The method or operation is not implemented."));
		}

		object ICloneable.Clone()
		{
			return (Clone());
		}
	}

	#endregion
}
