/*
 * Carries a source project's recipe configuration over to the current controller. Convert clears
 * the shared message list and adds what CopyRecipeConfigurationToDestinationController returns.
 * That method builds a fresh RecipeObject for the controller's product family, loads it from the
 * source project's recipe XML file and saves it. It then adds the object to the destination CIP
 * objects. A load or save failure becomes an error message instead of an exception.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using SELDALOR.Micro800.Globalization;
using ZalveLia.Acf;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Recipe converter.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Calling other methods is necessary for the method.")]
    public class RecipeConverter : FeatureConverterBase
    {
        /// <summary>
        /// convert Recipe configuration data from source project to target project.
        /// </summary>
        /// <param name="feature">Controller Feature.</param>
        /// <param name="srcConfig">Source Controller Configuration.</param>
        /// <param name="destConfig">Destination Controller Configuration.</param>
        /// <returns>Output message.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification = "Calling multiple methods is not avoidable.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Calling multiple methods is necessary.")]
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // Clearing first keeps messages from an earlier call on this converter instance out of
            // the result.
            outputMsgs.Clear();
            List<OutputMessage> tmpOutMsgs = CopyRecipeConfigurationToDestinationController(srcConfig, ref destConfig);
            if (tmpOutMsgs.Count > 0)
            {
                outputMsgs.AddRange(tmpOutMsgs);
            }

            return outputMsgs;
        }

        /// <summary>
        /// Copy Recipe Settings.
        /// </summary>
        /// <param name="srcConfig">Source Controller Configuration</param>
        /// <param name="destConfig">Destination Controller Configuration</param>
        /// <returns>Output message.</returns>
        public List<OutputMessage> CopyRecipeConfigurationToDestinationController(ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            List<OutputMessage> retOutputMessages = new List<OutputMessage>();

            // With a null configuration on either side, or no recipe object in the source, nothing
            // is added and an empty list is returned.
            if (srcConfig == null || destConfig == null)
            {
                return retOutputMessages;
            }

            var srcRecipe = srcConfig.GetConfigObject(SuperTDBConstants.GUID_RecipeConfig) as RecipeObject;
            if (srcRecipe != null)
            {
                // The source data file is found by joining the source project path with the file
                // name reported by the source recipe manager.
                string srcRecipeXMLConfigFile = Path.Combine(srcConfig.ProjectPath, srcRecipe.RCP_Manager.DATA_XML_FILE);
                // The new manager is built with a fresh DLGRCP_Config and the product family name
                // of the current controller from DeviceInfo.Instance; only data from the source
                // file is loaded into it.
                RecipeObject tcpRecipe = new RecipeObject(new Micro800DeviceDetailsDataModel.DLGRCP.RCP_Manager(new Micro800DeviceDetailsDataModel.DLGRCP.DLGRCP_Config(), DeviceInfo.Instance.Controller.ProductFamilyName));
                if (tcpRecipe != null)
                {
                    ////Get and Set  Source configuration object from recipe XML 
                    try
                    {
                        // Loading must come before the save so that the saved file holds the
                        // source project's recipe data.
                        tcpRecipe.RCP_Manager.GetFromXMLFile(srcRecipeXMLConfigFile);

                        ////Save Configuration data to XML for Sample & Recipe --IAcfFile Implementation
                        tcpRecipe.RCP_Manager.SaveToXMLFile(null);
                    }
                    catch
                    {
                        // Any exception from the load or the save is caught here; the message
                        // names the file path reported by the new manager.
                        retOutputMessages.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeErrorRecipeFileWrite, tcpRecipe.RCP_Manager.GetXMLConfigFilePath()), MessageType.Error));
                    }

                    // The recipe object is added even after a failed load or save, holding
                    // whatever was read before the failure.
                    destConfig.CIPObjects.Add(tcpRecipe);
                }
            }

            return retOutputMessages;
        }
    }
}
