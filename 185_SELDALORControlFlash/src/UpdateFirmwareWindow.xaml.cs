/*
 * Runs the firmware update or reset dialog by sharing one ActiveX flashing control between the
 * window, an IControlFlashWrapper, a model and a view model. The constructor hooks the control's
 * progress and done events to the view model. It then gives the wrapper the executable path and
 * the control, and builds the model and the view model on the wrapper. The device browser's
 * callback changes the connection path. The Update button checks the upgrade, starts the view
 * model and then runs the script on the control. Closing is refused while an update is in
 * progress, and the window's system menu is removed once it has loaded.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Navigation;
using Microsoft.VisualStudio.PlatformUI;
using SELDALOR.ControlFlash;
using SELDALOR.CatalogPackage;
using CONTROLFLASHLib;
using SELDALOR.Logger;
using SELDALOR.UIHelper;
using LORLEVEX.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using DialogResult = System.Windows.Forms.DialogResult;
using IWin32Window = System.Windows.Forms.IWin32Window;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using SELDALOR.Core.Globalization;
using AxCONTROLFLASHLib;
using System.Drawing;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Interaction logic for UpdateFirmwareWindow.xaml
    /// </summary>
    public partial class UpdateFirmwareWindow : DialogWindow
    {
        private readonly UpdateFirmwareWindowViewModel _updateFirmwareWindowViewModel;
        private readonly UpdateFirmwareWindowModel _updateFirmwareWindowModel;
        private readonly IControlFlashWrapper _iControlFlashWrapper;
        private readonly IMessageBoxWrapper _iMessageBoxWrapper;
        /// <summary>
        /// Reset mode picks the help topic, the cleanup on close, and the flags passed to
        /// IsAllowUpgrade and PopulateControlFlashObjects.
        /// </summary>
        private readonly bool _isResetFirmwareMode;
        /// <summary>
        /// Win32 GWL_STYLE index and WS_SYSMENU style bit, used only in
        /// UpdateFirmwareWindow_OnLoaded.
        /// </summary>
        private const int _gwlStyle = -16;
        private const int _wsSysmenu = 0x80000;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateFirmwareWindow"/> class.
        /// </summary>
        /// <param name="iMessageBoxWrapper">The message box wrapper.</param>
        /// <param name="iFlashableDevice">The i flashable device.</param>
        /// <param name="iControlFlashWrapper">The control flash wrapper.</param>
        /// <param name="iControlFlashPathProvider">The control flash path provider.</param>
        /// <param name="reloadDeviceAfterFlashingDone">if set to <c>true</c> [reload device after flashing done].</param>
        /// <param name="isResetFirmwareMode">if set to <c>true</c> [is reset firmware mode].</param>
        /// <param name="deviceImage">The device image.</param>
        public UpdateFirmwareWindow(IMessageBoxWrapper iMessageBoxWrapper, IFlashableDevice iFlashableDevice, IControlFlashWrapper iControlFlashWrapper,
            IControlFlashPathProvider iControlFlashPathProvider, bool reloadDeviceAfterFlashingDone, bool isResetFirmwareMode, System.Drawing.Image deviceImage = null)
        {
            InitializeComponent();

            _isResetFirmwareMode = isResetFirmwareMode;
            _iMessageBoxWrapper = iMessageBoxWrapper;
            // The events are subscribed only when the control exists; without it, no progress or
            // completion ever reaches the view model.
            if (ControlFlashActiveX.GetControlFlashActiveX() != null)
            {
                ControlFlashActiveX.GetControlFlashActiveX().OnDone += _axControlFlash_OnDone;
                ControlFlashActiveX.GetControlFlashActiveX().OnProgressChanged += _axControlFlash_OnProgressChanged;
            }
            _iControlFlashWrapper = iControlFlashWrapper;
            // The path is set on the wrapper before the model is built around it.
            _iControlFlashWrapper.ControlFlashPath = iControlFlashPathProvider.ControlFlashExecutablePath;
            _updateFirmwareWindowModel = new UpdateFirmwareWindowModel(_iControlFlashWrapper);
            // The same control that raises the subscribed events is handed to the wrapper.
            _iControlFlashWrapper.SetActiveXControl(ControlFlashActiveX.GetControlFlashActiveX());
            _updateFirmwareWindowViewModel = new UpdateFirmwareWindowViewModel(_iMessageBoxWrapper, iFlashableDevice, _updateFirmwareWindowModel, reloadDeviceAfterFlashingDone, _isResetFirmwareMode, deviceImage);
            DataContext = _updateFirmwareWindowViewModel;
            Closing += UpdateFirmwareWindow_Closing;
        }

        /// <summary>
        /// Updates the firmware window closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void UpdateFirmwareWindow_Closing(object sender, CancelEventArgs e)
        {
            // While the view model reports IsUpdateAndDownloadFirmwareInProgress as true, the
            // close is cancelled and the dialog stays open.
            e.Cancel = _updateFirmwareWindowViewModel != null && _updateFirmwareWindowViewModel.IsUpdateAndDownloadFirmwareInProgress;
            // Cleanup runs only when the close goes ahead and the window is in reset mode.
            if (!e.Cancel && _isResetFirmwareMode && _updateFirmwareWindowViewModel != null)
            {
                _updateFirmwareWindowViewModel.CleanUp();
            }
        }

        /// <summary>
        /// Handles the RequestNavigate event of the SelectExistingDevice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs"/> instance containing the event data.</param>
        private void SelectExistingDevice_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The chosen device comes back through DeviceConnectionBrowserCallback, with this
            // window as owner of the browser dialog.
            DeviceBrowserUtil.BrowseAndGetDeviceDetails(new WindowWrapper(this), DeviceConnectionBrowserCallback);
            e.Handled = true;
            // Activate brings this dialog back to the front after the browser dialog.
            Activate();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts a process on the link's absolute URI.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Callback function when device picker dialog closed
        /// </summary>
        /// <param name="response"></param>
        private void DeviceConnectionBrowserCallback(Response<LORLEVEX.Comm.CommConnection> response)
        {
            // Cancel does nothing. Any other non-success shows the result header as both the
            // message and the caption.
            if (response.Result.IsCancel())
            {
                return;
            }

            if (!response.Result.IsSuccess())
            {
                MessageBox.Show(response.Result.Header, response.Result.Header, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            
            var connectionPath = response.Data.ConnectionPath;
            // The new path is applied only if the command allows it.
            if (_updateFirmwareWindowViewModel != null && _updateFirmwareWindowViewModel.ChangeConnectionPathCommand.CanExecute(null))
            {
                // DeviceIdLoaded is cleared before the path changes, so the wrapper no longer
                // treats a device identity as loaded.
                _iControlFlashWrapper.DeviceIdLoaded = false;
                _updateFirmwareWindowViewModel.ChangeConnectionPathCommand.Execute(connectionPath);
            }
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (_updateFirmwareWindowViewModel != null)
            {
                // The wrapper may refuse the upgrade based on the mode and the script's
                // DialogNewRevision; if it does, nothing starts.
                if (!_iControlFlashWrapper.IsAllowUpgrade(_isResetFirmwareMode, _updateFirmwareWindowViewModel.Script.DialogNewRevision))
                {
                    return;
                }

                // Both the view model's CanStartUpdateFirmware and its device identity check must
                // pass.
                if (_updateFirmwareWindowViewModel.CanStartUpdateFirmware(null) && _updateFirmwareWindowViewModel.ValidateDeviceIdentity())
                {
                    _updateFirmwareWindowViewModel.StartUpdateFirmware();
                    // The view model is started before the control runs, so later progress and
                    // done events find it in its update state.
                    ControlFlashActiveX.StartUpdate(_updateFirmwareWindowViewModel.Script, _updateFirmwareWindowModel.ConnectionPath);
                }
            }
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            // Display the help page.
            Utility.DisplayF1HelpTopic(_isResetFirmwareMode ? "ResetFirmware" : "UpdateFirmware");
        }

        /// <summary>
        /// Passes the control's percentComplete and text to the view model.
        /// </summary>
        private void _axControlFlash_OnProgressChanged(object sender, IControlFlashEvents_OnProgressChangedEvent e)
        {
            if (_updateFirmwareWindowViewModel != null)
            {
                _updateFirmwareWindowViewModel.OnProgressChanged(e.percentComplete, e.text);
            }
        }

        /// <summary>
        /// Passes the control's retval to the view model as the result of the flashing operation.
        /// </summary>
        private void _axControlFlash_OnDone(object sender, IControlFlashEvents_OnDoneEvent e)
        {
            if (_updateFirmwareWindowViewModel != null)
            {
                _updateFirmwareWindowViewModel.OnFlashingOperationDone(e.retval);
            }
        }

        private void UpdateFirmwareWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handle exists once the window is loaded.
            var hWnd = new WindowInteropHelper(this).Handle;
            var value = NativeMethods.GetWindowLong(hWnd, _gwlStyle);
            // Clears only the WS_SYSMENU bit, leaving the other style bits unchanged; this removes
            // the title-bar system menu and its close button.
            NativeMethods.SetWindowLong(hWnd, _gwlStyle, value & ~_wsSysmenu);
        }

        /// <summary>
        /// Validate Device Identity
        /// </summary>
        /// <param name="connectionPath">Path of device connection</param>
        /// <param name="errorMessage">Error Message</param>
        /// <returns></returns>
        public bool ValidateDeviceIdentity(string connectionPath, out string errorMessage)
        {
            // Delegates entirely to the wrapper, which fills errorMessage.
            return _iControlFlashWrapper.ValidateDeviceIdentity(connectionPath, out errorMessage);
        }

        /// <summary>
        /// Populates the control flash objects.
        /// </summary>
        /// <param name="connectionPath">The connection path.</param>
        public void PopulateControlFlashObjects(string connectionPath)
        {
            _updateFirmwareWindowModel.PopulateControlFlashObjects(connectionPath, _isResetFirmwareMode);
            // Properties are refreshed after the model is populated, so the bindings show the new
            // values.
            _updateFirmwareWindowViewModel.RefreshProperties();
        }
    }
}
