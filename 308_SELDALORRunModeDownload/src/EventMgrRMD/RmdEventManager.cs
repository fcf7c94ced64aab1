using SELDALOR.RunModeDownload.EventMgrCore;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload.EventMgrRMD
{
    /// <summary>
    /// Encapsulate this event manager by using an adapter to ensure that RmdEvent should be defined in RMD so RMD owns the definition of RmdEvent.
    /// </summary>
    internal class RmdEventManager : EventManager
    {
        /// <summary>
        /// Every member of RmdEventTypes is registered as an event at construction, so only those
        /// names can be subscribed or fired.
        /// </summary>
        public RmdEventManager()
        {
            Publish(typeof(RmdEventTypes));
        }
    }
}
