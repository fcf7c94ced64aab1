/*
 * Adds a DeepCopy of the source controller's TCP/IP object to destConfig during a controller
 * change. For sources older than R10, the copy's Ethernet inactivity settings are reset to
 * defaults.
 */
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using System.Collections.Generic;
using System.Windows;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    class TCPIPConverter : FeatureConverterBase
    {
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            outputMsgs.Clear();

            TCPIPObject tcpipObj = srcConfig.GetConfigObject(SuperTDBConstants.GUID_TCPIP) as TCPIPObject;

            // If the source has no TCP/IP object, or the copy is not a TCPIPObject, nothing is
            // added and the empty message list is returned.
            if (tcpipObj != null)
            {
                TCPIPObject newTCPIPObj = tcpipObj.DeepCopy() as TCPIPObject;
                if (newTCPIPObj != null)
                {
                    //Configurations older than R10 may not carry default ethernet inactivity values,
                    //so reset them to the defaults here.
                    if (srcConfig.TDBInfo.FWOSRevision.MajorRev < PPICDConstants.R10_MAJORVERSION)
                    {
                        // The reset only happens when the current device supports Ethernet
                        // inactivity; otherwise the copied values are kept.
                        if (SuperTDB.Instance.IsEthernetInactivitySupported)
                        {
                            // A freshly constructed TCPIPObject supplies the default enabled flag
                            // and timeout.
                            TCPIPObject tcpipObjR9 = new TCPIPObject();
                            newTCPIPObj.InactivityTimeoutEnabled = tcpipObjR9.InactivityTimeoutEnabled;
                            newTCPIPObj.InactivityTimeout = tcpipObjR9.InactivityTimeout;
                        }
                    }
                    destConfig.CIPObjects.Add(newTCPIPObj);
                }
            }

            return outputMsgs;
        }
    }
}
