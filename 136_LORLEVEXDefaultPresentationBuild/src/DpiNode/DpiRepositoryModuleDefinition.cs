using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Class that inherits DpiModuleDefinition and includes the IRepositoryItem interface for save/compare repository
    /// </summary>
    public class DpiRepositoryModuleDefinition : DpiModuleDefinition, IRepositoryItem
    {
        /// <summary>
        /// Constructor for a DpiRepositoryModuleDefinition
        /// </summary>
        /// <param name="dpiNode">The DpiNode associated with this module definition</param>
        public DpiRepositoryModuleDefinition(IDpiNode dpiNode)
            : base(dpiNode, dpiNode.PrimaryModule.DeviceInfo.PortNumber)
        {
        }
    }
}
