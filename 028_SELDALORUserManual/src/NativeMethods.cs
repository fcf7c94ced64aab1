using System;
using System.Runtime.InteropServices;

namespace SELDALOR.UserManual
{
    /// <summary>
    /// The Win32 functions that the manual window calls.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool BringWindowToTop(IntPtr hWnd);
    }
}
