/*
 * Carries a source controller's datalog configuration over to the destination controller during a
 * controller change. Convert clears the inherited message list and fills it with whatever the copy
 * step reports. The copy reads the source datalog XML from the source project folder into a new
 * datalog object built for the current device's product family, saves it, and adds it to the
 * destination configuration. A failed read or save becomes an Error message rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Datalog Converter
    /// </summary>
    public class DatalogConverter : FeatureConverterBase
    {
        /// <summary>
        /// Datalog Converter constructor
        /// </summary>
        public DatalogConverter()
        {

        }

        /// <summary>
        /// Datalog Conversion
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="srcConfig"></param>
        /// <param name="destConfig"></param>
        /// <returns></returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // outputMsgs is inherited and reused across calls, so it is cleared before each
            // conversion.
            outputMsgs.Clear();
            List<OutputMessage> outputMsgsPm = CopyDatalogConfigurationToDestinationController(srcConfig, ref destConfig);
            if (outputMsgsPm.Count > 0)
            {
                outputMsgs.AddRange(outputMsgsPm);
            }
            return outputMsgs;
        }

        /// <summary>
        /// Copy Datalog Configuration
        /// </summary>
        /// 
        /// <returns></returns>
        public List<OutputMessage> CopyDatalogConfigurationToDestinationController(ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // If either configuration is missing, nothing is copied and no message is returned.
            if (srcConfig == null || destConfig == null)
            {
                return new List<OutputMessage>();
            }

            List<OutputMessage> errorOutputs = new List<OutputMessage>();
            //Get Source Datalog DLG_Manager
            DatalogObject srcDIC = srcConfig.GetConfigObject(SuperTDBConstants.GUID_DatalogConfig) as DatalogObject;
            // A source without a datalog object leaves the destination unchanged and returns no
            // messages.
            if (srcDIC != null)
            {
                // Get Datalog XML Path
                string srcFilePath = System.IO.Path.Combine(srcConfig.ProjectPath, srcDIC.DLG_Manager.DATA_XML_FILE);

                //Create Datalog Object for dest controller
                DatalogObject destDIC = new DatalogObject(new DLG_Manager(new DLGRCP_Config(), DeviceInfo.Instance.Controller.ProductFamilyName));
                if (destDIC != null)
                {
                    try
                    {
                        // Loads the source XML into the new object, then saves it with null as the
                        // argument.
                        destDIC.DLG_Manager.GetFromXMLFile(srcFilePath);
                        destDIC.DLG_Manager.SaveToXMLFile(null);
                    }
                    catch
                    {
                        // An exception from either the load or the save is reported with the
                        // destination object's XML config path, and the conversion continues.
                        errorOutputs.Add(new OutputMessage(String.Format(PresentationAndUIRes.ControllerChangeErrorDatalogFileWrite, destDIC.DLG_Manager.GetXMLConfigFilePath()), MessageType.Error));
                    }

                    // The datalog object is added to the destination even when the file copy
                    // failed.
                    destConfig.CIPObjects.Add(destDIC);
                }
            }

            return errorOutputs;
        }
    }
}
