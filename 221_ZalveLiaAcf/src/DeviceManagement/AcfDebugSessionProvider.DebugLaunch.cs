using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfDebugSessionProvider
    {
        /// <summary>
        /// When overridden, opens the debug session of a product. The base provider has none.
        /// </summary>
        protected virtual IAcfDebugSession StartDebugCore(IAcfResource resource)
        {
            return null;
        }

        /// <summary>
        /// When overridden, prepares the device before a debug launch; 0 lets the launch go on.
        /// </summary>
        protected virtual int OnBeforeDebugLaunchCore()
        {
            return 0;
        }
    }
}
