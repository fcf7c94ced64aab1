// Stands in for the type libraries of the drive tool's drive-database COM servers (the drive database
// manager, its client data call-back server and the parameter properties window), as tlbimp would
// import them: the interfaces with the members that COMWrapperDT calls, their coclasses and the
// constants it passes. The servers' work is done over the stand-in drives (DriveStandIn); the
// constant values are the stand-in's own.
using System;
using System.Runtime.InteropServices;

namespace Interop.RADrvDBMgr
{
    [ComImport, Guid("60BA0951-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveDBManager
    {
        void GetConfigCodeList(int nBrandCode, int nLanguageCode, int nFamilyCode, int nCustomCode, int nMajorRev, int nMinorRev, out string strList);
    }

    [ComImport, Guid("60BA0952-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveSchemaManager
    {
        void ExternalCreateSchemaInstance(int nBrandCode, int nLanguageCode, int nFamilyCode, int nConfigCode, int nCustomCode, int nMajorRev, int nMinorRev, out int nSchemaInstance);
        void CreateSchemaInstance(int nCreationType, string strPath, string strCatalog, int nFilter, out int nSchemaInstance, out int nResponse);
        void CreateSchemaInstanceV2(int nCreationType, string strPath, string strCatalog, int nFilter, int nHostSchemaInstance, out int nSchemaInstance, out int nResponse);
        void CreateSchemaInstanceHWND(int nDeviceType, string strPath, string strAuxCommData, int nLookupType, out int nSchemaInstance, out int nResponse, int hwndParent);
        void IsValidSchemaInstance(int nSchemaInstance, out int nValid);
        void AddAdapterPort(int nHostSchemaInstance, int nPort, int nPortSchemaInstance, out int nAlreadyExists);
        void GetAdapterPortList(int nHostSchemaInstance, out string strPortList);
        void GetPath(int nSchemaInstance, int nPathType, out string strPath);
        void GetDeviceAttribute(int nSchemaInstance, int nAttribute, out int nValue);
        void GetDeviceAttributeFlag(int nSchemaInstance, int nFlag, out int nValue);
        void GetDeviceTextAttribute(int nSchemaInstance, int nAttribute, out string strText);
        void SetDeviceTextAttribute(int nSchemaInstance, int nAttribute, string strText);
        void GetDataTableStatistics(int nSchemaInstance, int nStatistic, out int nValue);
        void GetGenericData(int nSchemaInstance, int nDataType, out string strData, out int nData1, out int nData2);
        void SetGenericData(int nSchemaInstance, int nDataType, string strData, int nData, out int nResponse);
        void GetDeviceDefinition(int nSchemaInstance, out string strDefinition);
        void GetDeviceDLXHLPData(int nSchemaInstance, out int nDataID, out string strData);
        void SetDeviceDLXHLPData(int nSchemaInstance, int nDataID, string strData);
    }

    [ComImport, Guid("60BA0953-B8AF-11D3-9495-0060B0F8E92E"), CoClass(typeof(RADriveSchemaManagerClass))]
    public interface RADriveSchemaManager : IRADriveSchemaManager
    {
    }

    [ComImport, Guid("60BA0954-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveCommSetup
    {
        void GetCompletePathToTargetHWND(int hwndParent, out string strPath, out string strAuxCommData, out int nResponse);
    }

    /// <summary>A drive's parameters (real objects). Values are the drive's internal values.</summary>
    [ComImport, Guid("60BA0955-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveParameter
    {
        void GetParameterValue(int nSchemaInstance, int nParameter, int nInstance, out uint nValue);
        void SetParameterValue(int nSchemaInstance, int nParameter, uint nValue);
        void IsValueInRange(int nSchemaInstance, int nParameter, uint nValue, out int nInRange);
        void GetParameterEngValue_1(int nSchemaInstance, int nParameter, int nInstance, out string strValue);
        void SetParameterEngValue(int nSchemaInstance, int nParameter, string strValue);
        void ConvertInternalToEngineering(int nSchemaInstance, int nParameter, uint nValue, out string strValue);
        void ConvertEngineeringToInternal(int nSchemaInstance, int nParameter, string strValue, out uint nValue);
        void ConvertIndirectOrReferenceInternalToText(int nSchemaInstance, int nParameter, uint nValue, out string strValue);
        void GetParameterEnumText(int nSchemaInstance, int nParameter, uint nEnumValue, out string strText);
        void GetParameterAttribute(int nSchemaInstance, int nParameter, int nAttribute, out int nValue);
        void GetParameterAttributeFlag(int nSchemaInstance, int nParameter, int nAttribute, out int nValue);
        void GetParameterExtendedAttributeFlags(int nSchemaInstance, int nParameter, out uint nFlags);
        void GetSDKDataType(int nSchemaInstance, int nParameter, out int nDataType);
        void GetParameterDataFull_1(int nSchemaInstance, int nParameter, int nInstance, out uint nValue, out string strValue, out string strValueWithUnits, out string strMin, out string strMax, out int nLinkSource);
        void GetParameterAttributesFull(int nSchemaInstance, int nParameter, out string strName, out string strUnits, out uint nDefault, out uint nMin, out uint nMax, out string strPrecision, out string strFPPrecision, out string strDefault, out int nDataType, out uint nAttributes);
        void GetPreviousParameterNumber(int nSchemaInstance, int nParameter, out int nPrevious);
        void GetNextParameterNumber(int nSchemaInstance, int nParameter, out int nNext);
        void GetActiveFormulaData(int nSchemaInstance, int nParameter, int nFormulaType, out float fMultiplier, out float fDivisor, out float fBase, out float fOffset, out int nFormulaNumber);
        void VB_GetConversionFormula(int nSchemaInstance, int nParameter, int nFormulaType, out object strMultiplier, out object strDivisor, out object strBase, out object strOffset, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink, out int nReserved, out int nFormulaNumber);
        void GetLinkSource(int nSchemaInstance, int nSinkParameter, out int nSourceParameter);
        void SetLinkSource(int nSchemaInstance, int nSinkParameter, int nSourceParameter);
        void GetSelectorPortList(int nSchemaInstance, int nParameter, out string strList);
        void GetSelectorParameterList(int nSchemaInstance, int nParameter, int nPort, out string strList);
    }

    [ComImport, Guid("60BA0956-B8AF-11D3-9495-0060B0F8E92E"), CoClass(typeof(RADriveParameterClass))]
    public interface RADriveParameter : IRADriveParameter
    {
    }

    /// <summary>The parameters of a drive's virtual ports.</summary>
    [ComImport, Guid("60BA0957-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveVirtualParameter
    {
        void GetVirtualParameterValue(int nSchemaInstance, int nParameter, int nInstance, out uint nValue);
        void SetVirtualParameterValue(int nSchemaInstance, int nParameter, uint nValue);
        void IsValueInRange(int nSchemaInstance, int nParameter, uint nValue, out int nInRange);
        void GetVirtualParameterEngValue_1(int nSchemaInstance, int nParameter, int nInstance, out string strValue);
        void SetVirtualParameterEngValue(int nSchemaInstance, int nParameter, string strValue);
        void ConvertInternalToEngineering(int nSchemaInstance, int nParameter, uint nValue, out string strValue);
        void ConvertEngineeringToInternal(int nSchemaInstance, int nParameter, string strValue, out uint nValue);
        void ConvertIndirectOrReferenceInternalToText(int nSchemaInstance, int nParameter, uint nValue, out string strValue);
        void GetVirtualParameterEnumText(int nSchemaInstance, int nParameter, uint nEnumValue, out string strText);
        void GetVirtualParameterAttribute(int nSchemaInstance, int nParameter, int nAttribute, out int nValue);
        void GetVirtualParameterAttributeFlag(int nSchemaInstance, int nParameter, int nAttribute, out int nValue);
        void GetVirtualParameterExtendedAttributeFlags(int nSchemaInstance, int nParameter, out uint nFlags);
        void GetSDKDataType(int nSchemaInstance, int nParameter, out int nDataType);
        void GetVirtualParameterDataFull_1(int nSchemaInstance, int nParameter, int nInstance, out uint nValue, out string strValue, out string strValueWithUnits, out string strMin, out string strMax);
        void GetVirtualParameterAttributesFull(int nSchemaInstance, int nParameter, out string strName, out string strUnits, out uint nDefault, out uint nMin, out uint nMax, out string strPrecision, out string strFPPrecision, out string strDefault, out int nDataType, out uint nAttributes);
        void GetPreviousVirtualParameterNumber(int nSchemaInstance, int nParameter, out int nPrevious);
        void GetNextVirtualParameterNumber(int nSchemaInstance, int nParameter, out int nNext);
        void GetActiveFormulaData(int nSchemaInstance, int nParameter, int nFormulaType, out float fMultiplier, out float fDivisor, out float fBase, out float fOffset, out int nFormulaNumber);
        void VB_GetConversionFormula(int nSchemaInstance, int nParameter, int nFormulaType, out object strMultiplier, out object strDivisor, out object strBase, out object strOffset, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink, out int nReserved, out int nFormulaNumber);
        void VirtualGetSelectorPortList(int nSchemaInstance, int nParameter, out string strList);
        void VirtualGetSelectorParameterList(int nSchemaInstance, int nParameter, int nPort, out string strList);
    }

    [ComImport, Guid("60BA0958-B8AF-11D3-9495-0060B0F8E92E"), CoClass(typeof(RADriveVirtualParameterClass))]
    public interface RADriveVirtualParameter : IRADriveVirtualParameter
    {
    }

    /// <summary>A drive's diagnostic items.</summary>
    [ComImport, Guid("60BA0959-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveDiagnosticItem
    {
        void GetItemValue(int nSchemaInstance, int nItem, int nInstance, out uint nValue);
        void SetItemValue(int nSchemaInstance, int nItem, uint nValue);
        void IsValueInRange(int nSchemaInstance, int nItem, uint nValue, out int nInRange);
        void GetItemEngValue_1(int nSchemaInstance, int nItem, int nInstance, out string strValue);
        void SetItemEngValue(int nSchemaInstance, int nItem, string strValue);
        void ConvertInternalToEngineering(int nSchemaInstance, int nItem, uint nValue, out string strValue);
        void ConvertEngineeringToInternal(int nSchemaInstance, int nItem, string strValue, out uint nValue);
        void GetItemEnumText(int nSchemaInstance, int nItem, uint nEnumValue, out string strText);
        void GetItemAttribute(int nSchemaInstance, int nItem, int nAttribute, out int nValue);
        void GetItemAttributeFlag(int nSchemaInstance, int nItem, int nAttribute, out int nValue);
        void GetItemExtendedAttributeFlags(int nSchemaInstance, int nItem, out uint nFlags);
        void GetSDKDataType(int nSchemaInstance, int nItem, out int nDataType);
        void GetItemDataFull_1(int nSchemaInstance, int nItem, int nInstance, out uint nValue, out string strValue, out string strValueWithUnits);
        void GetItemAttributesFull(int nSchemaInstance, int nItem, out string strName, out string strUnits, out uint nDefault, out uint nMin, out uint nMax, out string strPrecision, out string strFPPrecision, out string strDefault, out int nDataType, out uint nAttributes);
        void GetPreviousItemNumber(int nSchemaInstance, int nItem, out int nPrevious);
        void GetNextItemNumber(int nSchemaInstance, int nItem, out int nNext);
        void GetActiveFormulaData(int nSchemaInstance, int nItem, int nFormulaType, out float fMultiplier, out float fDivisor, out float fBase, out float fOffset, out int nFormulaNumber);
    }

    [ComImport, Guid("60BA095A-B8AF-11D3-9495-0060B0F8E92E"), CoClass(typeof(RADriveDiagnosticItemClass))]
    public interface RADriveDiagnosticItem : IRADriveDiagnosticItem
    {
    }

    /// <summary>A drive's parameter files and groups; lists are comma separated numbers.</summary>
    [ComImport, Guid("60BA095B-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveFileGroup
    {
        void GetFileList(int nSchemaInstance, out int nNextFile, out string strList);
        void GetDriveFileInfo(int nSchemaInstance, int nFile, out string strInfo);
        void GetGroupList(int nSchemaInstance, int nFile, out int nNextGroup, out string strList);
        void GetDriveGroupInfo(int nSchemaInstance, int nFile, int nGroup, out string strInfo);
        void GetParameterList(int nSchemaInstance, int nFile, int nGroup, out int nNextElement, out string strList);
    }

    [ComImport, Guid("60BA095C-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveVirtualFileGroup
    {
        void GetFileList(int nSchemaInstance, out int nNextFile, out string strList);
        void GetDriveFileInfo(int nSchemaInstance, int nFile, out string strInfo);
        void GetGroupList(int nSchemaInstance, int nFile, out int nNextGroup, out string strList);
        void GetDriveGroupInfo(int nSchemaInstance, int nFile, int nGroup, out string strInfo);
        void GetVirtualParameterList(int nSchemaInstance, int nFile, int nGroup, out int nNextElement, out string strList);
    }

    /// <summary>A stream of bytes that the server hands out (an OLE IStream).</summary>
    [ComImport, Guid("0000000C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStream
    {
    }

    /// <summary>Control, faults and raw DPI messages of a drive.</summary>
    [ComImport, Guid("60BA095D-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveControlWithGenericStreamAccess
    {
        void SetControlState(int nSchemaInstance, int nIsLocal, int nTimeOut);
        void SetLogicCommandAndReference(int nSchemaInstance, int nLogicCommand, int nReference);
        void GetLogicStatusAndFeedBack(int nSchemaInstance, out int nLogicStatus, out int nFeedBack);
        void ResetDevice(int nSchemaInstance);
        void ClearDeviceFaultOrEvent(int nSchemaInstance);
        void ClearDeviceFaultOrEventQueue(int nSchemaInstance);
        void SetGenericDPIStream(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data);
        void SetGenericDPIStreamForVirtualPort(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data);
        void GetGenericDPIStream(int nSchemaInstance, int nClass, int nInstance, int nAttribute, out IStream stream);
        void GetGenericDPIStreamForVirtualPort(int nSchemaInstance, int nClass, int nInstance, int nAttribute, out IStream stream);
        void GetGenericDPIStreamWithData(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data, out IStream stream);
        void GetGenericDPIStreamWithDataForVirtualPort(int nSchemaInstance, int nClass, int nInstance, int nAttribute, int nLength, byte[] data, out IStream stream);
        void GetReferenceOrFeedBackInfoByMembers(int nSchemaInstance, out int nRefDescriptor, out int nRefValue, out int nRefMin, out int nRefMax, out short nRefMultiplier, out short nRefDivisor, out short nRefBase, out short nRefOffset, out string strRefUnit,
            out int nFeedbackDescriptor, out int nFeedbackMin, out int nFeedbackMax, out short nFeedbackMultiplier, out short nFeedbackDivisor, out short nFeedbackBase, out short nFeedbackOffset, out string strFeedbackUnit);
        void GetExtraReferenceAndFeedbackInfoForSIDevice(int nSchemaInstance, out short nRefSignificantDigits, out short nRefMaxDecimals, out short nFeedbackSignificantDigits, out short nFeedbackMaxDecimals,
            out int nRefPreload, out int nRefMax, out int nRefMin, out int nFeedbackMax, out int nFeedbackMin, out string strRefUnit, out string strFeedbackUnit);
    }

    [ComImport, Guid("60BA095E-B8AF-11D3-9495-0060B0F8E92E"), CoClass(typeof(RADriveControlWithGenericStreamAccessClass))]
    public interface RADriveControlWithGenericStreamAccess : IRADriveControlWithGenericStreamAccess
    {
    }

    /// <summary>The tool's drive control bar: who controls the drive, and the last command sent.</summary>
    [ComImport, Guid("60BA095F-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveControlBarInfo
    {
        void InitializeSupressMissingFileDlg(int nHostSchemaInstance, out ushort nResult, out ushort nLimit, out object openedNames);
        void ActivateControlBarTimeOut(out int nTimeOut, out int nFailureHandle, out int nExtraInfo);
        void DisableControlBarBySetTimeOutToZero(out int nResult, out int nFailureHandle);
        void GetLastCmdAndReferenceValue(int nSchemaInstance, out int nCommand, out int nReference, out int nExtraInfo);
        void SetProductControlCommand(int nSchemaInstance, int nCommand, int nReference, ref int nFailureHandle);
    }

    [ComImport, Guid("60BA0960-B8AF-11D3-9495-0060B0F8E92E"), CoClass(typeof(RADriveControlBarInfoClass))]
    public interface RADriveControlBarInfo : IRADriveControlBarInfo
    {
    }

    /// <summary>Attributes of one parameter: values (GetParameterAttribute: decimals, the
    /// parameters that hold its limits, default and help) and flags (GetParameterAttributeFlag).</summary>
    public enum AttributeTypes
    {
        PrecisionPoint = 2,
        FPDecimalPoint = 17,
        _DATA_TYPE = 5,
        MinInstance = 6,
        MaxInstance = 7,
        DefaultInstance = 8,
        HelpInstance = 12,
        /// <summary>Flag: 0 for a signed parameter.</summary>
        DataType = 9,
        /// <summary>As the callers read it: nonzero for a parameter the user can see.</summary>
        HiddenParameter = 4,
        _ATTRIBUTE_OFFSET = 200
    }

    /// <summary>The parameter that holds a formula's term; NoInstance: the term is a number.</summary>
    public enum Instances
    {
        NoInstance = -1
    }

    /// <summary>Generic data of a schema instance (GetGenericData).</summary>
    public enum MethodTypes
    {
        /// <summary>The text of the last error on the instance.</summary>
        TextOrSpecialData = 3100
    }

    /// <summary>Bits of a parameter's extended attribute flags.</summary>
    [Flags]
    public enum ExtAttributesFlags : uint
    {
        IsDigitalIndirectOrReferenceParameter = 1u << 0,
        UsesAnalogInputIndirectList = 1u << 1,
        UsesDigitalInputIndirectList = 1u << 2,
        UsesFeedbackIndirectList = 1u << 3,
        UsesAnalogOutputIndirectList = 1u << 4,
        UsesDigitalOutputIndirectList = 1u << 5,
        UsesType5IndirectList = 1u << 6,
        UsesType6IndirectList = 1u << 7,
        UsesType7IndirectList = 1u << 8,
        UsesType8IndirectList = 1u << 9,
        UsesType9IndirectList = 1u << 10,
        UsesType10IndirectList = 1u << 11,
        UsesType11IndirectList = 1u << 12,
        UsesType12IndirectList = 1u << 13,
        UsesType13IndirectList = 1u << 14,
        UsesType14IndirectList = 1u << 15,
        IsExtendedParameterReference = 1u << 16,
        UsesRatingTable = 1u << 17,
        WritableReferencedParameter = 1u << 18,
        HideDisableSelection = 1u << 19,
        DatalinkOut = 1u << 20,
        DatalinkIn = 1u << 21,
        NotWritableWhileIOActive = 1u << 22,
        CommandedParameter = 1u << 23,
        CurrentValueIsDefault = 1u << 24,
        UseZeroText = 1u << 25
    }

    /// <summary>Which of a parameter's values a read returns.</summary>
    public enum AttributeInstanceTypes
    {
        FirstInstance = 1
    }

    public enum DeviceAttributeTypes
    {
        RAPTDeviceTextSupported = 2029
    }

    public enum DeviceTextAttributeTypes
    {
        HMIDeviceText = 30
    }

    public static class Constants
    {
        public enum DeviceTypeType
        {
            DeviceTypeType_offline = 0,
            DeviceTypeType_online = 1
        }

        public enum COMlookupType
        {
            COMlookupType_serdrive = 1
        }

        public enum DeviceAttributeFlagMask
        {
            /// <summary>Nonzero when the device cannot be reached.</summary>
            DeviceAttributeFlagMask_deviceAccessible = 2034
        }

        public enum GenericDataArgType
        {
            GenericDataArgType_destroyCOMSchemaInstance = 3000
        }
    }
}

namespace Interop.RADrvClientDataCallBackLib
{
    /// <summary>Asynchronous parameter and status updates. Requests are packed int arrays
    /// (two UTF-16 chars an int): tag, schema instance, rate, priority, count, numbers.</summary>
    [ComImport, Guid("60BA0961-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveClientDataCallBack
    {
        void Advise(object connectionPoints, int nParam, int pfnCallBack, object reserved);
        void Unadvise();
        void StartDataAcquisition();
        void StopDataAcquisition();
        void AddAdviseReq(string strRequest);
        void RemoveAdviseReq(string strRequest);
        void AddAdviseVirtualParameterReq(string strRequest);
        void RemoveAdviseVirtualParameterReq(string strRequest);
        void AddAdviseDiagnosticItemReq(string strRequest);
        void RemoveAdviseDiagnosticItemReq(string strRequest);
        void StartDeviceStatusUpdate(int nSchemaInstance);
        void StopDeviceStatusUpdate(int nSchemaInstance);
    }
}

namespace Interop.RADrvParmPropertiesLib
{
    /// <summary>Device attribute flags of a schema instance.</summary>
    public enum eAttributeFlags
    {
        /// <summary>As the callers read it: nonzero for a host (port 0) schema instance.</summary>
        kIsPort = 2030,
        /// <summary>Nonzero when the schema instance reaches a drive online.</summary>
        kSpecialDevice = 2031
    }

    public enum ePF7COMAttributes
    {
        kHostSchemaInstance = 2032,
        kPortNumber = 2033
    }

    public enum eSchemaInstancePathType
    {
        eOfflineSchemaPath = 0,
        eOnlineSchemaPath = 1
    }

    public enum eSchemaInstanceCreationPathFilterType
    {
        eComPortPath = 0,
        eHarmonyPath = 1
    }

    [ComImport, Guid("60BA0962-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRADriveParmProperties
    {
        void OpenPropertiesWindow(int nSchemaInstance, int nParameter, ref int nResponse, int hwndParent, int nOptions);
        void OpenPropertiesWindowLanguage(int nSchemaInstance, int nDisplaySchemaInstance, int nParameter, ref int nResponse, int hwndParent, int nOptions);
    }
}
