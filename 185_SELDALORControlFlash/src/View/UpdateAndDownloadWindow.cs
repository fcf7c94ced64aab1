using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using AxCONTROLFLASHLib;
using CONTROLFLASHLib;
using Microsoft.VisualStudio.PlatformUI;
using Strings = SELDALOR.Core.Globalization.ControlFlash;
using SELDALOR.UI.Framework;

namespace SELDALOR.ControlFlash.View
{
    /// <summary>
    /// Opened when a download finds the controller's firmware unlike the project's: offers the
    /// firmware kit whose major revision is the project's, flashes it, then has the download restarted.
    /// Closing without a flash cancels the download.
    /// </summary>
    public class UpdateAndDownloadWindow : DialogWindow
    {
        private readonly IControlFlashPathProvider _controlFlashPathProvider;
        private readonly ushort _fwOsRevision;
        private readonly IControlFlashWrapper _controlFlashWrapper;
        private readonly Action _cancelDownloadAction;
        private readonly Action<bool> _restartDownloadAction;
        private readonly IFlashableDevice _device;
        private readonly ControlFlashActiveX _controlFlashActiveX = new ControlFlashActiveX();
        private readonly TextBlock _messageTextBlock = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly ProgressBar _progressBar = new ProgressBar { Minimum = 0, Maximum = 100, Height = 16, Margin = new Thickness(0, 10, 0, 0) };
        private readonly Button _updateButton = new Button { Content = "Update and Download", IsDefault = true, MinWidth = 75, Margin = new Thickness(0, 0, 10, 0) };
        private string _connectionPath;
        private INVSScript5 _script;
        private bool _flashing;
        private bool _finished;

        public UpdateAndDownloadWindow(IControlFlashPathProvider controlFlashPathProvider, ushort fwOsRevision, IControlFlashWrapper controlFlashWrapper,
            Action cancelDownloadAction, Action<bool> restartDownloadAction, IFlashableDevice device)
        {
            _controlFlashPathProvider = controlFlashPathProvider;
            _fwOsRevision = fwOsRevision;
            _controlFlashWrapper = controlFlashWrapper;
            _cancelDownloadAction = cancelDownloadAction;
            _restartDownloadAction = restartDownloadAction;
            _device = device;

            Title = Strings.ConnectedComponentsWorkbenchCaption;
            Width = 460;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var cancelButton = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75 };
            _updateButton.Click += UpdateButton_Click;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            buttons.Children.Add(_updateButton);
            buttons.Children.Add(cancelButton);

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(_messageTextBlock);
            panel.Children.Add(_progressBar);
            panel.Children.Add(new WindowsFormsHost { Child = _controlFlashActiveX, Width = 1, Height = 1 });
            panel.Children.Add(buttons);
            Content = panel;

            AxControlFlashMT axControlFlash = _controlFlashActiveX.GetControlFlashActiveX();
            if (axControlFlash != null)
            {
                axControlFlash.OnProgressChanged += (sender, e) => Dispatcher.Invoke(new Action(() => { _progressBar.Value = e.percentComplete; _messageTextBlock.Text = e.text; }));
                axControlFlash.OnDone += (sender, e) => Dispatcher.Invoke(new Action(() => OnFlashingDone(e.retval)));
            }
            Closing += (sender, e) =>
            {
                // A running flash is not left midway; a window closed without a flash cancels the download.
                e.Cancel = _flashing;
                if (!e.Cancel && !_finished)
                {
                    _finished = true;
                    _cancelDownloadAction?.Invoke();
                }
            };
        }

        /// <summary>
        /// Reads the device and its firmware kits and picks the kit of the project's revision; when
        /// there is none the user is told, the download is cancelled and false is returned.
        /// </summary>
        public bool EnsureControlFlashObjectLoaded(string connectionPath)
        {
            _connectionPath = connectionPath;
            string executablePath = _controlFlashPathProvider.ControlFlashExecutablePath;
            _controlFlashWrapper.ControlFlashPath = executablePath;
            _controlFlashWrapper.SetActiveXControl(_controlFlashActiveX.GetControlFlashActiveX());

            string errorMessage;
            if (!_controlFlashWrapper.ValidateDeviceIdentity(connectionPath, out errorMessage))
            {
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    CCWMessageBox.ShowError(errorMessage, Strings.ConnectedComponentsWorkbenchCaption);
                }
                return Cancelled();
            }

            try
            {
                _controlFlashWrapper.PopulateControlFlashObjects(connectionPath, false);
            }
            catch (FirmwareFilesMissingException)
            {
                new NoAvailableTargetRevisionWindow(executablePath).ShowDialog();
                return Cancelled();
            }

            _script = _controlFlashWrapper.NvsScripts.FirstOrDefault(script => MajorRevision(script) == _fwOsRevision);
            if (_script == null)
            {
                CCWMessageBox.ShowError(string.Format(Strings.MissingFirmwareFilesMessage, _controlFlashWrapper.ProductNameFromDevice,
                    _fwOsRevision, Path.GetDirectoryName(executablePath)), Strings.ConnectedComponentsWorkbenchCaption);
                return Cancelled();
            }

            _messageTextBlock.Text = string.Format("{0}: {1}.{2:D3} -> {3}", _controlFlashWrapper.ProductNameFromDevice,
                _controlFlashWrapper.ElectronicKeyMajorRevision, _controlFlashWrapper.ElectronicKeyMinorRevision,
                _controlFlashWrapper.GetDialogNewRevision(_script.DialogNewRevision));
            return true;
        }

        private int MajorRevision(INVSScript5 script)
        {
            string revision = _controlFlashWrapper.GetDialogNewRevision(script.DialogNewRevision);
            int major;
            return int.TryParse(revision.Split('.')[0], out major) ? major : -1;
        }

        private bool Cancelled()
        {
            _finished = true;
            _cancelDownloadAction?.Invoke();
            return false;
        }

        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            if (_flashing || !_controlFlashWrapper.IsAllowUpgrade(false, _script.DialogNewRevision))
            {
                return;
            }

            _flashing = true;
            _updateButton.IsEnabled = false;
            _device.SetConnectionPath(_connectionPath);
            _controlFlashActiveX.StartUpdate(_script, _connectionPath);
        }

        private void OnFlashingDone(int returnValue)
        {
            _flashing = false;
            _finished = true;
            if (returnValue != 0)
            {
                CCWMessageBox.ShowError(Strings.UpdateFailed, Strings.ConnectedComponentsWorkbenchCaption);
                _cancelDownloadAction?.Invoke();
            }
            else
            {
                // The controller runs the new firmware: its identity is read again before the download.
                _controlFlashWrapper.DeviceIdLoaded = false;
                _restartDownloadAction?.Invoke(true);
            }
            Close();
        }
    }
}
