using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// The internal (raw device) value of a parameter item.
    /// </summary>
    public interface IDpiBasicParameterInternalValue : IWritableData<DpiParameterData>, IDpiBasicParameterItemValue
    {
    }
}
