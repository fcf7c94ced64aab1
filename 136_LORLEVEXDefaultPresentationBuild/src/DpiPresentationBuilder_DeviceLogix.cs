using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// PresentationBuilder for <see cref="DpiPresentationModel_DeviceLogix"/>.
    /// </summary>
    public class DpiPresentationBuilder_DeviceLogix : IRepositoryItemBuilder
    {
        /// <summary>
        /// Creates a <see cref="IDeviceLogix"/> from the <paramref name="source"/>.
        /// </summary>
        /// <param name="source">The node.</param>
        /// <returns>The created <see cref="IDeviceLogix"/>.</returns>
        public IRepositoryItem Create(object source)
        {
            // Throws if source is not an IDpiNode, unlike the operation builder.
            foreach (var port in (source as Model.DPI.Node.IDpiNode).Ports)
            {
                var dlx = port.Value.DefaultModule.DeviceLogix;
                // The logic must be supported and initialized past version zero, and able to send
                // either DPI CIP access or native CIP messages.
                if (dlx.IsSupported && dlx.InitResult.InitializedTo > Math2.Version0)
                {
                    if (dlx.CanSendDpiCipAccessMessages || dlx.CanSendNativeCipMessages)
                    {
                        // Returns the model for the first qualifying port only; later ports are
                        // ignored.
                        return new DpiPresentationModel_DeviceLogix(port.Value);
                    }
                }
            }

            // Null means no port offers usable DeviceLogix.
            return null;
        }

        /// <summary>
        /// Gets the type of the interface item.
        /// </summary>
        /// <value>The type of the interface item.</value>
        public Type GetInterfaceItemType
        {
            get { return typeof(IDeviceLogix); }
        }
    }
}
