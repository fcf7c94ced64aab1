/*
 * Window helper that removes a window's title-bar icon. It adds the WS_EX_DLGMODALFRAME extended
 * style, then sends WM_SETICON twice to clear the big icon (wParam 1) and the small icon (wParam
 * 0).
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Ccw.Simulator.Utility;

namespace Ccw.Simulator
{
    static class WindowExtensions
    {
        private const int GwlExstyle = -20;
        private const int WsExDlgmodalframe = 0x0001;
        private const int WmSeticon = 0x0080;

        internal static void HideWindowIcon(this Window window) {
            // The window needs a native handle already, so this must be called once the window has
            // been created (for example from SourceInitialized), or hwnd is zero.
            var hwnd = new WindowInteropHelper(window).Handle;
            var extendedStyle = NativeMethods.GetWindowLong(hwnd, GwlExstyle);
            NativeMethods.SetWindowLong(hwnd, GwlExstyle, (extendedStyle | WsExDlgmodalframe));

            NativeMethods.SendMessage(hwnd, WmSeticon, new IntPtr(1), IntPtr.Zero);
            NativeMethods.SendMessage(hwnd, WmSeticon, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
