namespace NORSAREX.Utilities
{
    using System;
    using System.Windows;
    using System.Windows.Forms;

    using NORSAREX.ShellInterop;

    /// <summary>
    ///     Wrapper class which implements System.Windows.Forms.IWin32Window for wrapping
    ///     the shell main window handle.
    /// </summary>
    public class MainWindowWrapper : IWin32Window
    {
        /// <summary>
        ///     Private constructor.
        /// </summary>
        private MainWindowWrapper()
        {
            // The handle is read once at construction. Later changes to the shell window are not
            // seen by this cached instance.
            this.hwnd_ = (IntPtr)ShellUtils.MainWindowHandle;
        }

        /// <summary>
        ///     Gets the handle to the main window.
        ///     <seealso cref="IWin32Window.Handle" />
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return this.hwnd_;
            }
        }

        /// <summary>
        ///     Gets the main window.
        /// </summary>
        public static IWin32Window MainWindow
        {
            get
            {
                // Lazily created single instance, without locking.
                if (_mainWnd == null)
                {
                    _mainWnd = new MainWindowWrapper();
                }

                // Returns null while the shell has no window yet. The wrapper is then dropped, so a
                // later call reads the handle again.
                if (_mainWnd.Handle == IntPtr.Zero)
                {
                    _mainWnd = null;
                    return null;
                }

                return _mainWnd;
            }
        }

        public static Window GetCurrentMainWindow()
        {
            // This can throw when no WPF Application exists, because Application.Current is then
            // null.
            return System.Windows.Application.Current.MainWindow;
        }

        private readonly IntPtr hwnd_;
        private static IWin32Window _mainWnd;
    }
}
