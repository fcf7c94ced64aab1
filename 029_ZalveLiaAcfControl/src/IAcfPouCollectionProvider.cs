using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// An element holding POUs (a library).
    /// </summary>
    public interface IAcfPouCollectionProvider : IAcfCollectionProvider
    {
        IAcfCollection<IAcfPou> Pous { get; }
        IAcfProgram CreateProgram();
        IAcfFunction CreateFunction();
        IAcfFunctionBlock CreateFunctionBlock();
    }
}
