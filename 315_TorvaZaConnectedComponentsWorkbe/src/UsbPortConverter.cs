/*
 * Copies the USB communication driver's settings from the source configuration onto the working
 * configuration's driver object. Both objects are found through the feature's first CIP GUID, and
 * nothing is copied unless both exist.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class UsbPortConverter : FeatureConverterBase
    {
        public UsbPortConverter()
        {
        }

        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            this.outputMsgs.Clear();

            Guid guid = feature.CIPGuids.First<Guid>();
            USBComDriverObject srcUSBCOMDriverObject = srcConfig.GetConfigObject(guid) as USBComDriverObject;
            // The destination comes from ControllerChangeHelper's working configuration, not from
            // the destConfig parameter.
            USBComDriverObject destUSBCOMDriverObject = ControllerChangeHelper.GetWorkingConfigObject(guid) as USBComDriverObject;
            // If either driver object is absent, the method returns without changes or messages.
            if (srcUSBCOMDriverObject != null && destUSBCOMDriverObject != null)
            {
                destUSBCOMDriverObject.State = srcUSBCOMDriverObject.State;
                destUSBCOMDriverObject.Status = srcUSBCOMDriverObject.Status;
                destUSBCOMDriverObject.Suspend = srcUSBCOMDriverObject.Suspend;
                
                destUSBCOMDriverObject.BusSpeed = srcUSBCOMDriverObject.BusSpeed;
                // BusSpeed and Mode are carried over as well, so the new controller keeps the
                // source's USB speed and mode rather than its defaults.
                destUSBCOMDriverObject.Mode = srcUSBCOMDriverObject.Mode; // option keeps it same as src setting
            }
            return this.outputMsgs;
        }
    }
}
