/*
 * Shows read-only USB information for a device window: status, suspend state, bus speed, mode and
 * state. Each getter reads its field from the USB object of the working configuration, converts it
 * to the matching enum and returns that enum's display text. The USB object is looked up on first
 * use and cached; when the configuration has none, every getter throws LcException.
 */
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Enums;
using NORSAREX.ViewModelCommon;


namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    public class UsbConnectionVM : ConfigViewModelBase
    {
        private ICIPObject usbObject_;

        public UsbConnectionVM(int windowId) : base(windowId)
        {
        }

        /// <summary>
        /// Accepts a hardware-setup view model but only chains to the window-id constructor.
        /// </summary>
        public UsbConnectionVM(int windowId, IHwSetupVM hwSetupVm)
            : this(windowId)
        {
        }


        private ICIPObject UsbObject { 
            get
            {
                // A failed lookup is not cached, so each later access tries again and throws again
                // while the object is still missing.
                if (usbObject_ == null)
                {
                    usbObject_ = WorkingConfig.GetConfigObject(ConfigObjectKeys.UsbObj) as ICIPObject;
                    if (usbObject_ == null)
                    {
                        var info = string.Format("Failed to Get USB object from data model. Device ID:{0}", WindowId);
                        throw new LcException(ToString(), info);
                    }
                }
                return usbObject_;
            }
        }

        public string Status
        {
            get
            {
                // Values are read from the USB object on each get; nothing here raises a change
                // notification, so the view shows fresh values only when it reads the property
                // again.
                var usbStatus = UsbObject.ConvertValueToEnum<UsbStatus>(UsbObjectFullNames.Status);
                return EnumUtil<UsbStatus>.GetDisplayText(usbStatus);
            }
        }

        public string SuspendState
        {
            get
            {
                var suspend = UsbObject.ConvertValueToEnum<UsbSuspend>(UsbObjectFullNames.Suspend);
                return EnumUtil<UsbSuspend>.GetDisplayText(suspend);
            }
        }

        public string BusSpeed
        {
            get
            {
                var busSpeed = UsbObject.ConvertValueToEnum<UsbBusSpeed>(UsbObjectFullNames.BusSpeed);
                return EnumUtil<UsbBusSpeed>.GetDisplayText(busSpeed);
            }
        }

        public string Mode
        {
            get
            {
                var mode = UsbObject.ConvertValueToEnum<UsbMode>(UsbObjectFullNames.Mode);
                return EnumUtil<UsbMode>.GetDisplayText(mode);
            }
        }

        public string State
        {
            get
            {
                var state = UsbObject.ConvertValueToEnum<UsbState>(UsbObjectFullNames.State);
                return EnumUtil<UsbState>.GetDisplayText(state);
            }
        }
    }
}
