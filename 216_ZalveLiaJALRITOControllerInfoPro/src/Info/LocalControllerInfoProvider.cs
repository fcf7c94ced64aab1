using ZalveLia.JALRITO.ClientBase.ControllerInfoProvider;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.JALRITO.ControllerInfoProvider.Info
{
    /// <summary>
    /// The controller information of the open project: the controller (target) that a
    /// configuration of the project is made for.
    /// </summary>
    public class LocalControllerInfoProvider : SCcwLocalControllerInfoProvider
    {
        /// <summary>
        /// The name of the configuration's controller, or null for a configuration without one.
        /// </summary>
        public string GetControllerName(Isa5Configuration configuration)
        {
            if (configuration == null || configuration.Info == null)
            {
                return null;
            }

            return configuration.Info.Name;
        }
    }
}
