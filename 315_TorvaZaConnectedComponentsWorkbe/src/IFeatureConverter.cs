namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    using System;
    using System.Collections.Generic;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

    /// <summary>
    /// Define methods which are used to convert the features
    /// </summary>
    public interface IFeatureConverter
    {
        /// <summary>
        /// Instance for the current destination feature
        /// </summary>
        /// <param name="feature">Destination instance for which the configuration should be converted</param>
        /// <param name="srcConfig">Source controller configuration object</param>
        /// <param name="destConfig">Destination controller configuration object</param>
        /// <returns>A list of output messages to describe which feature conversions were performed</returns>
        List<OutputMessage> Convert(ControllerFeature feature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig);

        /// <summary>
        /// Instances for both the candidate source and destination features (For features which are not one-many to one-one transformations dont apply well)
        /// </summary>
        /// <param name="srcFeature">Source feature</param>
        /// <param name="destFeature">Destination feature</param>
        /// <param name="srcConfig">Source controller configuration object</param>
        /// <param name="destConfig">Destination controller configuration object</param>
        /// <returns>A list of output messages to describe which feature conversions were performed</returns>
        List<OutputMessage> Convert(ControllerFeature srcFeature, ControllerFeature destFeature, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig);

        /// <summary>
        /// Instance for both the destination feature and the slot index (For features which require the slot index for conversion eg: Local expanions)
        /// </summary>
        /// <param name="feature">Destination feature whose slot index is required</param>
        /// <param name="slotIndex">Slot index at which this feature resides or to which this feature is connected</param>
        /// <param name="srcConfig">Source controller configuration object</param>
        /// <param name="destConfig">Destination controller configuration object</param>
        /// <returns>A list of output messages to describe which feature conversions were performed</returns>
        List<OutputMessage> Convert(ControllerFeature feature, Int32 slotIndex, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig);
    }
}
