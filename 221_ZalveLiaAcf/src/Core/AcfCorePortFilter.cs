using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core
{
    /// <summary>
    /// Flag of keyword is defined as delegate.
    /// </summary>
    /// <param name="sender">A reference of <see cref="object"/> contains flag.</param>
    /// <param name="flag">Flag to seek.</param>
    /// <returns>True if found.</returns>
    public delegate bool AcfCorePortFilter(object sender, string flag);
}
