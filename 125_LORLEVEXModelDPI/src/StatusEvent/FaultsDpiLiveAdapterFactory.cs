/*
 * Creates the DPI adapter for each fault status and event role, each bound to the connection of
 * the owner's manager. Both clear commands use FaultCommandDpiAdapter, where the owner's interface
 * type picks the constructor and so the command byte sent. Entry reads use
 * FaultQueueDataDpiAdapter, and status reads get their code counted by FaultStatusValueDpiAdapter.
 */
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    internal class FaultsDpiLiveAdapterFactory : IStatusEventDpiLiveAdapterFactory
    {
        public Core.IWritable<bool> GetEventClearCommandWriter(IDpiEventClearCommand owner)
        {
            return new FaultCommandDpiAdapter(owner, owner.Manager.Connection);
        }

        public Core.IReadable GetEventEntryReader(IDpiEventEntryValue owner)
        {
            return new FaultQueueDataDpiAdapter(owner, owner.Manager.Connection);
        }

        public Core.IWritable<bool> GetEventQueueClearCommandWriter(IDpiEventQueueClearCommand owner)
        {
            return new FaultCommandDpiAdapter(owner, owner.Manager.Connection);
        }

        public Core.IReadable GetEventRecordedCountReader(IDpiEventRecordedCountValue owner)
        {
            return new NumberOfRecordedFaultsDpiAdapter(owner, owner.Manager.Connection);
        }

        public Core.IReadable GetEventTripIndexReader(IDpiEventTripIndexValue owner)
        {
            return new FaultTripInstanceDpiAdapter(owner, owner.Manager.Connection);
        }

        public Core.IReadable GetStatusReader(IDpiStatusValue owner)
        {
            return new FaultStatusValueDpiAdapter(owner, owner.Manager.Connection);
        }
    }
}
