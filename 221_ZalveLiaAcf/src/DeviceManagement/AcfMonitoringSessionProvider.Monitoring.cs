using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    public partial class AcfMonitoringSessionProvider
    {
        /// <summary>
        /// When overridden, starts the monitoring of a product. The base provider has none.
        /// </summary>
        protected virtual IAcfMonitoringSession StartMonitoringCore(ICollection<IAcfVariable> variables, uint updateRate, string element, bool physicalValueEnabled, bool lockValueEnabled)
        {
            return null;
        }

        protected virtual IAcfMonitoringSession StartMonitoringCore(ICollection<IAcfVariableAccess> variables, uint updateRate, string element, bool physicalValueEnabled, bool lockValueEnabled)
        {
            return null;
        }

        protected virtual void StopMonitoringCore(IAcfMonitoringSession monitoringSession)
        {
        }
    }
}
