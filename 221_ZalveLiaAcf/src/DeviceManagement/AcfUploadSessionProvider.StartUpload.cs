using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfUploadSessionProvider
    {
        /// <summary>
        /// When overridden, starts the upload of a product. The base provider has none.
        /// </summary>
        protected virtual IAcfUploadSession StartUploadCore(IAcfDeviceManagementLibrary receiverLibrary)
        {
            return null;
        }
    }
}
