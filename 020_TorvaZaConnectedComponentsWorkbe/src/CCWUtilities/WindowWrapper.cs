using Microsoft.VisualStudio.PlatformUI;
using System;
using System.Windows.Forms;
using System.Windows.Interop;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Helper class that converts a handle to DialogWindow to a Windows.Forms.IWin32Window fixing the VS focus issue bug
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;
        /// <summary>
        /// The handle is read once here; a window with no handle yet gives IntPtr.Zero and this
        /// wrapper never updates it.
        /// </summary>
        public WindowWrapper(DialogWindow window)
        {
            this._hwnd = new WindowInteropHelper(window).Handle;
        }

        #region IWin32Window Members

        public IntPtr Handle
        {
            get { return this._hwnd; }
        }

        #endregion
    }
}
