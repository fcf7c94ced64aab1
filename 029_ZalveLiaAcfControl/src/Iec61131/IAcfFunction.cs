using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A POU of the function category.
    /// </summary>
    public interface IAcfFunction : IAcfPou
    {

    }
}
