using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// A dimension of a variable's array, kept in the Dimension table; the part factory key for <see cref="Isa5SymbolDimension"/>.
    /// </summary>
    public interface IIsa5SymbolDimension : IAcfArrayDimension
    {
    }
}
