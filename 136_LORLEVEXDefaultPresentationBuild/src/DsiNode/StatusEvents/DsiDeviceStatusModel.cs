/*
 * Keeps a presentation model of a node's status-event ports and its power-cycle reset actions. The
 * constructor reads the connection's online state, fills the port list with one
 * DsiStatusEventPortModel per module in the node's Ports, and then subscribes to PortManagement.
 * Each later port-arrangement update that carries changes clears and rebuilds that same list.
 * GoOnline and GoOffline set the online flag themselves and raise OnlineStateChanged. The builder
 * at the end creates the model from a repository source that must be an IDsiNode.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.StatusEvents
{
    /// <summary>
    /// A Model for the StatusEventPorts of a node. Created with the DsiDeviceStatusModel_Builder class.
    /// </summary>
    /// <seealso cref="LORLEVEX.PresentationModels.Repository.IRepositoryItem"/>
    /// <seealso cref="LORLEVEX.DrivePresentationModels.PresentationModels.IDeviceStatusModel"/>
    public class DsiDeviceStatusModel : IDeviceStatusModel, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        /// <summary>
        /// The same collection instance is always exposed and is cleared and refilled in place, so
        /// anything bound to StatusEventPorts sees rebuilds without rebinding.
        /// </summary>
        private readonly ObservableCollection<IStatusEventPort> m_statusEventPorts = new ObservableCollection<IStatusEventPort>();

        private IDsiNode m_node;
        private SingleUpdater m_portManagmentUpdater;

        public ObservableCollection<IStatusEventPort> StatusEventPorts
        {
            get
            {
                return m_statusEventPorts;
            }
        }

        public bool IsOnline { get; private set; }

        /// <summary>
        /// Constructor Taking in the device the Model will be tracking.
        /// </summary>
        /// <param name="node">The node that should have status ports associated with it</param>
        public DsiDeviceStatusModel(IDsiNode node)
        {
            m_node = node;
            // Only the initial value comes from the connection; afterwards IsOnline changes only
            // through GoOnline and GoOffline.
            IsOnline = !m_node.Connection.IsOffline();

            // The ports are loaded before the updater is created, so the list is already filled
            // before any port-management callback can rebuild it.
            LoadStatusEventPorts();
            SetupUpdaterForPortManagementChanges();
        }

        public event System.EventHandler<System.EventArgs> OnlineStateChanged
        {
            add
            {
                m_onlineStateChangedEventArgs.Add(value);
            }

            remove
            {
                m_onlineStateChangedEventArgs.Remove(value);
            }
        }

        public void GoOnline()
        {
            IsOnline = true;
            // Raised on every call, even when IsOnline was already true.
            m_onlineStateChangedEventArgs.Invoke(this, System.EventArgs.Empty);
        }

        public void GoOffline()
        {
            IsOnline = false;
            m_onlineStateChangedEventArgs.Invoke(this, System.EventArgs.Empty);
        }

        public async Task<Result> ResetDevice(int portNumber)
        {
            var primaryDeviceInfo = m_node.PrimaryModule.DeviceInfo;
            // This failure result is returned unchanged when the port is neither the primary
            // module's port nor a key in Ports.
            var result = new Result("log text",
                       Properties.Resources.ResetErrorHeader,
                       Properties.Resources.ResetError);

            // The primary module's port is checked first, so the primary is never looked up in
            // Ports.
            if (portNumber == primaryDeviceInfo.PortNumber)
            {
                result = await DataExtensions.WriteAsync(primaryDeviceInfo.PowerCycle, true);
            }
            else
            {
                IDsiModule portModule;

                // The cast keeps only the low byte, so for example 257 looks up port 1.
                if (m_node.Ports.TryGetValue((byte)portNumber, out portModule))
                {
                    result = await DataExtensions.WriteAsync(portModule.DeviceInfo.PowerCycle, true);
                }
            }

            if (result.IsNotNull())
            {
                result.IsSuccess();
                return result;
            }

            return result;
        }

        public bool GetIsResetSupported(int portNumber)
        {
            IDsiDeviceInfoClass deviceInfo = m_node.PrimaryModule.DeviceInfo;
            byte portNum = (byte)portNumber;

            if (portNumber == deviceInfo.PortNumber)
            {
                return deviceInfo.PowerCycle.IsSupported;
            }

            IDsiModule module;
            if (m_node.Ports.TryGetValue(portNum, out module))
            {
                return module.DeviceInfo.PowerCycle.IsSupported;
            }
            // A port that matches neither the primary module nor any entry in Ports is reported as
            // supporting reset.
            return true;
        }

        public bool GetIsResetSupported()
        {
            var primaryDeviceInfo = m_node.PrimaryModule.DeviceInfo;
            var result = false;

            // Returns true if the primary module or any port module supports power cycle. It
            // returns false only when none do, including when Ports is empty.
            if (primaryDeviceInfo.PowerCycle.IsSupported)
            {
                result = true;
            }

            foreach (var x in m_node.Ports)
            {
                if (x.Value.DeviceInfo.PowerCycle.IsSupported)
                {
                    result = true;
                }
            }

            return result;
        }

        private void LoadStatusEventPorts()
        {
            m_statusEventPorts.Clear();

            // When Ports is null or empty, the list stays empty after the Clear above.
            if (!m_node.Ports.IsNullOrEmpty())
            {
                foreach (var port in m_node.Ports.Select(x => x.Value))
                {
                    // Each port value must be a Module; any other IDsiModule implementation makes
                    // this cast throw InvalidCastException.
                    m_statusEventPorts.Add(new DsiStatusEventPortModel((Module)port));
                }
            }
        }

        private void SetupUpdaterForPortManagementChanges()
        {
            m_portManagmentUpdater = SingleUpdater.Create(m_node.PortManagement, System.Threading.Timeout.InfiniteTimeSpan, PortManagmentChanged);
            m_portManagmentUpdater.CallbackData = CallbackData.OnlyChanged;
        }

        private void PortManagmentChanged(Datum<FullPortArrangement> pm, UpdateInfo ui)
        {
            // Updates without port changes leave the list as it is, and nothing is rebuilt once
            // the node is disposed.
            if (!m_node.IsDisposed && pm.Value.Changes.Count > 0)
            {
                LoadStatusEventPorts();
            }
        }

        private readonly WeakEvent<System.EventArgs> m_onlineStateChangedEventArgs = new WeakEvent<System.EventArgs>();
    }

    /// <summary>
    /// The builder class for creating the DeviceStatusEventModel
    /// </summary>
    public class DsiDeviceStatusModel_Builder : IRepositoryItemBuilder
    {
        /// <summary>
        /// The type of data the <see cref="IRepositoryItem"/> represents.
        /// </summary>
        public System.Type GetInterfaceItemType
        {
            get
            {
                // The repository registers this builder under IDeviceStatusModel, the interface
                // the created model implements.
                return typeof(IDeviceStatusModel);
            }
        }

        /// <summary>
        /// The creation method used to generate the model.
        /// </summary>
        /// <param name="source">The Network device that this model takes in.</param>
        /// <returns>A DeviceStateModel object created.</returns>
        public IRepositoryItem Create(object source)
        {
            // A source that is not an IDsiNode makes this cast throw InvalidCastException.
            return new DsiDeviceStatusModel((IDsiNode)source);
        }
    }
}
