using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// A part that tells which files under source control hold it.
    /// </summary>
    public interface IAcfVscInfoProvider : IAcfPart
    {
        IList<IAcfVscInfo> VscInfo { get; }
    }
}
