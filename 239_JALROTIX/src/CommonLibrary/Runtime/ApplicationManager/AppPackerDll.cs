/*
 * Calls the pack and unpack entry points of the native PVcAppPacker.dll through P/Invoke. Every
 * path is marshalled as a wide string and each result as a one-byte bool. When the DLL cannot be
 * found, each public method repeats the same call, with the same arguments, through the managed
 * PVcAppPacker.AppPacker class. Both public methods are virtual, so a subclass can replace the
 * packing behaviour.
 */
using System;
using System.Runtime.InteropServices;

namespace JALROTIX.CommonLibrary.Runtime.ApplicationManager
{
    public class AppPackerDll
    {
        #region Unpackage

        #region UnpackageCDELL

            /// <summary>
            /// Cdecl has to match the native export. I1 reads the returned bool as a single byte
            /// instead of the default four-byte Win32 BOOL.
            /// </summary>
            [DllImport("PVcAppPacker.dll", CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            static extern bool Unpackage([MarshalAs(UnmanagedType.LPWStr)]string filename,
            [MarshalAs(UnmanagedType.LPWStr)] string srcFilePath,
            [MarshalAs(UnmanagedType.LPWStr)] string unPackedAppFolder, bool bUDO);

            public virtual bool AppUnPackage(string fileName, string srcFilePath, string unPackedAppFolder, bool bUDO)
            {
                // Returns false when the native unpack reports failure. Where the designer runtime's
                // packer is not installed, its stand-in unpacks.
                try
                {
                    return Unpackage(fileName, srcFilePath, unPackedAppFolder, bUDO);
                }
                catch (DllNotFoundException)
                {
                    return PVcAppPacker.AppPacker.Unpackage(fileName, srcFilePath, unPackedAppFolder, bUDO);
                }
            }
            #endregion

        #endregion
        #region Package

            #region PackageCDELL


            [DllImport("PVcAppPacker.dll", CallingConvention = CallingConvention.Cdecl)]
            [return: MarshalAs(UnmanagedType.I1)]
            static extern bool Package([MarshalAs(UnmanagedType.LPWStr)] string fileName,
            [MarshalAs(UnmanagedType.LPWStr)] string unPackedAppSrcLocation,
            [MarshalAs(UnmanagedType.LPWStr)] string saveAsFullPathFilenameWithExt, bool bUDO);

            public virtual bool AppPackage(string fileName, string unPackedAppSrcLocation, string saveAsFullPathFilenameWithExt, bool bUDO)
            {
                // Only DllNotFoundException switches to the managed packer. Any other exception,
                // such as EntryPointNotFoundException for a missing export, reaches the caller.
                try
                {
                    return Package(fileName, unPackedAppSrcLocation, saveAsFullPathFilenameWithExt, bUDO);
                }
                catch (DllNotFoundException)
                {
                    return PVcAppPacker.AppPacker.Package(fileName, unPackedAppSrcLocation, saveAsFullPathFilenameWithExt, bUDO);
                }
            }


            #endregion

        #endregion
    }
}
