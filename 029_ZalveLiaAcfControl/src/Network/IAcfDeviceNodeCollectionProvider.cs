using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control.Network
{
    /// <summary>
    /// This interface is used to act as a collection of device nodes.
    /// </summary>
    public interface IAcfDeviceNodeCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider
    {
        #region properties

        /// <summary>
        /// Gets the collection of device nodes.
        /// </summary>
        IAcfCollection<IAcfDeviceNode> DevicesNodes
        {
            // Read-only collection property; change its contents through the collection itself.
            get;
        }
        #endregion
    }
}
