/*
 * Creates the DPI adapters for fault items, each bound to the connection of the item's manager: a
 * command writer for fault service items and a full reader for single fault entries.
 */
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.Faults
{
    public class FaultsDpiLiveAdapterFactory : IFaultsDpiLiveAdapterFactory
    {
        //
        // Used by DsiFaultService objects
        //
        public IWritable<bool> GetFaultCommandReaderWriter(IDsiFaultService owner, DsiFaultService service)
        {
            return new FaultsCommandDpiAdapter(owner, owner.Manager.Connection, service);
        }

        //
        // Used by DsiFault objects
        //
        public IReadable GetFaultReadFullReader(IDsiFault owner)
        {
            return new FaultsReadFullDpiAdapter(owner, owner.Manager.Connection);
        }
    }
}
