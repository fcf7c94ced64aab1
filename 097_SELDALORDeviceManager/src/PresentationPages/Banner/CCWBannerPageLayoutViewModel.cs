/*
 * Drives the banner at the top of the device modal. It shows the device name title, a connection
 * bar while the drive is connected, and a connection-lost bar once the connection status reports
 * that the link dropped. The name is refreshed at construction and whenever a save event arrives
 * on the UDC global scope. The operations control and the connection-path control are both built
 * from the operation manager's working node.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.OperationComponents;
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.OperationComponents.StdDrive;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace SELDALOR.DeviceManager.PresentationPages.Banner
{
    public class CCWBannerPageLayoutViewModel : BannerPageLayoutViewModel
    {
        public IEventScopes EventScopes { get; private set; }
        private IComponentViewModel m_deviceNameViewModel;
        private bool m_isConnectionLost;
        private Visibility m_isConnectionBarVisible;
        /// <summary>
        /// Starts hidden; within this class only the connection-lost handler makes it Visible.
        /// </summary>
        private Visibility m_isConnectionLostBarVisible = Visibility.Hidden;
        private DeviceConnectionStatus m_connection;
        private IOperationManager m_operationManager;
        private IDeviceConnection m_connectionInfo;
        private bool m_isDriveOnline;

        public CCWBannerPageLayoutViewModel(ModelRepository repository, Guid frameworkModalEventScope, IOperationManager operations)
            : base(repository, frameworkModalEventScope)
        {
            // Built before LoadComponentViewModelData below, which calls RetrieveFromModel on it.
            m_deviceNameViewModel = DefaultNameViewModel.BuildDeviceNameViewModel(repository);
            EventScopes = repository.Get<IEventScopes>();
            LoadComponentViewModelData();
            m_operationManager = operations;
            // Without an operation manager no connection status is tracked, so m_isDriveOnline
            // stays false and the connection bar getter yields Hidden.
            if (m_operationManager != null)
            {
                m_connection = new DeviceConnectionStatus(m_operationManager.WorkingNode);
                m_connectionInfo = DeviceConnection.BuildDeviceConnection(m_operationManager.WorkingNode);
                // The handler only reacts to reported status changes; the starting state is read
                // on the next line.
                m_connection.IsDriveConnectedToHost += PropertyChanged_DriveOffline;
                m_isDriveOnline = m_connection.IsDriveConnected();
                // Must come after m_isDriveOnline is set, because the getter derives its result
                // from it; for example, a connected drive gives Visible.
                m_isConnectionBarVisible = IsConnectionBarVisible;

                m_isConnectionLostBarVisible = IsConnectionLostBarVisible;
            }
            // Subscribes this instance to the event aggregator; OnEvent handles the save events.
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);

        }

        public override System.Windows.Controls.UserControl BannerTitleView
        {
            get
            {
                return base.BannerTitleView;
            }
        }
        public System.Windows.Controls.UserControl OperationsButtonUserControl
        {
            get
            {
                // Each read creates a new control from the current operation manager, event scopes
                // and modal scope.
                return new DirectToDeviceControl(m_operationManager, EventScopes, base.FrameworkModalEventScope);
            }
        }
        public UserControl ConnectionPathInfoControl
        {
            get
            {
                return ConnectionPathInfoView.BuildConnectionPathInfoDisplay(m_operationManager.WorkingNode);
            }
        }
        public Visibility IsConnectionBarVisible
        {

            get
            {

                // Recomputed from IsDriveConnected on every read, so any value stored by the
                // setter is replaced on the next read; the setter mainly raises the change
                // notification.
                if (IsDriveConnected)
                {
                    m_isConnectionBarVisible = Visibility.Visible;
                }
                else
                {
                    m_isConnectionBarVisible = Visibility.Hidden;
                }
                return m_isConnectionBarVisible;
            }
            set
            {
                m_isConnectionBarVisible = value;
                RaisePropertyChanged("IsConnectionBarVisible");
            }
        }
        public bool IsDriveConnected
        {
            get
            {
                return m_isDriveOnline;
            }
            set
            {
                m_isDriveOnline = value;
                RaisePropertyChanged("IsDriveConnected");
            }
        }
        public bool IsConnectionLost
        {
            get
            {
                return m_isConnectionLost;
            }
            set
            {
                m_isConnectionLost = value;
                RaisePropertyChanged("IsConnectionLost");
            }
        }

        public Visibility IsConnectionLostBarVisible
        {
            get
            {

                return m_isConnectionLostBarVisible;
            }
            set
            {
                m_isConnectionLostBarVisible = value;
                RaisePropertyChanged("IsConnectionLostBarVisible");
            }
        }
        public void OnEvent(SaveToPresentationModelArgs e)
        {
            // Save events from any other scope are ignored.
            if (e.ScopeIdentifier == EventScopes.UDCGlobalEventScopeIdentifier)
            {
                LoadComponentViewModelData();
            }
        }

        private void PropertyChanged_DriveOffline(object sender, bool connectionLost)
        {
            // Only a lost connection changes the bars: true marks the drive disconnected, shows
            // the lost bar and hides the connection bar, while false only updates
            // IsConnectionLost.
            IsConnectionLost = connectionLost;
            if (IsConnectionLost)
            {
                IsDriveConnected = false;
                IsConnectionLostBarVisible = Visibility.Visible;
                IsConnectionBarVisible = Visibility.Hidden;
            }
        }

        public void LoadComponentViewModelData()
        {
            // Pulls the current device name first, then tells bindings to re-read BannerTitleView.
            m_deviceNameViewModel.RetrieveFromModel();
            RaisePropertyChanged("BannerTitleView");
        }
    }
}
