/*
 * Base for cached objects that know their owner and the Node they live under. InitializeOwner sets
 * both, and MovedInNodeTree is an empty hook that subclasses extend.
 */
using LORLEVEX.Utilities;
using System;
using System.ComponentModel;

namespace LORLEVEX.Model.Core
{
    public abstract class NodeCacheable : CacheableObject, INodeCacheable
    {
        public INode Node
        {
            get;
            private set;
        }

        /// <summary>
        /// An owner is not necessarily an "INode".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal INodeCacheable Owner
        {
            get;
            private set;
        }

        internal NodeCacheable()
        {
        }

        /// <summary>
        /// A null owner means this object is the Node itself; Node becomes null if it is not an
        /// INode. Otherwise Node comes from the owner, and rebinding to a different node reference
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal virtual void InitializeOwner(INodeCacheable owner)
        {
            this.Owner = owner;
            // When we have no wrapping class we know we are the Node
            if (owner.IsNull())
            {
                this.Node = this as INode;
                return;
            }

            if (this.Node.IsNotNull() && this.Node.RefNotEquals(owner.Node))
            {
                throw new ArgumentOutOfRangeException("owner", "Cannot move objects between nodes");
            }
            this.Node = owner.Node;
        }

        protected internal virtual void MovedInNodeTree()
        {
        }
    }
}
