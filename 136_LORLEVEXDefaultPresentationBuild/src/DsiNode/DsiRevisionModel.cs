using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode
{
    /// <summary>
    /// The DsiRevisionModel presentation model.
    /// </summary>
    public class DsiRevisionModel : SubmitEventItem, IRevision, IRevisionFilter
    {
        private DsiExchangeModuleHelper m_dsiExchangeModuleHelper;

        protected DsiExchangeModuleHelper DsiExchangeModuleHelper
        {
            get
            {
                return m_dsiExchangeModuleHelper;
            }
        }

        private IDsiNode m_dsiNode;

        private IEnumerable<int> m_majorIntersectFilter;

        /// <summary>
        /// This event is to notify consumer revision changed
        /// </summary>
        private readonly WeakEvent<EventArgs> m_revisionChangedEventArgs = new WeakEvent<EventArgs>();

        private int m_selectedMajor;
        private int m_selectedMinor;

        private SingleUpdater m_portsUpdater;

        private byte m_portNumber;

        /// <summary>
        /// Constructor for DsiRevisionModel
        /// </summary>
        /// <param name="dsiNode">The DSI node.</param>
        /// <param name="portNumber">The port number.</param>
        public DsiRevisionModel(IDsiNode dsiNode, byte portNumber)
        {
            m_dsiNode = dsiNode;
            m_portNumber = portNumber;
            m_dsiExchangeModuleHelper = new DsiExchangeModuleHelper(dsiNode, portNumber);

            UpdateSelectedValues();
            UpdateOptionalValues();

            // Subscribe to changes to PortManagement (using SingleUpdater).
            // This is needed because revision's valid next value is dependent on
            // what module is on the other ports.
            m_portsUpdater = SingleUpdater.Create(m_dsiNode.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged);
            m_portsUpdater.CallbackData = CallbackData.OnlyChanged;

            DatabasesV2.DatabasesUpdated += DatabasesV2_DatabasesUpdated;
        }

        /// <summary>
        /// Database changes can alter which revisions are offered, so a full refresh runs with an
        /// empty change list, which keeps the port number as it is.
        /// </summary>
        private async void DatabasesV2_DatabasesUpdated(object sender, EventArgs e)
        {
            await UpdatePortsChanged(new ReadOnlyList<PortChange>(new List<PortChange>()));
        }

        /// <summary>
        /// This runs on the control thread. The disposed check here skips starting background work;
        /// UpdatePortsChanged checks again because disposal can happen before the task runs.
        /// </summary>
        private async void PortsChanged(Datum<FullPortArrangement> obj, UpdateInfo updateInfo)
        {
            if (!m_dsiNode.IsDisposed)
            {
                await UpdatePortsChanged(obj.Value.Changes);
            }
        }

        /// <summary>
        /// The refresh runs on a thread-pool task because the helper blocks on .Result for port
        /// data. ModelChanged is raised from that task, not from the control thread.
        /// </summary>
        private ConfiguredTaskAwaitable<Result> UpdatePortsChanged(IReadOnlyList<PortChange> portChanges)
        {
            return LongTask.AsResult(Task.Run(() =>
            {
                if (m_dsiNode.IsDisposed)
                {
                    return;
                }

                RefreshAll(portChanges);
                ModelChangedInvocation();
            }), true);
        }

        /// <summary>
        /// Refresh all revision data
        /// </summary>
        protected virtual void RefreshAll(IReadOnlyList<PortChange> portChanges)
        {
            // The port number is remapped first so that the helper and the selected values read
            // the module at its new position. The reverse order would read the old port.
            UpdatePortNumber(portChanges);

            m_dsiExchangeModuleHelper.UpdatePortNumber(m_portNumber);
            m_dsiExchangeModuleHelper.UpdateExchangeData();

            UpdateSelectedValues();
            UpdateOptionalValues();
        }

        /// <summary>
        /// Only a change whose OriginalPort matches this model's port moves it. A change with no
        /// NewPort leaves the port number as it is.
        /// </summary>
        private void UpdatePortNumber(IReadOnlyList<PortChange> portChanges)
        {
            var portChange = portChanges.FirstOrDefault(x => x.OriginalPort == m_portNumber);
            if (portChange.IsNotNull() && portChange.NewPort.HasValue)
            {
                m_portNumber = portChange.NewPort.Value;
            }
        }

        /// <summary>
        /// Get or sets a bool value the indicates if "needs more options" extend area is shown
        /// </summary>
        public bool IsNeedsMoreOptionsExtendedShown { get; set; }

        /// <summary>
        /// Gets a boolean value indicating whether the major revision can be edited
        /// </summary>
        public bool IsSelectedMajorEnabled
        {
            get
            {
                // Major and minor are editable together, and only when the port offers more than
                // one version. With one or zero versions there is nothing to pick.
                return IsFieldEnabled();
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether the minor revision can be edited
        /// </summary>
        public bool IsSelectedMinorEnabled
        {
            get
            {
                return IsFieldEnabled();
            }
        }

        /// <summary>
        /// MajorOptions and MinorOptions are rebuilt as new lists on each refresh rather than
        /// changed in place. MinorOptions always follows the current selected major.
        /// </summary>
        public IReadOnlyCollection<int> MajorOptions { get; protected set; }
        public IReadOnlyCollection<int> MinorOptions { get; protected set; }

        /// <summary>
        /// The device revision.
        /// </summary>
        public string RevisionDisplay
        {
            get
            {
                // This indexes Ports directly, so it throws if the port has no module, unlike
                // UpdateSelectedValues, which checks ContainsKey first.
                var revision = m_dsiNode.Ports[m_portNumber].ModuleId.Version;
                return revision.ToStdDriveString();
            }
        }

        /// <summary>
        /// Gets or sets the SelectedMajor value
        /// </summary>
        public int SelectedMajor
        {
            get
            {
                return m_selectedMajor;
            }
            set
            {
                // Setting the value it already has does nothing. Otherwise the write is wrapped in
                // CommittingData/DataCommitted so that the base class brackets the change.
                if (m_selectedMajor != value)
                {
                    CommittingData();
                    SelectedMajorChanged(value);
                    DataCommitted();
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelectedMinor value
        /// </summary>
        public int SelectedMinor
        {
            get
            {
                return m_selectedMinor;
            }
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
        /// This event is to notify consumer revision changed
        /// </summary>
        public event EventHandler<EventArgs> RevisionChanged
        {
            add
            {
                m_revisionChangedEventArgs.Add(value);
            }

            remove
            {
                m_revisionChangedEventArgs.Remove(value);
            }
        }

        public virtual void RetrieveFromSourceObject()
        {
        }

        public virtual void UpdateToSourceObject()
        {
        }

        /// <summary>
        /// With no filter set, all majors are offered. A filter keeps only the majors present in
        /// both lists, so a filter with no matches gives an empty list.
        /// </summary>
        private IReadOnlyCollection<int> UpdateMajorOptions()
        {
            if (m_majorIntersectFilter == null)
            {
                return m_dsiExchangeModuleHelper.GetMajorRevisionOptions().ToList();
            }

            return m_dsiExchangeModuleHelper.GetMajorRevisionOptions().Intersect(m_majorIntersectFilter).ToList();
        }

        private void UpdateOptionalValues()
        {
            MajorOptions = UpdateMajorOptions();
            MinorOptions = m_dsiExchangeModuleHelper.GetMinorRevisionOptions(m_selectedMajor).ToList();
        }

        /// <summary>
        /// If the port is missing, the previous selection is kept rather than reset to zero.
        /// </summary>
        private void UpdateSelectedValues()
        {
            if (m_dsiNode.Ports.ContainsKey(m_portNumber))
            {
                m_selectedMajor = m_dsiNode.Ports[m_portNumber].ModuleId.Version.Major;
                m_selectedMinor = m_dsiNode.Ports[m_portNumber].ModuleId.Version.Minor;
            }
        }

        /// <summary>
        /// Gets the rules collection.
        /// </summary>
        public IEnumerable<IValidationRule> Rules
        {
            get
            {
                return new IValidationRule[] { };
            }
        }

        /// <summary>
        /// This overridable method checks if revision field should be editable.
        /// </summary>
        /// <returns>True if field is editable; false otherwise.</returns>
        protected virtual bool IsFieldEnabled()
        {
            // Each call queries the port management synchronously.
            return m_dsiExchangeModuleHelper.GetRevisionOptions().Count > 1;
        }

        protected void ModelChangedInvocation()
        {
            m_modelChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Update the value of major selected revision
        /// </summary>
        /// <param name="value">The new major value</param>
        protected virtual void SelectedMajorChanged(int value)
        {
            // After a successful write, both major and minor are read back from the node, because
            // the helper picks the highest minor of the new major. For example, with 3.1 and 3.4
            // available, choosing major 3 writes 3.4.
            if (m_dsiExchangeModuleHelper.MajorWriteValues(value))
            {
                m_selectedMajor = m_dsiNode.Ports[m_portNumber].ModuleId.Version.Major;
                m_selectedMinor = m_dsiNode.Ports[m_portNumber].ModuleId.Version.Minor;
                // The minor list is filtered by the requested major, which equals the read-back
                // major when the write succeeded.
                MinorOptions = m_dsiExchangeModuleHelper.GetMinorRevisionOptions(value).ToList();

                m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // A failed or cancelled write restores the node's actual values. RevisionChanged
                // is raised anyway so that bound controls drop the rejected major.
                UpdateSelectedValues();
                // Invoke EventHandler to revert the consumer's selected major value
                m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Update the value of minor selected revision
        /// </summary>
        /// <param name="value">The new minor value</param>
        protected virtual void SelectedMinorChanged(int value)
        {
            if (m_dsiExchangeModuleHelper.MinorWriteValues(value))
            {
                // Only the minor changes here, so the major and the option lists stay as they
                // were.
                m_selectedMinor = m_dsiNode.Ports[m_portNumber].ModuleId.Version.Minor;
                m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // On failure this raises ModelChanged, not RevisionChanged as the major path does,
                // to make consumers re-read the restored value.
                UpdateSelectedValues();
                ModelChangedInvocation();
            }
        }

        private void OnlineMonitor_DeviceStateChanged(object sender, StatusConnection statusConnection)
        {
            m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A new filter rebuilds the major options on show.
        /// </summary>
        public IEnumerable<int> MajorIntersectFilter
        {
            get
            {
                return m_majorIntersectFilter;
            }

            set
            {
                m_majorIntersectFilter = value;
                MajorOptions = UpdateMajorOptions();
                ModelChangedInvocation();
            }
        }

        private readonly WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();

        /// <summary>
        /// This event is to notify consumer model changed
        /// </summary>
        public event EventHandler<EventArgs> ModelChanged
        {
            add
            {
                m_modelChangedEventArgs.Add(value);
            }

            remove
            {
                m_modelChangedEventArgs.Remove(value);
            }
        }
    }
}
