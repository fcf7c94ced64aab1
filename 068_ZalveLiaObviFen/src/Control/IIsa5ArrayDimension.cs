using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// A dimension of an array data type, kept in the Array_type_dimension table; the part factory key for <see cref="Isa5ArrayDimension"/>.
    /// </summary>
    public interface IIsa5ArrayDimension : IAcfArrayDimension
    {
    }
}
