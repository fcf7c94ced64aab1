using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Control.Iec61131
{
    /// <summary>
    /// A POU of the program category.
    /// </summary>
    public interface IAcfProgram : IAcfPou
    {

    }
}
