/*
 * Repository item that holds one operation manager, exposes it to the presentation layer and
 * passes the presentation framework on to it. Unlike the device definition model, it stays enabled
 * whatever the device's online state.
 */
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using System;

namespace SELDALOR.DeviceManager.PresentationModels
{
    public class HostPresentationModel_Operations : IOperations, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        #region Operations events
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();

        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_modelChangedEventArgs.Add(value); }
            remove { m_modelChangedEventArgs.Remove(value); }
        }
        #endregion

        #region Constructor
        public HostPresentationModel_Operations(IOperationManager operationManager)
        {
            this.OperationManager = operationManager;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set only in the constructor; SetPresentationFramework forwards to this manager.
        /// </summary>
        public IOperationManager OperationManager { get; }
        #endregion

        /// <summary>
        /// Always enabled, regardless of whether the device is online.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public void SetPresentationFramework(LORLEVEX.Framework.API.Objects.UDCFramework framework)
        {
            this.OperationManager.SetPresentationFramework(framework);
        }
    }
}
