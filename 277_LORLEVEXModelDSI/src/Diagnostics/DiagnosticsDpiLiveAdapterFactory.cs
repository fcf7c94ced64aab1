/*
 * Builds the live diagnostics adapters for the parameters framework: a new online-full reader or
 * value reader/writer on each call, bound to the owner and to its manager's connection.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;


namespace LORLEVEX.Model.DSI.Diagnostics
{
    public class DiagnosticsDpiLiveAdapterFactory : IParametersLiveAdapterFactory
    {
        public IReadable GetOnlineFullReader( IDsiOnlineReadFull owner )
        {
            return new DiagnosticsOnlineFullDpiAdapter( owner, owner.Manager.Connection );
        }

        public IWritable<DsiInternalValue> GetValueReaderWriter( IDsiParameterInternalValue owner )
        {
            return new DiagnosticsValueDpiAdapter( owner, owner.Manager.Connection );
        }
    }
}
