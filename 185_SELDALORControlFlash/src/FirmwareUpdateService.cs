/*
 * Opens the firmware update, factory reset and update-and-download dialogs for a device. Update
 * and reset share one flow: confirm the executable is found, store the path and device in fields,
 * build the UpdateFirmwareWindow, then either validate the given path and show the dialog or open
 * the device browser, whose callback reads those same fields to validate the chosen device and
 * show it. Exceptions from validation and population become logs and error messages here instead
 * of reaching callers. The ControlFlashWrapper property lets a caller inject a wrapper for one
 * call, and it is cleared once a window has taken it.
 */
using System;
using System.Drawing;
using System.Windows.Interop;
using CONTROLFLASHLib;
using Microsoft.VisualStudio.Shell;
using SELDALOR.ControlFlash.View;
using SELDALOR.Core.Globalization;
using LORLEVEX.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Reflection;
using SELDALOR.Logger;
using LORLEVEX.Comm;
using SELDALOR.CatalogPackage;
using System.IO;
using SELDALOR.UI.Framework;
using Environment = System.Environment;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Registers the class as the implementation of the SFirmwareUpdateService service type.
    /// </summary>
    [ProvideService(typeof(SFirmwareUpdateService))]
    public class FirmwareUpdateService : IFirmwareUpdateService
    {
        #region member variables

        /// <summary>
        /// Shared between the open methods and DeviceConnectionBrowserCallback; the callback
        /// overwrites it with the browsed path.
        /// </summary>
        private string _connectionPath;
        private IFlashableDevice _device;
        private readonly IDeviceConnectionBrowserWrapper _deviceConnectionBrowserWrapper;
        private readonly IMessageBoxWrapper _messageBoxWrapper;
        private readonly IControlFlashPathProvider _iControlFlashPathProvider;
        /// <summary>
        /// Built before the browser opens because the callback validates and shows this same
        /// window.
        /// </summary>
        private UpdateFirmwareWindow _updateFirmwareWindowView;
        /// <summary>
        /// Makes the main window the owner of the WPF dialog through its Win32 handle.
        /// </summary>
        private WindowInteropHelper _windowInteropHelper;
        private bool _reloadDeviceAfterFlashingDone;
        #endregion

        #region properties
        /// <summary>
        /// Optional per-call wrapper; when null, each open method builds a ControlFlashWrapper for
        /// the given device.
        /// </summary>
        public IControlFlashWrapper ControlFlashWrapper { get; set; }

        private static readonly CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region constructors
        public FirmwareUpdateService(IDeviceConnectionBrowserWrapper deviceConnectionBrowserWrapper, IMessageBoxWrapper messageBoxWrapper, IControlFlashPathProvider iControlFlashPathProvider)
        {
            _deviceConnectionBrowserWrapper = deviceConnectionBrowserWrapper;
            _iControlFlashPathProvider = iControlFlashPathProvider;
            _messageBoxWrapper = messageBoxWrapper;
        }

        #endregion
        public void OpenFirmwareUpdateWindow(string connectionPath, IFlashableDevice device, bool reloadDeviceAfterFlashingDone, Image deviceImage = null)
        {
            if (ControlFlashWrapper == null)
            {
                ControlFlashWrapper = new ControlFlashWrapper(device);
            }

            OpenUpdateFirmwareWindowbasedOnMode(connectionPath, device, ControlFlashWrapper, reloadDeviceAfterFlashingDone,false, deviceImage);

            // The window keeps its own reference, so clearing this only means the next call starts
            // with a new wrapper unless one is set again.
            ControlFlashWrapper = null;
        }

        public void OpenFirmwareResetWindow(string connectionPath, IFactoryResettableDevice device, bool reloadDeviceAfterFlashingDone)
        {
            if (ControlFlashWrapper == null)
            {
                ControlFlashWrapper = new ControlFlashWrapper(device);
            }

            // The reset device is passed as the flashable device; the true flag selects reset
            // mode.
            OpenUpdateFirmwareWindowbasedOnMode(connectionPath, device, ControlFlashWrapper, reloadDeviceAfterFlashingDone, true);

            ControlFlashWrapper = null;
        }

        private void OpenUpdateFirmwareWindowbasedOnMode(string connectionPath, IFlashableDevice device, IControlFlashWrapper iControlFlashWrapper,bool reloadDeviceAfterFlashingDone, bool isResetFirmwareMode, Image deviceImage = null)
        {
            try
            {

                // A missing executable has already been reported by IsControlFlashInstalled.
                if (!IsControlFlashInstalled())
                {
                    return;
                }

                _connectionPath = connectionPath;
                _device = device;

                _reloadDeviceAfterFlashingDone = reloadDeviceAfterFlashingDone;
                // Created on every call, even when the device later proves unreachable or
                // mismatched.
                _updateFirmwareWindowView = new UpdateFirmwareWindow(_messageBoxWrapper, _device, iControlFlashWrapper, _iControlFlashPathProvider, _reloadDeviceAfterFlashingDone, isResetFirmwareMode, deviceImage);
                _windowInteropHelper = new WindowInteropHelper(_updateFirmwareWindowView);

                // With no path, the user picks a device and the callback carries the flow on.
                if (string.IsNullOrEmpty(_connectionPath))
                {
                    _deviceConnectionBrowserWrapper.OpenDeviceConnectionBrowser(DeviceConnectionBrowserCallback);
                }
                else
                {
                    // An unreachable path is reported and the user is sent to the browser to
                    // choose another.
                    if (!IsDeviceReachable(_connectionPath))
                    {
                        _messageBoxWrapper.ShowError(SELDALOR.Core.Globalization.ControlFlash.DeviceIsUnreachableErrorCaption, SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
                        _deviceConnectionBrowserWrapper.OpenDeviceConnectionBrowser(DeviceConnectionBrowserCallback);
                        return;
                    }

                    string errorMessage;

                    // Scripts are gathered only after the identity check passes, so a wrong device
                    // never gets populated.
                    if (_updateFirmwareWindowView.ValidateDeviceIdentity(_connectionPath, out errorMessage))
                    {
                        _updateFirmwareWindowView.PopulateControlFlashObjects(_connectionPath);
                        _windowInteropHelper.Owner = MainWindowWrapper.GetMainWindow().Handle;

                        // Modal; returns when the user closes the dialog.
                        _updateFirmwareWindowView.ShowDialog();


                    }
                    else
                    {
                        _messageBoxWrapper.ShowError(errorMessage, SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
                        // On a mismatch the browser opens so the user can pick the right device.
                        _deviceConnectionBrowserWrapper.OpenDeviceConnectionBrowser(DeviceConnectionBrowserCallback);
                    }
                }
            }
            catch (UserCancelledException)
            {
                // Cancellation, including a failed device id read, ends the flow silently.
                return;

            }
            catch (FeatureNotSupportedException fe)
            {
                // The message carries the minimum firmware revision the device needs for this
                // feature.
                _logger.Error(string.Format("ControlFlash exception: Feature is not supported - Minimum controller firmware revision support {0} required. ", fe.MinimumRevisionSupport));
                CCWMessageBox.ShowError(string.Format(SELDALOR.Core.Globalization.ControlFlash.ResetFirmwareNotSupportedException, fe.MinimumRevisionSupport), SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
            }
            catch (IOException ioEx)
            {
                CCWMessageBox.ShowError(SELDALOR.Core.Globalization.ControlFlash.FirmwareFilesException,
                               SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
                _logger.Error("ControlFlash exception: Unable to locate the Reset firmwares. " + Environment.NewLine + ioEx.StackTrace);
            }

            catch (FirmwareFilesMissingException firmwareEx)
            {
                // Opens the no-firmware window with the executable path, which the provider looks
                // up again.
                _messageBoxWrapper.ShowNoAvailableFirmwareFiles(_iControlFlashPathProvider.ControlFlashExecutablePath);
                _logger.Error("ControlFlash exception: No firmwares files found. " + Environment.NewLine + firmwareEx.StackTrace);
            }
            catch (ConnectToControllerFailedException connectToControllerFailedException)
            {
                CCWMessageBox.ShowError(SELDALOR.Core.Globalization.ControlFlash.DeviceIsUnreachableErrorCaption, SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
                _logger.Error("ControlFlash exception: Error in loading the device. " + Environment.NewLine + connectToControllerFailedException.StackTrace);

            }
            catch (Exception ex)
            {
                // Any other failure, including a missing device browser, is only logged, with no
                // message shown.
                _logger.Error("ControlFlash exception:" + Environment.NewLine + ex.StackTrace);
            }
        }

        private bool IsDeviceReachable(string path)
        {
            var commBrowserShortcut = DeviceBrowserUtil.GetDeviceBrowser();
            CommConnection connection;

            if (commBrowserShortcut != null)
            {
                connection = commBrowserShortcut.CreateComm();
            }
            else
            {
                // Caught by the caller's general handler, so it is logged and no dialog opens.
                throw new Exception("Unable to find RSLinx Browser");
            }
            
            // The connection is opened only as a probe and disposed before the result is returned.
            var result = connection.Open(path);
            connection.Dispose();
            return result.IsSuccess();
        }

        public void OpenUpdateAndDownloadWindow(string connectionPath, IFlashableDevice device, ushort fwOsRevision,
            Action cancelDownloadAction, Action<bool> restartDownloadAction)
        {
            try
            {
                // Unlike the other entry points, an empty path returns without opening the
                // browser.
                if (!IsControlFlashInstalled() || string.IsNullOrEmpty(connectionPath))
                {
                    return;
                }

                _connectionPath = connectionPath;
                _device = device;

                if (ControlFlashWrapper == null)
                {
                    ControlFlashWrapper = new ControlFlashWrapper(device);
                }

                var updateAndDownloadWindow = new View.UpdateAndDownloadWindow(_iControlFlashPathProvider, fwOsRevision, 
                    ControlFlashWrapper, cancelDownloadAction, restartDownloadAction, _device);

                // Cleared right after the window takes the wrapper.
                ControlFlashWrapper = null;

                _windowInteropHelper = new WindowInteropHelper(updateAndDownloadWindow);

                // If the window cannot load the control objects for this path, the dialog is not
                // shown.
                if (!updateAndDownloadWindow.EnsureControlFlashObjectLoaded(connectionPath))
                {
                    return;
                }

                _windowInteropHelper.Owner = MainWindowWrapper.GetMainWindow().Handle;
                updateAndDownloadWindow.ShowDialog();
            }
            catch (UserCancelledException)
            {
                // do nothing
            }
            catch (Exception ex)
            {
                // Here every failure other than cancellation is only logged, with no message
                // shown.
                _logger.Error("ControlFlash exception:" + Environment.NewLine + ex.StackTrace);
            }
        }

        private bool IsControlFlashInstalled()
        {
            // A null provider counts as installed, so no message appears; with
            // ControlFlashPathProvider each read of the path reruns the MSI and registry lookup.
            if (_iControlFlashPathProvider == null ||
                 !string.IsNullOrEmpty(_iControlFlashPathProvider.ControlFlashExecutablePath))
            {
                return true;
            }

            _messageBoxWrapper.ShowError(SELDALOR.Core.Globalization.ControlFlash.ControlFLASHMissingMessage,
                SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
            return false;
        }

        /// <summary>
        /// Continues the update or reset flow after the device browser, relying on
        /// _updateFirmwareWindowView, _windowInteropHelper and _device being set before the browser
        /// opened.
        /// </summary>
        private void DeviceConnectionBrowserCallback(Response<CommConnection> response)
        {
            if (response != null)
            {
                if (response.Result.IsCancel())
                {
                    // The user canceled the connection browser - so we do nothing
                    return;
                }

                if (!response.Result.IsSuccess())
                {
                    // The result header is used as both message and caption.
                    _messageBoxWrapper.ShowError(response.Result.Header, response.Result.Header);
                    return;
                }
                // Without data, the earlier _connectionPath is kept and validated again.
                if (response.Data != null)
                {
                    _connectionPath = response.Data.ConnectionPath;
                }

                try
                {
                    string errorMessage;

                    if (_updateFirmwareWindowView.ValidateDeviceIdentity(_connectionPath, out errorMessage))
                    {
                        // Without a device the dialog still opens, but no scripts are populated
                        // and no device receives the new path.
                        if (_device != null)
                        {
                            // The device is given the browsed path, then scripts are gathered for
                            // it.
                            _device.SetConnectionPath(_connectionPath);
                            _updateFirmwareWindowView.PopulateControlFlashObjects(_connectionPath);
                        }
                        _windowInteropHelper.Owner = MainWindowWrapper.GetMainWindow().Handle;

                        _updateFirmwareWindowView.ShowDialog();
                    }
                    else
                    {
                        // Unlike the direct-path flow, a mismatch here does not reopen the
                        // browser.
                        _messageBoxWrapper.ShowError(errorMessage, SELDALOR.Core.Globalization.ControlFlash.MessageBoxTitleCaption);
                    }
                   
                }
                catch (UserCancelledException)
                {
                }
                catch (FeatureNotSupportedException fe)
                {
                    _logger.Error(
                        string.Format("ControlFlash exception: Feature is not supported - Minimum " +
                                      "controller firmware" +
                                      " revision support {0} required. ",
                            fe.MinimumRevisionSupport));

                    CCWMessageBox.ShowError(
                        string.Format(SELDALOR.Core.Globalization.ControlFlash.ResetFirmwareNotSupportedException, fe.MinimumRevisionSupport),
                        SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
                }
                catch (IOException ioEx)
                {

                    _logger.Error(
                        "ControlFlash exception: Unable to locate the firmwares. " +
                        Environment.NewLine + ioEx.StackTrace);

                    CCWMessageBox.ShowError(SELDALOR.Core.Globalization.ControlFlash.FirmwareFilesException,
                        SELDALOR.Core.Globalization.ControlFlash.ConnectedComponentsWorkbenchCaption);
                }

                catch (FirmwareFilesMissingException firmwareEx)
                {
                    _messageBoxWrapper.ShowNoAvailableFirmwareFiles(_iControlFlashPathProvider.ControlFlashExecutablePath);

                    _logger.Error(
                       "ControlFlash exception: No firmwares files found. " +
                        Environment.NewLine + firmwareEx.StackTrace);
                }

                catch (Exception ex)
                {
                    // ConnectToControllerFailedException has no handler of its own here and is
                    // logged by this one.
                    _logger.Error("ControlFlash exception:" + Environment.NewLine + ex.StackTrace);

                }
            }
        }
    }
}
