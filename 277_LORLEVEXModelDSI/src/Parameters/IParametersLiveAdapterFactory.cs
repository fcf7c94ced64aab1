/*
 * Factory contract that builds the live reader for a parameter's full online data and the
 * reader-writer for its internal value.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI.Parameters
{
    public interface IParametersLiveAdapterFactory
    {
        IReadable GetOnlineFullReader(IDsiOnlineReadFull owner);
        IWritable<DsiInternalValue> GetValueReaderWriter(IDsiParameterInternalValue owner);
    }
}
