using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// The scaled (user unit) value of a DSI parameter, kept in step with its internal value.
    /// </summary>
    public interface IDsiParameterScaledValue : IDsiParameterData<DsiScaledValue>, IWritableData<DsiScaledValue>
    {
    }
}
