/*
 * Keeps a live device status summary of a DPI node for display: the feedback value and units, the
 * status text of the first status event, a fault flag and an online flag. The constructor reads
 * each value once and then registers five data items with a MultiUpdater. The updater's Update
 * event feeds GetLiveUpdates, which overwrites the matching property and raises PropertyChanged
 * for it. EnableUpdates and DisableUpdates only switch the updater's interval between 500 ms and
 * an infinite span. IsOnline is set only at construction.
 */
using LORLEVEX.PresentationModels.Repository;
using System;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DSI.ControlIo;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode.DeviceStatus
{
    public class DpiPresentationModel_DeviceStatus
        : LORLEVEX.PresentationModels.Repository.IRepositoryItem,
        IOnline, ILiveUpdates, IFeedbackStatus
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string FeedbackUnits { get; private set; }
        public string FeedbackValue { get; private set;}
        public bool IsFaulted { get; private set; }
        public bool IsOnline { get; private set; }
        public string Status { get; private set; }

        private IDpiNode m_node;
        private IDpiControlIoClass m_controlIo;
        private MultiUpdater m_updater;

        /// <summary>
        /// Interval that EnableUpdates applies: half a second between update cycles.
        /// </summary>
        private const double Updater_MsInterval = 500d;

        public DpiPresentationModel_DeviceStatus(IDpiNode node)
        {
            m_node = node;
            // Cached before InitializeProperties and InitializeUpdaters, because both read
            // feedback and common status from it.
            m_controlIo = m_node.PrimaryModule.ControlIo;

            // Initial values are read first, so bindings see real data before the first update
            // arrives.
            InitializeProperties();

            InitializeUpdaters();
        }

        private void InitializeUpdaters()
        {
            m_updater = new MultiUpdater(m_node);
            m_updater.Items.Add(m_controlIo.Feedback.ScaledValue as IChangingData);
            m_updater.Items.Add(m_controlIo.Feedback.Units as IChangingData);
            // Only the first status event item is watched, so the node must have at least one. The
            // same Items[0] is read in InitializeProperties.
            m_updater.Items.Add(m_node.PrimaryModule.StatusEvent.Items[0].Status as IChangingData);
            m_updater.Items.Add(m_controlIo.DpiCommonStatus as IChangingData);
            // Watched so that a change here makes GetLiveUpdates re-read the scaled feedback text.
            m_updater.Items.Add(m_controlIo.ReferenceFeedback as IChangingData);

            m_updater.CallbackData = CallbackData.OnlyChanged;
            m_updater.Update += GetLiveUpdates;
        }

        private void GetLiveUpdates(object sender, UpdaterEventArgs e)
        {
            // Each update is tested against every type below in separate ifs, not else-ifs. An
            // item that implements several of these interfaces updates several properties.
            foreach (UpdateInfo item in e.CurrentUpdates)
            {
                if (item.ChangingData is IStdDriveRefFdbkDataValue<Double>)
                {
                    FeedbackValue = (item.ChangingData as IStdDriveRefFdbkDataValue<Double>).Data.String;
                    // Raised with this model as the sender.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FeedbackValue"));
                }
                if (item.ChangingData is IStdDriveRefFdbkDataValue<String>)
                {
                    FeedbackUnits = item.ChangingData.Data.String;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FeedbackUnits"));
                }
                if (item.ChangingData is IDpiStatusValue)
                {
                    Status = item.ChangingData.Data.String;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Status"));
                }
                if (item.ChangingData is IDpiCommonStatus)
                {
                    // Fault is one flag among the common status bits; other bits don't change
                    // IsFaulted.
                    IsFaulted =
                        (item.ChangingData as IDpiCommonStatus).Data.Value.HasFlag(DpiCommonStatuses.Fault);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsFaulted"));
                }
                if (item.ChangingData is IDsiRefFdbkDefinitionValue)
                {
                    // The changed item's own data is not used here; the current scaled feedback is
                    // re-read from the control IO instead.
                    FeedbackValue = (m_controlIo.Feedback.ScaledValue as IStdDriveRefFdbkDataValue<Double>).Data.String;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FeedbackValue"));
                }
            }
        }

        public void EnableUpdates()
        {
            m_updater.UpdateInterval = TimeSpan.FromMilliseconds(Updater_MsInterval);
        }

        public void DisableUpdates()
        {
            // An infinite interval stops timed update cycles but keeps the registered items, so
            // EnableUpdates can resume them.
            m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
        }

        private void InitializeProperties()
        {
            // Read only once; no later update changes IsOnline.
            IsOnline = !((IDataManager)m_node).Connection.IsOffline();
            FeedbackUnits = (m_controlIo.Feedback.Units as IChangingData<string>).Data.String;
            FeedbackValue = (m_controlIo.Feedback.ScaledValue as IChangingData<double>).Data.String;
            // Must use the same Items[0] as the registration in InitializeUpdaters.
            Status = m_node.PrimaryModule.StatusEvent.Items[0].Status.Data.String;
            IsFaulted = m_controlIo.DpiCommonStatus.Data.Value.HasFlag(DpiCommonStatuses.Fault);
        }
    }
}
