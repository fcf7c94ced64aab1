namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange.FeatureConverters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using SELDALOR.CCWShellUtilities;
    using SELDALOR.Micro800.Globalization;

    /// <summary>
    /// Convert memory size
    /// </summary>
    public class MemoryConverter : FeatureConverterBase
    {
        /// <summary>
        /// Convert the memory size
        /// </summary>
        /// <param name="feature">Destination feature</param>
        /// <param name="srcConfig">Source controller config</param>
        /// <param name="destConfig">Destination controller config, reference is used to create a copy of this object or modify this object. Outputs
        /// the modified object</param>
        /// <returns>Output messages that inform what features were added and what not</returns>
        public override List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            // outputMsgs is reused across calls. It is cleared so messages from an earlier
            // conversion are not returned again.
            outputMsgs.Clear();
            #region Adjust RMC Space

            //ADJUST RMC Reserved Space
            if (SELDALOR.CCWShellUtilities.Micro800Utility.IsRmcReservedDataReduced(DeviceInfo.Instance.Controller.CatalogID))
            {
                int rmcUsableSize = SELDALOR.CCWShellUtilities.Micro800Utility.GetMicro800RmcReservedSpace();
                // This warning is added before the early return below, so it is reported whether
                // or not the online size changes.
                outputMsgs.Add(new OutputMessage((string.Format(CultureInfo.CurrentCulture, PresentationAndUIRes.ControllerChangeWarningRmcReservedDataMemoryReduced, rmcUsableSize, 8192u)), MessageType.Warning));
            }
            #endregion Adjust RMC Space

            // Both decisions rest on the catalog ID of the controller held by DeviceInfo.Instance.
            if (!SELDALOR.CCWShellUtilities.Micro800Utility.IsOnlineMemorySizeChanged(DeviceInfo.Instance.Controller.CatalogID))
            {
                return outputMsgs;
            }

            #region Adjust Online Size

            // The adjustment adds no message, so only the RMC warning, if any, is returned.
            SELDALOR.CCWShellUtilities.Micro800Utility.AdjustOnlineMemorySize(DeviceInfo.Instance.Controller.CatalogID);

            #endregion Adjust Online Size

            return outputMsgs;
        }
    }
}
