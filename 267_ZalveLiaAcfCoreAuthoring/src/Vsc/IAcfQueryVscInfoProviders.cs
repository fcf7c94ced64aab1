using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// Finds the parts that tell which files under source control hold a part.
    /// </summary>
    public interface IAcfQueryVscInfoProviders : IAcfPart
    {
        IEnumerable<IAcfVscInfoProvider> QueryVscInfoProviders(IAcfPart part, bool isQueryingDescendants);
    }
}
