using System.Runtime.InteropServices;
using System.Text;
using System;

namespace ZalveLia.Setup
{
    ///<summary>
    ///    Native method declarations.
    ///    This class includes methods that are a security risk if used improperly.
    ///</summary>
    public static class NativeMethods
    {
        /// <summary>
        /// nSize is counted in characters. lpReturnedString needs at least that capacity, otherwise
        /// the native call can write past the buffer.
        /// </summary>
        [CLSCompliant(false)]
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability", "CA1401:PInvokesShouldNotBeVisible")]
        public static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName);
    }
}
