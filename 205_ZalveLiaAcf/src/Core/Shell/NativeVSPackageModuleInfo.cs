/*
 * Describes a Visual Studio package whose assembly lies under the Windows directory. Its file
 * comes from the package's InprocServer32 registration, and its names come from the
 * IVsInstalledProduct interface. AcfVsxShell.LoadVSPackages calls IsNativeVSPackage to choose this
 * type. It also catches the ArgumentException and InvalidCastException the constructor throws for
 * a package it cannot describe.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace ZalveLia.Acf.Core.Shell {
    public class NativeVSPackageModuleInfo : AcfModuleInfo {
        /// <summary>
        /// Parent of the system directory, for example C:\Windows for C:\Windows\System32, computed
        /// once per process.
        /// </summary>
        private static DirectoryInfo _systemDirectory = Directory.GetParent(Environment.SystemDirectory);

        /// <summary>
        /// Gets a raw IUnknown for the package and asks it for IVsInstalledProduct. The file path
        /// is read from the InprocServer32 value under the Packages subkey named by packageGuid, so
        /// that text must match the registry subkey name.
        /// </summary>
        public NativeVSPackageModuleInfo(RegistryKey packagesKey, IVsPackage package, string packageGuid, string packageName, string packageDetails) {
            IntPtr pUnk = IntPtr.Zero;
            try{
                pUnk = Marshal.GetIUnknownForObject(package);
                if (pUnk.Equals(IntPtr.Zero)) {
                    throw new InvalidCastException("IUnknown");
                }
                var installedProduct = Marshal.GetTypedObjectForIUnknown(
                    pUnk,typeof(IVsInstalledProduct)) as IVsInstalledProduct;
                if (installedProduct == null) {
                    throw new InvalidCastException(typeof(IVsInstalledProduct).FullName);
                }
                using (var packageKey = packagesKey.OpenSubKey(packageGuid)) {
                    if (packageKey == null)
                        throw new ArgumentException(packageGuid);
                    var packagePath = packageKey.GetValue("InprocServer32") as string;
                    if (packagePath == null)
                        throw new ArgumentException(Path.Combine(packageGuid, "InprocServer32"));
                    File = new FileInfo(packagePath);
                }
                if (string.IsNullOrEmpty(packageName)){
                    // Without a product name, the title is the file name minus its extension, so
                    // Pkg.dll gives Pkg.
                    Title = File.Name.Substring(0, File.Name.Length - File.Extension.Length);
                }
                else{
                    Title = packageName;
                }
                string str3;
                // An empty packageDetails is replaced by the product's own ProductDetails text.
                if (String.IsNullOrEmpty(packageDetails)){
                    installedProduct.ProductDetails(out str3);
                    Description = str3;
                } else{
                    Description = packageDetails;
                }
                installedProduct.OfficialName(out str3);
                Product = str3;

                installedProduct.ProductID(out str3);
                LicenseKey = str3;
            }
            finally{
                // GetIUnknownForObject added a reference to the pointer, and it is released here
                // even when a step above throws.
                if (!pUnk.Equals(IntPtr.Zero)){
                    Marshal.Release(pUnk);
                }
            }
        }

        /// <summary>
        /// Case-insensitive prefix match of the assembly's location against the Windows directory.
        /// </summary>
        public static bool IsNativeVSPackage(Assembly packageAssembly) {
            string path = packageAssembly.Location;
            if (path.StartsWith(_systemDirectory.FullName, StringComparison.CurrentCultureIgnoreCase)) {
                return true;
            }
            return false;
        }

    }

}
