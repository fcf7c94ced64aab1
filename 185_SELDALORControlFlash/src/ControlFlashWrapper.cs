/*
 * Drives the ControlFlash ActiveX control to read a device's identity and gather the NVS firmware
 * scripts that match its electronic key. SetActiveXControl must be called first; LoadDeviceId then
 * loads the device through a driver chosen from PreferencesRSLinxEdition, caches the device id and
 * sets DeviceIdLoaded so later validation and population reuse it. ValidateDeviceIdentity compares
 * that id with the expected IFlashableDevice, and PopulateControlFlashObjects refills the shared
 * script list, throwing when nothing is found. The virtual hooks IsScriptNeedFiltered and
 * IsAllowUpgrade default to allowing everything and can be overridden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CONTROLFLASHLib;
using AxCONTROLFLASHLib;
using System.Reflection;
using SELDALOR.Logger;
using SELDALOR.Core.Globalization;
using SELDALOR.ShellInterop;

namespace SELDALOR.ControlFlash
{
    public partial class ControlFlashWrapper : IControlFlashWrapper
    {
        #region members

        private static readonly CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string _controlFlashExecutablePath;
        /// <summary>
        /// One list instance for the wrapper's lifetime; it is cleared and refilled in place, so
        /// callers holding NvsScripts see each refill.
        /// </summary>
        private readonly List<INVSScript5> _nvsScriptList = new List<INVSScript5>();
        /// <summary>
        /// Default driver; LoadDeviceId overwrites it for two editions and keeps the last value for
        /// any other edition.
        /// </summary>
        private string _driverName = "AB_CIP";
        private byte _electronicKeyMajorRevision;
        private byte _electronicKeyMinorRevision;
        private const int _defaultLatency = 0x10;
        private AxControlFlashMT _axControlFlash;

        #endregion

        #region properties

        public string SerialNumber
        {
            // Empty until a device id has been loaded.
            get { return _deviceId != null ? _deviceId.SerialNumber : string.Empty; }
        }

        public string ProductNameFromDevice
        {
            get { return _deviceId != null ? _deviceId.ProductName : string.Empty; }
        }

        public byte ElectronicKeyMajorRevision
        {
            get { return _electronicKeyMajorRevision; }
        }

        public byte ElectronicKeyMinorRevision
        {
            get { return _electronicKeyMinorRevision; }

        }

        public List<INVSScript5> NvsScripts
        {
            get { return _nvsScriptList; }
        }

        /// <summary>
        /// When true, validation and update population skip reloading and use the cached device id;
        /// ValidateDeviceIdentity clears it on an identity mismatch.
        /// </summary>
        public bool DeviceIdLoaded { get; set; }

        private IDeviceId _deviceId { get; set; }

        public string ControlFlashPath
        {
            set
            {
                _controlFlashExecutablePath = value;
            }
        }

        private IFlashableDevice _device { get; set; }

        #endregion

        #region constructor
        public ControlFlashWrapper(string controlFlashPath, IFlashableDevice device)
        {
            _controlFlashExecutablePath = controlFlashPath;
            _device = device;
        }

        /// <summary>
        /// Leaves the executable path null until ControlFlashPath is set; until then update
        /// population returns early, since Path.GetDirectoryName(null) gives null.
        /// </summary>
        public ControlFlashWrapper(IFlashableDevice device)
        {
            _device = device;
        }

        

        #endregion


        /// <summary>
        /// Must be called before any load; with no control set, LoadDeviceId returns false.
        /// </summary>
        public void SetActiveXControl(AxControlFlashMT axControlFlash)
        {
            _axControlFlash = axControlFlash;
        }


        /// <summary>
        /// Keeps the first part and strips leading zeros from the second, dropping any further
        /// parts; "3.05.1" becomes "3.5", and "3.00" becomes "3." because every zero is trimmed.
        /// </summary>
        private string GetDialogNewRevisionTrimMinorZero(string dialogNewRevision)
        {
            if (!dialogNewRevision.Contains("."))
            {
                return dialogNewRevision;
            }

            var allParts = dialogNewRevision.Split('.');

            if (allParts.Length < 2)
            {
                return dialogNewRevision;
            }

            var formattedRevision = string.Format("{0}.{1}", allParts[0], (allParts[1]).TrimStart('0'));

            return formattedRevision;
        }

        public virtual bool IsScriptNeedFiltered(INVSScript5 script)
        {
            return false;
        }

        /// <summary>
        /// Formats as major.minor, so 2 and 5 give "2.5".
        /// </summary>
        private string GetVersion(byte majorVersion, byte minorVersion)
        {
            var version = new Version(majorVersion, minorVersion);
            return version.ToString();
        }

        public virtual void PopulateControlFlashObjects(string connectionPath, bool isFactoryResetMode)
        {
            // Nothing happens without an expected device to flash.
            if (_device == null){return;}

            if (isFactoryResetMode)
            {
                PopulateControlFlashObjectsToResetFirmware(connectionPath);
            }
            else
            {
                PopulateControlFlashObjectsToUpdateFirmware(connectionPath);
            }

        }

        public virtual bool IsAllowUpgrade(bool isResetFirmwareMode, string targetFirmwareRevision)
        {
            return true;
        }


        private void PopulateControlFlashObjectsToUpdateFirmware(string connectionPath)
        {
            if (string.IsNullOrEmpty(connectionPath)) return;

            var controlFlashInstalledDirectory = Path.GetDirectoryName(_controlFlashExecutablePath);
            if (string.IsNullOrEmpty(controlFlashInstalledDirectory)) return;

            // Loads the device id only when none is cached; a failed load returns quietly, while a
            // failed id read inside LoadDeviceId throws UserCancelledException out of here.
            if (!DeviceIdLoaded && !LoadDeviceId(connectionPath)) return;

            // Check if device is incompatible with ControlFlash. if device is incompatible, no further processing required.
            if (_deviceId == null) return;

            var electronicKey2 = _deviceId.ElectronicKey as IElectronicKey2;

            if (electronicKey2 == null)
            {
                throw new Exception("Invalid electronic key for the device.");
            }

            // Cleared before both fill steps so scripts from an earlier device or run do not
            // linger.
            _nvsScriptList.Clear();

            FillNvsListUsingDmk(electronicKey2);

            _electronicKeyMajorRevision = electronicKey2.MajorRevision;
            _electronicKeyMinorRevision = electronicKey2.MinorRevision;

            // Builds install dir\vendor\type\code, with vendor as four decimal digits and type and
            // code as four hex digits; vendor 1, type 14, code 150 give 0001\000E\0096.
            var controlFlashNvsFilepath = Path.Combine(controlFlashInstalledDirectory,
            electronicKey2.VendorID.ToString("D4"),
            electronicKey2.ProductType.ToString("X4"),
            electronicKey2.ProductCode.ToString("X4"));

            if (Directory.Exists(controlFlashNvsFilepath))
            {
                FillNvsList(controlFlashNvsFilepath, electronicKey2);
            }

            // An empty list after both sources means no firmware matches this key.
            if (_nvsScriptList == null || _nvsScriptList.Count == 0)
            {
                throw new FirmwareFilesMissingException(SELDALOR.Core.Globalization.ControlFlash.MissingFirmwareFilesMessage);
            }

        }
        
        private string ParseNvsFiles(IElectronicKey2 electronicKey2, string controlFlashInstalledDirectory)
        {
            // Searches the parent of the given directory recursively, yet joins the matched
            // relative path onto the given directory itself.
            var parentDirectory = Path.GetDirectoryName(controlFlashInstalledDirectory);

            var directory = new DirectoryInfo(parentDirectory);

            var nvsFiles = directory.GetFiles("*.nvs", SearchOption.AllDirectories);
            foreach (var file in nvsFiles)
            {
                if (file.DirectoryName == null) continue;
                var nvsFile = NvsFile.Read(Path.Combine(file.DirectoryName, file.Name));

                if (nvsFile == null) continue;

                if (!nvsFile.Identities.Any()) continue;

                // The first file whose masked identity path matches the key wins; files
                // NvsFile.Read cannot load or that have no identities are skipped.
                var nvsFullPath = nvsFile.GetMaskedIdentityPath(electronicKey2.VendorID, electronicKey2.ProductType,
                    electronicKey2.ProductCode);

                if (string.IsNullOrEmpty(nvsFullPath)) continue;

                return Path.Combine(controlFlashInstalledDirectory, nvsFullPath);
            }

            return string.Empty;

        }


        /// <summary>
        /// Always reloads the device id, whatever DeviceIdLoaded says, and reports the outcome
        /// through the callback.
        /// </summary>
        public void LoadDevice(string connectionPath, Action<bool> loadDeviceCallBackAction)
        {
            var isLoadDeviceSuccess = false;

            try
            {
                if (!string.IsNullOrEmpty(connectionPath))
                {
                    if (LoadDeviceId(connectionPath))
                        isLoadDeviceSuccess = _deviceId != null;
                }

                return;

            }
            catch (UserCancelledException)
            {
                return;
            }
            catch (Exception ex)
            {
                isLoadDeviceSuccess = false;
                _logger.Error("Error in loading the device after ControlFLASH operation: ControlFlashWrapper.LoadDevice " + ex.Message);
            }
            finally
            {
                // Runs on every exit, including the cancel and error paths, so the callback fires
                // exactly once; it gets true only when an id was loaded.
                loadDeviceCallBackAction(isLoadDeviceSuccess);
            }
        }

        public bool ValidateDeviceIdentity(string connectionPath, out string errorMessage)
        {
            errorMessage = string.Empty;
            var isIdentityValid = false;

            if (string.IsNullOrEmpty(connectionPath)) return isIdentityValid;

            // With a cached id no communication happens here and the comparison uses the earlier
            // id.
            if (!DeviceIdLoaded)
            {
                if (!LoadDeviceId(connectionPath)) return false;
            }

            // An empty product name means no usable id; errorMessage is set only here and on a
            // mismatch, so false with an empty message means the path was empty or the load
            // failed.
            if (string.IsNullOrEmpty(ProductNameFromDevice))
            {
                errorMessage = string.Format(SELDALOR.Core.Globalization.ControlFlash.UnableToCommunicateWithController);
                return isIdentityValid;
            }

            var electronicKey = _deviceId.ElectronicKey as IElectronicKey2;

            // Vendor, product code and product type must all match.
            if (_device.VendorId == electronicKey.VendorID && _device.ProductCode == electronicKey.ProductCode && _device.ProductType == electronicKey.ProductType)
            {
                isIdentityValid = true;
            }
            else
            {
                _logger.Error(string.Format(
                    "Expected identity: VendorID({0}),ProductCode({1}), ProductType({2})",
                    _device.VendorId, _device.ProductCode, _device.ProductType));


                _logger.Error(string.Format(
                    "Selected device identity: VendorID({0}),ProductCode({1}), ProductType({2})",
                    electronicKey.VendorID, electronicKey.ProductCode, electronicKey.ProductType));

                errorMessage = string.Format(SELDALOR.Core.Globalization.ControlFlash.IncorrectSelectedDeviceMessage);
                // Forces the next validation or population to read the id from the device again.
                DeviceIdLoaded = false;
            }

            return isIdentityValid;
        }

        /// <summary>
        /// Keeps the text before the first slash, trimmed: "21.011 / Series A" gives "21.011";
        /// blank input gives an empty string.
        /// </summary>
        public string GetDialogNewRevision(string dialogNewRevision)
        {
            if (string.IsNullOrWhiteSpace(dialogNewRevision))
                return string.Empty;

            if (!dialogNewRevision.Contains("/"))
                return dialogNewRevision;

            var slashIndex = dialogNewRevision.IndexOf("/", StringComparison.OrdinalIgnoreCase);

            var revision = dialogNewRevision.Substring(0, slashIndex);

            return revision.Trim();
        }

        private bool LoadDeviceId(string connectionPath)
        {
            switch (PreferencesRSLinxEdition.GetCurrentRSLinxEdition())
            {
                case RSLinxEdition.Enterprise:
                    _driverName = "AB_ASA";
                    break;
                case RSLinxEdition.RSLC:
                    _driverName = "AB_CIP";
                    break;
            }
            // Fails when no control is set or the control cannot load the device with this driver.
            if (_axControlFlash == null || !_axControlFlash.LoadDevice(_driverName)) return false;
            var iDevice4 = _axControlFlash.Device as IDevice4;
            if (iDevice4 != null)
            {
                // Set before LoadDeviceId so the id read uses this latency.
                iDevice4.NetworkLatency = _defaultLatency;
                if (iDevice4.LoadDeviceId(connectionPath))
                {
                    _deviceId = iDevice4.DeviceId as IDeviceId;
                    DeviceIdLoaded = true;
                    return true;
                }

                // A false result from the id read is reported as a cancellation, which callers
                // swallow without an error message.
                throw new UserCancelledException();
            }


            // Reached when the loaded device does not expose IDevice4.
            return false;
        }
    }
}
