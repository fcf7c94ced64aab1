using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Dialogs;
using NORSAREX.DeviceGraphicViewCtrl.ViewModel;
using NORSAREX.Device.Services;
using NORSAREX.Enums;
using NORSAREX.Globalization;

namespace NORSAREX.DeviceGraphicViewCtrl {
    /// <summary>
    /// ModeStatusCtrl control
    /// </summary>
    public partial class ModeStatusCtrl : UserControl,ICleanable {
        #region Private Field
        // The View Model which is the data context of this ModeStatusCtrl
        private ModeStatusVM vm_;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor of ModeStatusCtrl
        /// </summary>
        public ModeStatusCtrl() {
            InitializeComponent();
        }
        #endregion
        #region Public Method
        /// <summary>
        /// Initiate the view model of this Control
        /// </summary>
        /// <param name="windowId">Device window id</param>
        /// <param name="inDiagnostic">true if it is in diagnostic mode</param>
        public void SetVm(int windowId, bool inDiagnostic) {
            Dispose(true);
            // DeviceId must be set before the handler is attached, because the handler uses it to
            // build the warning.
            DeviceId = windowId;
            vm_ = new ModeStatusVM(windowId);
            DataContext = vm_;
            if (!inDiagnostic) {
                // In diagnostic mode the handler is never attached, so mode changes show no pop-up
                // there.
                vm_.SystemStatusChanged += Vm_SystemStatusChanged;
            }
        }
        #endregion
        #region Private Property
        /// <summary>
        /// The id of the Device which is bound to this control
        /// </summary>
        private int DeviceId { get; set; }
        #endregion
        #region Private Method
        /// <summary>
        /// Handler of SystemStatusChanged Event in this control
        /// </summary>
        /// <param name="sender">object invoking the event</param>
        /// <param name="systemStatusChangedEventArgs">New System Status</param>
        private void Vm_SystemStatusChanged(object sender, SystemStatusChangedEventArgs systemStatusChangedEventArgs) {
            if (systemStatusChangedEventArgs == null) {
                return;
            }
            var systemStatus = systemStatusChangedEventArgs.CurrentSystemStatus;
            // The device name leads the message and is followed by a line break, so the warning
            // text starts on its own line.
            var deviceName = DeviceServices.GetWarningDeviceName(DeviceId) + Environment.NewLine;
            var modeVM = sender as ModeStatusVM;
            //Display message if the device is not offline
            if (modeVM == null || !modeVM.IsOnline) {
                return;
            }
            if (systemStatus == SystemStatus.LockModeChangedToUnlocked) {
                deviceName += DeviceGraphicViewRes.UnlockModeChangedMsg;
                // Shown asynchronously so the status event is not blocked while the operator reads
                // the warning.
                LcMessageBox.ShowAsynchronously(deviceName, MessageBoxButton.OK, MessageBoxImage.Warning);
            } else if (systemStatus == SystemStatus.LockoutModeChangedToLockout) {
                var hwType = vm_.LightCurtainHwType ?? HwType.M4;
                // An M4 hardware type reports lockout as state 5 and any other type as state 7; an
                // unknown type is treated as M4.
                var lockoutState = hwType.Equals(HwType.M4) ? 5 : 7;
                deviceName += string.Format(DeviceGraphicViewRes.LockoutModeChangedMsg, lockoutState);
                LcMessageBox.ShowAsynchronously(deviceName, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion
        #region implement ICleanable
        /// <summary>
        /// Clean the ViewModel
        /// </summary>
        public void Cleanup() {
            if (vm_ != null) {
                // Detach before cleaning the view model so a late status change does not reach
                // this control.
                vm_.SystemStatusChanged -= Vm_SystemStatusChanged;
                vm_.Cleanup();
            }
        }
        /// <summary>
        /// Unsubscribe all event handler and release reference <see cref="IDisposable"/>.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Cleans up and disposes the view model.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged
        /// resources.</param>
        private void Dispose(bool disposing) {
            // Cleanup also runs here, so Dispose alone is enough to detach the handler and release
            // the view model.
            if (disposing && vm_ != null) {
                Cleanup();

                vm_.Dispose();
            }
        }
        #endregion
    }
}
