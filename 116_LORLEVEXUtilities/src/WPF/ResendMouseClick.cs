/*
 * A content control that hands mouse button presses on to whatever lies beneath it. Each left or
 * right down or up it receives is replayed as a native mouse event at the same screen point.
 * Before the replay, the control stops taking hit tests, so the replayed event reaches the element
 * behind it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ResendMouseClick : ContentControl
	{
		#region Internals

		[DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto, EntryPoint = "mouse_event")]
		private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, IntPtr dwExtraInfo);

		/// <summary>
		/// Flag values for the native call's dwFlags argument, cast straight to uint by
		/// DoMouseClick.
		/// </summary>
		private enum MouseEvent
		{
			LeftDown = 0x02,
			LeftUp = 0x04,
			RightDown = 0x08,
			RightUp = 0x10
		}

		#endregion

		#region Constructors

		public ResendMouseClick()
		{
			IsTabStop = false;
		}

		#endregion

		#region Protected Overrides

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			DoMouseClickSet(MouseEvent.LeftDown);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
			DoMouseClickSet(MouseEvent.LeftUp);
		}

		protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonDown(e);
			DoMouseClickSet(MouseEvent.RightDown);
		}

		protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonUp(e);
			DoMouseClickSet(MouseEvent.RightUp);
		}

		#endregion

		#region Private Methods

		private void DoMouseClickSet(MouseEvent e)
		{
			IsHitTestVisible = false;
			// The replay is queued at ContextIdle so the current input finishes first. Hit testing
			// is switched back on only after the native event has been sent.
			Dispatcher.BeginInvoke(new Action<MouseEvent>(me =>
			{
				DoMouseClick(me);
				IsHitTestVisible = true;
			}), DispatcherPriority.ContextIdle, e);
		}

		/// <summary>
		/// Converts the cursor position relative to this control into screen coordinates; the casts
		/// to uint drop any fractional part.
		/// </summary>
		private void DoMouseClick(MouseEvent e)
		{
			// Determine the Location of the Mouse
			var eppint = PointToScreen(Mouse.GetPosition(this));

			mouse_event((uint)e, (uint)eppint.X, (uint)eppint.Y, 0, IntPtr.Zero);
		}

		#endregion
	}
}
