using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// The scaled (engineering units) value of a parameter item.
    /// </summary>
    public interface IDpiBasicParameterScaledValue : IWritableData<DpiParameterData>, ITrendData, IDpiBasicParameterItemValue
    {
    }
}
