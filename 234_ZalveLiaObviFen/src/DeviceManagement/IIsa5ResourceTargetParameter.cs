namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.ObviFen.Control;

    /// <summary>
    /// A resource target parameter: an OEM parameter (number, format, default, access) of a
    /// target (Isa5ResourceTargetParameter in 068).
    /// </summary>
    public interface IIsa5ResourceTargetParameter : IIsa5OemParameter
    {
    }
}
