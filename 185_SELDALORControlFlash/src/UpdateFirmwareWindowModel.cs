/*
 * Exposes a ControlFlashWrapper's device details and firmware scripts to the update window and
 * forwards its load, validate and populate calls. ConnectionPath stays empty and NvsScripts stays
 * null until population succeeds.
 */
using System;
using System.Collections.Generic;
using CONTROLFLASHLib;

namespace SELDALOR.ControlFlash
{
    public class UpdateFirmwareWindowModel
    {
        #region member variables
        private string _connectionPath;
        private List<INVSScript5> _nvsScriptList;
        private readonly IControlFlashWrapper _controlFlashWrapper;
        #endregion

        #region properties

        public IControlFlashWrapper ControlFlashWrapper { get { return _controlFlashWrapper; } }
        public byte ElectronicKeyMajorRevision { get { return _controlFlashWrapper.ElectronicKeyMajorRevision; } }
        public byte ElectronicKeyMinorRevision { get { return _controlFlashWrapper.ElectronicKeyMinorRevision; } }
        public  string ConnectionPath { get { return _connectionPath; } }
        public string SerialNumber { get { return _controlFlashWrapper.SerialNumber; } }
        public string ProductName { get { return _controlFlashWrapper.ProductNameFromDevice; } }
        public List<INVSScript5> NvsScripts { get { return _nvsScriptList; } }
        #endregion
        #region constructor

        public  UpdateFirmwareWindowModel(IControlFlashWrapper controlFlashWrapper)
        {
            _connectionPath = string.Empty;
            _controlFlashWrapper = controlFlashWrapper;
        }

        #endregion
        public void PopulateControlFlashObjects(string connectionPath, bool isResetFactoryMode)
        {
            if (string.IsNullOrEmpty(connectionPath)) return;

            _controlFlashWrapper.PopulateControlFlashObjects(connectionPath, isResetFactoryMode);

            // Holds the wrapper's own list, so later refills in the wrapper show up here; both
            // fields stay unchanged if population throws.
            _nvsScriptList = _controlFlashWrapper.NvsScripts;
            _connectionPath = connectionPath;
        }
       
        public void SetLoadDeviceFlag(bool reloadDeviceAfterFlashingDone)
        {
            // Asking for a reload clears the wrapper's cached-id flag, so its next validation or
            // population reads the device id again.
            _controlFlashWrapper.DeviceIdLoaded = !reloadDeviceAfterFlashingDone;
        }


        public void LoadDevice(string path,Action<bool> action)
        {
            // Only this forwarding method checks for a null wrapper.
            if (_controlFlashWrapper != null)
                _controlFlashWrapper.LoadDevice(path,action);
        }

        public bool ValidateDeviceIdentity(string path, out string errorMessage)
        {
           return _controlFlashWrapper.ValidateDeviceIdentity(path,out errorMessage);
        }

    }
}
