using System.Collections.Generic;
using ZalveLia.Acf.Core;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Feature argument related to a list of <see cref="IAcfElement"/>.
    /// </summary>
    public interface IAcfElementListFeatureArg : IAcfFeatureArgs
    {
        /// <summary>
        /// Gets the <see cref="IAcfElement"/> collection relative
        /// to the query.
        /// </summary>
        IList<IAcfElement> Elements { get; }
    }
}
