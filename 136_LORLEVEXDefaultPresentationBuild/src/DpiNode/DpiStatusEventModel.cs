/*
 * Presents one DPI status event item of a port: its status text, its trip instance shown
 * one-based, and a list of DpiEventEntryModel objects for the recorded queue entries. It shares a
 * MultiUpdater with the port's other items. The constructor subscribes Updater_Update and
 * registers the count, the trip index, the status and every queue entry. Each update batch first
 * refreshes the drive time zone, then passes every changed item to four handlers, each of which
 * acts only on its own data, matched by reference. ClearQueue and ClearStatus write true to the
 * item's clear commands asynchronously and show an error message if the write fails.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.Time;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    public class DpiStatusEventModel : NotifyPropertyChanged, IStatusEventModel
    {
        public bool IsClearQueueVisible => m_statusEventItem.ClearEventQueue.IsSupported;
        public bool IsClearStatusVisible => m_statusEventItem.ClearEvent.IsSupported;

        public ObservableCollection<IEventEntryModel> EventEntryModels => m_eventEntryModels;

        public string Status
        {
            get { return m_status; }
            private set
            {
                m_status = value;
                RaisePropertyChanged(nameof(Status));
            }
        }

        public string StatusEventType => m_statusEventItem.Name;

        public string TripInstance
        {
            get { return m_tripInstance; }
            private set
            {
                m_tripInstance = value;
                RaisePropertyChanged(nameof(TripInstance));
            }
        }

        public bool IsStatusSupported { get; private set; }

        public bool IsTripInstanceSupported { get; private set; }

        public DpiStatusEventModel(IDpiStatusEventItem statusEventItem, IDpiPort port, MultiUpdater updater)
        {
            // Members must be initialised first, because AddItemsToUpdater reads
            // m_statusEventItem.
            InitializeModelMembers(statusEventItem, port);

            m_updater = updater;
            m_updater.Update += Updater_Update;
            AddItemsToUpdater(m_updater);
        }

        public void ClearQueue()
        {
            PerformClearQueueAction();
        }

        public void ClearStatus()
        {
            PerformClearEventAction();
        }

        public void StartUpdates()
        {
            // Registers every queue entry again. StopUpdates removes only these entries; the
            // count, trip index and status stay registered.
            m_updater.Items.AddRange(m_statusEventItem.EventQueue);
        }

        public void StopUpdates()
        {
            foreach (IDpiEventEntryValue eventEntry in m_statusEventItem.EventQueue)
            {
                m_updater.Items.Remove(eventEntry);
            }
        }

        private void InitializeModelMembers(IDpiStatusEventItem statusEventItem, IDpiPort port)
        {
            m_port = port;
            m_helpFilePath = m_port.Node.GetDeviceHelpLocation(m_port.DefaultModule.ModuleId);

            m_statusEventItem = statusEventItem;

            // The device index is zero-based and the text is one-based, so a raw index of 2 shows
            // as "3".
            m_tripInstance = (m_statusEventItem.EventTripIndex.Data.Value + 1).ToString(CultureInfo.CurrentCulture);
            m_status = m_statusEventItem.Status.Data.String;
            // Computed before LoadEventEntryModels so the initial entries are converted to the
            // drive's zone. It needs m_port and m_statusEventItem to be set already.
            m_driveTimeZone = GetDriveTimeZone()?.ModelTimeZoneInfo;

            IsStatusSupported = m_statusEventItem.Status.IsSupported;
            IsTripInstanceSupported = m_statusEventItem.EventTripIndex.IsSupported;

            // Set before the entries are loaded, because each DpiEventEntryModel receives it.
            m_instance = statusEventItem.Instance;

            LoadEventEntryModels(m_statusEventItem.EventQueue);
        }

        private void AddItemsToUpdater(MultiUpdater updater)
        {
            updater.Items.Add(m_statusEventItem.RecordedEventCount);
            updater.Items.Add(m_statusEventItem.EventTripIndex);
            updater.Items.Add(m_statusEventItem.Status);
            updater.Items.AddRange(m_statusEventItem.EventQueue);
        }

        private void Updater_Update(object sender, UpdaterEventArgs e)
        {
            // Recomputed for each batch, so the entries updated below use the zone that is active
            // now.
            m_driveTimeZone = GetDriveTimeZone()?.ModelTimeZoneInfo;

            foreach (UpdateInfo item in e.CurrentUpdates)
            {
                // Every item goes through all four handlers; a handler does nothing when the item
                // isn't its own.
                UpdateEventQueueUpdaters(item);
                UpdateEventTripIndex(item);
                UpdateStatus(item);
                UpdateEventQueue(item);
            }
        }

        private void UpdateEventQueueUpdaters(UpdateInfo item)
        {
            // A new recorded count means entries may have been added or removed, so the whole
            // model list is rebuilt.
            if (item.ChangingData.RefEquals(m_statusEventItem.RecordedEventCount))
            {
                LoadEventEntryModels(m_statusEventItem.EventQueue);

                // Registers the first N queue entries, where N is the new count; a count of 3 adds
                // entries 0 to 2.
                for (int i = 0; i < ((Datum<ushort>)item.Data).Value; i++)
                {
                    m_updater.Items.Add(m_statusEventItem.EventQueue[i]);
                }
            }
        }

        private void UpdateEventTripIndex(UpdateInfo item)
        {
            if (item.ChangingData.RefEquals(m_statusEventItem.EventTripIndex))
            {
                // The trip index arrives as text. A non-numeric value is shown as it is and is not
                // passed to the entries.
                bool indexUpdated = int.TryParse(item.Data.String, out int tripIndex);

                // A raw 4 becomes "5", matching the one-based form set in InitializeModelMembers.
                TripInstance = indexUpdated ? (tripIndex + 1).ToString(CultureInfo.CurrentCulture) : item.Data.String;

                if (indexUpdated)
                {
                    // Every entry model receives the raw zero-based index.
                    foreach (DpiEventEntryModel eventEntryModel in EventEntryModels)
                    {
                        eventEntryModel.UpdateCurrrentTripIndex((ushort)tripIndex);
                    }
                }
            }
        }

        private void UpdateStatus(UpdateInfo item)
        {
            if (item.ChangingData.RefEquals(m_statusEventItem.Status))
            {
                Status = item.Data.String;
            }
        }

        private void UpdateEventQueue(UpdateInfo item)
        {
            // Queue entries of other status event items share this updater, so the entry's owner
            // must be this item.
            if (item.ChangingData is IDpiEventEntryValue entryValue && entryValue.Owner.RefEquals(m_statusEventItem))
            {
                // The model is looked up at the position equal to the entry's Index. The TryGetAt
                // result is ignored, and the null check below decides.
                _ = m_eventEntryModels.TryGetAt(entryValue.Index, out IEventEntryModel modelEntry);

                if (modelEntry.IsNotNull())
                {
                    ((DpiEventEntryModel)modelEntry).UpdateInfo(entryValue);
                    ((DpiEventEntryModel)modelEntry).SetTimeToDriveTimeZone(m_driveTimeZone);
                }
            }
        }

        private bool IsValidEntry(IDpiEventEntryValue entryValue)
        {
            // An entry counts only if its index is below the recorded count: with a count of 3,
            // indexes 0, 1 and 2 are loaded.
            return entryValue.Index < entryValue.Owner.RecordedEventCount.Data.Value;
        }

        private IDpiTimeZoneInfo GetDriveTimeZone()
        {
            // The first entry's timer type decides for the whole queue; an empty queue gives null.
            IDpiEventEntryValue firstEntry = m_statusEventItem.EventQueue.FirstOr(null);

            if (firstEntry.IsNotNull())
            {
                // Elapsed-time stamps are not converted, so no zone is returned for them.
                if (firstEntry.Data.Value.TimeStamp.TimerType != DpiTimerType.ElapsedTime)
                {
                    IDpiTimeClass timeClass = m_port.Node.PrimaryModule.Time;
                    ushort driveActiveTimeZoneID = timeClass.ActiveTimeZoneID.Data.Value;
                    IDpiTimeZoneInfo driveTimeZone = null;

                    // There is no break: if several zones share the active ID, the last one wins,
                    // and if none match, null is returned.
                    foreach (DpiTimeZone tempTimeZone in timeClass.TimeZones)
                    {
                        if (tempTimeZone.ID == driveActiveTimeZoneID)
                        {
                            // The custom zone takes its data from CustomTimeZoneData instead of
                            // the listed zone's own data.
                            if (driveActiveTimeZoneID == m_CustomTimeZoneID)
                            {
                                driveTimeZone = new DpiTimeZoneInfo(new DpiTimeZone(tempTimeZone.ID, tempTimeZone.DisplayName, timeClass.CustomTimeZoneData.Data.Value));
                            }
                            else
                            {
                                driveTimeZone = new DpiTimeZoneInfo(tempTimeZone);
                            }
                        }
                    }

                    return driveTimeZone;
                }
            }

            return null;
        }

        /// <summary>
        /// async void: callers get no task, so a failed write is reported only through the message
        /// box.
        /// </summary>
        private async void PerformClearQueueAction()
        {
            Result result = await DataExtensions.WriteAsync(m_statusEventItem.ClearEventQueue, true);

            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result));
            }
        }

        private async void PerformClearEventAction()
        {
            Result result = await DataExtensions.WriteAsync(m_statusEventItem.ClearEvent, true);

            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result));
            }
        }

        private void LoadEventEntryModels(IReadOnlyList<IDpiEventEntryValue> eventQueue)
        {
            // A new collection is created instead of clearing the old one. The property change
            // below tells bindings to switch to it.
            m_eventEntryModels = new ObservableCollection<IEventEntryModel>();

            foreach (IDpiEventEntryValue entryValue in eventQueue)
            {
                if (IsValidEntry(entryValue))
                {
                    // Each model gets the item's name as its event type, plus the help path, port
                    // and instance.
                    DpiEventEntryModel eventEntryModel = new DpiEventEntryModel(entryValue, StatusEventType, m_helpFilePath, m_port, m_instance);

                    eventEntryModel.SetTimeToDriveTimeZone(m_driveTimeZone);

                    m_eventEntryModels.Add(eventEntryModel);
                }
            }

            RaisePropertyChanged(nameof(EventEntryModels));
        }

        private IDpiStatusEventItem m_statusEventItem;

        private ushort m_instance;
        private string m_helpFilePath;
        private IDpiPort m_port;

        private string m_tripInstance;

        private string m_status;

        private MultiUpdater m_updater;

        private ObservableCollection<IEventEntryModel> m_eventEntryModels = new ObservableCollection<IEventEntryModel>();

        /// <summary>
        /// The active zone ID that selects the custom zone data in GetDriveTimeZone.
        /// </summary>
        private const ushort m_CustomTimeZoneID = 65535;
        /// <summary>
        /// Null when the queue is empty, the first entry uses elapsed time, or no zone matches.
        /// </summary>
        private TimeZoneInfo m_driveTimeZone;
    }
}
