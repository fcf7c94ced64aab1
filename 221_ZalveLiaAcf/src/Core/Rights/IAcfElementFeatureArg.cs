using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Defines element related to feature argument.
    /// </summary>
    public interface IAcfElementFeatureArg : IAcfFeatureArgs
    {
        /// <summary>
        /// Gets the element.
        /// </summary>
        IAcfElement Element { get; }
    }
}
