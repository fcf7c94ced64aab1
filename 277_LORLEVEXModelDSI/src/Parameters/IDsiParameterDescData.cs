/*
 * The descriptor of one parameter item, held as a changing value and reachable from both its item
 * and its owning parameters class.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>DSI Descriptor Read and Write.</summary>	
    public interface IDsiParameterDescData : IChangingData<DsiParameterDescriptor>
    {
        IDsiParametersClass Manager { get; }
        IDsiParameterItem ParameterItem { get; }
    }
}
