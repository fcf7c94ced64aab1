using System;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// This interface will return the specific UP.
    /// </summary>
    public interface IUPRevSelector
    {
        /// <summary>
        ///  Returns a suitable up module for the particular version and vendor
        /// </summary>
        /// <param name="venderId">This is the vendor code provided by the registar</param>
        /// <param name="physicalId">This is the specific unique code allocated to UP module by the registrar of vender code</param>
        /// <returns>Returns the up module </returns>
        IUPModule GetSuitableUPModuleForAdd(UInt16 venderId, ushort physicalId);

        /// <summary>
        /// This method returns the exact version of the UP for the particular up module with specific revision
        /// </summary>
        /// <param name="upModule">The up module for which the specific revision must be returned</param>
        /// <returns>Return the up module with specific revision</returns>
        IUPModule GetSituableUPModuleForDiscover(IUPModule upModule);
    }
}
