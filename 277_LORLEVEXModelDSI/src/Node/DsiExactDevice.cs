namespace LORLEVEX.Model.DSI.Node
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;

    /// <summary>
    /// This class defines a device where the exact device returned needs
    /// to be different.
    /// </summary>
    public class DsiExactDevice : IDsiNewDeviceData
    {
        /// <summary>
        /// Node to actually use
        /// </summary>
        private DsiNode m_manager;

        /// <summary>
        /// Identity of the device
        /// </summary>
        private DsiId m_id;

        /// <summary>
        /// Create a <see cref="DsiExactDevice"/> instance.
        /// </summary>
        /// <param name="manager">The node manager.</param>
        /// <param name="id">The id of the device.</param>
        public DsiExactDevice(DsiNode manager, DsiId id)
        {
            this.m_manager = manager;
            this.m_id = id;
        }

        /// <summary>
        /// Copies the node from which this instance was created.
        /// </summary>
        /// <param name="nodeInitialized">
        /// Action to execute between init and load.  Make sure that everything that's needed
        /// for initial load is done on this step.
        /// </param>
        /// <returns><c>DsiNode</c> with a copy of the properties and connections.</returns>
        protected DsiNode CopyNode(Action<INode> nodeInitialized)
        {
            // The new device is built as an offline clone of the manager node, not from scratch.
            return (DsiNode)this.m_manager.CloneAndInitOffline(nodeInitialized);
        }

        #region INewDeviceData Members

        /// <summary>
        /// Gets the Image for this device.
        /// </summary>
        /// <value>The system's representation of the image for this device.</value>
        public Image Image
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of this device.
        /// </summary>
        /// <value>The name of this device.</value>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the catalog classification of this device.
        /// </summary>
        /// <value>The catalog classification of this device.</value>
        public string Classification
        {
            get
            {
                string[] underlying = this.m_manager.GetCatalogClassification(this.m_id);
                // Classification levels are joined with "/"; an empty classification gives an
                // empty string.
                return string.Join("/", underlying);
            }
        }

        /// <summary>
        /// Gets the dictionary of additional descriptions and their contents
        /// </summary>
        public IDictionary<string, string> AdditionalDescriptionDictionary
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the dictionary of descriptions for individual port numbers.
        /// </summary>
        public IDictionary<string, string> DescriptionDictionary
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the dictionary of search keywords and their contents
        /// </summary>
        public IDictionary<string, string> KeywordDictionary
        {
            get;
            internal set;
        }

        #endregion

        #region IDsiNewDeviceData members

        /// <summary>
        /// Gets which module this data corresponds to.
        /// </summary>
        public DsiId ModuleId
        {
            get
            {
                return this.m_id;
            }
        }

        #endregion

        #region IStdDriveNewDeviceData Members

        /// <summary>
        /// This function will create the node as dictated by the data object.
        /// </summary>
        /// <param name="nodeInitialized">
        /// Action to execute between init and load.  Make sure that everything that's needed
        /// for initial load is done on this step.
        /// </param>
        /// <returns>
        /// <see cref="Response"/> holding <c>INode</c>
        /// with a node explicitly created from the object.
        /// </returns>
        public virtual Response<INode> CreateMe(Action<INode> nodeInitialized)
        {
            DsiNode copy = this.CopyNode(nodeInitialized);
            // The clone's configuration is loaded for this exact id, not for the manager's own id.
            Result nodeResult = copy.LoadConfigData(this.m_id);

            if (!nodeResult.IsSuccess())
            {
                // On failure only the result is returned, with no node.
                return new Response<INode>(nodeResult);
            }

            // A successful load can still carry a non-success data init result, which is passed to
            // the caller with the node.
            return new Response<INode>(null, copy.DataInitResult.Result, copy, DateTime.UtcNow);
        }
        #endregion
    }
}
