/*
 * Abstract base for the nodes of the selection tree. Each node holds its children as a recursive
 * sequence.
 */
using System.Collections.Generic;

namespace Trending.Dto
{
    public abstract class TraceSelectionBaseItem
    {
        public string Name { get; set; }
        /// <summary>
        /// Each subclass fixes this with a getter-only initializer, so a node's kind never changes
        /// after construction.
        /// </summary>
        public abstract TraceSelectionItemType TraceTreeItemType { get; }
        public IEnumerable<TraceSelectionBaseItem> Children { get; set; }
        public System.Guid DeviceIdentifier { get; set; }
        /// <summary>
        /// The protected setters mean only subclass constructors assign these two fields.
        /// </summary>
        public bool VirtualGroupAllowed { get; protected set; }
        public DeviceType DeviceType { get; protected set; }
    }
}
