using System;
using System.Collections;
using System.Collections.Generic;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A fixed Guid lets the service be looked up by interface id, so it must not change.
    /// </summary>
    [System.Runtime.InteropServices.Guid("7edd0397-4d14-472e-bce5-07504c21dd75")]
    public interface IAcfTreeNodeService
    {
        IAcfTreeNodeType ProjectNodeType { get; }
        /// <summary>
        /// Retrieves the registered tree node type from a guid.
        /// </summary>
        /// <param name="guid">Guid used to retrieve node type.</param>        
        IAcfTreeNodeType GetNodeType(Guid guid);

        /// <summary>
        /// Retrieves the list of all registered tree node types.
        /// </summary>
        IList<IAcfTreeNodeType> GetNodeTypes();

        /// <summary>
        /// Returns a new list on each call, so callers may change it.
        /// </summary>
        List<IAcfTreeNode> GetSelectedNodes();

        /// <summary>
        /// Passes the full set of selected nodes each time the selection changes.
        /// </summary>
        event Action<IAcfTreeNode[]> SelectionChanged;
    }
}
