/*
 * Presentation model for device definition operations: it forwards the presentation framework and
 * scope identifier to the wrapped IDeviceDefinitionOperations and enables itself only while the
 * device node is offline. The manager is cast at construction, and IsEnabled reads the node's
 * online flag on each call.
 */
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.OperationComponents;
using System;

namespace SELDALOR.DeviceManager.PresentationModels
{
    public class HostPresentationModel_DeviceDefinitionOperations : IDeviceDefinitionOperationsModel, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        #region Properties
        private IDeviceDefinitionOperations m_model = null;
        public IOperationManager OperationManager
        {
            get { return m_model; }
        }

        private RADeviceNodeInfo m_nodeInfo;
        #endregion

        #region Constructor
        public HostPresentationModel_DeviceDefinitionOperations(RADeviceNodeInfo deviceNodeInfo, IOperationManager model)
        {
            // Stored as IDeviceDefinitionOperations so SetScopeIdentifier can reach
            // ScopeIdentifier; a manager of another type throws InvalidCastException here, at
            // construction.
            m_model = (IDeviceDefinitionOperations)model;
            m_nodeInfo = deviceNodeInfo;
        }
        #endregion

        #region Operations events
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();

        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_modelChangedEventArgs.Add(value); }
            remove { m_modelChangedEventArgs.Remove(value); }
        }
        #endregion

        public bool IsEnabled
        {
            get
            {
                // Read live from the node info, so enabling follows the node's current online
                // state, e.g. true while offline and false once it goes online.
                return !m_nodeInfo.IsOnline;
            }
        }

        public void SetPresentationFramework(LORLEVEX.Framework.API.Objects.UDCFramework framework)
        {
            m_model.SetPresentationFramework(framework);
        }

        public void SetScopeIdentifier(Guid scopeIdentifier)
        {
            m_model.ScopeIdentifier = scopeIdentifier;
        }
    }
}
