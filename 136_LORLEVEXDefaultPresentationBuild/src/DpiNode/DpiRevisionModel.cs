using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using System.Threading.Tasks;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Dpi presentation model for module data version (revision).
    /// Data committing must be maintained.
    /// Must be exposed through a Dpi node presentation model; typically, as the primary UI event presentation model.
    /// </summary>
    public class DpiRevisionModel : SubmitEventItem, IRevision, IRevisionFilter
    {
        /// <summary>
        /// Gets the DPI exchange module helper.
        /// </summary>
        /// <value>The DPI exchange module helper.</value>
        protected DpiExchangeModuleHelper DpiExchangeModuleHelper
        {
            get { return m_dpiExchangeModuleHelper; }
        }

        private readonly WeakEvent<EventArgs> m_revisionChangedEventArgs = new WeakEvent<EventArgs>();
        private readonly WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();
        private DpiExchangeModuleHelper m_dpiExchangeModuleHelper;
        private IDpiNode m_dpiNode;
        private IEnumerable<int> m_majorIntersectFilter;
        private int m_selectedMajor;
        private int m_selectedMinor;
        private SingleUpdater m_portsUpdater;
        private byte m_portNumber;

        /// <summary>
        /// Initializes a new instance of the DpiRevisionModel class
        /// </summary>
        /// <param name="dpiNode">The Dpi node.</param>
        /// <param name="portNumber">The port number.</param>
        public DpiRevisionModel(IDpiNode dpiNode, byte portNumber)
        {
            m_dpiNode = dpiNode;
            m_portNumber = portNumber;

            m_dpiExchangeModuleHelper = new DpiExchangeModuleHelper(dpiNode, portNumber);
            UpdateSelectedValues();
            UpdateOptionalValues();
            
            // The port arrangement is watched for the whole life of the model, since the timeout
            // never expires.
            m_portsUpdater = SingleUpdater.Create(dpiNode.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged);
            m_portsUpdater.CallbackData = CallbackData.OnlyChanged;

            DatabasesV2.DatabasesUpdated += DatabasesV2_DatabasesUpdated;
        }

        /// <summary>
        /// This is async void because it is an event handler; an exception thrown here is not seen
        /// by the caller.
        /// </summary>
        private async void DatabasesV2_DatabasesUpdated(object sender, EventArgs e)
        {
            // A database update refreshes all data for the current port; no port has changed.
            await LongTask.AsResult(
                Task.Run(() =>
            {
                if (m_dpiNode.IsDisposed) return;
                RefreshAll(new ReadOnlyList<PortChange>(new List<PortChange>()));
                ModelChangedInvocation();
            }),
            true);
        }

        private async void PortsChanged(Datum<FullPortArrangement> obj, UpdateInfo updateInfo)
        {
            // Port changes can arrive after the node was disposed; in that case the update is
            // skipped.
            if (m_dpiNode.IsDisposed) return;
            await UpdatePortsChanged(obj.Value.Changes);
        }

        private ConfiguredTaskAwaitable<Result> UpdatePortsChanged(IReadOnlyList<PortChange> portChanges)
        {
            return LongTask.AsResult(
                Task.Run(() =>
            {
                // Disposal is checked again here because the node can be disposed between the
                // callback and the moment the task starts.
                if (m_dpiNode.IsDisposed || portChanges.Count == 0) return;
                RefreshAll(portChanges);
                ModelChangedInvocation();
            }),
            true);
        }

        /// <summary>
        /// Refreshes all data on the screen.
        /// </summary>
        /// <param name="portChanges">The port changes.</param>
        protected virtual void RefreshAll(IReadOnlyList<PortChange> portChanges)
        {
            // When the port this model tracks was removed, nothing is refreshed, so the model
            // keeps the data of the old port.
            if (!UpdatePortNumber(portChanges))
                return;

            m_dpiExchangeModuleHelper.UpdatePortNumber(m_portNumber);
            m_dpiExchangeModuleHelper.UpdateExchangeData();
            UpdateSelectedValues();
            UpdateOptionalValues();
        }

        private bool UpdatePortNumber(IReadOnlyList<PortChange> portChanges)
        {
            //Handle if updating a single port to a new port
            var changedPort = portChanges.FirstOrDefault(x => x.OriginalPort == (int)m_portNumber && !portChanges.Any(y => y.NewPort == (int)m_portNumber));
            if (changedPort.IsNotNull())
            {
                // A change without a new port means the port was removed.
                if (changedPort.NewPort.HasValue)
                    m_portNumber = changedPort.NewPort.Value;
                else
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Gets or sets the selected major.
        /// </summary>
        /// <value>The selected major.</value>
        public int SelectedMajor
        {
            get { return m_selectedMajor; }
            set
            {
                // Setting the same value again writes nothing and raises no event.
                if (m_selectedMajor != value)
                {
                    CommittingData();
                    SelectedMajorChanged(value);
                    DataCommitted();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected minor.
        /// </summary>
        /// <value>The selected minor.</value>
        public int SelectedMinor
        {
            get { return m_selectedMinor; }
            set
            {
                if (m_selectedMinor != value)
                {
                    CommittingData();
                    SelectedMinorChanged(value);
                    DataCommitted();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is needs more options extended shown.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is needs more options extended shown; otherwise, <c>false</c>.
        /// </value>
        public bool IsNeedsMoreOptionsExtendedShown { get; set; }

        /// <summary>
        /// Occurs when the revision changed.
        /// </summary>
        public event EventHandler<EventArgs> RevisionChanged
        {
            add { m_revisionChangedEventArgs.Add(value); }
            remove { m_revisionChangedEventArgs.Remove(value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected major enabled.
        /// </summary>
        public bool IsSelectedMajorEnabled
        {
            get { return IsFieldEnabled(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected minor enabled.
        /// </summary>
        public bool IsSelectedMinorEnabled
        {
            get { return IsFieldEnabled(); }
        }

        /// <summary>
        /// Gets the major options.
        /// </summary>
        /// <value>The major options.</value>
        public IReadOnlyCollection<int> MajorOptions { get; protected set; }

        /// <summary>
        /// Gets the minor options.
        /// </summary>
        /// <value>The minor options.</value>
        public IReadOnlyCollection<int> MinorOptions { get; protected set; }

        /// <summary>
        /// Gets the revision display (for module version) text.
        /// </summary>
        public string RevisionDisplay
        {
            get
            {
                var port = m_dpiNode.IsDisposed ? null : m_dpiNode.GetPort(m_portNumber);
                return port.IsNotNull() ? port.DefaultModule.ModuleId.Version.ToStdDriveString() : string.Empty;
            }
        }

        /// <summary>
        /// Exchange model refreshing from source object (DpiExchange).
        /// </summary>
        public virtual void RetrieveFromSourceObject()
        {

        }

        /// <summary>
        /// Exchange model refreshing to source object (DpiExchange).
        /// </summary>
        public virtual void UpdateToSourceObject()
        {

        }

        private IReadOnlyCollection<int> UpdateMajorOptions()
        {
            // With no filter every major revision is offered; with a filter only the revisions in
            // both sets are offered. For example, {1,2,3} with the filter {2,3,4} gives {2,3}.
            if (m_majorIntersectFilter == null)
                return new ObservableCollection<int>(m_dpiExchangeModuleHelper.GetMajorRevisionOptions());
            
            return new ObservableCollection<int>(m_dpiExchangeModuleHelper.GetMajorRevisionOptions().Intersect(m_majorIntersectFilter));
        }

        private void UpdateOptionalValues()
        {
            MajorOptions = UpdateMajorOptions();
            // The minor options always follow the selected major, so the major has to be set
            // before this runs.
            MinorOptions = m_dpiExchangeModuleHelper.GetMinorRevisionOptions(m_selectedMajor).ToList();
        }

        private void UpdateSelectedValues()
        {
            // When the port is missing, the last selected values are kept.
            if (m_dpiNode.GetPort(m_portNumber).IsNull()) return;
            m_selectedMajor = m_dpiNode.Ports[m_portNumber].DefaultModule.ModuleId.Version.Major;
            m_selectedMinor = m_dpiNode.Ports[m_portNumber].DefaultModule.ModuleId.Version.Minor;
        }

        public IEnumerable<IValidationRule> Rules => new IValidationRule[] { };

        protected virtual bool IsFieldEnabled()
        {
            // The revision fields can only be edited when more than one revision is available.
            return DpiExchangeModuleHelper.GetRevisionOptions().Count > 1;
        }

        protected void ModelChangedInvocation()
        {
            m_modelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        protected virtual void SelectedMajorChanged(int value)
        {
            // If the write fails, the values are read back from the device so the UI shows the
            // actual revision, not the one the user picked.
            if (!m_dpiExchangeModuleHelper.MajorWriteValues(value))
            {
                UpdateSelectedValues();
                m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
                return;
            }

            // Both values are read back because a change of major can also change the minor that
            // the device settles on.
            m_selectedMajor = m_dpiNode.Ports[m_portNumber].DefaultModule.ModuleId.Version.Major;
            m_selectedMinor = m_dpiNode.Ports[m_portNumber].DefaultModule.ModuleId.Version.Minor;

            // The new minor list is built from the requested value, while the selected major is
            // the one read back; the two can differ if the device settled on another major.
            MinorOptions = m_dpiExchangeModuleHelper.GetMinorRevisionOptions(value).ToList();

            m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        protected virtual void SelectedMinorChanged(int value)
        {
            if (!m_dpiExchangeModuleHelper.MinorWriteValues(value))
            {
                UpdateSelectedValues();
                // A failed minor write raises ModelChanged, while a failed major write raises
                // RevisionChanged; listeners that handle only one of them miss the other case.
                ModelChangedInvocation();
                return;
            }

            m_selectedMinor = m_dpiNode.Ports[m_portNumber].DefaultModule.ModuleId.Version.Minor;
            m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        private void OnlineMonitor_DeviceStateChanged(object sender, StatusConnection statusConnection)
        {
            m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        public IEnumerable<int> MajorIntersectFilter
        {
            get
            {
                return m_majorIntersectFilter;
            }
            set
            {
                // A new filter rebuilds the major options on show.
                m_majorIntersectFilter = value;
                MajorOptions = UpdateMajorOptions();
                ModelChangedInvocation();
            }
        }

        public event EventHandler<EventArgs> ModelChanged
        {
            add { m_modelChangedEventArgs.Add(value); }
            remove { m_modelChangedEventArgs.Remove(value); }
        }
    }
}
