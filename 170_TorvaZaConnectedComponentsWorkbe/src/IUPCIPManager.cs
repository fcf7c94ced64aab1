using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// This interface will have the declaration for adding the CIP UP objects and Upload /Download functionality
    /// </summary>
    public interface IUPCIPManager
    {
        /// <summary>
        /// This method add the cip object of the particular up module to the Controller Cip Manager Object
        /// </summary>
        /// <param name="upModule">The up module for which the cip object is created</param>
        /// <param name="slot">Slot number for the particular up module</param>
        void AddCIPUP(IUPModule upModule, int slot);

        /// <summary>
        /// This Method removes the cip object of the particular up module from the particular slot
        /// </summary>
        /// <param name="iUP">The up module which is to be removed</param>
        /// <param name="slot">The slot from which the up module is to be removed</param>
        void DeleteCIPUP(IUPModule iUP, int slot);
    }
}
