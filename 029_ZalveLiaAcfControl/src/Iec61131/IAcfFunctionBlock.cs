using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A POU of the function block category.
    /// </summary>
    public interface IAcfFunctionBlock : IAcfPou
    {

    }
}
