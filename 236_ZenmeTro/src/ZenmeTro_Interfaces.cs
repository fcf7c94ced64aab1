using System;
namespace ZenmeTro
{

/// <summary>
/// Device access contract for drive plug-ins. Methods return an int result code instead of
/// throwing, and out values should be used only when that code means success.
/// </summary>
public interface IRADeviceAccess: IDisposable
{
	/// <summary>
	/// Retrieve the parameter/attribute value for the specific
	/// port. This value is the internal value of the parameter/attribute of a device.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="nParameterValue">integer value that will contain value</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR)</returns>
	int GetParameterValue(int nPortValue, int nParameterNumber, out int nParameterValue);

	/// <summary>
	/// Set the internal parameter/attribute value for the specific port
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="nParameterValue">integer value that contains the data to writtento the parameter of the device</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE, PARAMETER_IS_WRITE_PROTECTED)</returns>
	int SetParameterValue(int nPortValue, int nParameterNumber, int nParameterValue);

	/// <summary>
	/// Retrieve the engineering unit (scaled value) of the parameter as a string
	/// </summary>
	/// <param name="nPortValue">integer value to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="strParameterEngineerValue">the engineering value (scaled value) of the parameter</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetParameterEngineerValueString(int nPortValue, int nParameterNumber, out string strParameterEngineerValue);

	/// <summary>
	/// set the parameter value from engineering units (scaled values).  I.e. 40.0Hz
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE, PARAMETER_IS_WRITE_PROTECTED, PARAMETER_VALUE_TOO_HIGH, PARAMETER_VALUE_TOO_LOW)</returns>
	int SetParameterEngineerValueString(int nPortValue, int nParameterNumber, string strParameterEngineerValue);

	/// <summary>
	/// Convert the parameter from internal values to engineering values.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="nParameterValue">the represenation of the internal value of the parameter</param>
	/// <param name="strParameterEngineerValue">the engineering value (scaled to the internal) of the parameter </param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int ConvertParameterInternalValueToEngineer(int nPortValue, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue);

	/// <summary>
	/// Convert the parameter from engineering values (scaled to internal values)
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="strParameterEngineerValue">the uscaled value of the parameter as a string (.6 == for 60%)</param>
	/// <param name="nParameterValue">the represenation of the internal value of the parameter</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int ConvertParameterEngineerValueStringToInternal(int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue);

	/// <summary>
	/// Retrieve the parameter/attribute soft link value for the specific port.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="nLinkValue">integer value that will contain value</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetParameterLinkValue(int nPortValue, int nParameterNumber, out int nLinkValue);

	/// <summary>
	/// Set the parameter/attribute soft link value for the specific port.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="nSinkValue">integer value that contains the data to writtento the parameter of the device</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int SetParameterLinkValue(int nPortValue, int nParameterNumber, int nSinkValue);

	/// <summary>
	/// Send a "Reset Device" service to the device.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <returns>RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int ResetDevice(int nPortValue);

	/// <summary>
	/// Clear a device fault or event.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int ClearDeviceFaultOrEvent(int nPortValue);

	/// <summary>
	/// Clear a device fault or event queue.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int ClearDeviceFaultOrEventQueue(int nPortValue);

	/// <summary>
	/// Retrieve the text for a specific enumerated paramter.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="nEnumValue">integer value of enumeration that corresponds to the value of the parameter being queried</param>
	/// <param name="strEnumText">String that contains the text of the enumerated parameter</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetEnumText(int nPortValue, int nParameterNumber, int nEnumValue, out string strEnumText);

	/// <summary>
	/// Retrieve the full description of a parameter
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="structFullParameter">structure containing parameter information</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetFullParameterDescription(int nPortValue, int nParameterNumber, out structFullParameterInfo structFullParameter);

	/// <summary>
	/// Set the Set Control State for a device
	/// </summary>
	/// <param name="nApplicationTimeOutValue">The suggested time out in milliseconds for the drvAPI application to refresh the control state.  Setting to this 0 is NOT recommended</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int SetControlState(int nApplicationTimeOutValue);

	/// <summary>
	/// Set the control logic and refernce values.
	/// </summary>
	/// <param name="nLogicCommandValue">Integer value that represents the "LOGIC_COMMAND_STRUCT" (0 .. ffff)</param>
	/// <param name="nReferenceValue">Integer value that represents the "REFERENCE" (0 .. ffff)</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue);

	/// <summary>
	/// Get the logic status and feedback for a device
	/// </summary>
	/// <param name="nLogicStatusValue">Integer value that represents the "LOGIC_STATUS_STRUCT" (0 .. ffff)</param>
	/// <param name="nFeedBackValue">Integer value that represents the minimum of the Command Freq and Output Freq parameters (0 .. ffff)</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue);

	/// <summary>
	/// Get the logic status and feedback for a device
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="nLogicStatusValue">Integer value that represents the "LOGIC_STATUS_STRUCT" (0 .. ffff)</param>
	/// <param name="nFeedBackValue">Integer value that represents the minimum of the Command Freq and Output Freq parameters (0 .. ffff)</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetLogicStatusAndFeedBack(int nPortValue, out int nLogicStatusValue, out int nFeedBackValue);

	/// <summary>
	/// Get the current reference for a device
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nReference">reference value</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetReference(int nPortValue, out int nReference);

	/// <summary>
	/// Get reference and feedback info.  Parameters on the drive will convert the min./max/defaults to the be internal values
	/// of the "native" reference/feedback value, but will have a multiplier/divisor to handle scalar conversion
	/// from the "external" value to the internal value (Multiplier/divisor).  (internal value equals external value
	/// times multiplier/divisor) The base value determines what the "0%" value
	/// is. (internal value equals external value + base)  For example, if a range of -1000 to 1000 is desired, the
	/// parameter setting would be min. = max. = 1000, the multiplier/divisor would be 2/1, and the base would be
	/// -1000.
	/// </summary>
	/// <param name="structRefenceFeedBackInfo">Byref struct containing all the information about reference and feedback</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo);

	/// <summary>
	/// Send a generic packet to the device
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nService">integer value representation of packet service</param>
	/// <param name="nClass">integer value representation of packet class</param>
	/// <param name="nInstance">integer value representation of packet instance</param>
	/// <param name="nAttribute">integer value representation of packet member</param>
	/// <param name="DataArray">array containing the packet data to be written to the device.  On send, length of array should be greater than  or equal to datasize.  On receipt of valid packet response,  length could change.</param>
	/// <param name="nDataSize">valid size of the data packet in DataArray.  On receipt of a packet, the size could shrink from the initial value passed in (when the array must be larger than the amount copied in).</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: OK, DPI_ERROR, GENERAL_ERROR)</returns>
	int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize);

	/// <summary>
	/// Retrieve the Ports "In Use" by the DriveAPI Dynamically allocates the array.
	/// </summary>
	/// <param name="ArrayPorts">integer array containing all "live" DriveAPI ports</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR)</returns>
	int GetPortsInUse(out int[] ArrayPorts);

	/// <summary>
	/// Retrieve the vendor, family and configuration codes for a specific port.
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="nVendorCode">Defined vendor code (MileDex, Reliance, etc.) See "ZenmeTro_Globals.h" for definition</param>
	/// <param name="nFamilyCode">Defined family code (1305, PowerFlex, etc.) See "ZenmeTro_Globals.h" for definition</param>
	/// <param name="nConfigurationCode">Defined configuration code See "ZenmeTro_Globals.h" for definition Configuraton codes for PowerFlex should equate to the standardized existing "device catalog" numbers (IE: 40 = 20B-A040)</param>
	/// <param name="bCurrentNodeConnection">will be true if the port being queried is also connected to at a current node connection</param>
	/// <param name="strFamilyText">The text of the family (This is used to sort the drives in the "Family" dropdown menu</param>
	/// <param name="strConfigurationText">The text of the configuration (This is used to sort the drives in the "Configuration" dropdown menu</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText);

	/// <summary>
	/// These two are easy to confuse: one reports the port in use by the current connection, the
	/// other reports this object's own port value.
	/// </summary>
	int GetConnectedPortValue(out int nConnectedPortValue);

	int GetPortValue(out int nPortValue);
	/// <summary>
	/// Retrieve the info (descriptor attributes) for a given parameter
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="DescriptorAttributes">structure containing structure (see "ZenmeTro.h" for definition)</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes);

	/// <summary>
	/// Retrieve the last parameter number.
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nParameterNumber">contains the last parameter number</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetLastParameterNumber(int nPortValue, out int nParameterNumber);

	/// <summary>
	/// Retrieve the number of "parameter files" associated with the device
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="nFileCount">Integer value that contains the number of the files associated with the device</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetFileCount(int nPortValue, out int nFileCount);

	/// <summary>
	/// Retrieve the name for a given file
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="nFileNumber">Integer value that represents the number of the file</param>
	/// <param name="strFileName"> The name of file</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetFileName(int nPortValue, int nFileNumber, out string strFileName);

	/// <summary>
	/// Retrieve the number of "parameter groups" belonging to a given file
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="nFileNumber">Integer value that represents the number of the file</param>
	/// <param name="nGroupCount">Integer value that contains the number of the groups associated with the file</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetGroupCount(int nPortValue, int nFileNumber, out int nGroupCount);

	/// <summary>
	/// Retrieve the name for a given parameter group
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nFileNumber">Integer value that represents the number of the file</param>
	/// <param name="nGroupNumber">Integer value that represents the number of the group</param>
	/// <param name="strGroupName">The name of the group</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetGroupName(int nPortValue, int nFileNumber, int nGroupNumber, out string strGroupName);

	/// <summary>
	/// Retrieve the various "parameters" associated with a given file/group
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
	/// <param name="nFileNumber">Integer value that represents the number of the file</param>
	/// <param name="nGroupNumber">Integer value that represents the number of the group</param>
	/// <param name="ParameterNumbers">Array containing the an List of Parameter Numbers that apply to the file/group</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers);

	/// <summary>
	/// Retrieve the "scaling formula" links for a given parameter
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="nParameterNumber">parameter number</param>
	/// <param name="nMultiplierLink">Integer value that represents linked device attribute that supplies the multiplier value (to get internal value)</param>
	/// <param name="nDivisorLink">Integer value that represents linked device attribute that supplies the divisor value (to get internal value)</param>
	/// <param name="nBaseLink">Integer value that represents linked device attribute that supplies the base value (to get internal value)</param>
	/// <param name="nOffsetLink">Integer value that represents linked device attribute that supplies the offset value (to get internal value)</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, PARAMETER_OUT_OF_RANGE, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetParameterFormulaLinks(int nPortValue, int nParameterNumber, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink);
	/// <summary>
	/// These overloads take a ParameterID in place of a separate port and parameter number. They
	/// cover the same operations as the ones above.
	/// </summary>
	int GetParameterValue(ParameterID parameterID, out int nParameterValue);
	int SetParameterValue(ParameterID parameterID, int nParameterValue);
	int GetParameterEngineerValueString(ParameterID parameterID, out string strParameterEngineerValue);
	int SetParameterEngineerValueString(ParameterID parameterID, string strParameterEngineerValue);
	int ConvertParameterInternalValueToEngineer(ParameterID parameterID, int nParameterValue, out string strParameterEngineerValue);
	int ConvertParameterEngineerValueStringToInternal(ParameterID parameterID, string strParameterEngineerValue, out int nParameterValue);
	int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue);
	int SetParameterLinkValue(ParameterID parameterID, int nSinkValue);
	int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText);
	int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter);
	/// <summary>
	/// A ParameterType argument picks real or virtual, parameter or diagnostic. It selects which
	/// parameter table is walked.
	/// </summary>
	int GetLastParameterNumber(int nPortValue, ParameterType Type, out ParameterID lastParameter);
	int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink);
	int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount);
	int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName);
	int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount);
	int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName);
	int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs);

	/// <summary>
	/// Retrieve the vendor, family, configuration and rating codes for a specific port.
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="nVendorCode">Defined vendor code (MileDex, Reliance, etc.) See "ZenmeTro_Globals.h" for definition</param>
	/// <param name="nFamilyCode">Defined family code (1305, PowerFlex, etc.) See "ZenmeTro_Globals.h" for definition</param>
	/// <param name="nConfigurationCode">Defined configuration code See "ZenmeTro_Globals.h" for definition Configuraton codes for PowerFlex should equate to the standardized existing "device catalog" numbers (IE: 40 = 20B-A040)</param>
	/// <param name="bCurrentNodeConnection">will be true if the port being queried is also connected to at a current node connection</param>
	/// <param name="strFamilyText">The text of the family (This is used to sort the drives in the "Family" dropdown menu</param>
	/// <param name="strConfigurationText">The text of the configuration (This is used to sort the drives in the "Configuration" dropdown menu</param>
	/// <param name="nRatingCode">Defined rating code for PowerFlex "rating" values (HP, Current) See "ZenmeTro_Globals.h" for definition</param>
	/// <param name="strRatingText">The text of the rating - it is based on the drive's ratings in the DataBase but genenarally is the HP rating of the drive</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText, out int nRatingCode, out string strRatingText);

    /// <summary>
    /// Retrieve if a port is connected to a real and/or virtual device.
    /// </summary>
    /// <param name="nPortValue">Integer value used to specify port</param>
    /// <param name="bHasRealPort">true if port indicates a real device</param>
    /// <param name="bHasVirtualPort">true if port indicates a virtual device</param>
    /// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort);

	/// <summary>
	/// Send a generic packet to the device
	/// </summary>
	/// <param name="nPortValue">integer value used to specify port</param>
    /// <param name="bPortIsVirtual">is this a virtual port or a real one</param>
	/// <param name="nService">integer value representation of packet service</param>
	/// <param name="nClass">integer value representation of packet class</param>
	/// <param name="nInstance">integer value representation of packet instance</param>
	/// <param name="nAttribute">integer value representation of packet member</param>
	/// <param name="DataArray">array containing the packet data to be written to the device.  On send, length of array should be greater than  or equal to datasize.  On receipt of valid packet response,  length could change.</param>
	/// <param name="nDataSize">valid size of the data packet in DataArray.  On receipt of a packet, the size could shrink from the initial value passed in (when the array must be larger than the amount copied in).</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: OK, DPI_ERROR, GENERAL_ERROR)</returns>
	int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize);

	/// <summary>
	/// This overload returns bare IDs. A later overload with the same name returns ParameterName_ID
	/// entries instead.
	/// </summary>
	int GetPortSupportsIndirectSelections(int nPortToQuery, ParameterID indirectParameter, out bool IncludesIndirectTypesLists);

    int GetParametersForIndirects(int nPortToQuery, ParameterID indirectParameter, out ParameterID[] parameterIDs);

	/// <summary>
	/// Retrieve dual port capability for a given port
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="bDualPort">Boolean that contains capability to perform dual port operations over the port.</param>
	/// <returns>nResult of type RETURN_TYPE (Possible Values: NO_ERROR, GENERAL_ERROR, NOT_CONNECTED_TO_PORT, PORT_OUT_OF_RANGE)</returns>
	int PortIsDualPort(int nPortValue, out bool bDualPort);

	/// <summary>
	/// Retrieve the  ProductOptionSupportBits for a given port.
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="supportBits">bit mask which indicates which read/write port actions this port supports.</param>
	/// <returns>A return value of enum type RETURN_TYPE: DD_NO_ERROR upon successful operation.</returns>
	int GetPortDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits);

	/// <summary>
	/// Retrieve the  ExtendedProductOptionSupportBits for a given port.
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
	/// <param name="extendedSupportBits">bit mask which indicates which user interface port actions this port supports.</param>
	int GetPortDeviceExtendedSupportBits(int nPortValue, out ExtendedProductOptionSupportBits extendedSupportBits);

	/// <summary>
	/// Retrieve the  ProductOptionSupportBits for a given port.
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
    /// <param name="bVirtual">is the port a virtual port (or real)</param>
	/// <param name="supportBits">bit mask which indicates which read/write port actions this port supports.</param>
	/// <returns>A return value of enum type RETURN_TYPE: DD_NO_ERROR upon successful operation.</returns>
	int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits);

	/// <summary>
	/// Retrieve the  ExtendedProductOptionSupportBits for a given port.
	/// </summary>
	/// <param name="nPortValue">Integer value used to specify port</param>
    /// <param name="bVirtual">is the port a virtual port (or real)</param>
	/// <param name="extendedSupportBits">bit mask which indicates which user interface port actions this port supports.</param>
	int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits);
	/// <summary>
	/// This is the offline counterpart of GetFullParameterDescription and fills the offline
	/// structure.
	/// </summary>
	int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline);

    /// <summary>
    /// This overload differs from the earlier one only in the out array's element type.
    /// </summary>
    int GetParametersForIndirects(int nPortToQuery, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs);

	  /// <summary>
	  /// Brings up standard UI for parameter exception properties (ie, as available in drive tools)
	  /// </summary>
	  /// <param name="parameterID">Parameter instance ID for UI call</param>
	  /// <returns>nResult of type RETURN_TYPE</returns>
	int ShowParameterPropertiesWindow(ParameterID parameterID);

	/// <summary>
	/// This provides parameter descriptors and information for value-only parameters.
	/// </summary>
	/// <param name="parameterID">The parameter ID for which we are going to get the information</param>
	/// <param name="structFullParameter">This is the structure that will be modified to include the info</param>
	/// <returns>RETURN_TYPE error code.  This can be passed to GetReturnCodeMessage() to get the readable description</returns>
	int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter);

	  /// <summary>
	  /// Get last language code by host application
	  /// </summary>
	  /// <param name="nLanguageCode">out parameter that will contain language string</param>
	  /// <returns>nResult of type RETURN_TYPE</returns>
	int GetLanguageCode(out int nLanguageCode);


	/// <summary>
	/// A read-only flag. The contract does not state what it changes.
	/// </summary>
	bool FastOfflineLaunch { get; } 
}

/// <summary>
/// Identification queries for a device. All return an int result code.
/// </summary>
public interface IRADeviceObject
{
	int GetBrandCode(int nPortValue, out int nBrandCode);
	int GetFamilyCode(int nPortValue, out int nFamilyCode);
	int GetConfigCode(int nPortValue, out int nConfigCode);
	int GetCustomCode(int nPortValue, out int nCustomCode);
	int GetCustomRev(int nPortValue, out int nCustomRev);
	int IsDeviceOnline(out bool bDeviceIsOnline);
	int GetProtocol(out ZenmeTro.ProtocolFlags eProtocol);
	int GetProductSeries(int nPortValue, out int nSeries);
	int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev);
	int GetDeviceUserText(int nPortValue, out string strDeviceUserText);
	int SetDeviceUserText(int nPortValue, string strDeviceUserText);
	int GetDeviceFamilyText (int nPortValue, out string strFamilyText);
	int GetDeviceStatusText (int nPortValue, out string strStatusText);
	int GetDeviceConfigurationText (int nPortValue, out string strConfigurationText);
}
}
