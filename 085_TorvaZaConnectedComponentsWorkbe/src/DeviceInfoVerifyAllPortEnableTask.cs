/*
 * Reports a build error when every communication port the controller family has is disabled.
 * Execute asks CheckIfAllPortsDisabled for a message, which picks the ports to test by family and
 * returns an empty string when at least one port is enabled. A non-empty message becomes a single
 * FeaturePageBuildError in the returned list, and otherwise the list is empty. Each port check
 * reads configuration objects from DeviceInfo.Instance.
 */
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.BuildTask;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.ComponentModel.Composition;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Class to implement ICCWBuildTask interface to validate DEviceInfo.Instance.All Ports Should not be disables.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class DeviceInfoVerifyAllPortEnableTask : Micro800BuildTask
    {
        #region Ctor

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public DeviceInfoVerifyAllPortEnableTask()
        {
        }

        #endregion

        public override List<Micro800BuildError> Execute()
        {
            List<Micro800BuildError> errList = new List<Micro800BuildError>();
            string errResult  = string.Empty;
            errResult = CheckIfAllPortsDisabled();
            if (!string.IsNullOrEmpty(errResult))
            {
                // The error points to the Ethernet page on Micro820 and to the USB page on the
                // other families, while its category is the Ethernet port category in both cases.
                string errorPath = SuperTDB.Instance.IsMicro820 ? "Ethernet" : "USBPort";
                Micro800BuildError errorResult = new FeaturePageBuildError
                {
                    Type = CCWBuildErrorType.Error,
                    Description = errResult,
                    ErrorPath = errorPath,
                    FeatureCategory = SuperTDBConstants.CAT_EthernetPort
                };
                errList.Add(errorResult);
                
            }
            return errList;
        }

        /// <summary>
        /// Check for all ports to be disabled.
        /// </summary>
        /// <returns>Loacalized error string if all the port disabled.</returns>
        private string CheckIfAllPortsDisabled()
        {
            string errorResult = string.Empty;

            // Micro820 tests serial and Ethernet, Micro830 tests serial and USB, and Micro850 and
            // Micro870 test all three; any other family gets an empty string and no error.
            if(SuperTDB.Instance.IsMicro820)
            {
              errorResult =  (AreAllSerialPortsDisabled() && IsEthernetPortDisable()) ?
                                PresentationAndUIRes.BuildError_EthernetCIPPortsDisabled : string.Empty;
            }
            else if (SuperTDB.Instance.IsMicro830)
            {
                errorResult = (AreAllSerialPortsDisabled() && IsUsbPortDisable()) ?
                                PresentationAndUIRes.BuildError_USBCIPPortsDisabled : string.Empty;
            }
            else if(SuperTDB.Instance.IsMicro850 || SuperTDB.Instance.IsMicro870)
            {
                 errorResult = (AreAllSerialPortsDisabled() && IsEthernetPortDisable() && IsUsbPortDisable()) ?
                                PresentationAndUIRes.BuildError_AllPortsDisabled : string.Empty;
            }
            return errorResult;
        }
        /// <summary>
        /// Checks IS Usb port Disabled.
        /// </summary>
        /// <returns>true if Usb port is disabled.</returns>
        private bool IsUsbPortDisable()
        {
            bool result = false;
            // USB counts as disabled only when the firmware major revision is above the R7
            // constant; on older firmware it is treated as enabled, so the Micro830, 850 and 870
            // conditions cannot be met there.
            if (DeviceInfo.Instance.Controller.FWOSRevision.MajorRev > PPICDConstants.R7_MAJORVERSION)
            {
                // A missing USB object returns false, which means not disabled.
                USBComDriverObject usb = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_USB, 0xFFFF) as USBComDriverObject;
                if (usb != null)
                {
                    result = usb.Status == USBComDriverObject.eStatus.Disabled;
                }

            }
            return result;
        }

        /// <summary>
        /// Check is Ethernet Port Is Disable
        /// </summary>
        private bool IsEthernetPortDisable()
        {
            bool result = false;
            // Only Ethernet link instance 1 is checked, and a missing object counts as enabled.
            EthernetLinkObject ethernet = (EthernetLinkObject)DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_EthernetLink, 1);
            if (ethernet != null && ethernet.AdminState == EthernetLinkObject.eAdminState.Disable)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Check is all All Serial Ports Disabled.Exept CIP port.
        /// </summary>
        private bool AreAllSerialPortsDisabled()
        {
            // With no serial objects the result is false, so no error is raised. Otherwise it
            // stays true unless an object at instance 2 uses the DF1 driver; objects that are not
            // SerialPortObject do not change it.
            bool result = true;
            List<ICIPConfigObject> serialPorts = DeviceInfo.Instance.FindObjects(SuperTDBConstants.GUID_SerialPort);
            if (serialPorts.Count == 0)
            {
                result = false;
            }

            else
            {
                foreach (ICIPConfigObject serialObj in serialPorts)
                {
                    SerialPortObject port = serialObj as SerialPortObject;
                    if (port != null)
                    {
                        // A DF1 port at instance 2 counts as an enabled port and blocks the error.
                        if (port.ComDriver == SerialPortObject.eComDriver.DF1 && port.Instance == 2)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }
    }
}
