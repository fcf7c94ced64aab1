/*
 * Declares the COM vtable for a DeviceLogix plug-in that, beyond the IDlxPlugIn3 members, lets a
 * host list the editor types the plug-in supports, read the current editor type and choose one.
 * The interface derives from IUnknown, and .NET COM interop builds its vtable only from members
 * declared in the interface itself, so every inherited method is redeclared with new before the
 * added ones. Each method uses PreserveSig, so a failing HResult comes back as the return value
 * rather than as an exception. GetSupportedEditorTypes sizes its returned array from parameter 0:
 * a native count of 3 yields three 4-byte EditorType elements.
 */
using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    //IDlxPlugIn4 interface exposes methods to setup and configure DeviceLogix devices.

    [Guid("E7E7E31B-01ED-49ae-A236-54323027F6A0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugIn4 : IDlxPlugIn3
    {
        #region Methods

        // Methods of IDlxPlugIn3, redeclared in vtable order.

        [PreserveSig()]
        new HResult ProposeIdentityChange(IDlxCapabilities proposedDeviceSite);

        /// <summary>
        /// Declaration order fixes each method's vtable slot, so inserting, removing or reordering
        /// any line here shifts every later slot and calls the wrong native function.
        /// </summary>
        [PreserveSig()]
        new HResult ChangeIdentity();

        [PreserveSig()]
        new HResult SetOnlineMode(int onlineMode, IExmCipComms cipComms);

        [PreserveSig()]
        new HResult SetReadWriteMode(READWRITE_POLICY policy);

        [PreserveSig()]
        new HResult IsOnlineDirty();

        [PreserveSig()]
        new HResult Upload();

        [PreserveSig()]
        new HResult Download(DownloadType downloadType);

        [PreserveSig()]
        new HResult ApplyPropPageChanges(int needDownload);

        [PreserveSig()]
        new HResult CancelPropPageChanges();

        /// <summary>
        /// The data comes back as a raw pointer that interop does not marshal, so the caller must
        /// read exactly length bytes from it itself.
        /// </summary>
        [PreserveSig()]
        new HResult GetConfigData(out uint length, out IntPtr data);

        [PreserveSig()]
        new HResult GetPaddedConfigData(out uint length, out IntPtr data);

        [PreserveSig()]
        new HResult ClientInsureConfigurationInSynch(int clientInsureConfigInsynch);

        [PreserveSig()]
        new HResult RequestReport(IMfcStream stream);

        [PreserveSig()]
        new HResult SaveUnverifiedDataHandling(UnverifiedDataHandling handlingOperation);

        [PreserveSig()]
        new HResult GetCommsEventObject(out IExmCipEvents cipEvents);

        [PreserveSig()]
        new HResult AddDeviceLogixPageContent(IntPtr hwndParent, RECT pos);

        [PreserveSig()]
        new HResult StartEditor();

        [PreserveSig()]
        new HResult BringEditorToForeground();

        [PreserveSig()]
        new HResult UnloadEditor();

        [PreserveSig()]
        new HResult VerifyConfig();

        [PreserveSig()]
        new HResult ShowDeviceLogixPageHelp();

        /// <summary>
        /// From here to GetLogicEnabled are the slots that IDlxPlugIn2 in turn redeclares from
        /// IDlxPlugIn, and they must keep that relative order.
        /// </summary>
        [PreserveSig()]
        new HResult CompareMultipleDeviceStream(IMfcStream stream1, IMfcStream stream2, CompareType compareType, out CompareResult compareResult);

        [PreserveSig()]
        new HResult CompareDeviceConfigWithDefaultValue();

        [PreserveSig()]
        new HResult SetCommAndNetworkOverride(int flag);

        [PreserveSig()]
        new HResult DisableControlsOnReadOnly(int disableControl);

        [PreserveSig()]
        new HResult LoadConfig(IID clsidOldApplet, IMfcStream stream);

        [PreserveSig()]
        new HResult UseScreenFormatADRData(int useSFAdrData);

        [PreserveSig()]
        new HResult GetDeviceLogixCapabilitiesBlob(out uint length, out IntPtr dlxCapabilities);

        [PreserveSig()]
        new HResult GetIsReconfigurationBumpy();

        /// <summary>
        /// The outcome of the enable request is reported through enableStatus as well as through
        /// the returned HResult.
        /// </summary>
        [PreserveSig()]
        new HResult SetLogicEnabled(int logicEnabled, out LogicEnabledStatus enableStatus);

        [PreserveSig()]
        new HResult NeedLogicEnabledChangedNotification();

        [PreserveSig()]
        new HResult GetLogicEnabled(out LogicEnabledStatus enableStatus);

        /// <summary>
        /// This and the next two methods are the IDlxPlugIn3 additions; the three editor-type
        /// methods below occupy the slots after them.
        /// </summary>
        [PreserveSig()]
        new HResult HideDLXPropertiesDialog();

        /// <summary>
        /// The arguments are raw pointers, so the caller must allocate the native strings and keep
        /// them valid for the call, while GetConfigProperties returns strings marshalled as BSTRs,
        /// the interop default for COM interface strings.
        /// </summary>
        [PreserveSig()]
        new HResult SetConfigProperties(IntPtr author, IntPtr revision, IntPtr description);

        [PreserveSig()]
        new HResult GetConfigProperties(out string author, out string revision, out string description);

        /// <summary>
        /// Returns a list of the supported editor types.
        /// </summary>
        /// <param name="pdwEditorTypeNumber">Number of editor types</param>
        /// <param name="ppEditorTypeList">The supported editor types</param>
        /// <returns>HResult</returns>
        [PreserveSig()]
        HResult GetSupportedEditorTypes(out int pdwEditorTypeNumber, [MarshalAs(UnmanagedType.LPArray, ArraySubType= UnmanagedType.I4, SizeParamIndex = 0)] out EditorType[] ppEditorTypeList);

        /// <summary>
        /// Gets the current editor type.
        /// </summary>
        /// <param name="pCurrentEditorType">The current editor type</param>
        /// <returns>HResult</returns>
        [PreserveSig()]
        HResult GetCurrentEditorType(out EditorType pCurrentEditorType);

        /// <summary>
        /// Sets the editor type.
        /// </summary>
        /// <param name="specifiedEditorType">The editor type to use</param>
        /// <returns>HResult</returns>
        [PreserveSig()]
        HResult SetEditorType(EditorType specifiedEditorType);

        #endregion
    }

}
