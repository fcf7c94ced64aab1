/*
 * The changing full online data of one parameter item, linked to the item and its parameters
 * class.
 */
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.Parameters
{
    public interface IDsiOnlineReadFull : IChangingData<DsiOnlineFull>
    {
        IDsiParameterItem ParameterItem { get; }
        IDsiParametersClass Manager { get; }
    }
}
