namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// A scaling value of a parameter (multiplier, base, divisor or offset), with its offline values.
    /// </summary>
    public interface IDpiScalingValue<TData> : IDpiParameterOnOffInternalInfo<TData>, IDpiParameterValueInternalInfo<TData>
    {
    }
}
