using LORLEVEX.Model.Core;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Defines the <see cref="DataModelNodeModel" />
    /// </summary>
    public class DataModelNodeModel : LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataModelNodeModel"/> class.
        /// </summary>
        /// <param name="baseNode">The baseNode<see cref="INode"/></param>
        public DataModelNodeModel(INode baseNode)
        {
            // Stored as given, including null.
            WorkingNode = baseNode;
        }
        #endregion Constructors

        #region Properties       

        /// <summary>
        /// Gets the DataModel BaseNode
        /// </summary>
        public INode WorkingNode { get; }

        #endregion Properties
    }
}
