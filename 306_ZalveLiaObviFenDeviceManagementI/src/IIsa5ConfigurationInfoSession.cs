using System.Collections.Generic;

namespace ZalveLia.ObviFen.DeviceManagement.Internal
{
    /// <summary>
    /// Interface that represents an information session allowing to inquire information about the configuration related Virtual Machines (create, attach, start,...).
    /// </summary>
    public interface IIsa5ConfigurationInfoSession : IIsa5InfoSession
    {
        /// <summary>
        /// Returns the unique numbers of all the running instances in this configuration's Virtual Machine.
        /// </summary>
        /// <returns>The unique numbers of all active resources.</returns>
        IEnumerable<uint> GetActiveResourcesIds();

        /// <summary>
        /// Returns the unique numbers of resources in this configuration's document store.
        /// </summary>
        IEnumerable<uint> GetStoredResourcesIds();
    }
}
