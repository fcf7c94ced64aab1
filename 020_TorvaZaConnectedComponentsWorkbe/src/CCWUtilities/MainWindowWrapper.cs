using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public class MainWindowWrapper : IWin32Window
    {
        private System.IntPtr _hwnd = new System.IntPtr();
        static IWin32Window mainWnd;

        private MainWindowWrapper()
        {
            _hwnd = new System.IntPtr(Utility.MainWindowHandle());
        }

        #region IWin32Window Members

        public System.IntPtr Handle
        {
            get { return _hwnd; }
        }

        #endregion

        public static IWin32Window GetMainWindow()
        {
            if (mainWnd == null)
            {
                mainWnd = new MainWindowWrapper();
            }

            // A zero handle yields null so callers fall back to no owner, and the wrapper is
            // dropped so a later call reads the handle again.
            if (mainWnd.Handle.Equals(System.IntPtr.Zero))
            {
                mainWnd = null;
            }
            return mainWnd;
        }
    }
}
