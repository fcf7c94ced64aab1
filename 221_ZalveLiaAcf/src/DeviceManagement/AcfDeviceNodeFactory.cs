using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    ///  Provides a basic implementation of the <see cref="IAcfDeviceNodeFactory"/> interface, 
    ///  whose member should be overridden in derived class to perform specialized actions appropriate
    ///  to the system for which the derived class is intended.
    /// </summary>
    public partial class AcfDeviceNodeFactory : AcfElement, IAcfDeviceNodeFactory
    {
        /// <summary>
        /// Creates the device node of the device that the connection info describes.
        /// </summary>
        public IAcfDeviceNode Create(IAcfConnectionInfo connectInfo)
        {
            lock (SyncRoot)
            {
                return CreateCore(connectInfo);
            }
        }

        /// <summary>
        /// When overridden, creates the device node of a product; the base node only keeps the
        /// device info of the connection info.
        /// </summary>
        protected virtual IAcfDeviceNode CreateCore(IAcfConnectionInfo connectInfo)
        {
            AcfDeviceNode node = new AcfDeviceNode();
            node.Info = connectInfo == null ? null : connectInfo.DeviceInfo;
            return node;
        }
    }
}
