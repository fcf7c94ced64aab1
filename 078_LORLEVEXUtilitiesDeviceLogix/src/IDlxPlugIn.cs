/*
 * Managed declaration of the Device Logix editor's native COM interface, identified by its Guid
 * and derived only from IUnknown. Calls go through the interface's vtable, so the method order
 * here must match the native declaration slot for slot; moving, inserting or removing a method
 * sends calls to the wrong native function. Each method has PreserveSig, so failures come back as
 * HResult values to check, not as exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// Public Device Logix Editor COM API
    /// </summary>
    [Guid("52203D0C-6807-49CF-9DB5-19FAE4A300C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugIn
    {
        [PreserveSig]
        HResult ProposeIdentityChange(IDlxCapabilities proposedDeviceSite);
        [PreserveSig]
        HResult ChangeIdentity();
        /// <summary>
        /// onlineMode is a plain int flag, as are the int parameters of ApplyPropPageChanges,
        /// SetCommAndNetworkOverride and similar calls, matching 4-byte native flags.
        /// </summary>
        [PreserveSig]
        HResult SetOnlineMode(int onlineMode, IExmCipComms cipComms);
        [PreserveSig]
        HResult SetReadWriteMode(READWRITE_POLICY policy);
        [PreserveSig]
        HResult IsOnlineDirty();
        [PreserveSig]
        HResult Upload();
        [PreserveSig]
        HResult Download(DownloadType downloadType);
        [PreserveSig]
        HResult ApplyPropPageChanges(int needDownload);
        [PreserveSig]
        HResult CancelPropPageChanges();
        /// <summary>
        /// Unlike the byte[] capabilities call in IDlxCapabilities, GetConfigData and
        /// GetPaddedConfigData hand back a raw pointer and a byte count; the marshaler copies
        /// nothing, so the caller must copy length bytes out, for example with Marshal.Copy.
        /// </summary>
        [PreserveSig]
        HResult GetConfigData (out uint length, out IntPtr data);
        [PreserveSig]
        HResult GetPaddedConfigData(out uint length, out IntPtr data);
        [PreserveSig]
        HResult ClientInsureConfigurationInSynch (int clientInsureConfigInsynch);
        [PreserveSig]
        HResult RequestReport(IMfcStream stream);
        [PreserveSig]
        HResult SaveUnverifiedDataHandling(UnverifiedDataHandling handlingOperation);
        [PreserveSig]
        HResult GetCommsEventObject (out IExmCipEvents cipEvents);
        [PreserveSig]
        HResult AddDeviceLogixPageContent(IntPtr hwndParent, RECT pos);
        [PreserveSig]
        HResult StartEditor();
        [PreserveSig]
        HResult BringEditorToForeground();
        [PreserveSig]
        HResult UnloadEditor();
        [PreserveSig]
        HResult VerifyConfig ();
        [PreserveSig]
        HResult ShowDeviceLogixPageHelp ();
        [PreserveSig]
        HResult CompareMultipleDeviceStream (IMfcStream stream1, 
            IMfcStream stream2, CompareType compareType, out CompareResult compareResult);
        [PreserveSig]
        HResult CompareDeviceConfigWithDefaultValue ();
        [PreserveSig]
        HResult SetCommAndNetworkOverride (int flag);
        [PreserveSig]
        HResult DisableControlsOnReadOnly (int disableControl);
        [PreserveSig]
        HResult LoadConfig (IID clsidOldApplet, IMfcStream stream);

        [PreserveSig]
        HResult UseScreenFormatADRData (int useSFAdrData);

        [PreserveSig]
        HResult GetDeviceLogixCapabilitiesBlob(out uint length, out IntPtr dlxCapabilities);
    }
}
