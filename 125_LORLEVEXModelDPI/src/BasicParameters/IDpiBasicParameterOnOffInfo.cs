using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// A value of a parameter item that has a trend range: its minimum, maximum, default and scaling values.
    /// </summary>
    public interface IDpiBasicParameterOnOffInfo<TData> : IChangingData<TData>, ITrendData, IDpiBasicParameterItemValue
    {
    }
}
