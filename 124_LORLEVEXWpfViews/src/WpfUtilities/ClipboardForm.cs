using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORLEVEX.WpfViews.WpfUtilities
{
    /// <summary>
    /// A hidden window control, hosted in a view, that registers for the system's clipboard
    /// notifications and has the view read the clipboard on each change.
    /// </summary>
    public class ClipboardForm : Control
    {
        private const int WM_CLIPBOARDUPDATE = 0x031D;

        private readonly IClipboardMonitor m_monitor;

        public ClipboardForm(IClipboardMonitor monitor)
        {
            m_monitor = monitor;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            AddClipboardFormatListener(Handle);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            RemoveClipboardFormatListener(Handle);
            base.OnHandleDestroyed(e);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CLIPBOARDUPDATE)
            {
                m_monitor.CheckClipboard();
            }
            base.WndProc(ref m);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool AddClipboardFormatListener(IntPtr hwnd);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RemoveClipboardFormatListener(IntPtr hwnd);
    }
}
