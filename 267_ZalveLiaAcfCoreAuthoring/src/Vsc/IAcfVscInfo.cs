using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// A file under source control.
    /// </summary>
    public interface IAcfVscInfo : IAcfVscInfoProvider
    {
        System.IO.FileInfo FileInfo { get; }
    }
}
