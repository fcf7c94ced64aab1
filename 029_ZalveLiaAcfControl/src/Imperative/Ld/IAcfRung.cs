using ZalveLia.Acf;

namespace ZalveLia.Acf.Control.Imperative.Ld
{
    /// <summary>
    /// A ladder rung.
    /// </summary>
    public interface IAcfRung : IAcfSubBranch, IAcfNamedPart
    {

    }
}
