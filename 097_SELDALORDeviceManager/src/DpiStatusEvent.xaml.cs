/*
 * Shows status and event data for one status-event item of a DPI node's port and keeps it current
 * while visible. Choosing a port loads its default module's status-event class into the instance
 * combo and selects the first item. Choosing an item points a MultiUpdater at that item's event
 * count, trip index, status and event-queue entries, then repaints the view in full. Visibility
 * changes switch the updater between a 500 ms interval and an infinite one. Updater callbacks
 * patch single labels or queue rows, and two buttons write the item's clear-event and clear-queue
 * commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.Core;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiStatusEvent.xaml
    /// </summary>
    public partial class DpiStatusEvent
    {
        #region Construction

        public DpiStatusEvent()
        {
            InitializeComponent();
        }

        public DpiStatusEvent(IDpiNode dpiNode)
            : this()
        {
            m_dpiNode = dpiNode;
            Ports.ItemsSource = m_dpiNode.Ports.Keys;

            // create updater for the data
            m_updater = new MultiUpdater(m_dpiNode);
            // The updater exists before any port is selected because selecting port 0 below raises
            // PortSelect and then InstanceSelect, which fills m_updater.Items.
            m_updater.Update += Updater_Update;
            m_updater.CallbackData = CallbackData.AllReturned;

            // Showing or hiding the control changes the updater interval and repaints when shown.
            IsVisibleChanged += DpiStatusEvent_IsVisibleChanged;
            // update contents
            Ports.SelectedItem = (byte) 0;
            // Called once directly so the interval matches the current IsVisible even if no
            // visibility change follows construction.
            DpiStatusEvent_IsVisibleChanged(null, new DependencyPropertyChangedEventArgs());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Status-event class of the selected port's default module, set by PortSelect.
        /// </summary>
        public IDpiStatusEventClass StatusEvent { get; private set; }

        /// <summary>
        /// Selected instance, null when the combo has nothing selected; every handler checks it
        /// before use.
        /// </summary>
        public IDpiStatusEventItem StatusEventItem { get; private set; }

        #endregion

        #region Methods

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            StatusEvent = m_dpiNode.Ports[(byte) Ports.SelectedItem].DefaultModule.StatusEvent;
            InstanceCombo.ItemsSource = StatusEvent.Items;
            // FirstOrDefault yields null for a port with no items, which InstanceSelect and the
            // other handlers treat as no selection.
            InstanceCombo.SelectedItem = StatusEvent.Items.FirstOrDefault();
        }

        private void InstanceSelect(object sender, SelectionChangedEventArgs e)
        {
            StatusEventItem = (IDpiStatusEventItem) InstanceCombo.SelectedItem;
            if (StatusEventItem.IsNull()) return;
            // Update updater's all item for the current data models
            m_updater.Items.Clear();
            // The updater list is rebuilt so only the selected item's count, trip index, status
            // and queue entries are refreshed.
            m_updater.Items.Add(StatusEventItem.RecordedEventCount);
            m_updater.Items.Add(StatusEventItem.EventTripIndex);
            m_updater.Items.Add(StatusEventItem.Status);
            m_updater.Items.AddRange(StatusEventItem.EventQueue);

            // Fully update view since none of the data has been updated
            // and thus no updates would occur.
            DpiStatusEvent_IsVisibleChanged(null, new DependencyPropertyChangedEventArgs());
        }

        /// <summary>
        /// Full repaint from the item's current data values when visible, then sets a 500 ms update
        /// interval; when hidden, an infinite interval stops timed updates.
        /// </summary>
        private void DpiStatusEvent_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                if (StatusEventItem.IsNull()) return;
                functionNameLabel.Content = StatusEventItem.Name;
                recordedEventsLabel.Content = StatusEventItem.RecordedEventCount.Data.String;
                tripIndexLabel.Content = StatusEventItem.EventTripIndex.Data.String;
                parameterListBox.ItemsSource = StatusEventItem.EventParameterList;
                eventTextListBox.ItemsSource = StatusEventItem.EventText;
                statusTextListBox.ItemsSource = StatusEventItem.StatusText;
                // Rows are rebuilt from each entry's value in queue order, so a row's position
                // matches the entry Index used by Updater_Update.
                eventQueueList.Items.Clear();
                foreach (var eventEntry in StatusEventItem.EventQueue)
                {
                    eventQueueList.Items.Add(eventEntry.Data.Value);
                }
                m_updater.UpdateInterval = System.TimeSpan.FromMilliseconds(500);
            }
            else
            {
                m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
            }
        }

        /// <summary>
        /// Updates are matched by reference against the current item's data objects; updates for
        /// data not belonging to the current item fall through, and all of them do while no item
        /// is selected.
        /// </summary>
        private void Updater_Update(object sender, UpdaterEventArgs e)
        {
            if (StatusEventItem.IsNull()) return;
            foreach (var update in e.CurrentUpdates)
            {
                // Matching is by reference, so only the exact data objects of the current item
                // update these labels.
                if (update.ChangingData.RefEquals(StatusEventItem.RecordedEventCount))
                {
                    // handle recorded event count
                    recordedEventsLabel.Content = update.Data.String;
                }
                else if (update.ChangingData.RefEquals(StatusEventItem.EventTripIndex))
                {
                    tripIndexLabel.Content = update.Data.String;
                }
                else if (update.ChangingData.RefEquals(StatusEventItem.Status))
                {
                    // Handle status change
                    var status = ((Datum<StatusInfo>) update.Data).Value;
                    // Status is shown as its code, then " - ", then its text.
                    statusLabel.Content = status.Code.ToString() + " - " + status.Text;
                }
                else if (update.ChangingData is IDpiEventEntryValue)
                {
                    // Handle event queue element change
                    // First check if we need to initialize eventqueue items
                    if (eventQueueList.Items.Count != StatusEventItem.EventQueue.Count)
                    {
                        // When the row count differs from the queue size, blank placeholder rows
                        // are appended so the indexed assignment below has rows to replace; for
                        // example, an empty list and a queue of 4 get 4 blank rows.
                        for (var idx = 0; idx < StatusEventItem.EventQueue.Count; idx++)
                        {
                            eventQueueList.Items.Add(new EventInfo(0, string.Empty, EventSeverity.Informative,
                                new LORLEVEX.Model.DPI.Time.TimerData(), new List<System.Tuple<ushort, uint>>()));
                        }
                    }
                    // Now set the view
                    var eventEntry = (IDpiEventEntryValue) update.ChangingData;
                    // Queue entries owned by a different item are ignored; Index selects the row
                    // to replace.
                    if (eventEntry.Owner.RefEquals(StatusEventItem))
                    {
                        eventQueueList.Items[(int) eventEntry.Index] = eventEntry.Data.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Both clear buttons do nothing while no item is selected; StatusEventItem is null when
        /// the port has no items.
        /// </summary>
        private async void clearEventButton_Click(object sender, RoutedEventArgs e)
        {
            if (StatusEventItem.IsNull()) return;
            // Writes the item's ClearEvent data; success shows an "OK" box and failure an error
            // box.
            var result = await DataExtensions.WriteAsync(StatusEventItem.ClearEvent, true);
            if (!result.IsSuccess())
            {
                var error = new ErrorMessage(result);
                BasicMessageHelper.ShowMessageBox(error);
            }
            else
            {
                MessageBox.Show("OK");
            }
        }

        private async void clearEventQueueButton_Click(object sender, RoutedEventArgs e)
        {
            if (StatusEventItem.IsNull()) return;
            // Same pattern as the clear-event button, but writes the ClearEventQueue data.
            var result = await DataExtensions.WriteAsync(StatusEventItem.ClearEventQueue, true);
            if (!result.IsSuccess())
            {
                var error = new ErrorMessage(result);
                BasicMessageHelper.ShowMessageBox(error);
            }
            else
            {
                MessageBox.Show("OK");
            }
        }

        #endregion

        #region Data Members

        private IDpiNode m_dpiNode;
        /// <summary>
        /// Refreshes the selected item's data; its interval follows the control's visibility.
        /// </summary>
        private MultiUpdater m_updater;

        #endregion
    }
}
