using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// The DPI Adapter factory for Parameter About objects.
    /// </summary>
    public class ParametersDpiLiveAdapterFactory : IParametersLiveAdapterFactory
    {
        /// <summary>
        /// Gets the reader adapter.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <returns/>
        public IReadable GetOnlineFullReader(IDsiOnlineReadFull owner)
        {
            // Each adapter is built on the connection of the owner's manager at the moment of the
            // call.
            return new ParametersOnlineFullDpiAdapter(owner, owner.Manager.Connection);
        }

        public IWritable<DsiInternalValue> GetValueReaderWriter(IDsiParameterInternalValue owner)
        {
            return new ParametersValueDpiAdapter(owner, owner.Manager.Connection);
        }
    }
}
