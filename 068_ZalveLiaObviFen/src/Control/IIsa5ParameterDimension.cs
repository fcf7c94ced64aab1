using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    /// <summary>
    /// A dimension of a function or function block parameter's array, kept in the FFB_parameters_dimension table; the part factory key for <see cref="ZalveLia.ObviFen.Control.Isa5ParameterDimension"/>.
    /// </summary>
    public interface IIsa5ParameterDimension : IAcfArrayDimension
    {
    }
}
