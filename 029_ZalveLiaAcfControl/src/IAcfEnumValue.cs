using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A named value of an enumerated data type.
    /// </summary>
    public interface IAcfEnumValue : IAcfElementaryValue, IAcfSymbolicElement
    {

    }
}
