/*
 * Shows a modal warning dialog that asks the user to confirm or cancel a reset of one device, and
 * closes itself if that device's online session reports a lost connection. The constructor loads
 * the system warning icon, parents the window to the main window and subscribes to the session
 * found through the device data manager. Each button records its choice in Result before closing.
 * A close by any other path leaves Result at its default, Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Diagnostics.CodeAnalysis;
using NORSAREX.Base;
using NORSAREX.Logger;
using NORSAREX.ServiceProvider;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;

namespace NORSAREX.Dialogs
{
    /// <summary>
    /// Interaction logic for LcResetMessageBox.xaml
    /// </summary>
    public partial class LcResetMessageBox
    {
        public LcResetMessageBox(int deviceId)
        {
            InitializeComponent();
            var icon = System.Drawing.SystemIcons.Warning;
            var imageSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            SystemIcon.Source = imageSource;

            Owner = Application.Current.MainWindow;

            // If no device manager is registered, this yields null and the dialog runs without
            // watching the connection. If the manager has no session for the device, an exception
            // is thrown, so construction fails.
            var onlineSession = GenerateOnlineSession(deviceId);
            if (onlineSession != null)
            {
                onlineSession.ConnectionLost += OnlineSession_ConnectionLost;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Result = LcUserMessageBoxResult.Cancel;
            Close();
        }
        
        public LcUserMessageBoxResult Result { get; private set; }

        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            Result = LcUserMessageBoxResult.Reset;
            Close();
        }

        /// <summary>
        ///   Gets the online session of the device.
        /// </summary>
        /// <returns>The requested online session.</returns>
        private static IOnlineSession GenerateOnlineSession(int deviceId)
        {
            var deviceManager = LcServicesProvider.Instance.GetServiceProvider<IDevicesDataManager>();
            if (deviceManager == null)
            {
                return null; //just optional!
            }

            var onlineSession = deviceManager.GetOnlineSession(deviceId);
            if (onlineSession == null)
            {
                throw new LcException(typeof(LcLockMessageBox).ToString(), string.Format("Failed to get the online session instance for device {0}", deviceId));
            }

            return onlineSession;
        }

        /// <summary>
        ///   Handles the session connection lost event.
        /// </summary>
        private void OnlineSession_ConnectionLost(object sender, EventArgs e)
        {
            var uiDispatcher = LcServicesProvider.Instance.GetServiceProvider<System.Windows.Threading.Dispatcher>();
            if (uiDispatcher != null)
            {
                // A WPF window may only be closed from the thread that owns it, so Close goes
                // through Invoke on the UI dispatcher. If no dispatcher is registered, the event
                // is ignored.
                uiDispatcher.Invoke(new Action(Close));
            }
        }
    }
}
