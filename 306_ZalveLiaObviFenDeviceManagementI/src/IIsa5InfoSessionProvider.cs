using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Interface implemented by a Device Management client library facade and providing methods to start Device client information sessions.
    /// </summary>
    /// <remarks>
    /// This interface is not CLSCompliant due to methods taking uint arguments.
    /// </remarks>
    [System.CLSCompliant(false)]
    public interface IIsa5InfoSessionProvider
    {
        /// <summary>
        /// Starts a Device Information session on an IEC resource.
        /// </summary>
        /// <param name="resource">The resource device on which the Information session is started.</param>
        /// <returns>A Device Information session.</returns>
        IIsa5ResourceInfoSession StartResourceInfoSession(IIsa5Resource resource);

        /// <summary>
        /// Starts a Device Information session on a configuration (allows to know about all the attached Virtual Machines).
        /// </summary>
        /// <param name="configuration">The configuration Device on which the Information session is started.</param>
        IIsa5ConfigurationInfoSession StartConfigurationInfoSession(IIsa5Configuration configuration);

        /// <summary>
        /// Stops a Device Information session.
        /// </summary>
        /// <param name="infoSession">The Device Information session to stop.</param>
        void StopInfoSession(IIsa5InfoSession infoSession);
    }
}
