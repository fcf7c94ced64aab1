/*
 * Creates the live DPI adapters for status and event values. Each adapter is built from its owner
 * and the connection of that owner's manager.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
   using System.Diagnostics.CodeAnalysis;
   using Core;

   [ExcludeFromCodeCoverage]
   internal class StatusEventDpiLiveAdapterFactory : IStatusEventDpiLiveAdapterFactory
   {
      /// <summary>
      /// Event clear and event queue clear both use EventCommandDpiAdapter; only the owner type
      /// passed in differs.
      /// </summary>
      public IWritable<bool> GetEventClearCommandWriter(IDpiEventClearCommand owner)
      {
         return new EventCommandDpiAdapter(owner, owner.Manager.Connection);
      }

      public IReadable GetEventEntryReader(IDpiEventEntryValue owner)
      {
         // Event entries and the trip index each use their own adapter type. Both adapters take
         // the owner's manager connection.
         return new EventQueueDataDpiAdapter(owner, owner.Manager.Connection);
      }

      public IWritable<bool> GetEventQueueClearCommandWriter(IDpiEventQueueClearCommand owner)
      {
         return new EventCommandDpiAdapter(owner, owner.Manager.Connection);
      }

      public IReadable GetEventRecordedCountReader(IDpiEventRecordedCountValue owner)
      {
         return new NumberOfRecordedEventsDpiAdapter(owner, owner.Manager.Connection);
      }

      public IReadable GetEventTripIndexReader(IDpiEventTripIndexValue owner)
      {
         return new EventTripInstanceDpiAdapter(owner, owner.Manager.Connection);
      }

      public IReadable GetStatusReader(IDpiStatusValue owner)
      {
         return new StatusValueDpiAdapter(owner, owner.Manager.Connection);
      }

   }
}
