using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities.DeviceLogix
{
    //IDlxPlugInSite interface exposes methods to plugin site on which any plug-in is called.

    [Guid("34B41A83-25B7-4540-86E1-1FFDB2FC2160"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDlxPlugInSite
    {
        #region Methods        
        
        /// <summary>
        /// Get progress dialog object.
        /// </summary>
        /// <param name="progressDlg">DlxProgressDlg object</param>
        /// <returns>interface object</returns>
        [PreserveSig]
        HResult GetProgressDlg(out IDlxProgressDlg progressDlg);

        /// <summary>
        /// Gets locale id.
        /// </summary>
        /// <returns>number that speifies locale</returns>
        [PreserveSig]
        HResult GetLocale(out int lcid);

        /// <summary>
        /// Upload device configs.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult UploadDevice();

        /// <summary>
        /// Download device configs.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult DownloadDevice();

        /// <summary>
        /// Apply changes to configs.
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ApplyPropPageChanges();

        /// <summary>
        /// Retireve parameter info and size from the plugin site.
        /// </summary>
        /// <param name="length">Number of bytes</param>
        /// <param name="configParamData">The pionter to requested data</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult GetConfigParamData(out uint length, IntPtr configParamData);

        /// <summary>
        /// This method is called when editor is launched.
        /// </summary>
        /// <param name="status">Status flag to specify editor is launched or closed</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult EditorLaunched(int status);

        /// <summary>
        /// Synchronize DeviceLogix Config Screen with Add on Profile Config
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult DownloadChanges();

        /// <summary>
        /// Read the IO cookies cnb and pnb from device.
        /// </summary>
        /// <param name="cnbSize">Config cookie</param>
        /// <param name="pnbSize">Produce cookie</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ReadIOAssemblyInfo(out short cnbSize, out short pnbSize);

        /// <summary>
        /// Allows the plugin to request to come on-line ,if the app is offline
        /// </summary>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult ApplyOnlineEdit();

        /// <summary>
        /// Update controller data
        /// </summary>
        /// <param name="validate">validation flag</param>
        /// <returns>HRESULT</returns>
        [PreserveSig]
        HResult UpdateData(int validate);

        /// <summary>
        /// Gets the device context.
        /// </summary>
        /// <param name="name">The displayname</param>
        /// <returns>HRESULT</returns>
        [PreserveSig]
        HResult GetDeviceContext([MarshalAs(UnmanagedType.BStr)] out string name);

        /// <summary>
        /// Invites the user to change to read/write mode of the device.
        /// </summary>
        /// <param name="hWndParent">parent window handle</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult PromptForReadOnly(IntPtr hWndParent);

        /// <summary>
        /// Gets the device asa key.
        /// </summary>
        /// <param name="deviceKey">The device asa key interface</param>
        /// <returns>HResult</returns>
        [PreserveSig]
        HResult GetDeviceKey(out LORLEVEX.Utilities.CIP.AsaKey deviceKey);
        #endregion
    }

} //End namespace
