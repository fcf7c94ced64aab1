/*
 * Checks the embedded Ethernet TCP/IP settings of devices that support TCP/IP and turns each
 * failure into a build error. The constructor fetches TCP/IP object instance 1 once and keeps it
 * in tcpObjs, keyed to its instance number. Execute runs VerifyTCPIPConfiguration, which tests the
 * IP address, subnet mask, gateway and inactivity timeout of each stored object and records each
 * failure as a message and instance joined by '|'. GenerateTCPIPBuildError splits those strings
 * apart again into feature-page errors and gives the embedded instance an Ethernet error path.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class TCPIPConfiguraitonBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// Instance number of the embedded TCP/IP object; it is both the lookup instance and the
        /// value that selects the Ethernet error path.
        /// </summary>
        public const ushort TCPIPEmbeddedInstantce = 1;

        /// <summary>
        /// Maps each TCP/IP object to check onto its instance number; it stays empty if the
        /// constructor's lookup finds nothing, and in that case Execute returns an empty list.
        /// </summary>
        private Dictionary<TCPIPObject, ushort> tcpObjs = null;

        public TCPIPConfiguraitonBuildTask()
            : base()
        {
            tcpObjs = new Dictionary<TCPIPObject, ushort>();
            TCPIPObject tcpObj = BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_TCPIP, TCPIPEmbeddedInstantce) as TCPIPObject;
            if (tcpObj != null)
            {
                tcpObjs.Add(tcpObj, TCPIPEmbeddedInstantce);
            }
        }

        private bool IsTCPIPSupported()
        {
            return BuildTaskHelper.IsSupportTCPIP();
        }

        /// <summary>
        /// Execute BuildTask and return list of build error
        /// </summary>
        public override List<Micro800BuildError> Execute()
        {
            // Devices without TCP/IP support get null rather than an empty list.
            if (false == IsTCPIPSupported())
            {
                return null;
            }

            List<Micro800BuildError> results = new List<Micro800BuildError>();
            List<string> tcpipErrorList = null;
            if (tcpObjs != null)
            {
                // The error list is only turned into build errors when verification fails, which
                // happens only when at least one entry was added.
                if (false == VerifyTCPIPConfiguration(out tcpipErrorList))
                {
                    List<Micro800BuildError> tcpipErrors = GenerateTCPIPBuildError(tcpipErrorList);
                    if (tcpipErrors != null && tcpipErrors.Count > 0)
                    {
                        results.AddRange(tcpipErrors);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Verify if given TCPIP Configuration is valid, i.e
        /// IP Address, Subnet Mask, Gateway Address are valid IP address,
        /// Inactivity timeout is in valid range.
        /// </summary>
        private bool VerifyTCPIPConfiguration(out List<string> tcpipErrorList)
        {
            tcpipErrorList = new List<string>();
            bool verified = true;
            if (tcpObjs != null && tcpObjs.Count > 0)
            {
                // The four checks are independent, so one object can add up to four entries.
                foreach (KeyValuePair<TCPIPObject, ushort> pair in tcpObjs)
                {
                    if (!pair.Key.VerifyIP())
                    {
                        verified = false;
                        tcpipErrorList.Add(string.Format("{0}|{1}",
                                            DataAndMetadataRes.TCPIPInvalidIPMessage,
                                            pair.Value));
                    }
                    if (!pair.Key.VerifySubnet())
                    {
                        verified = false;
                        tcpipErrorList.Add(string.Format("{0}|{1}",
                                            DataAndMetadataRes.TCPIPInvalidSubnetMaskMessage,
                                            pair.Value));
                    }
                    if (!pair.Key.VerifyGateway())
                    {
                        verified = false;
                        tcpipErrorList.Add(string.Format("{0}|{1}",
                                            DataAndMetadataRes.TCPIPInvalidGatewayAddressMessage,
                                            pair.Value));
                    }
                    if (!pair.Key.VerifyInactivityTimeout())
                    {
                        verified = false;
                        // The inactivity message is filled with the object's own minimum and
                        // maximum timeout, so the reported range matches that object.
                        string message = string.Format(PresentationAndUIRes.TCPIPInactivityTimeoutInvalidRangeMessage,
                                                pair.Key.MinInactivityTimeout, pair.Key.MaxInactivityTimeout);
                        tcpipErrorList.Add(string.Format("{0}|{1}", message, pair.Value));
                    }
                }
            }
            return verified;
        }

        /// <summary>
        /// Generates TCPIP Build Error List.
        /// </summary>
        private List<Micro800BuildError> GenerateTCPIPBuildError(List<string> tcpipErrorList)
        {
            // Execute handles a null result here by adding nothing.
            if (tcpipErrorList == null || tcpipErrorList.Count == 0)
            {
                return null;
            }

            List<Micro800BuildError> errors = new List<Micro800BuildError>();
            foreach (string error in tcpipErrorList)
            {
                // Everything after the first '|' is parsed as the instance and everything before
                // it becomes the description, so an entry ending in "|1" yields instance 1 with
                // the message text as its description.
                ushort instance = Utility.UInt16Parse(error.Substring(error.IndexOf('|') + 1));
                FeaturePageBuildError fpBuildError = new FeaturePageBuildError();
                fpBuildError.Type = CCWBuildErrorType.Error;
                fpBuildError.Description = error.Substring(0, error.IndexOf('|'));
                fpBuildError.FeatureCategory = SuperTDBConstants.GUID_TCPIP;
                if (instance == TCPIPEmbeddedInstantce)
                {
                    // Set ErrorPath only if build error is raised on Ethernet 
                    // for Embedded Ethernet/IP Port Configuration build error handling.
                    fpBuildError.ErrorPath = "Ethernet";
                }
                errors.Add(fpBuildError);
            }
            return errors;
        }
    }
}
