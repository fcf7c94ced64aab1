/*
 * Forwards mouse wheel messages from a Visual Studio document view to another window pane under
 * the mouse. When the mouse enters a pane or focus lands in it, the pane clears its own helper's
 * attachment and attaches itself to the current frame's document view; leaving detaches it. The
 * document view's PreProcessMessage then hands each message to the attached pane's
 * ProcessAttachMessage. That method raises WPF wheel events on the elements under the cursor or
 * resends the message to a Windows Forms control. The pane and the view are linked only through
 * IMouseWheelHelper, which both must implement.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Media;
using Microsoft.VisualStudio;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Shell {
    class WindowPaneHelper {
        private const int WM_MOUSEWHEEL = 0x020A;
        private readonly WindowPane _windowPane;
        private readonly IMouseWheelHelper _pane;
        /// <summary>
        /// The pane currently attached to this helper's document view. AttachControl sets it,
        /// DetachControl clears it, and PreProcessMessage reads it.
        /// </summary>
        private IMouseWheelHelper _attachedWindowPane;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int GetMessageTime();

        /// <summary>
        /// Hooks events as soon as the helper is built, so the pane's content or window must
        /// already exist.
        /// </summary>
        public WindowPaneHelper(WindowPane pane) {
            _windowPane = pane;
            _pane = _windowPane as IMouseWheelHelper;
            RegisterWindowPane();
        }

        /// <summary>
        /// Prefers WPF content, looking first at Content and then at the child of an ElementHost
        /// window. The Windows Forms events are hooked only when neither gives a FrameworkElement.
        /// Getting focus counts as entering, so keyboard activation also attaches the pane.
        /// </summary>
        public void RegisterWindowPane() {
            FrameworkElement wpfControl = _windowPane.Content as FrameworkElement;
            if (wpfControl == null && _windowPane.Window is ElementHost) {
                wpfControl = ((ElementHost)_windowPane.Window).Child as FrameworkElement;
            }
            if (wpfControl != null) {
                wpfControl.MouseEnter += wpfControl_MouseEnter;
                wpfControl.MouseLeave += wpfControl_MouseLeave;
                wpfControl.GotFocus += wpfControl_GotFocus;
                return;
            }
            var formControl = _windowPane.Window as System.Windows.Forms.Control;
            if (formControl != null) {
                formControl.MouseEnter += formControl_MouseEnter;
                formControl.MouseLeave += formControl_MouseLeave;
                formControl.GotFocus += formControl_GotFocus;
            }
        }

        void formControl_MouseLeave(object sender, EventArgs e) {
            MouseLeave();
        }

        void formControl_MouseEnter(object sender, EventArgs e) {
            MouseEnter();
        }

        void formControl_GotFocus(object sender, EventArgs e) {
            MouseEnter();
        }

        void wpfControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            MouseLeave();
        }

        void wpfControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            MouseEnter();
        }

        void wpfControl_GotFocus(object sender, RoutedEventArgs e) {
            MouseEnter();
        }

        /// <summary>
        /// Clears this pane's own attachment first. It then registers this pane with the current
        /// frame's document view, if that view is an IMouseWheelHelper.
        /// </summary>
        private void MouseEnter() {
            _pane.Helper.DetachControl();
            IVsWindowFrame currentFrame = GetCurrentFrame();
            if (currentFrame != null) {
                object win;
                currentFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out win);
                var mwh = win as IMouseWheelHelper;
                if (mwh != null) {
                    mwh.Helper.AttachControl(_pane);
                }
            }
        }

        /// <summary>
        /// Clears the current document view's attachment, whichever pane it holds.
        /// </summary>
        private void MouseLeave() {
            IVsWindowFrame currentFrame = GetCurrentFrame();
            if (currentFrame != null) {
                object win;
                currentFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out win);
                var mwh = win as IMouseWheelHelper;
                if (mwh != null) {
                    mwh.Helper.DetachControl();
                }
            }
        }

        public void AttachControl(IMouseWheelHelper windowPane) {
            _attachedWindowPane = windowPane;
        }

        public void DetachControl() {
            _attachedWindowPane = null;
        }

        /// <summary>
        /// Returns true only when an attached pane consumed the message. ProcessAttachMessage is
        /// private, so this call compiles because Helper is a WindowPaneHelper.
        /// </summary>
        public bool PreProcessMessage(ref System.Windows.Forms.Message m) {
            return _attachedWindowPane != null && _attachedWindowPane.Helper.ProcessAttachMessage(ref m);
        }

        /// <summary>
        /// Acts only on WM_MOUSEWHEEL. For WPF content it hit-tests at the mouse position and tries
        /// each input element found, stopping at the first that handles the wheel. It returns false
        /// outside the control's bounds or when no element handles the wheel. For a Windows Forms
        /// window it resends the message to the control's handle and still returns false.
        /// </summary>
        private bool ProcessAttachMessage(ref System.Windows.Forms.Message msg) {
            if (msg.Msg == WM_MOUSEWHEEL) {
                FrameworkElement wpfControl = _windowPane.Content as FrameworkElement;
                if (wpfControl == null && _windowPane.Window is ElementHost) {
                    wpfControl = ((ElementHost)_windowPane.Window).Child as FrameworkElement;
                }
                if (wpfControl != null) {
                    // Mouse.GetPosition is relative to the control, so the bounds rectangle starts
                    // at 0,0.
                    var rect = new Rect(0, 0, wpfControl.ActualWidth, wpfControl.ActualHeight);
                    System.Windows.Point hitPoint = Mouse.GetPosition((IInputElement)wpfControl);
                    if (rect.Contains(hitPoint)) {
                        List<IInputElement> focusElement = new List<IInputElement>();
                        VisualTreeHelper.HitTest(wpfControl,
                                                 null,
                                                 r => MyHitTestResult(focusElement, r),
                                                 new PointHitTestParameters(hitPoint));
                        if (focusElement.Count > 0) {
                            foreach (IInputElement el in focusElement) {
                                bool handle = HandleMouseWheel(msg, el);
                                if (handle) return true;
                            }
                        }
                    }
                    return false;
                }
                var window = _windowPane.Window as System.Windows.Forms.Control;
                if (window != null) {
                    SendMessage(window.Handle, msg.Msg, msg.WParam, msg.LParam);
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the active window frame from the selection monitor. A COMException yields null,
        /// which both mouse handlers treat as no frame.
        /// </summary>
        public static IVsWindowFrame GetCurrentFrame() {
            try {
                var monitorSelection =
                    (IVsMonitorSelection)Package.GetGlobalService(typeof (SVsShellMonitorSelection));
                object curFrame;
                monitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_WindowFrame,
                                                        out curFrame);
                return curFrame as IVsWindowFrame;
            }
            catch (COMException) {
                return null;
            }
        }

        /// <summary>
        /// Raises the tunneling PreviewMouseWheel first and, if no handler marks it handled, a
        /// fresh MouseWheel event. The result is the Handled flag of the last event raised. The
        /// timestamp comes from GetMessageTime, the time of the message being processed.
        /// </summary>
        private static bool HandleMouseWheel(System.Windows.Forms.Message msg, IInputElement focusedElement) {
            if (focusedElement != null) {
                int timeStamp = GetMessageTime();
                // The wheel delta sits in the high word of wParam, and the unchecked cast keeps
                // the low 32 bits on 64-bit processes.
                int delta = HiWord(unchecked((int)msg.WParam.ToInt64()));
                MouseWheelEventArgs args = new MouseWheelEventArgs(Mouse.PrimaryDevice, timeStamp, delta);
                args.RoutedEvent = Mouse.PreviewMouseWheelEvent;
                focusedElement.RaiseEvent(args);
                if (!args.Handled) {
                    args = new MouseWheelEventArgs(Mouse.PrimaryDevice, timeStamp, delta);
                    args.RoutedEvent = Mouse.MouseWheelEvent;
                    focusedElement.RaiseEvent(args);
                }
                return args.Handled;
            }
            return false;
        }

        /// <summary>
        /// Collects each visual hit that is an input element and keeps the hit test going. The list
        /// thus follows hit-test order, front to back, and HandleMouseWheel tries the topmost
        /// element first.
        /// </summary>
        private static HitTestResultBehavior MyHitTestResult(List<IInputElement> list, HitTestResult result) {
            if (result.VisualHit is IInputElement) {
                list.Add((IInputElement)result.VisualHit);
            }
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Arithmetic shift followed by a short cast keeps the sign: 0xFF880000 gives -120 and
        /// 0x00780000 gives 120.
        /// </summary>
        internal static int HiWord(int value) {
            return (short)(value >> 16);
        }
    }
}
