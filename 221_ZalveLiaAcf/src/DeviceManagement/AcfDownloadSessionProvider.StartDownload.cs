using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfDownloadSessionProvider
    {
        /// <summary>
        /// When overridden, starts the download of a product. The base provider has none.
        /// </summary>
        protected virtual IAcfDownloadSession StartDownloadCore(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            return null;
        }

        protected virtual IAcfDownloadSession StartDownloadAsyncCore(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            return null;
        }
    }
}
