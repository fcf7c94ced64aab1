using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfDownloadSession
    {
        // A transacted download is committed or rolled back on the device by a product's session;
        // the base session has no device.
        protected virtual void CommitDownloadCore()
        {
        }

        protected virtual void RollbackDownloadCore()
        {
        }
    }
}
