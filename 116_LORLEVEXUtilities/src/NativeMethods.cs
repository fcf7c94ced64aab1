using System;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// The Win32 functions that the utilities call.
    /// </summary>
    internal static class NativeMethods
    {
        internal const int WM_LBUTTONDOWN = 0x0201;
        internal const int WM_LBUTTONUP = 0x0202;
        internal const int WM_RBUTTONDOWN = 0x0204;
        internal const int WM_RBUTTONUP = 0x0205;
        internal const int WM_MBUTTONDOWN = 0x0207;
        internal const int WM_MBUTTONUP = 0x0208;

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x00080000;
        private const uint SC_CLOSE = 0xF060;
        private const uint MF_BYCOMMAND = 0x0;
        private const uint MF_ENABLED = 0x0;
        private const uint MF_GRAYED = 0x1;

        internal delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

        internal enum HookType
        {
            WH_MOUSE_LL = 14,
        }

        [Flags]
        internal enum DuplicateOptions : uint
        {
            DUPLICATE_CLOSE_SOURCE = 0x1,
            DUPLICATE_SAME_ACCESS = 0x2,
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string fileName);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr SetWindowsHookEx(HookType hookType, HookProc callback, IntPtr module, uint threadId);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnhookWindowsHookEx(IntPtr hook);

        [DllImport("user32.dll")]
        internal static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DuplicateHandle(IntPtr sourceProcessHandle, IntPtr sourceHandle, IntPtr targetProcessHandle,
            out IntPtr targetHandle, uint desiredAccess, [MarshalAs(UnmanagedType.Bool)] bool inheritHandle, DuplicateOptions options);

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int memcmp(byte[] b1, byte[] b2, UIntPtr count);

        [DllImport("rpcrt4.dll", SetLastError = true)]
        private static extern int UuidCreateSequential(out Guid guid);

        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        internal static extern HResult StgIsStorageFile(string file);

        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        internal static extern HResult StgCreateDocfile(string file, MfcStorageFlags mode, uint reserved, out IMfcStorage storage);

        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        internal static extern HResult StgOpenStorage(string file, IMfcStorage priority, MfcStorageFlags mode, IntPtr snbExclude,
            uint reserved, out IMfcStorage storage);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool revert);

        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr menu, uint item, uint enable);

        internal static Guid GetSequentialGuid()
        {
            Guid guid;
            int result = UuidCreateSequential(out guid);
            if (result != 0 && result != 1824 /* RPC_S_UUID_LOCAL_ONLY */)
            {
                return Guid.NewGuid();
            }
            return guid;
        }

        /// <summary>
        /// Shows or hides the system menu, and so the close button, of a window.
        /// </summary>
        internal static void SetHasClose(IntPtr hWnd, bool hasClose)
        {
            int style = GetWindowLong(hWnd, GWL_STYLE);
            SetWindowLong(hWnd, GWL_STYLE, hasClose ? style | WS_SYSMENU : style & ~WS_SYSMENU);
        }

        internal static void DisableSystemMenuCloseWindowButton(IntPtr hWnd)
        {
            EnableMenuItem(GetSystemMenu(hWnd, false), SC_CLOSE, MF_BYCOMMAND | MF_GRAYED);
        }

        internal static void EnableSystemMenuCloseWindowButton(IntPtr hWnd)
        {
            EnableMenuItem(GetSystemMenu(hWnd, false), SC_CLOSE, MF_BYCOMMAND | MF_ENABLED);
        }
    }
}
