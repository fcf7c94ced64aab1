using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Interface that represents a control session allowing to control the configuration related Virtual Machines (create, attach, start,...).
    /// </summary>
    /// <remarks>
    /// This interface is not CLSCompliant due to methods taking uint arguments.
    /// </remarks>
    [System.CLSCompliant(false)]
    public interface IIsa5ConfigurationControlSession : IIsa5ControlSession
    {
        /// <summary>
        /// Stops a resource.
        /// </summary>
        /// <param name="resourceNumber">The number of the resource.</param>
        /// <remarks>
        /// The command has no effect if the resource is already stopped.
        /// </remarks>
        void StopResource(uint resourceNumber);

        /// <summary>
        /// Deletes the stored image of a resource.
        /// </summary>
        /// <param name="resourceNumber">The number of the resource.</param>
        /// <remarks>
        /// This command does not delete the running image of the resource's VM.
        /// It only deletes the file describing the Resource in a Configuration in the documents store.
        /// </remarks>
        void DeleteResource(uint resourceNumber);
    }
}
