/*
 * Backs the firmware update and reset window: the device's current revision, the list of target
 * revisions built from the model's NVS scripts, and the progress shown while flashing.
 * RefreshProperties turns the model's scripts into combo box entries keyed by index. It sorts them
 * by version when every revision is numeric and selects the first, and SelectedScript maps the
 * selection back to a script. Changing the connection path validates the device identity, reloads
 * the model and refreshes the list before the device itself gets the new path. During flashing,
 * StartUpdateFirmware, OnProgressChanged and OnFlashingOperationDone drive the progress properties
 * in that order, and a successful run queues a reload of the same path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using CONTROLFLASHLib;
using Microsoft.VisualStudio.Shell;
using SELDALOR.CatalogService;
using SELDALOR.Logger;
using SELDALOR.UI.Framework;
using SELDALOR.UIHelper;
using LORLEVEX.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.ControlFlash
{
    using SELDALOR.Core.Globalization;

    public class UpdateFirmwareWindowViewModel : INotifyPropertyChanged
    {
        #region Fields
        private UpdateFirmwareWindowModel _model;
        private ObservableCollection<CustomComboBoxViewModel> _firmwareTargetRevisionValues = new ObservableCollection<CustomComboBoxViewModel>();
        private CustomComboBoxViewModel _selectedTargetRevision;
        /// <summary>
        /// Maps each combo box entry's index to its script. It is rebuilt on every
        /// RefreshProperties, so the key is still the position in the model's NvsScripts list after
        /// the entries are sorted.
        /// </summary>
        private Dictionary<int, INVSScript5> _stringToNvsScriptDictionary;
        private readonly Uri _pcdcUri;
        private readonly IMessageBoxWrapper _messageBoxWrapper;
        private readonly IFlashableDevice _device;
        private int _updatePercentComplete;
        private string _updateProgressText;
        private Brush _progressColor;
        private bool _isFirmwareUpdateStarted;
        private bool _reloadDeviceAfterFlashingOperationIsDone;
        private bool _isInResetFirmwareMode;
        private System.Drawing.Image _deviceImage;
        private const int Min4KFirmwareVersion = 11;
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        public string FirmwareProgressTitle
        {
            get
            {
                return IsInResetFirmwareMode
                    ? ControlFlash.ResetFirmwareProgressWindowTitle
                    : ControlFlash.UpdateFirmwareProgressWindowTitle;
            }
        }

        public INVSScript5 SelectedScript
        {
            get
            {
                if (SelectedTargetFirmwareRevision != null)
                {
                    // The entry's Value holds the index it was created with, so this looks up the
                    // script by position. It relies on the dictionary and the list having been
                    // rebuilt together.
                    return _stringToNvsScriptDictionary[(int) SelectedTargetFirmwareRevision.Value];
                }

                return null;
            }
        }

        private bool _isUpdateAndDownloadFirmwareInProgress;
        public bool IsUpdateAndDownloadFirmwareInProgress
        {
            get { return _isUpdateAndDownloadFirmwareInProgress; }
            private set
            {
                _isUpdateAndDownloadFirmwareInProgress = value;
                NotifyPropertyChanged("IsUpdateAndDownloadFirmwareInProgress");
            }
        }

        public Brush ProgressColor
        {
            get { return _progressColor; }
            set
            {
                _progressColor = value;
                NotifyPropertyChanged("ProgressColor");
            }
        }

        public CustomComboBoxViewModel SelectedTargetFirmwareRevision
        {
            get { return _selectedTargetRevision; }

            set
            {
                // Null is ignored; RefreshProperties clears the selection before it rebuilds the list.
                if (value != null && value != _selectedTargetRevision)
                {
                    _selectedTargetRevision = value;
                    NotifyPropertyChanged("SelectedTargetFirmwareRevision");
                }
            }
        }

        public ObservableCollection<CustomComboBoxViewModel> FirmwareTargetRevisionValues
        {
            get { return _firmwareTargetRevisionValues; }
        }

        public bool IsConnectionPathFilled
        {
            get { return !string.IsNullOrEmpty(_model.ConnectionPath); }
        }

        public string CurrentFirmwareRevision
        {
            get
            {
                // The minor revision is padded to three digits, so major 2 and minor 5 show as
                // 2.005. This is the same form FormatNvsScriptVersion gives the target revisions.
                return string.Format("{0}.{1:D3}", _model.ElectronicKeyMajorRevision,
                                     _model.ElectronicKeyMinorRevision);
            }
        }

        public string ProductName
        {
            get { return _model.ProductName; }
        }

        public string SerialNumber
        {
            get { return _model.SerialNumber; }
        }

        public int UpdatePercentComplete
        {
            get { return _updatePercentComplete; }
            set
            {
                _updatePercentComplete = value;
                NotifyPropertyChanged("UpdatePercentComplete");
            }
        }

        public string UpdateProgressText
        {
            get { return _updateProgressText; }
            set
            {
                _updateProgressText = value;
                NotifyPropertyChanged("UpdateProgressText");
            }
        }

        public bool IsFirmwareUpdateStarted
        {
            get { return _isFirmwareUpdateStarted; }
            set
            {
                _isFirmwareUpdateStarted = value;
                NotifyPropertyChanged("IsFirmwareUpdateStarted");
            }
        }

        public string ConnectionPath { get { return _model.ConnectionPath; } }
        public INVSScript5 Script { get { return SelectedScript; } }
        public bool IsFirmwareAvailable { get { return _firmwareTargetRevisionValues == null || _firmwareTargetRevisionValues.Count == 0; } }
        public bool IsOnlySingleFirmwareAvailable { get { return _firmwareTargetRevisionValues != null && _firmwareTargetRevisionValues.Count == 1; } }
        public System.Drawing.Image DeviceImage { get { return GetDeviceImage(); } }
        public Uri PCDCUri { get { return _pcdcUri; } }
        public string WindowTitle
        {
            get
            {
                return _isInResetFirmwareMode
                    ? ControlFlash.ResetFirmwareWindowTitle
                    : ControlFlash.UpdateFirmwareWindowTitle;
            }
        }

        public bool IsInResetFirmwareMode { get { return _isInResetFirmwareMode; } }

        /// <summary>
        /// Checks at most three times whether the device at the current path is ready, sleeping one
        /// second between checks on the calling thread while the AppStarting cursor shows. Two
        /// failures followed by a success return true after about two seconds of sleep. A third
        /// failure shows the device's last message and returns false.
        /// </summary>
        public bool CanStartUpdateFirmware(object obj)
        {
            SetBusyState(true);
            string message;
            var retryCount = 3;

            while (!_device.ReadyForFlash(ConnectionPath, out message))
            {
                if (--retryCount == 0)
                {
                    _messageBoxWrapper.ShowError(message, ControlFlash.MessageBoxTitleCaption);
                    SetBusyState(false);

                    return false;
                }

                Thread.Sleep(1000);
            }

            SetBusyState(false);

            return true;
        }

        /// <summary>
        /// Marks the operation as running; OnFlashingOperationDone clears the in-progress flag
        /// again.
        /// </summary>
        public void StartUpdateFirmware()
        {
            IsUpdateAndDownloadFirmwareInProgress = true;
            IsFirmwareUpdateStarted = true;
            ProgressColor = Brushes.Green;
        }

        public bool ValidateDeviceIdentity()
        {
            string message;
            if (_model.ValidateDeviceIdentity(ConnectionPath, out message))
            {
                return true;
            }

            // On a failed identity check the model's message is shown in an error box before
            // returning false.
            _messageBoxWrapper.ShowError(message, ControlFlash.MessageBoxTitleCaption);
            return false;
        }

        /// <summary>
        /// The model is expected to be populated already. The RefreshProperties call at the end
        /// builds the revision list from its scripts, and a failure there is only logged.
        /// </summary>
        public UpdateFirmwareWindowViewModel(IMessageBoxWrapper messageBoxWrapper, IFlashableDevice iFlashableDevice, UpdateFirmwareWindowModel updateFirmwareWindowModel, bool reloadDeviceAfterFlashingOperationIsDone, bool isResetFirmwareMode, System.Drawing.Image deviceImage = null)
        {
            _deviceImage = deviceImage;
            _model = updateFirmwareWindowModel;
            _messageBoxWrapper = messageBoxWrapper;
            _device = iFlashableDevice;
            _reloadDeviceAfterFlashingOperationIsDone = reloadDeviceAfterFlashingOperationIsDone;
            _pcdcUri = new Uri(ControlFlash.PCDCPageUri, UriKind.Absolute);
            _isInResetFirmwareMode = isResetFirmwareMode;
            NotifyPropertyChanged("WindowTitle");
            NotifyPropertyChanged("IsInResetFirmwareMode");
            RefreshProperties();
        }

        /// <summary>
        /// The identity is validated before PopulateControlFlashObjects, so the model is only
        /// reloaded for a matching device. A null model returns false with an empty errorMessage,
        /// and a failed validation returns false with the model's message. Otherwise the result of
        /// RefreshProperties is returned.
        /// </summary>
        public bool SetConnectionPath(string path, out string errorMessage)
        {
            errorMessage = string.Empty;

            if (_model == null)
                return false;

            if (_model.ValidateDeviceIdentity(path, out errorMessage))
            {
                _model.PopulateControlFlashObjects(path, _isInResetFirmwareMode);
            }
            else
            {
                return false;
            }

            return RefreshProperties();
        }

        public bool RefreshProperties()
        {
            try
            {
                // Clearing the backing field directly, not through the setter, means the
                // assignment after the rebuild always stores and announces the new first entry.
                _stringToNvsScriptDictionary = new Dictionary<int, INVSScript5>();
                _selectedTargetRevision = null;
                _firmwareTargetRevisionValues.Clear();
                if (_model.NvsScripts != null)
                {
                    float temp;
                    // A blank revision counts as convertible, but a single non-numeric revision
                    // leaves the entries in the model's order.
                    var firmwareRevisionsConvertedToFloats = true;
                    foreach (var nvsScript in _model.NvsScripts)
                    {
                        var target = _model.ControlFlashWrapper.GetDialogNewRevision(nvsScript.DialogNewRevision);
                        if (!string.IsNullOrWhiteSpace(target) &&
                            !float.TryParse(target, out temp))
                        {
                            firmwareRevisionsConvertedToFloats = false;
                        }
                    }

                    for (var i = 0; i < _model.NvsScripts.Count; ++i)
                    {
                        _stringToNvsScriptDictionary.Add(i, _model.NvsScripts[i]);
                        // Each entry is built with its list index, which SelectedScript later
                        // looks up.
                        _firmwareTargetRevisionValues.Add(new CustomComboBoxViewModel(FormatNvsScriptVersion(
                            _model.NvsScripts[i]), i));
                    }

                    if (firmwareRevisionsConvertedToFloats)
                    {
                        // Sorting replaces the collection with a new instance, highest version
                        // first, keyed on the padded display name. For example, "2.1" and "2.10"
                        // become 2.001 and 2.010, so 2.010 comes first. An entry with an empty
                        // name parses to float.MinValue and ends up last. The
                        // FirmwareTargetRevisionValues notification below is what tells bindings
                        // about the new instance.
                        _firmwareTargetRevisionValues = new ObservableCollection<CustomComboBoxViewModel>(
                            _firmwareTargetRevisionValues.OrderByDescending(x => float.TryParse(x.DisplayName, out temp) ? temp : float.MinValue));
                    }
                }

                // Selects the first entry, which is the highest version when sorted. With no
                // scripts this is null, which the setter ignores, so the selection stays null.
                SelectedTargetFirmwareRevision = _firmwareTargetRevisionValues.FirstOrDefault();
                NotifyPropertyChanged("IsConnectionPathFilled");
                NotifyPropertyChanged("ProductName");
                NotifyPropertyChanged("SerialNumber");
                NotifyPropertyChanged("ConnectionPath");
                NotifyPropertyChanged("FirmwareTargetRevisionValues");
                NotifyPropertyChanged("CurrentFirmwareRevision");
                NotifyPropertyChanged("DeviceImage");
                NotifyPropertyChanged("SelectedScript");
                NotifyPropertyChanged("IsUpdateAndDownloadFirmwareInProgress");
                NotifyPropertyChanged("IsFirmwareAvailable");
                NotifyPropertyChanged("IsOnlySingleFirmwareAvailable");
                return true;
            }
            catch (Exception e)
            {
                // Any exception from the model or its wrapper during the rebuild is logged and
                // reported to the caller as false.
                _logger.Error(string.Format("Failed to load control flash files: {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// Uses the image passed to the constructor if there is one. Otherwise it takes the first
        /// catalog item whose name appears in the product name, preferring that item's first device
        /// image over its plain Image. If no item matches it uses the bundled 100 by 100 peripheral
        /// image, and it returns null when the catalog service is unavailable. Nothing is cached,
        /// so each DeviceImage read repeats the catalog search.
        /// </summary>
        private System.Drawing.Image GetDeviceImage()
        {
            if (_deviceImage != null)
            {
                return _deviceImage;
            }

            // Read image from Catalog Service.
            var service = Package.GetGlobalService(typeof(SCatalogService)) as ICatalogService;
            if (service != null)
            {
                var items = service.GetCatalogItems()
                    .Where(x => _model.ProductName.Contains(x.Name));
                if (items.Count() != 0)
                {
                    var item = items.First();
                    var itemEx2 = item as IDeviceCatalogItem2;
                    if (itemEx2 != null && itemEx2.DeviceImage.Length > 0)
                    {
                        return (itemEx2.DeviceImage[0]);
                    }
                    else
                    {
                        return (item.Image);
                    }
                }
                else
                {
                    // No catalog match, fall back to the 100px peripheral image
                    var image = ImageUtility.GetImageFromUri(new Uri("pack://application:,,,/SELDALOR.ControlFlash;component/Resources/Peripheral-100px.png", UriKind.Absolute), 100, 100);
                    return ImageUtility.GetImageFromPngBitmap(image);
                }
            }
            return null;
        }

        private string FormatNvsScriptVersion(INVSScript5 sortedNvsScripts)
        {
            if (sortedNvsScripts == null || string.IsNullOrWhiteSpace(sortedNvsScripts.DialogNewRevision))
            {
                return string.Empty;
            }

            var version = _model.ControlFlashWrapper.GetDialogNewRevision(sortedNvsScripts.DialogNewRevision);

            if (string.IsNullOrWhiteSpace(version))
            {
                return string.Empty;
            }

            // Only versions with exactly two parts are padded, so "2.5" becomes "2.005". Versions
            // like "3" or "2.5.1" are returned as they are.
            var parts = version.Split('.');
            if (parts.Length != 2)
            {
                return version;
            }

            return parts[0] + "." + parts[1].PadLeft(3, '0');
        }

        private void SetBusyState(bool busy)
        {
            // Setting the override back to null restores the normal cursor.
            Mouse.OverrideCursor = busy ? Cursors.AppStarting : null;
        }

        #region Commands

        private ICommand _changeConnectionPathCommand;

        public ICommand ChangeConnectionPathCommand
        {
            get
            {
                if (_changeConnectionPathCommand == null)
                {
                    _changeConnectionPathCommand = new RelayCommand(ChangeConnectionPath, CanChangeConnectionPath);
                }
                return _changeConnectionPathCommand;
            }
        }

        private bool CanChangeConnectionPath(object path)
        {
            return true;
        }

        /// <summary>
        /// The device's own connection path changes only after the view model has validated and
        /// reloaded the new path. On failure the error is shown and the device keeps its old path.
        /// </summary>
        private void ChangeConnectionPath(object path)
        {
            // A UserCancelledException raised during the change ends it silently, with no error
            // box.
            try
            {
                if (path != null)
                {
                    string errorMessage;
                    string newPath = path.ToString();
                    if (SetConnectionPath(newPath, out errorMessage))
                    {
                        _device.SetConnectionPath(newPath);
                    }
                    else
                    {
                        _messageBoxWrapper.ShowError(errorMessage, ControlFlash.MessageBoxTitleCaption);
                    }
                }
            }
            catch (UserCancelledException)
            {

            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A return value of zero means success; any other value is shown as a failure in red. In
        /// both cases the bar goes to 100 and CleanUp runs at the end.
        /// </summary>
        public void OnFlashingOperationDone(int returnValue)
        {
            IsUpdateAndDownloadFirmwareInProgress = false;

            if (returnValue == 0)
            {
                UpdateProgressText = IsInResetFirmwareMode
                    ? ControlFlash.ResetSucceeded
                    : ControlFlash.UpdateSucceeded;

                UpdatePercentComplete = 100;

                try
                {
                    // The reload flag is passed to the model before the reload is queued.
                    _model.SetLoadDeviceFlag(_reloadDeviceAfterFlashingOperationIsDone);

                    // Reloads the same connection path through SetConnectionPath so the current
                    // revision and script list reflect the new firmware. It is queued with
                    // BeginThreadInvoke rather than run inline, and any validation error is shown
                    // with the workbench caption.
                    Action action = delegate
                    {
                        string errorMessage;
                        SetConnectionPath(ConnectionPath, out errorMessage);
                        if (!String.IsNullOrEmpty(errorMessage))
                        {
                            _messageBoxWrapper.ShowError(errorMessage, ControlFlash.ConnectedComponentsWorkbenchCaption);
                        }
                    };

                    ThreadInvoker.Current.BeginThreadInvoke(action);
                }
                catch (UserCancelledException)
                {

                }
            }
            else
            {
                UpdateProgressText = ControlFlash.UpdateFailed;
                UpdatePercentComplete = 100;
                ProgressColor = Brushes.Red;
            }

            CleanUp();
        }

        /// <summary>
        /// Only devices that also implement IFactoryResettableDevice are told the operation has
        /// ended; for any other device this does nothing.
        /// </summary>
        public void CleanUp()
        {
            var flashable = _device as IFactoryResettableDevice;
            if (flashable != null) flashable.OnResetFlashingOperationDone();            
        }

        /// <summary>
        /// Forwards each progress report to the two bound properties, and each one raises its own
        /// change notification.
        /// </summary>
        public void OnProgressChanged(int percentComplete, string progressText)
        {
            UpdatePercentComplete = percentComplete;
            UpdateProgressText = progressText;
        }
    }
}
