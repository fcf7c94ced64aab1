namespace LORLEVEX.Model.Core
{
    using System;
    using System.Collections.Generic;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;

    /// <summary>
    /// Class used to set how we are to create a node from a given sample ID.
    /// </summary>
    public abstract class NodeCreator : ICatalogObject
    {
        /// <summary>Initializes a new instance of the <see cref="NodeCreator"/> class.</summary>
        protected NodeCreator()
        {
        }

        /// <summary>
        /// Creates a node from the given information.
        /// </summary>
        /// <param name="token">The token used to cancel the creation operation.</param>
        /// <param name="connection">The connection to create the node for.</param>
        /// <param name="primaryConnectionType">Type of connection to try to use as primary if multiple connection types exist.</param>
        /// <param name="nodeInitialized">Action to call once the node is initialized.</param>
        /// <returns>A response containing the newly generated node, or null if the operation failed or was canceled.</returns>
        /// <remarks><paramref name="nodeInitialized"/> is assumed to be thread safe, and may be called on a separate thread.</remarks>
        public abstract INode CreateNode(TaskToken token, IConnection connection, Guid primaryConnectionType, Action<INode> nodeInitialized);

        /// <summary>
        /// Tests to see if a node can be created from a given device path.
        /// </summary>
        /// <param name="connection">The connection to test for.</param>
        /// <param name="connectionPath">The connectionPath to test for.</param>
        /// <returns>A <see cref="Response{T}"/> containing true if this type of creator can create the node from the specified ID, otherwise false.</returns>
        public abstract Response<bool> CanCreateNode(IConnection connection, string connectionPath);

        /// <summary>
        /// Clones the <see cref="ICatalogObject"/> without any data.
        /// </summary>
        /// <returns>A new instance of this object, without any data attached.</returns>
        ICatalogObject ICatalogObject.CloneWithoutData()
        {
            // The explicit interface member passes the call to the typed abstract clone, so
            // subclasses only implement the typed one.
            return CloneWithoutData();
        }

        /// <summary>
        /// Clones the <see cref="NodeCreator"/> without any data.
        /// </summary>
        /// <returns>A new instance of this object, without any data attached.</returns>
        protected internal abstract NodeCreator CloneWithoutData();

        /// <summary>
        /// Method that handles the creation of a node, and initialization of its settings.
        /// </summary>
        /// <param name="id">The id to create.</param>
        /// <param name="connection">The connection used to make the node.</param>
        /// <param name="nodeInitialized">The method to call once the node is created.</param>
        /// <returns>The response containing the newly created initialized node, and all its settings.</returns>
        protected Response<INode> CreateInitializedNode(ModuleId id, IConnection connection, Action<INode> nodeInitialized)
        {
            // Both the failed and the successful response are returned as they are; settings are
            // only filled in on success.
            var node = ObjectCatalog.Default.GetNode(id, connection, nodeInitialized);
            if (node.Result.IsSuccess())
            {
                // This is created before the saved connection is changed, so it captures the node
                // as it stood before the update.
                var dataSetData = new UpdatedDataSet(node.Data);
                
                // The saved connection data is rebuilt from this creator and the connection, and
                // stamped with the current UTC time.
                node.Data.SavedConnection.SetData(node.Data.SavedConnection.GetData(ConnectionInfo.Create(connection, this), DateTime.UtcNow), dataSetData);
            }

            return node;
        }

        /// <summary>
        /// Method that handles the creation of a node, and initialization of its settings.
        /// </summary>
        /// <param name="idParts">The parts that make up the id to create.</param>
        /// <param name="connection">The connection used to make the node.</param>
        /// <param name="nodeInitialized">The method to call once the node is created.</param>
        /// <returns>The response containing the newly created initialized node, and all its settings.</returns>
        protected Response<INode> CreateInitializedNode(IList<ObjectCatalogIdPart> idParts, IConnection connection, Action<INode> nodeInitialized)
        {
            // The id parts are wrapped in an UnknownId, and node creation then goes through the
            // ModuleId overload.
            return this.CreateInitializedNode(new UnknownId(idParts), connection, nodeInitialized);
        }
    }
}
