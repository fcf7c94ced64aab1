using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Base class for elements cached under a module and a node, but not a module data, configuration data, or node.
    /// When this class is cached elements.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public abstract class SubElement : NodeCacheable
    {
        /// <summary>
        /// The index provided by the Node tree based on hierarchy and module storage order per node.
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// Internal constructor prevents inheritance from outside of assembly.
        /// </summary>
        internal SubElement() : base()
        {
            // Minus one marks an element that the node tree has not yet indexed.
            this.Index = -1;
        }
    }
}
