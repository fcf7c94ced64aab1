using LORLEVEX.Model.Core;
using LORLEVEX.PresentationModels.Repository;
using System;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Defines the <see cref="DataModelNodeBuilder" />
    /// </summary>
    public class DataModelNodeBuilder : IRepositoryItemBuilder
    {
        #region Properties

        /// <summary>
        /// Gets the type that the builder builds
        /// </summary>
        public Type GetInterfaceItemType
        {
            get
            {
                // The type reported here is the concrete model class, not an interface.
                return typeof(DataModelNodeModel);
            }
        }

        #endregion Properties

        #region Functions

        /// <summary>
        /// Gets IRepositoryItem
        /// <see cref="IRepositoryItemBuilder.Create(object)"/>
        /// </summary>
        /// <param name="source">The source<see cref="object"/></param>
        /// <returns>The <see cref="IRepositoryItem"/></returns>
        public IRepositoryItem Create(object source)
        {
            // A source that is not an INode produces a model with a null WorkingNode, not an
            // exception.
            return new DataModelNodeModel(source as INode);
        }

        #endregion functions
    }
}
