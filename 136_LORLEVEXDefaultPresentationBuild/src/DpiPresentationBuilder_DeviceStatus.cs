/*
 * Builds the device status presentation model for a DPI node, handing it out whenever the
 * repository asks for IFeedbackStatus.
 */
using System;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.DefaultPresentationBuilders.DpiNode.DeviceStatus;
using LORLEVEX.Model.DPI.Node;

namespace LORLEVEX.DefaultPresentationBuilders {

    public class DpiPresentationBuilder_DeviceStatus : IRepositoryItemBuilder {

        public Type GetInterfaceItemType => typeof(IFeedbackStatus);

        /// <summary>
        /// The "as" cast passes null to the model when the source is not an IDpiNode, instead of
        /// throwing here.
        /// </summary>
        public IRepositoryItem Create(object source) => new DpiPresentationModel_DeviceStatus(source as IDpiNode);

    }

}
