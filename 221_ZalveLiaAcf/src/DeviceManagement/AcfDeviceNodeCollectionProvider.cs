using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents devices node collection provider.
    /// </summary>
    public class AcfDeviceNodeCollectionProvider : AcfServiceProviderElement, IAcfDeviceNodeCollectionProvider
    {
        #region Fields

        IAcfCollection<IAcfDeviceNode> deviceNodes;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Called from DevicesNodes without any lock.
        /// </summary>
        IAcfCollection<IAcfDeviceNode> InitializeDeviceNodes ()
        {
            deviceNodes = CreateDeviceNodesCore();
            return deviceNodes;
        }

        /// <summary>
        /// Creates the devices nodes core.
        /// </summary>
        /// <returns>The devices nodes.</returns>
        /// <remarks>This should only be called after a lock.</remarks>
        protected virtual IAcfCollection<IAcfDeviceNode> CreateDeviceNodesCore()
        {
            // The base class supplies no collection, so the factory runs again on every read.
            return null;
        }


        #endregion

        #region IAcfDeviceNodeCollectionProvider properties

        /// <summary>
        /// Gets the devices nodes.
        /// </summary>
        /// <value>The devices nodes.</value>
        public IAcfCollection<IAcfDeviceNode> DevicesNodes
        {
            get 
            {
                // No lock is taken, so concurrent first reads may each run CreateDeviceNodesCore
                // and the last result stays cached.
                return (deviceNodes != null) ? deviceNodes : InitializeDeviceNodes(); ; 
            }
        }

        #endregion IAcfDeviceNodeCollectionProvider properties
    }
}
