/*
 * Attaches a shared tip popup to any element that sets the InfoTipMessage attached property, and
 * shows or hides that element's message as it gains or loses keyboard focus, is typed into or is
 * hovered. Setting a non-empty message creates one EAInfoTip per owning window, stored on the
 * window through a private attached property, and hooks the element's focus, mouse and key events
 * once; clearing the message hides the tip and unhooks them. Keyboard-driven calls pass priority 0
 * to ShowTip and HideTip and mouse-driven calls pass 1. One shared DispatcherTimer hides the tip a
 * fixed time after typing starts, and a new focus or hover stops it. All state is static and
 * shared by every window in the application.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace TorvaZa.EasyActivate
{
    public static class InfoTipBehavior
    {
        /// <summary>
        /// Delay between the first key press of a burst and hiding the tip; used as the timer
        /// interval in OnPreviewKeyDown.
        /// </summary>
        private const int InfoTipTimeoutOnKeyPressInSeconds = 2;
        /// <summary>
        /// Priority values passed to EAInfoTip.ShowTip and HideTip; each hide uses the same value
        /// as the input source that showed the tip.
        /// </summary>
        private const int KeyboardPriority = 0;
        private const int MousePriority = 1;

        /// <summary>
        /// Holds the EAInfoTip on a Window, so all elements in that window share one tip.
        /// </summary>
        private static readonly DependencyProperty InfoTipWindowProperty =
            DependencyProperty.RegisterAttached("InfoTipWindow", typeof(EAInfoTip), typeof(InfoTipBehavior), new UIPropertyMetadata(null));

        /// <summary>
        /// Set from markup; its change callback does all creation, hooking and unhooking.
        /// </summary>
        public static readonly DependencyProperty InfoTipMessageProperty =
            DependencyProperty.RegisterAttached("InfoTipMessage", typeof(string), typeof(InfoTipBehavior), new UIPropertyMetadata(string.Empty, OnInfoTipMessageChanged));

        /// <summary>
        /// Elements whose events are subscribed, so changing one non-empty message to another does
        /// not subscribe the handlers twice.
        /// </summary>
        private static HashSet<FrameworkElement> hookedElements = new HashSet<FrameworkElement>();
        /// <summary>
        /// Reentrancy guard: true while OnGotKeyboardFocus shows the tip and refocuses, so focus
        /// events raised by that work are ignored by both focus handlers.
        /// </summary>
        private static bool isShowingOnKeyboardFocus = false;
        /// <summary>
        /// A single timer for the whole application, so at most one key-press hide is pending at a
        /// time.
        /// </summary>
        private static DispatcherTimer inputTimer = new DispatcherTimer();
        /// <summary>
        /// Tip and element to hide when the timer ticks; set together in OnPreviewKeyDown.
        /// </summary>
        private static EAInfoTip inputTimerTip = null;
        private static FrameworkElement inputTimerElement = null;

        private static EAInfoTip GetInfoTipWindow(DependencyObject obj)
        {
            return (EAInfoTip)obj.GetValue(InfoTipWindowProperty);
        }

        private static void SetInfoTipWindow(DependencyObject obj, EAInfoTip value)
        {
            obj.SetValue(InfoTipWindowProperty, value);
        }

        public static string GetInfoTipMessage(DependencyObject obj)
        {
            return (string)obj.GetValue(InfoTipMessageProperty);
        }

        public static void SetInfoTipMessage(DependencyObject obj, string value)
        {
            obj.SetValue(InfoTipMessageProperty, value);
        }

        private static void OnInfoTipMessageChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = obj as FrameworkElement;
            if (element == null)
            {
                return;
            }

            // Window.GetWindow returns null for an element not yet in a window; the message is then
            // applied once the element is loaded.
            Window window = Window.GetWindow(element);
            if (window == null)
            {
                // Declared as null first so the lambda can refer to itself; it detaches before
                // replaying the change, so the replay runs once with the original event args.
                RoutedEventHandler onLoaded = null;
                onLoaded = (s, args) =>
                {
                    element.Loaded -= onLoaded;
                    OnInfoTipMessageChanged(element, e);
                };
                element.Loaded += onLoaded;
                return;
            }

            EAInfoTip infoTip = GetInfoTipWindow(window);
            string message = e.NewValue as string;

            if (!string.IsNullOrEmpty(message))
            {
                // Create the tip window for the owning window on first use.
                if (infoTip == null)
                {
                    infoTip = new EAInfoTip();
                    infoTip.Owner = window;
                    SetInfoTipWindow(window, infoTip);
                    // Subscribed only when the tip is created, so once per window.
                    window.LocationChanged += OnWindowLocationChange;
                }

                if (!hookedElements.Contains(element))
                {
                    element.MouseEnter += OnMouseEnter;
                    element.MouseLeave += OnMouseLeave;
                    element.LostKeyboardFocus += OnLostKeyboardFocus;
                    element.GotKeyboardFocus += OnGotKeyboardFocus;
                    element.PreviewKeyDown += OnPreviewKeyDown;
                    hookedElements.Add(element);
                }

                // An element that already has focus gets no GotKeyboardFocus event, so its tip is
                // shown here straight away.
                if (element.IsKeyboardFocused)
                {
                    infoTip.ShowTip(element, GetInfoTipMessage(element), KeyboardPriority);
                }
            }
            else
            {
                // Null when the message is cleared before any tip was created for the window.
                if (infoTip != null)
                {
                    infoTip.HideTip(element);
                }

                // Removing handlers that were never added does nothing, so this is also harmless
                // for elements that were never hooked.
                element.MouseEnter -= OnMouseEnter;
                element.MouseLeave -= OnMouseLeave;
                element.LostKeyboardFocus -= OnLostKeyboardFocus;
                element.GotKeyboardFocus -= OnGotKeyboardFocus;
                element.PreviewKeyDown -= OnPreviewKeyDown;
                hookedElements.Remove(element);
            }
        }

        private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (isShowingOnKeyboardFocus)
            {
                return;
            }

            isShowingOnKeyboardFocus = true;
            try
            {
                // Uses e.Source rather than sender, so for a focus event bubbling up from a child
                // element the child is the one looked up.
                FrameworkElement element = e.Source as FrameworkElement;
                if (element == null)
                {
                    return;
                }

                EAInfoTip infoTip = GetInfoTipWindow(Window.GetWindow(element));
                if (infoTip == null)
                {
                    return;
                }

                // Cancels a pending key-press hide, so a hide started on the previously focused
                // element cannot hide this new showing.
                inputTimer.Stop();
                infoTip.ShowTip(element, GetInfoTipMessage(element), KeyboardPriority);

                // Showing the tip may take the focus away; give it back.
                element.Focus();
            }
            finally
            {
                isShowingOnKeyboardFocus = false;
            }
        }

        /// <summary>
        /// Skipped while the focus handler's own Focus call may be moving focus.
        /// </summary>
        private static void OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (isShowingOnKeyboardFocus)
            {
                return;
            }

            FrameworkElement element = e.Source as FrameworkElement;
            if (element == null)
            {
                return;
            }

            EAInfoTip infoTip = GetInfoTipWindow(Window.GetWindow(element));
            if (infoTip == null)
            {
                return;
            }

            infoTip.HideTip(element, KeyboardPriority);
        }

        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // While a hide is pending, further keys do not restart the timer, so the tip goes two
            // seconds after the first key of a burst, not the last.
            if (inputTimer.IsEnabled)
            {
                return;
            }

            FrameworkElement element = e.Source as FrameworkElement;
            if (element == null)
            {
                return;
            }

            EAInfoTip infoTip = GetInfoTipWindow(Window.GetWindow(element));
            if (infoTip == null)
            {
                return;
            }

            // Hide the tip a short while after the user starts typing.
            inputTimerElement = element;
            inputTimerTip = infoTip;
            // Removing before adding keeps exactly one Tick subscription however often this runs.
            inputTimer.Tick -= OnInputTimerCompleted;
            inputTimer.Tick += OnInputTimerCompleted;
            // 0 hours, 0 minutes, 2 seconds.
            inputTimer.Interval = new TimeSpan(0, 0, InfoTipTimeoutOnKeyPressInSeconds);
            inputTimer.Start();
        }

        private static void OnInputTimerCompleted(object sender, EventArgs e)
        {
            if (inputTimerTip == null || inputTimerElement == null)
            {
                return;
            }

            // Stopping after the hide makes the timer fire once per key-press burst.
            inputTimerTip.HideTip(inputTimerElement, KeyboardPriority);
            inputTimer.Stop();
        }

        private static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            FrameworkElement element = e.Source as FrameworkElement;
            if (element == null)
            {
                return;
            }

            EAInfoTip infoTip = GetInfoTipWindow(Window.GetWindow(element));
            if (infoTip == null)
            {
                return;
            }

            // Uses mouse priority, matching the showing made in OnMouseEnter.
            infoTip.HideTip(element, MousePriority);
        }

        private static void OnMouseEnter(object sender, MouseEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            FrameworkElement element = e.Source as FrameworkElement;
            if (element == null)
            {
                return;
            }

            EAInfoTip infoTip = GetInfoTipWindow(Window.GetWindow(element));
            if (infoTip == null)
            {
                return;
            }

            if (inputTimer == null)
            {
                return;
            }

            // Hovering cancels any pending key-press hide.
            inputTimer.Stop();

            Window window = Window.GetWindow(element);
            if (window == null)
            {
                return;
            }

            // Remember the focused element so it can be restored after the tip is shown.
            IInputElement focusedElement = FocusManager.GetFocusedElement(window);
            infoTip.ShowTip(element, GetInfoTipMessage(element), MousePriority);
            // With nothing focused in the window, there is nothing to restore.
            if (focusedElement == null)
            {
                return;
            }

            focusedElement.Focus();
        }

        private static void OnWindowLocationChange(object sender, EventArgs e)
        {
            Window window = sender as Window;
            if (window == null)
            {
                return;
            }

            EAInfoTip infoTip = GetInfoTipWindow(window);
            if (infoTip == null)
            {
                return;
            }

            // Only windows that created a tip are subscribed, so the tip keeps its position
            // relative to its owner as the owner moves.
            infoTip.UpdateLocation();
        }
    }
}
