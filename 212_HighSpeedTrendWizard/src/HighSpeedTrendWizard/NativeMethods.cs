/*
 * Declares the user32 SendMessage import that WaitCursor uses to message the active form.
 */
namespace HighSpeedTrendWizard
{
    using System;
    using System.Runtime.InteropServices;

    internal static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint message, IntPtr wParam, IntPtr lParam);
    }
}
