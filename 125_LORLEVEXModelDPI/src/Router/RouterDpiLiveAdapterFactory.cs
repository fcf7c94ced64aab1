using System.Linq;

using LORLEVEX.Utilities;

using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Router
{
    /// <summary>
    /// Contains a service that defines more specific logic on how to read data from a
    /// DPI based router.
    /// </summary>
    public class RouterDpiLiveAdapterFactory : IRouterDpiLiveAdapterFactory
    {
        /// <summary>
        /// A new adapter is made on each call, bound to the connection of the owner's manager at
        /// that moment.
        /// </summary>
        public IReadable GetNetworkStatusReader(IDpiNetworkStatusBits owner)
        {
            return new NetworkStatusDpiAdapter(owner,
                                               ((IDataManager)owner.Manager).Connection);
        }
    }
}
