using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// This interface will have the declaration of the CIP Object discovery and upload/download functionality required for UP
    /// </summary>
    public interface IUPCIPCreator
    {
        /// <summary>
        /// This method determines whether the UP in the specific slot of the particular controller supports CIP Object
        /// communication or not 
        /// </summary>
        /// <param name="iUP">UP module for which it is determined whether the CIPObject communication is required</param>
        /// <returns>True if the UP module supports CIPObject communication, false otherwise</returns>
        bool VerifyCondition(IUPModule iUP);

        /// <summary>
        /// This method add the cip object of the particular up module to the Controller Cip Manager Object
        /// </summary>
        /// <param name="iUP">The up module for which the cip object is created</param>
        /// <param name="slot">Slot number for the particular up module</param>
        void AddCIPObject(IUPModule iUP, int slot);

        /// <summary>
        /// This method removes the CIP Object for the required UP Module
        /// </summary>
        /// <param name="iUP">The up module whose cip object is removed</param>
        /// <param name="slot">Slot number for the particular up module</param>
        void RemoveCIPObject(IUPModule iUP, int slot);
    }
}
