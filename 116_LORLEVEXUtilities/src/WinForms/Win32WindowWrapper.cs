/*
 * Wraps a native window handle as a WinForms IWin32Window and passes close-button enable or
 * disable requests for it to NativeMethods. The constructor rejects a zero handle, but GetWindow
 * returns null for one, so CurrentProcessWindow is null when the process has no main window.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace LORLEVEX.Utilities.WinForms
{
	public class Win32WindowWrapper : System.Windows.Forms.IWin32Window
	{
		public Win32WindowWrapper(System.IntPtr handle)
		{
			if (handle == System.IntPtr.Zero)
			{
				throw new System.ArgumentException("handle must be a valid window handle", "handle");
			}
			Handle = handle;
		}
		
		public System.IntPtr Handle { get; set; }

		public static System.Windows.Forms.IWin32Window CurrentProcessWindow
		{
			get
			{
				// MainWindowHandle is zero for a process without a visible main window, so callers
				// must check for null.
				return GetWindow(Process.GetCurrentProcess().MainWindowHandle);
			}
		}
		
		public static System.Windows.Forms.IWin32Window GetWindow(System.IntPtr handle)
		{
			if (handle == System.IntPtr.Zero)
			{
				return null;
			}
			return new Win32WindowWrapper(handle);
		}
		
		
		public void DisableSystemMenuCloseWindowButton()
		{
			NativeMethods.DisableSystemMenuCloseWindowButton(this.Handle);
		}
		
		public void EnableSystemMenuCloseWindowButton()
		{
			NativeMethods.EnableSystemMenuCloseWindowButton(this.Handle);
		}
	}
}
