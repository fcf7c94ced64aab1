using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfOnlineSessionManager
    {
        // Each kind of session comes from a product's manager; the base manager opens none.
        protected virtual IAcfMonitoringSession StartMonitoringCore(ICollection<IAcfVariable> variables, uint updateRate, string context, bool physicalValueEnabled, bool lockValueEnabled)
        {
            return null;
        }

        protected virtual IAcfMonitoringSession StartMonitoringCore(ICollection<IAcfVariableAccess> variables, uint updateRate, string context, bool physicalValueEnabled, bool lockValueEnabled)
        {
            return null;
        }

        protected virtual IAcfDownloadSession StartDownloadCore(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            return null;
        }

        protected virtual IAcfDownloadSession StartDownloadAsyncCore(IAcfResource resource, bool isTransacted, bool save, bool start, int type)
        {
            return null;
        }

        protected virtual IAcfDebugSession StartDebugCore(IAcfResource resource)
        {
            return null;
        }

        protected virtual IAcfDebugSession StartDebugAsyncCore(IAcfResource resource)
        {
            return null;
        }

        /// <summary>
        /// When overridden, prepares the devices of the library before a debug launch; 0 lets the
        /// launch go on.
        /// </summary>
        public virtual int OnBeforeDebugLaunchCore(IAcfLibrary library)
        {
            return 0;
        }

        protected virtual IAcfNetwork CreateNetworkCore()
        {
            return new AcfNetwork();
        }

        protected virtual IAcfUploadSession StartUploadCore(IAcfDeviceManagementLibrary receiverLibrary)
        {
            return null;
        }
    }
}
