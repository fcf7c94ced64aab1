/*
 * Supplies a cached IWin32Window wrapping the handle returned by ShellUtils.MainWindowHandle, so
 * WinForms dialogs can be given that window as their owner.
 */
using System;
using System.Windows.Forms;

namespace TORLELIX.Utility
{
    /// <summary>
    /// the mainWindow must set as the parent of the MessageBox.show()
    /// </summary>
    public class MainWindowWrapper : IWin32Window
    {
        /// <summary>
        /// The handle is read once, at construction; a cached wrapper keeps that value.
        /// </summary>
        private MainWindowWrapper()
        {
            _hwnd = (IntPtr)ShellUtils.MainWindowHandle();
        }

        private IntPtr _hwnd;


        public IntPtr Handle
        {
            get { return _hwnd; }
        }


        public static System.Windows.Forms.IWin32Window GetMainWindow()
        {
            if (mainWnd == null)
            {
                mainWnd = new MainWindowWrapper();
            }

            // A zero handle is never cached: the wrapper is dropped and null is returned, so the
            // next call asks for the handle again.
            if (mainWnd.Handle == ((IntPtr)0))
            {
                mainWnd = null;
                return null;
            }

            return mainWnd;
        }

        private static System.Windows.Forms.IWin32Window mainWnd;

    }
}
