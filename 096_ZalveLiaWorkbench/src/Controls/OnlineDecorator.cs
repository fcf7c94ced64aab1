/*
 * Content control exposing the debugger state as two bindable flags, IsOnline and IsOffline, kept
 * opposite to each other. It subscribes to the shell's debugger listener while loaded and
 * unsubscribes when unloaded, reading the current mode on load so the flags are right before any
 * change event arrives.
 */
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DebugEngine;

namespace ZalveLia.Workbench.Controls
{
    public class OnlineDecorator : ContentControl
    {
        public static readonly DependencyProperty IsOnlineProperty = DependencyProperty.Register(
            "IsOnline", typeof(bool), typeof(OnlineDecorator),
            new PropertyMetadata(false));

        /// <summary>
        /// Defaults to true so a decorator with no listener shows as offline.
        /// </summary>
        public static readonly DependencyProperty IsOfflineProperty = DependencyProperty.Register(
            "IsOffline", typeof(bool), typeof(OnlineDecorator),
            new PropertyMetadata(true));

        IAcfDebuggerListener _debuggerListener;

        public OnlineDecorator()
        {
            Loaded += OnlineDecorator_Loaded;
            Unloaded += OnlineDecorator_Unloaded;
        }

        public bool IsOnline
        {
            get { return (bool) GetValue(IsOnlineProperty); }
            set { SetValue(IsOnlineProperty, value); }
        }

        public bool IsOffline
        {
            get { return (bool) GetValue(IsOfflineProperty); }
            set { SetValue(IsOfflineProperty, value); }
        }

        void OnlineDecorator_Loaded(object sender, RoutedEventArgs e)
        {
            // Fetched from the shell until found, then reused; with no such service the flags keep
            // their defaults.
            if (_debuggerListener == null)
            {
                _debuggerListener =
                    AcfShell.Shell.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
            }
            if (_debuggerListener != null)
            {
                _debuggerListener.OnDebugModeChanged += OnDebugModeChanged;
                OnDebugModeChanged(_debuggerListener.DebugMode);
            }
        }

        void OnlineDecorator_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_debuggerListener == null)
            {
                _debuggerListener =
                    AcfShell.Shell.GetService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener;
            }
            if (_debuggerListener != null)
            {
                // Pairs with the subscription in Loaded, so a control loaded again does not get
                // the handler twice.
                _debuggerListener.OnDebugModeChanged -= OnDebugModeChanged;
            }
        }

        private void OnDebugModeChanged(AcfDBGMODE dbgMode)
        {
            // Every mode other than AcfDBGMODE_Off counts as online.
            IsOnline = dbgMode == AcfDBGMODE.AcfDBGMODE_Off? false : true;
            IsOffline = !IsOnline;
        }
    }
}
