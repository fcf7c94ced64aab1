/*
 * Declares a COM-visible contract for system information. It covers the software and platform
 * versions, font and image lists, and an int process number. The platform major and minor versions
 * are also read separately as long values.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;


namespace JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo
{
    /// <summary>
    /// Summary description for PVcSystemInfo.
    /// </summary>
    [ComVisibleAttribute(true),
        Guid("29082361-15c1-47e6-b2c9-e9b89148256b")]
    public interface IPVcSystemInfo
    {
        // Given a context, send back version information 
        string GetSoftwareVersion();

        /// <summary>
        /// The int format argument selects the version string's form; its values are not defined in
        /// this interface.
        /// </summary>
        string GetPlatformVersion(int format);

        bool GetFontList(out List<string> fontList);

        bool GetSystemImageList(out List<string> imageList);

        bool GetAppImageList(out List<string> imageList);

        int GetMvRTEProcessNumber();

        long GetPlatfomrMajorVersion();

        long GetPlatfomrMinorVersion();

    }
}
