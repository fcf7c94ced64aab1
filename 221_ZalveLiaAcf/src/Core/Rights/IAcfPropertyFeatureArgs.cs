using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Defines property feature argument.
    /// </summary>
    public interface IAcfPropertyFeatureArgs : IAcfFeatureArgs
    {
        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        string PropertyName { get; }
    }
}
