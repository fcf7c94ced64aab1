using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    //IDlxPlugIn2 interface exposes methods to setup and configure DeviceLogix devices.

    [Guid("BC507ADA-6890-4930-B02C-9C2AE7C4ED92"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugIn2 : IDlxPlugIn
    {
        #region Methods

        /// <summary>
        /// Propose an identity change of the device.
        /// </summary>
        /// <param name="proposedDeviceSite">The capabilities of the proposed device</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ProposeIdentityChange(IDlxCapabilities proposedDeviceSite);

        /// <summary>
        /// Change the identity of the device.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ChangeIdentity();

        /// <summary>
        /// Set the onlinemode when connected or disconnected to the device.
        /// </summary>
        /// <param name="onlineMode">1 if onlinemode, 0 is offlinemode</param>
        /// <param name="cipComms">The cipComms interface</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult SetOnlineMode(int onlineMode, IExmCipComms cipComms);

        /// <summary>
        /// Set the read/write policy.
        /// </summary>
        /// <param name="policy">The read/write policy</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult SetReadWriteMode(READWRITE_POLICY policy);

        /// <summary>
        /// Check if the device configs are dirty.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult IsOnlineDirty();

        /// <summary>
        /// Upload device configs.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult Upload();

        /// <summary>
        /// Download device configs.
        /// </summary>
        /// <param name="downloadType">the type of download</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult Download(DownloadType downloadType);

        /// <summary>
        /// Apply changes to configs.
        /// </summary>
        /// <param name="needDownload">The parameter defines if this method needs to call in response to Apply with download</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ApplyPropPageChanges(int needDownload);

        /// <summary>
        /// Cancel property page changes.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult CancelPropPageChanges();

        /// <summary>
        /// Get DLX config block data.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult GetConfigData(out uint length, out IntPtr data);

        /// <summary>
        /// Get DLX config block data padded.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult GetPaddedConfigData(out uint length, out IntPtr data);

        /// <summary>
        /// Call this method to signify that it should be assumed that the configuration is 'in synch' with the device. 
        /// In offline mode, this method allows the client to enable further operations that require that the configuration 
        /// is in synch with the device.
        /// </summary>
        /// <param name="clientInsureConfigInsynch">True if the device configuration can be assumed to be in synch </param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ClientInsureConfigurationInSynch(int clientInsureConfigInsynch);

        /// <summary>
        /// Get device config report.
        /// </summary>
        /// <param name="stream">IMfcStream to write the html report</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult RequestReport(IMfcStream stream);

        /// <summary>
        /// Save the data if config is verified.
        /// </summary>
        /// <param name="handlingOperation">Flag to save the config</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult SaveUnverifiedDataHandling(UnverifiedDataHandling handlingOperation);

        /// <summary>
        /// Get live event object.
        /// </summary>
        /// <param name="cipEvents">The live event objec</param>
        /// <returns>The interface</returns>
        [PreserveSig]
        HResult GetCommsEventObject(out IExmCipEvents cipEvents);

        /// <summary>
        /// Add device configs property as child to the tabbed window page.
        /// </summary>
        /// <param name="hwndParent">IntPtr</param>
        /// <param name="pos">Rect</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult AddDeviceLogixPageContent(IntPtr hwndParent, RECT pos);

        /// <summary>
        /// Launch device-logix editor.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult StartEditor();

        /// <summary>
        /// Make the visible widget top-most.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult BringEditorToForeground();

        /// <summary>
        /// Destroy the editor if it is open.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult UnloadEditor();

        /// <summary>
        /// Verifies the DLX Configuration.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult VerifyConfig();

        /// <summary>
        /// Show the help page for DeviceLogix.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ShowDeviceLogixPageHelp();

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult CompareMultipleDeviceStream(IMfcStream stream1, IMfcStream stream2, CompareType compareType, out CompareResult compareResult);

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult CompareDeviceConfigWithDefaultValue();

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult SetCommAndNetworkOverride(int flag);

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult DisableControlsOnReadOnly(int disableControl);

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult LoadConfig(IID clsidOldApplet, IMfcStream stream);

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult UseScreenFormatADRData(int useSFAdrData);

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult GetDeviceLogixCapabilitiesBlob(out uint length, out IntPtr dlxCapabilities);

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult GetIsReconfigurationBumpy();

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult SetLogicEnabled(int logicEnabled, out LogicEnabledStatus enableStatus);

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult NeedLogicEnabledChangedNotification();

        /// <summary>
        /// Basically we have exposed all unused interface methods to InterfaceDefinition_IDlxPlugIn2
        /// </summary>
        [PreserveSig()]
        new HResult GetLogicEnabled(out LogicEnabledStatus enableStatus);
        #endregion
    }

} //End namespace
