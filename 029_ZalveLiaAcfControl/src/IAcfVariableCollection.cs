using ZalveLia.Acf;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// The variables of a scope.
    /// </summary>
    public interface IAcfVariableCollection : IAcfCollection<IAcfVariable>
    {

    }
}
