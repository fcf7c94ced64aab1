using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Interface implemented by a Device Management client library facade and providing methods to start Device client control sessions.
    /// </summary>
    /// <remarks>
    /// This interface is not CLSCompliant due to methods taking uint arguments.
    /// </remarks>
    [System.CLSCompliant(false)]
    public interface IIsa5ControlSessionProvider
    {
        /// <summary>
        /// Starts a Control session on a configuration device (allows creation, attaching, control,... of Virtual Machines).
        /// </summary>
        /// <param name="configuration">The configuration device on which the Control session is started.</param>
        /// <returns>A Control session.</returns>
        IIsa5ConfigurationControlSession StartConfigurationControlSession(IIsa5Configuration configuration);

        /// <summary>
        /// Stops a Control session.
        /// </summary>
        /// <param name="infoSession">The Control session to stop.</param>
        void StopControlSession(IIsa5ControlSession infoSession);
    }
}
