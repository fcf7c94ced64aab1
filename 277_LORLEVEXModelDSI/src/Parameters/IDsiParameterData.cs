/*
 * The generic changing value of one DSI parameter item, also usable as trend data, linked to the
 * item and its class.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI.Parameters
{
    public interface IDsiParameterData<TValue> : IChangingData<TValue>, ITrendData
    {
        IDsiParameterItem ParameterItem { get; }
        IDsiParametersClass Manager { get; }
    }
}
