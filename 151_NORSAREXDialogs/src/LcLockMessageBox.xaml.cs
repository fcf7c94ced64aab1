using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using NORSAREX.ServiceProvider;

namespace NORSAREX.Dialogs
{
    /// <summary>
    /// Interaction logic for LcLockMessageBox.xaml
    /// </summary>
    public partial class LcLockMessageBox : ICleanable, IDisposable
    {
        private readonly LcLockMessageBoxVM vm_;

        /// <summary>
        /// Property of Result
        /// </summary>
        public LcUserMessageBoxResult Result { get; private set; }

        public LcLockMessageBox(Int32 deviceId)
        {
            InitializeComponent();

            // first to get system warning icon
            var icon = System.Drawing.SystemIcons.Warning;
            // Converts the GDI warning icon to a WPF bitmap source. An empty rect keeps the icon's
            // full size.
            var bmpSourceIcon = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            // then to bind it with the system icon image
            SystemIcon.Source = bmpSourceIcon;

            Owner = System.Windows.Application.Current.MainWindow;
            // Two check boxes bind to the view model's CheckStatus entries, and Continue stays
            // disabled until both are checked.
            vm_ = new LcLockMessageBoxVM(deviceId);
            DataContext = vm_;

            // when IOnlineSession is disconnetced, it means the message box is no more needed so close message box
            var deviceSession = GenerateOnlineSession(deviceId);
            // Without a devices data manager there is no session to watch, so the box then stays
            // open until a button closes it.
            if (deviceSession != null)
            {
                deviceSession.ConnectionLost += OnlineSession_ConnectionLost;
            }
        }

        #region Callbacks

        /// <summary>
        /// Result keeps its default value if the window is closed another way, such as on lost
        /// connection.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Result = LcUserMessageBoxResult.Cancel;
            Close();
        }

        private void ContinueButton_Click(object sender, RoutedEventArgs e)
        {
            Result = LcUserMessageBoxResult.Continue;
            Close();
        }
        #endregion

        /// <summary>
        /// Returns null when no devices data manager is registered, but throws when the manager has
        /// no session for the device.
        /// </summary>
        private static IOnlineSession GenerateOnlineSession(Int32 deviceId)
        {
            var devicesDataManager = LcServicesProvider.Instance.GetServiceProvider<IDevicesDataManager>();
            if (devicesDataManager == null)
            {
                return null;
            }

            // get the IOnlineSession instance for the specified device id to observer its closet event
            var deviceSession = devicesDataManager.GetOnlineSession(deviceId);
            if (deviceSession == null)
            {
                // should not be null if connection succeeded
                throw new LcException(typeof(LcLockMessageBox).ToString(),
                    string.Format("Failed to get the online session instance for device {0}", deviceId));
            }

            return deviceSession;
        }

        /// <summary>
        /// ConnectionLost may be raised off the UI thread, so Close is marshalled onto the
        /// registered UI dispatcher. Without one the box stays open.
        /// </summary>
        private void OnlineSession_ConnectionLost(object sender, EventArgs e)
        {
            // called from Close function may send message to device
            // so should call it from UI thrad
            var uiDispatcher = LcServicesProvider.Instance.GetServiceProvider<Dispatcher>();
            if (uiDispatcher != null)
            {
                uiDispatcher.Invoke(Close);
            }
        }

        /// <summary>
        /// Unhooks the view model's collection handler. Call it when the dialog is finished with.
        /// </summary>
        public void Cleanup()
        {
            if (vm_ != null)
            {
                vm_.Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (vm_ != null)
                {
                    vm_.Dispose();
                }
            }
        }
    }
}
