using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to act as a collection of device infos.
    /// </summary>
    public interface IAcfDeviceInfoCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider
    {
        #region properties

        /// <summary>
        /// Gets the collection of device infos.
        /// </summary>
        IAcfCollection<IAcfDeviceInfo> DeviceInfos
        {
            // Read-only collection property; change its contents through the collection itself.
            get;
        }
        #endregion
    }
}
