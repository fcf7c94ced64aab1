using System.Collections.Generic;
using System.IO;

namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// Reads the source-control status of files.
    /// </summary>
    public interface IAcfVscStatusInfoProvider
    {
        IAcfVscStatusInfo ScanFileStatus(FileInfo file);

        IList<IAcfVscStatusInfo> ScanVscInfoStatus(IAcfVscInfo vscInfo);
    }
}
