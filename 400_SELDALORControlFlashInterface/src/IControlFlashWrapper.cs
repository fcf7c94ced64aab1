using System;
using System.Collections.Generic;
using AxCONTROLFLASHLib;
using CONTROLFLASHLib;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// The firmware flash tool as the update windows use it (185's ControlFlashWrapper and the
    /// device-specific wrappers derived from it): the connected device's identity and the
    /// firmware kits that fit it.
    /// </summary>
    public interface IControlFlashWrapper
    {
        string SerialNumber { get; }

        string ProductNameFromDevice { get; }

        byte ElectronicKeyMajorRevision { get; }

        byte ElectronicKeyMinorRevision { get; }

        /// <summary>
        /// The firmware kits found for the device by the last PopulateControlFlashObjects.
        /// </summary>
        List<INVSScript5> NvsScripts { get; }

        /// <summary>
        /// True while the device identity read last may be used again.
        /// </summary>
        bool DeviceIdLoaded { get; set; }

        string ControlFlashPath { set; }

        void SetActiveXControl(AxControlFlashMT axControlFlash);

        void PopulateControlFlashObjects(string connectionPath, bool isFactoryResetMode);

        bool IsAllowUpgrade(bool isResetFirmwareMode, string targetFirmwareRevision);

        void LoadDevice(string connectionPath, Action<bool> loadDeviceCallBackAction);

        bool ValidateDeviceIdentity(string connectionPath, out string errorMessage);

        string GetDialogNewRevision(string dialogNewRevision);
    }
}
