using System;
using System.Collections;
using System.Linq;
using CONTROLFLASHLib;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// The firmware kits that the flash tool finds for the connected device.
    /// </summary>
    public partial class ControlFlashWrapper
    {
        /// <summary>
        /// Adds the device management kits installed with the flash tool that fit the device's key.
        /// </summary>
        private void FillNvsListUsingDmk(IElectronicKey2 electronicKey2)
        {
            AddScripts(_axControlFlash.FindNVSFiles2(System.IO.Path.GetDirectoryName(_controlFlashExecutablePath), electronicKey2));
        }

        /// <summary>
        /// Adds the kits of a folder that the flash tool accepts for the device's key and revision.
        /// </summary>
        private void FillNvsList(string nvsFolder, IElectronicKey2 electronicKey2)
        {
            AddScripts(_axControlFlash.FindNVSFiles(nvsFolder, electronicKey2.VendorID, electronicKey2.ProductType,
                electronicKey2.ProductCode, electronicKey2.MajorRevision, electronicKey2.MinorRevision));
        }

        private void AddScripts(object scripts)
        {
            var found = scripts as IEnumerable;
            if (found == null) return;

            foreach (INVSScript5 script in found.OfType<INVSScript5>())
            {
                if (!IsScriptNeedFiltered(script))
                {
                    _nvsScriptList.Add(script);
                }
            }
        }

        /// <summary>
        /// Fills the script list with the factory kits of a resettable device; throws
        /// FeatureNotSupportedException when its firmware is older than the first that can reset,
        /// and FirmwareFilesMissingException when no kit is found.
        /// </summary>
        private void PopulateControlFlashObjectsToResetFirmware(string connectionPath)
        {
            var device = _device as IFactoryResettableDevice;
            if (device == null || string.IsNullOrEmpty(connectionPath)) return;

            if (!DeviceIdLoaded && !LoadDeviceId(connectionPath)) return;
            if (_deviceId == null) return;

            var electronicKey2 = _deviceId.ElectronicKey as IElectronicKey2;
            if (electronicKey2 == null)
            {
                throw new Exception("Invalid electronic key for the device.");
            }

            if (new Version(electronicKey2.MajorRevision, electronicKey2.MinorRevision) < device.MinimumResetFirmwareVersion)
            {
                throw new FeatureNotSupportedException(SELDALOR.Core.Globalization.ControlFlash.ResetFirmwareNotSupportedException,
                    device.MinimumResetFirmwareVersion.Major);
            }

            _nvsScriptList.Clear();
            _electronicKeyMajorRevision = electronicKey2.MajorRevision;
            _electronicKeyMinorRevision = electronicKey2.MinorRevision;

            FillNvsList(device.GetResetFirmwareFolderPath(), electronicKey2);

            if (_nvsScriptList.Count == 0)
            {
                throw new FirmwareFilesMissingException(SELDALOR.Core.Globalization.ControlFlash.MissingFirmwareFilesMessage);
            }
        }
    }
}
