using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfUploadSession
    {
        // The upload is cancelled on the device by a product's session; the base session has none.
        protected virtual void CancelUploadCore()
        {
        }
    }
}
