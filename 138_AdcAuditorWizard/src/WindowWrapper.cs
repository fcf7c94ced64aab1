/*
 * Wraps a raw window handle as an IWin32Window so a WinForms dialog can be owned by a host window
 * given as a number; with no argument the handle is IntPtr.Zero.
 */
using System;
using System.Windows.Forms;

namespace AdcAuditorWizard
{
    internal class WindowWrapper : IWin32Window
    {
        private IntPtr m_handle = IntPtr.Zero;

        public WindowWrapper(IntPtr handle)
        {
            m_handle = handle; 
        }

        public WindowWrapper()
        {
        }

        public WindowWrapper(long handle)
        {
            m_handle = new IntPtr(handle);
        }

        public IntPtr Handle
        {
            get { return m_handle; }
        } 
    }
}
