/*
 * Wraps a native window handle as an IWin32Window. The constructor rejects a zero handle, while
 * GetWindow returns null for one, so CurrentProcessWindow is null when the process has no main
 * window handle. The close-button methods pass the handle to NativeMethods.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;

namespace LORLEVEX.Utilities.WPF
{
	public class Win32WindowWrapper : IWin32Window
	{
		public Win32WindowWrapper(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				throw new ArgumentException("handle must be a valid window handle", "handle");

			Handle = handle;
		}

		public IntPtr Handle
		{
			get;
			set;
		}

		public static IWin32Window CurrentProcessWindow
		{
			get
			{
				return Win32WindowWrapper.GetWindow(Process.GetCurrentProcess().MainWindowHandle);
			}
		}

		public static IWin32Window GetWindow(IntPtr handle)
		{
			if (handle == IntPtr.Zero)
			{
				return null;
			}

			return new Win32WindowWrapper(handle);
		}

		public void DisableSystemMenuCloseWindowButton()
		{
			NativeMethods.DisableSystemMenuCloseWindowButton(Handle);
		}

		public void EnableSystemMenuCloseWindowButton()
		{
			NativeMethods.EnableSystemMenuCloseWindowButton(Handle);
		}
	}
}
