/*
 * Declares recent-project tracking: the current solution can be added, and recent entries are read
 * back as project name and path.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Internal.Core.Authoring
{
    public interface IAcfProjectInfo
    {
        string ProjectName { get; }
        string ProjectPath { get; }
    }

    public interface IAcfRecentProjectInfos
    {
        void AddCurrentSolutionToRecents();
        IEnumerable<IAcfProjectInfo> RecentProjectInfos { get; }
    }
}
