/*
 * Declares a read-only contract that exposes a sequence of recent project infos.
 */
using System.Collections.Generic;
namespace ZalveLia.Acf.Internal.Core.Authoring {
    public interface IAcfRecentProjectInfosProvider  {
        IEnumerable<IAcfProjectInfo> RecentProjectInfos { get;}
    }
}
