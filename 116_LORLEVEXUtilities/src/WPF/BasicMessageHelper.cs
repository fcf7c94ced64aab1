using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// Shows message inputs as modal windows owned by the topmost window this helper has opened, so
	/// nested messages stack over each other.
	/// </summary>
	public static class BasicMessageHelper
	{
		public static void ShowMessageBox(this ITaskUserInput input)
		{
			// Inputs that manage their own window skip the owner stack entirely; Finished is still
			// set so a waiting worker thread is released.
			var ask = input as IUserInputSelfWindowing;

			if (null != ask)
			{
				ask.ShowMessageBox();
				// Set the input as finished so the work thread can resume.
				input.Finished.Set();
				return;
			}

			// We need an owner for the new window.
			// We will try to use the last window in the stack.
			// If the stack is empty, we will use the current process window.
			var window = new Window()
			{
				WindowStyle = WindowStyle.SingleBorderWindow,
				ShowInTaskbar = false,
				SizeToContent = SizeToContent.WidthAndHeight,
				ResizeMode = ResizeMode.NoResize,
				SnapsToDevicePixels = true,
				Title = Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductName
			};

			// The stack is shared across calls and threads, so every access is locked.
			lock (s_topWindowStack)
			{
				if (0 == s_topWindowStack.Count)
				{
					// With nothing on the stack the process main window is the owner; that wrapper
					// is null when the process has no main window handle.
					window.SetOwner(Win32WindowWrapper.CurrentProcessWindow);
				}
				else
				{
					window.SetOwner(new Win32WindowWrapper(s_topWindowStack.Peek()));
				}
			}

			window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

			// We need to reset the event since
			// the value of the event has no meaning going in.
			input.Finished.Reset();

			window.Content = new ContentPresenter()
			{
				Content = input
			};

			// If the input is an error message, log it.
			if (input is ErrorMessage)
			{
				// Error messages are logged before the window is shown, so they are recorded even
				// if the dialog is never answered.
				Logger.Instance.Error((input as ErrorMessage).Error);
			}

			// Close the window automatically when the input is
			// finished. This will happen when someone selects
			// a button.
			input
				.Finished
				.WaitAsync()
				.ContinueWithOnCurrentThread(t => window.Close());

			// Once the window is loaded add to the stack.
			window.Loaded += (o, e) =>
			{
				lock (s_topWindowStack)
				{
					var wih = new WindowInteropHelper(window);
					// The handle is pushed only once the window is loaded, because the HWND does
					// not exist before then.
					s_topWindowStack.Push(wih.Handle);
				}
			};

			window.ShowDialog();

			// This pop assumes Loaded ran; a window closed before loading would pop another
			// window's handle or throw on an empty stack.
			lock (s_topWindowStack)
			{
				// Ensure that we remove the window from the stack
				// no matter how it was closed.
				s_topWindowStack.Pop();
			}

			// Mark the input as finished.  This allows
			// the work thread to resume.
			input.Finished.Set();
		}

		/// <summary>
		/// Runs the callback on the dispatcher of the calling thread, so the window is closed on
		/// the UI thread that created it.
		/// </summary>
		static void ContinueWithOnCurrentThread<T>(this Task<T> task, Action<Task<T>> callback)
		{
			var currentThreadDispatcher = ThreadInvoker.Current;

			task.ContinueWith(t => currentThreadDispatcher.BeginThreadInvoke(callback, t));
		}

		/// <summary>
		/// Handles of currently open message windows; the top entry becomes the owner of the next
		/// one.
		/// </summary>
		static Stack<IntPtr> s_topWindowStack = new Stack<IntPtr>();
	}
}
