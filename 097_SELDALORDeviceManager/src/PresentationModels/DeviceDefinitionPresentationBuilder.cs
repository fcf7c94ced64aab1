using LORLEVEX.DefaultPresentationBuilders;
using LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.DeviceDefinitionModal;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using SELDALOR.DeviceManager.DeviceObjects;
using LORLEVEX.Utilities;
using LORLEVEX.OperationComponents;
using LORLEVEX.Model.Core;

namespace SELDALOR.DeviceManager.PresentationModels
{
    /// <summary>
    /// PresentationModelBuilder for device definition forms.
    /// </summary>
    public class DeviceDefinitionPresentationBuilder : IGenericPresentationBuilder
    {
        #region members

        /// <summary>
        /// Bundle containing references to RADeviceNodes and other jazz important to the device.
        /// </summary>
        private RADeviceNodeInfo m_radeviceNodeInfo;

        /// <summary>
        /// GUID to subscribe to device selected events.
        /// </summary>
        private Guid m_udcGlobalEventScopeIdentifier = Guid.Empty;

        /// <summary>
        /// Event to invoke when the catalog has been updated. Keeps the device and node infos in sync.
        /// </summary>
        private WeakEvent<EventArgs> m_catalogUpdated = new WeakEvent<EventArgs>();

        /// <summary>
        /// Device definition modal containing all the content pages.
        /// </summary>
        private IDeviceDefinitionModal m_deviceDefinitionModal;

        #endregion members

        #region constructors

        /// <summary>
        /// Initializes a new instance of the DeviceDefinitionPresentationBuilder class.
        /// </summary>
        /// <param name="radeviceNodeInfo">Bundle containing references to RADeviceNodes and other jazz important to the device.</param>
        /// <param name="udcGlobalEventScopeIdentifier">GUID to subscribe to device selected events.</param>
        /// <param name="deviceDefinitionModal">Device definition modal containing all the content pages. Lets us re-init the content pge.</param>
        public DeviceDefinitionPresentationBuilder(RADeviceNodeInfo radeviceNodeInfo, Guid udcGlobalEventScopeIdentifier, IDeviceDefinitionModal deviceDefinitionModal)
        {
            // Stores the modal so commit and setup can reach its framework through
            // DeviceDefinitionUdcFramework.
            m_radeviceNodeInfo = radeviceNodeInfo;
            m_udcGlobalEventScopeIdentifier = udcGlobalEventScopeIdentifier;
            m_deviceDefinitionModal = deviceDefinitionModal;
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        #endregion constructors

        #region public properties

        /// <summary>
        /// Event to invoke when the catalog has been updated.
        /// </summary>
        public event EventHandler<EventArgs> CatalogUpdated
        {
            add
            {
                m_catalogUpdated.Add(value);
            }
            remove
            {
                m_catalogUpdated.Remove(value);
            }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Builds the repository item list.
        /// </summary>
        /// <param name="refreshExisting">Whether or not existing items should be refreshed.</param>
        /// <param name="scopedEvent">The Guid of the event that called this.</param>
        /// <returns>List of new repository items.</returns>
        public ICollection<KeyValuePair<IRepositoryItemBuilder, object>> GenerateRepositoryItemBuilderList(bool refreshExisting, Guid scopedEvent)
        {
            // Node builders wrap the cloned definition node with the display node's connection;
            // identity, peripherals and operations builders are then appended to the same list.
            var repositoryItemBuilders = PresentationBuilders.NodePresentationBuilder(
                             new NodeWithHostConnection(m_radeviceNodeInfo.DeviceDefinitionNode, m_radeviceNodeInfo.DisplayNode.Connection));
            repositoryItemBuilders.Add(new KeyValuePair<IRepositoryItemBuilder, object>(
                new HostPresentationBuilder_DeviceIdentity(),
                PresentationModelNodeWrapper.BuildPresentationModelNodeWrapper(m_radeviceNodeInfo, m_radeviceNodeInfo.DeviceDefinitionNode, null)));

            repositoryItemBuilders.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new HostPresentationBuilder_Peripherals(),
                PresentationModelNodeWrapper.BuildPresentationModelNodeWrapper(m_radeviceNodeInfo, m_radeviceNodeInfo.DeviceDefinitionNode, null)));

            IDeviceDefinitionOperations ddOps = new DeviceDefinitionOperations(m_radeviceNodeInfo);

            repositoryItemBuilders.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new HostPresentationBuilder_DeviceDefinitionOperations(),
                PresentationModelOperationWrapper.BuildPresentationModelOperationWrapper(m_radeviceNodeInfo, ddOps)));

            return repositoryItemBuilders;
        }

        /// <summary>
        /// Pops the UDC node cache so we can modify the cloned device definition node only.
        /// </summary>
        private void PopUDCNodeCache()
        {
            // A temporary device is cloned from its online node, otherwise from the root node.
            INode sourceNode = m_radeviceNodeInfo.IsTemporaryDevice ? m_radeviceNodeInfo.OnlineNode : m_radeviceNodeInfo.RootNode;
            // Replaces DeviceDefinitionNode with a fresh offline clone, so edits made after this
            // touch only the clone and not the source node.
            m_radeviceNodeInfo.DeviceDefinitionNode = sourceNode.CloneAndInitOffline();
            // Only configuration data records are copied into the clone.
            sourceNode.PushToNode(m_radeviceNodeInfo.DeviceDefinitionNode, RecordTypes.ConfigNvsData);
        }

        private async Task<Result> WriteDeviceDefinitionChangesToOnline()
        {
            //// Device definition commit changes pretty much only applies to the online connection.
            OnlineWorkflowManager onlineWorkflowManager = new OnlineWorkflowManager(m_deviceDefinitionModal.DeviceDefinitionUdcFramework, m_radeviceNodeInfo.RootNode, m_radeviceNodeInfo.DeviceDefinitionNode, m_radeviceNodeInfo.OnlineNode);

            // A TempNode root cannot be used for communication, so the online node is used
            // instead.
            var commNode = m_radeviceNodeInfo.RootNode is TempNode ? m_radeviceNodeInfo.OnlineNode : m_radeviceNodeInfo.RootNode;
            ConnectionBuilder connectionBuilder = new ConnectionBuilder(commNode, onlineWorkflowManager.Configuration);
            // Errors are logged, and CatalogUpdated fires only on success; the result is returned
            // either way.
            Result result = await LongTask.AsResult(onlineWorkflowManager.StartWorkflow(connectionBuilder.GetCommitProjectChanges(true)), true);
            if (result.IsError())
            {
                Logger.Instance.Error(result);
            }
            if (result.IsSuccess())
            {
                // Listeners are held weakly, so a subscriber that has been collected is not kept
                // alive by this builder.
                m_catalogUpdated.Invoke(this, null);
            }
            return result;

        }

        /// <summary>
        /// Write the device definition changes, writes and sets comparison data.
        /// </summary>
        /// <returns>Task to await.</returns>
        public Task CommitChangesToProject()
        {
            return WriteDeviceDefinitionChangesToOnline();
        }

        /// <summary>
        /// Updates the project comparison data to match the new config.
        /// </summary>
        /// <returns>Task to await.</returns>
        public async Task SetupChangesToProject()
        {
            // The node cache is always rebuilt, even when the project setup below is skipped.
            PopUDCNodeCache();

            //// Only want to do project setup when the device is offline.
            if (m_radeviceNodeInfo.IsTemporaryDevice)
            {
                OnlineWorkflowManager onlineWorkflowManager = new OnlineWorkflowManager(m_deviceDefinitionModal.DeviceDefinitionUdcFramework, m_radeviceNodeInfo.RootNode, m_radeviceNodeInfo.DeviceDefinitionNode, m_radeviceNodeInfo.OnlineNode);

                var commNode = m_radeviceNodeInfo.RootNode is TempNode ? m_radeviceNodeInfo.OnlineNode : m_radeviceNodeInfo.RootNode;
                ConnectionBuilder connectionBuilder = new ConnectionBuilder(commNode, onlineWorkflowManager.Configuration);
                await onlineWorkflowManager.StartWorkflow(connectionBuilder.GetSetupProjectChanges(true));
            }

            // Dirty is cleared whether or not the setup workflow ran.
            m_radeviceNodeInfo.DeviceDefinitionNode.IsDirty = false;
        }

        #endregion public methods
    }
}
