using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfNetworkCollectionProvider
    {
        /// <summary>
        /// When overridden, creates the network of a product.
        /// </summary>
        protected virtual IAcfNetwork CreateNetworkCore()
        {
            return new AcfNetwork();
        }
    }
}
