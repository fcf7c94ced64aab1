using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Windows Installer results that the path provider tests for.
    /// </summary>
    internal enum Results
    {
        SUCCESS = 0,
    }

    /// <summary>
    /// The installer queries that find the flash tool, and the window style calls of the update
    /// window. The installer queries go to the Windows Installer stand-in (MsiStandIn), which reads
    /// the installed products from the registry.
    /// </summary>
    internal static class NativeMethods
    {
        internal static uint MsiEnumRelatedProducts(string upgradeCode, int reserved, int index, StringBuilder productCode)
        {
            return MsiStandIn.Msi.MsiEnumRelatedProducts(upgradeCode, (uint)reserved, (uint)index, productCode);
        }

        internal static int MsiGetProductInfo(string productCode, string property, StringBuilder value, ref int valueSize)
        {
            uint size = (uint)valueSize;
            int result = (int)MsiStandIn.Msi.MsiGetProductInfo(productCode, property, value, ref size);
            valueSize = (int)size;
            return result;
        }

        [DllImport("user32.dll")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
