/*
 * Describes a solution of projects that maps elements to tree nodes and lists its startup
 * projects.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Authoring
{

    /// <summary>
    /// The fixed Guid gives the interface a stable COM identity.
    /// </summary>
    [Guid("c8b9f512-2a9b-4eb7-9aa1-430487ed9b1e")]
    public interface IAcfSolution : IAcfSymbolicElement, IAcfNamedPart, IAcfProjectCollectionProvider
    {       
        IAcfTreeNode FindTreeNode(IAcfElement element);
        IEnumerable<IAcfProject> GetStartupProjects();
    }
}
