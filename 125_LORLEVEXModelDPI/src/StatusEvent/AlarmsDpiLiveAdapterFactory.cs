/*
 * Maps each status-event reader and writer request to its alarm adapter, all using the owner's
 * manager connection. Both clear commands get an AlarmCommandDpiAdapter, whose constructor
 * overload picks the clear service. Entry and recorded-count readers get their own adapters, while
 * trip index and status requests return null.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	class AlarmsDpiLiveAdapterFactory : IStatusEventDpiLiveAdapterFactory
	{
		#region IStatusEventDpiLiveAdapterFactory Members

		public IWritable<bool> GetEventClearCommandWriter(IDpiEventClearCommand owner)
		{
			return new AlarmCommandDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetEventEntryReader(IDpiEventEntryValue owner)
		{
			return new AlarmQueueDataDpiAdapter(owner, owner.Manager.Connection);
		}

		public IWritable<bool> GetEventQueueClearCommandWriter(IDpiEventQueueClearCommand owner)
		{
			return new AlarmCommandDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetEventRecordedCountReader(IDpiEventRecordedCountValue owner)
		{
			return new NumberOfRecordedAlarmsDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetEventTripIndexReader(IDpiEventTripIndexValue owner)
		{
			return null;
		}

		public IReadable GetStatusReader(IDpiStatusValue owner)
		{
			return null;
		}

		#endregion
	}
}
