namespace JALROTIX.PVcScreenEditorPackage
{
	#region Using directives

    using System;
    using System.Runtime.InteropServices;

    #endregion

	/// <summary>
	/// Interop declarations
	/// </summary>
	internal class NativeMethods
	{
        private NativeMethods()
        {
        }

        /// <summary>
        /// Field order X then Y matches the native POINT layout, so MapWindowPoints can read and
        /// write it by reference.
        /// </summary>
        public struct POINT
        {
            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }
            public int X;
            public int Y;
        }

        /// <summary>
        /// Win32 mouse message identifiers, usable with SendMessage to forward clicks to a window
        /// handle.
        /// </summary>
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_MBUTTONDOWN = 0x0207;

        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(
            IntPtr hwnd,
            int msg,
            IntPtr wParam,
            [MarshalAs(UnmanagedType.IUnknown)] out object lParam);

        /// <summary>
        /// Converts points from one window's client coordinates to another's; with cPoints 1 only
        /// the single POINT passed by reference is mapped in place.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern int MapWindowPoints(HandleRef hWndFrom,
            HandleRef hWndTo,
            ref POINT lpPoints,
            [MarshalAs( UnmanagedType.U4)] int cPoints);

        /// <summary>
        /// Every DC obtained here must be handed back through ReleaseDC, or the device context is
        /// leaked.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDCEx(
            IntPtr hWnd,
            IntPtr hRgn,
            int flags);

        /// <summary>
        /// Release the dc handle. This is to be called by the class that calls GetDCEx
        /// (along with specifying the Paret hWnd) to tell the OS that the component
        /// is no longer interested in having that background brush
        /// </summary>
        /// <param name="hwnd">Parent handle</param>
        /// <param name="hDC">device context</param>
        /// <returns>true if successful, otherwise false</returns>
        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(
            IntPtr hwnd, 
            IntPtr hDC);

        [DllImport("User32")]
        internal static extern int SetClipboardViewer(int hWndNewViewer);

        [DllImport("User32", CharSet=CharSet.Auto)]
        internal static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext); 

        [DllImport("User32", CharSet=CharSet.Auto)]
        internal static extern int SendMessage(
            IntPtr hwnd,
            int wMsg,
            IntPtr wParam,
            IntPtr lParam);
	}
}
