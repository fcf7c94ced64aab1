/*
 * Base class for packet elements: it keeps a fixup table and offers virtual hooks for subclasses
 * to override. The base ToPacket and FromPacket always throw NotSupportedException, Initialize
 * does nothing and AddressOffset returns zero.
 */
using System;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    // Not a final class. Used as a base class.
    public class PacketElement : IPacketElement
    {
        /// <summary>
        /// The initializer allocates a table, but the constructor body runs afterwards and replaces
        /// it with its argument, so passing null leaves this field null.
        /// </summary>
        protected FixupTable fixup_ = new FixupTable();

        public PacketElement(FixupTable fixup)
        {
            this.fixup_ = fixup;
        }

        [SuppressMessage("Microsoft.Security", "CA2119:Seal methods that satisfy private interfaces", Justification = "Legacy code. Too many dependencies on this to fix.")]
        public virtual void ToPacket(OptimusWriter writer)
        {
            // A subclass must override this before it can be written; the base version always
            // throws.
            throw new System.NotSupportedException();
        }

        [SuppressMessage("Microsoft.Security", "CA2119:Seal methods that satisfy private interfaces", Justification = "Legacy code. Too many dependencies on this to fix.")]
        public virtual void FromPacket(OptimusReader reader)
        {
            throw new System.NotSupportedException();
        }
        public virtual void Initialize(XElement xel) { }

        public virtual ushort AddressOffset
        {
            // Zero unless a subclass overrides it.
            get { return 0; }
        }
    }
}
