using SELDALOR.ControlFlash;
using NORSAREX.Enums;
using NORSAREX.ShellInterop;
using NORSAREX.Base;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using NORSAREX.Device.Interfaces;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Device.Interfaces.CIPValueConst;

namespace NORSAREX.Vsx
{
    /// <summary>
    /// The flashable panel.
    /// </summary>
    public class FlashablePanel : ILcFlashableDevice, IFlashableDevice
    {
        /// <summary>
        /// Gets or sets the vendor id.
        /// </summary>
        /// <value>The vendor id.</value>
        public ushort VendorId { get; set; }

        /// <summary>
        /// Gets or sets the product code.
        /// </summary>
        /// <value>The product code.</value>
        public ushort ProductCode { get; set; }

        /// <summary>
        /// Gets or sets the type of the product.
        /// </summary>
        /// <value>The type of the product.</value>
        public ushort ProductType { get; set; }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        private int? DeviceId { get; set; }

        /// <summary>
        /// Readies for flash.
        /// </summary>
        /// <param name="connectionPath">The connection path.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>
        /// <c>true</c> if the device is ready for flash, <c>false</c> otherwise.
        /// </returns>
        public bool ReadyForFlash(string connectionPath, out string errorMessage)
        {
            // The unknown-error message is set first so every path that returns false carries it;
            // only the success path clears it.
            errorMessage = GeneralRes.DeviceNotReadyForFirmwareUpdate_UnknownError;
            if (ShellUtils.IsLCContext())
            {
                errorMessage = string.Empty;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verifies the connection path valid.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <returns>
        /// Always <c>true</c>.
        /// </returns>
        public bool VerifyConnectionPathValid(string path, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Sets the connection path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void SetConnectionPath(string path)
        {
            // With no resolvable header view model the path is dropped without error.
            if (SelectedWorkspaceHeaderVM != null)
            {
                SelectedWorkspaceHeaderVM.ConnectionPath = path;
            }
        }

        /// <summary>
        /// Inits the specified device id.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="ignoreDownload">if set to <c>true</c> [ignore download].</param>
        /// <returns>
        /// <c>true</c> if the identity object was found, <c>false</c> otherwise.
        /// </returns>
        public bool Init(int deviceId, bool ignoreDownload = false)
        {
            // GetDeviceConfiguration's result is dereferenced directly, so an id with no
            // configuration is not handled here as a plain false.
            IConfigObject idObj = ServiceProxy.DevicesDataMgr.GetDeviceConfiguration(deviceId).
                GetConfigObject(ConfigObjectKeys.IdentityObj);

            if (idObj == null)
            {
                return false;
            }

            // The three identity values are read before any property is assigned, so a missing
            // identity object leaves the previous values and DeviceId untouched.
            ushort vendorId = ConvertUtil.StringToUshort(idObj.GetValue(IdentityObjFullNames.VendorId));
            ushort deviceType = ConvertUtil.StringToUshort(idObj.GetValue(IdentityObjFullNames.DeviceType));
            ushort productCode = ConvertUtil.StringToUshort(idObj.GetValue(IdentityObjFullNames.ProductCode));

            VendorId = vendorId;
            ProductType = deviceType;
            ProductCode = productCode;
            // DeviceId is what later lets SetConnectionPath find the workspace header; until Init
            // or InitOid runs, that lookup returns null.
            DeviceId = deviceId;

            return true;
        }

        /// <summary>
        /// Inits the oid.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <returns>
        /// Always <c>true</c>.
        /// </returns>
        public bool InitOid(int deviceId)
        {
            // Identity here comes from fixed constants instead of the device configuration, so
            // this never fails and always returns true.
            VendorId = IdentityObjValueConst.MileDexVendor;
            ProductType = IdentityObjValueConst.OidDeviceType;
            ProductCode = IdentityObjValueConst.OidProductCode;
            DeviceId = deviceId;
            return true;
        }

        /// <summary>
        /// Gets the selected workspace header VM.
        /// </summary>
        /// <value>The selected workspace header VM.</value>
        private IWorkspaceHeaderVM SelectedWorkspaceHeaderVM
        {
            get
            {
                // A null DeviceId, a missing details control or a missing view model all end in
                // the same logged debug message and a null result.
                if (DeviceId != null)
                {
                    IDeviceDetailsCtrl detailsCtrl = ServiceProxy.DevicesDataMgr.
                        GetDeviceDetailsCtrl(DeviceId.Value);

                    if (detailsCtrl != null && detailsCtrl.ViewModle != null)
                    {
                        return detailsCtrl.ViewModle.WorkspaceHeaderVM;
                    }
                }

                LcLogger.Debug(typeof(DeviceContextMenu).ToString(), "Failed to get the selected workspace header view model.");
                return null;
            }
        }
    }
}
