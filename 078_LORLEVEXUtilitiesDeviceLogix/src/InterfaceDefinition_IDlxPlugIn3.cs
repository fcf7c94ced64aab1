using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    //IDlxPlugIn3 interface exposes methods to setup and configure DeviceLogix devices.

    [Guid("1933F7CE-98D3-4e72-BFA6-135833C05205"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugIn3 : IDlxPlugIn2
    {
        #region Methods

        // Methods of IDlxPlugIn2, redeclared in vtable order.

        [PreserveSig()]
        new HResult ProposeIdentityChange(IDlxCapabilities proposedDeviceSite);

        /// <summary>
        /// Each method is redeclared with new in the same order as in IDlxPlugIn2, because a COM
        /// interop interface lays out its vtable only from the members it declares. Inserting,
        /// removing or reordering any of these shifts every later slot and makes native callers
        /// reach the wrong method.
        /// </summary>
        [PreserveSig()]
        new HResult ChangeIdentity();

        /// <summary>
        /// The int stands in for a COM boolean: 1 means online and 0 means offline.
        /// </summary>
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

        /// <summary>
        /// needDownload is an int flag rather than a bool, so the native side sees a plain 4-byte
        /// value.
        /// </summary>
        [PreserveSig()]
        new HResult ApplyPropPageChanges(int needDownload);

        [PreserveSig()]
        new HResult CancelPropPageChanges();

        /// <summary>
        /// With PreserveSig, the returned HResult is handed back to the caller unchanged rather
        /// than thrown as an exception. The caller must check it before using length or data.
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
        /// These members are inherited from IDlxPlugIn and were already redeclared with new in
        /// IDlxPlugIn2. They are redeclared again here so that they keep their slots ahead of the
        /// methods added below.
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

        [PreserveSig()]
        new HResult SetLogicEnabled(int logicEnabled, out LogicEnabledStatus enableStatus);

        [PreserveSig()]
        new HResult NeedLogicEnabledChangedNotification();

        /// <summary>
        /// This is the last inherited slot. Any new methods of this interface must follow it and no
        /// earlier member may be placed after them.
        /// </summary>
        [PreserveSig()]
        new HResult GetLogicEnabled(out LogicEnabledStatus enableStatus);

        /// <summary>
        /// Hides the tabbed dialog that is created by StartEditor in the InterfaceDefinition_IDlxPlugIn2 method 
        /// when the editor is type PageOnly.
        /// </summary>
        [PreserveSig()]
        HResult HideDLXPropertiesDialog();

        /// <summary>
        /// Sets configuration properties of the module. These properties include 
        /// Author, Revision and Description. The properties are meant to be displayed
        /// as read only properties in a properties possibly from the Add New Device wizard. 
        /// A default host will not show these properties on the advanced support options
        /// properties dialog.
        /// </summary>
        [PreserveSig()]
        HResult SetConfigProperties(IntPtr author, IntPtr revision, IntPtr description);

        /// <summary>
        /// Gets configuration properties of the module. These properties include 
        /// Author, Revision and Description. The properties are meant to be displayed
        /// as read only properties in a properties possibly from the Add New Device wizard. 
        /// A default host will not show these properties on the advanced support options
        /// properties dialog.
        /// </summary>
        [PreserveSig()]
        HResult GetConfigProperties(out string author, out string revision, out string description);
 
        #endregion
    }

    //***********************************************************************
    /// <summary>
    /// Specifies the types of editors the module can launch.
    /// </summary>
    public enum EditorWindowType
    {
        /// <summary>
        /// The enum has no explicit values, so PageOnly is 0, Dockable is 1 and Floating is 2.
        /// These values cross COM, so the members must not be reordered.
        /// </summary>
        PageOnly,
        Dockable,
        Floating
    }

}
