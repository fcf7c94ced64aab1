/*
 * Builds and indexes the live values of one status-event item: two clear commands, a queue of
 * entry values, a trip index, a recorded-event count and a status value. Each value gets a path ID
 * of the form Item_<instance>_<suffix>. When an adapter factory is given, each value is wired to
 * its reader or writer as soon as it is created. SetLanguageData later swaps in language data and
 * refreshes the descriptions and texts of the child values. TryGetInstance and TryGetChangingData
 * resolve a path ID back to the item number and then to one of these values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	/// <summary>
	///     Provides all the objects required by the interface
	///     <see cref="T:LORLEVEX.Model.Core.StatusEvent.IStatusEventItem" />
	///     . Implements the interface
	///     <see cref="T:LORLEVEX.Model.DPI.StatusEvent.IDpiStatusEventItem" />
	///     .
	/// </summary>
	internal class DpiStatusEventItem : IDpiStatusEventItem
	{
		public IDpiStatusEventClass Manager { get; private set; }
		public IDpiEventClearCommand ClearEvent { get; private set; }
		public IDpiEventQueueClearCommand ClearEventQueue { get; private set; }
		public IReadOnlyList<IDpiEventEntryValue> EventQueue { get; private set; }
		public IDpiEventTripIndexValue EventTripIndex { get; private set; }
		public ushort Instance { get; private set; }
		public IReadOnlyDictionary<ushort, string> EventText
		{
			get { return m_languageItemData.EventText.AsReadOnly(); }
		}
		public string Name { get; private set; }
		public IReadOnlyList<string> StatusText { get { return m_languageItemData.StatusText.AsReadOnly(); } }
		public IReadOnlyList<ushort> EventParameterList { get; private set; }
		public IDpiEventRecordedCountValue RecordedEventCount { get; private set; }
		public IDpiStatusValue Status { get; private set; }
		public StatusEventItemSupportBits SupportBits { get; private set; }

		/// <param name="manager"></param>
		/// <param name="supportBits"></param>
		/// <param name="instance">1-based event instance id</param>
		/// <param name="eventQueueLength"></param>
		/// <param name="eventParameterList"></param>
		/// <param name="adapterFactory"></param>
		public DpiStatusEventItem(IDpiStatusEventClass manager, StatusEventItemSupportBits supportBits,
			ushort instance, ushort eventQueueLength, IReadOnlyList<ushort> eventParameterList,
			IStatusEventDpiLiveAdapterFactory adapterFactory)
		{
			Manager = manager;
			SupportBits = supportBits;
			Instance = instance;
			EventParameterList = eventParameterList;

			// For instance 3 the prefix is "Item_3_", so the status value gets "Item_3_Status" and
			// queue entry 0 gets "Item_3_QueueEntry_0".
			string pathIdPrefix = PathIdItemPrefix + Math2.ToDecString(instance) + "_";
			var clearQueue = new DpiEventQueueClearCommand(this, pathIdPrefix + PathIdClearQueueSuffix,
				Resources.Desc_StatusEvent_ClearQueue);
			ClearEventQueue = clearQueue;
			if (adapterFactory.IsNotNull()) clearQueue.WriteSource = adapterFactory.GetEventQueueClearCommandWriter(clearQueue);
			var clearEvents = new DpiEventClearCommand(this, pathIdPrefix + PathIdClearEventsSuffix,
				Resources.Desc_StatusEvent_Clear);
			ClearEvent = clearEvents;
			if (adapterFactory.IsNotNull()) clearEvents.WriteSource = adapterFactory.GetEventClearCommandWriter(clearEvents);
			var eventQueue = new List<IDpiEventEntryValue>();
			EventQueue = eventQueue;
			// One entry is created for each queue slot, numbered from 0; a queue length of 0
			// leaves EventQueue empty.
			for (ushort queueIdx = 0; queueIdx < eventQueueLength; queueIdx++)
			{
				var queueEntry = new DpiEventEntryValue(this, queueIdx,
					pathIdPrefix + PathIdQueueEntrySuffix + Math2.ToDecString(queueIdx));
				eventQueue.Add(queueEntry);
				if (adapterFactory.IsNotNull()) queueEntry.ReadSource = adapterFactory.GetEventEntryReader(queueEntry);
			}
			// Name is still unset here, so the description formatted now is replaced in
			// SetLanguageData once the function name is known.
			var eventTripIndex = new DpiEventTripIndexValue(this, pathIdPrefix + PathIdTripIndexSuffix,
				string.Format(CultureInfo.CurrentCulture, Resources.Desc_StatusEvent_TripInstance, Name));
			EventTripIndex = eventTripIndex;
			if (adapterFactory.IsNotNull()) eventTripIndex.ReadSource = adapterFactory.GetEventTripIndexReader(eventTripIndex);
			var recordedEventCount = new DpiEventRecordedCountValue(this, pathIdPrefix + PathIdRecordedEventCountSuffix,
				string.Format(CultureInfo.CurrentCulture, Resources.Desc_StatusEvent_NumRecorded, Name));
			RecordedEventCount = recordedEventCount;
			if (adapterFactory.IsNotNull()) recordedEventCount.ReadSource = adapterFactory.GetEventRecordedCountReader(recordedEventCount);
			var status = new DpiStatusValue(this, pathIdPrefix + PathIdStatusSuffix);
			Status = status;
			if (adapterFactory.IsNotNull()) status.ReadSource = adapterFactory.GetStatusReader(Status);
		}

		/// <summary>
		/// Starts as a default language object, so EventText and StatusText have a source before
		/// SetLanguageData runs.
		/// </summary>
		private StatusEventLanguageItemData m_languageItemData = new StatusEventLanguageItemData();

		public void SetLanguageData(StatusEventLanguageItemData languageData)
		{
			// Null input is logged and replaced by a new, frozen language object, so the item
			// never ends up with a null source.
			if (languageData.IsNull())
			{
				Logger.Instance.Error(
					"Who is giving null status-event language data?", 236);
				languageData = new StatusEventLanguageItemData();
				languageData.Freeze();
			}
			m_languageItemData = languageData;
			// The trip-index and count descriptions embed Name, so they are rebuilt after it
			// changes. The casts rely on the objects assigned in the constructor.
			Name = languageData.FunctionName;
			((DpiEventUshortValue)EventTripIndex).SetLanguageData(string.Format(CultureInfo.CurrentCulture,
				Resources.Desc_StatusEvent_TripInstance, Name));
			((DpiEventUshortValue)RecordedEventCount).SetLanguageData(string.Format(CultureInfo.CurrentCulture,
				Resources.Desc_StatusEvent_NumRecorded, Name));

			// The queue entries and the status value then refresh their own language-dependent
			// text.
			foreach (DpiEventEntryValue queueEntry in EventQueue)
			{
				queueEntry.SetLanguageData();
			}
			((DpiStatusValue)Status).SetLanguageData();
		}

		public const string PathIdItemPrefix = "Item_";

		public const string PathIdClearQueueSuffix = "ClearEventQueue";
		public const string PathIdClearEventsSuffix = "ClearEvents";
		public const string PathIdTripIndexSuffix = "TripIndex";
		public const string PathIdStatusSuffix = "Status";
		public const string PathIdRecordedEventCountSuffix = "RecordedEventCount";
		public const string PathIdQueueEntrySuffix = "QueueEntry_";

		/// <summary>
		///     Sets the out parameters <paramref name="instance" />
		/// to the 1-based index of the event type and <paramref name="dataId" />
		/// to the remainder or <see cref="string.Empty" />
		/// if there
		///     is no remainder.
		/// </summary>
		public static bool TryGetInstance(string pathId, out ushort instance, out string dataId)
		{
			// For "Item_12_Status", the digits between the prefix and the next underscore give
			// instance 12, and the rest gives "Status". "Item_12_", "Item_12" and "Item_x_Status"
			// all return false. On every false return, instance is 0 and dataId is null.
			instance = 0;
			dataId = null;
			if (pathId.IsNull()) return false;
			if (!pathId.StartsWith(PathIdItemPrefix, StringComparison.Ordinal)) return false;
			int nextUnderscore = pathId.IndexOf('_', PathIdItemPrefix.Length);
			// Rejects a path with no underscore after the number, or with nothing after that
			// underscore.
			if (nextUnderscore < 0 || nextUnderscore == pathId.Length - 1) return false;
			if (
				!ushort.TryParse(pathId.Substring(PathIdItemPrefix.Length, nextUnderscore - PathIdItemPrefix.Length),
					out instance))
				return false;
			dataId = pathId.Substring(nextUnderscore + 1);
			return true;
		}

		public bool TryGetChangingData(string dataPathId, out IChangingData changingData)
		{
			// Queue entries carry an index after the QueueEntry_ suffix, so "QueueEntry_2" selects
			// EventQueue[2]. An index that is not a number, or that TryGetAtReadOnly does not
			// find, gives false.
			if (dataPathId.StartsWith(PathIdQueueEntrySuffix, StringComparison.Ordinal))
			{
				dataPathId = dataPathId.Substring(PathIdQueueEntrySuffix.Length);
				int entryIdx;
				if (!Math2.TryParseInteger(dataPathId, out entryIdx))
				{
					changingData = null;
					return false;
				}
				IDpiEventEntryValue item;
				if (!EventQueue.TryGetAtReadOnly(entryIdx, out item))
				{
					changingData = null;
					return false;
				}
				changingData = item;
				return true;
			}
			// Other IDs must match a suffix exactly, and the match is case-sensitive; anything
			// else returns false with a null result.
			switch (dataPathId)
			{
				case PathIdClearQueueSuffix:
					changingData = ClearEventQueue;
					break;
				case PathIdClearEventsSuffix:
					changingData = ClearEvent;
					break;
				case PathIdTripIndexSuffix:
					changingData = EventTripIndex;
					break;
				case PathIdRecordedEventCountSuffix:
					changingData = RecordedEventCount;
					break;
				case PathIdStatusSuffix:
					changingData = Status;
					break;
				default:
					changingData = null;
					return false;
			}
			return true;
		}
	}
}
