using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Base of a named group of a variable scope (<see cref="IAcfGroup"/>): a symbolic element whose
    /// name, comment and children the concrete group keeps.
    /// </summary>
    public abstract class AcfGroup : AcfSymbolicElement, IAcfGroup
    {
        protected AcfGroup()
        {
        }
    }
}
