/*
 * Identifies a row-backed element by an integer reference id, which is what subclasses use to find
 * their row again. Two ids are equal only when their runtime types match and their reference ids
 * are equal, and the hash code is the reference id itself.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen
{
    /// <summary>
    /// Represents a row based Persistence Id
    /// </summary>
    [Serializable]
    public class Isa5RowPersistId : AcfPersistId, IEquatable<Isa5RowPersistId>
    {
        private int _refId;

        protected Isa5RowPersistId(Int32 refId)
        {
            _refId = refId;
        }

        internal Int32 RefId
        {
            get { return _refId; }
            // Assigning the current value does nothing; a real change raises a changed
            // notification.
            set
            {
                if (_refId == value)
                {
                    return;
                }
                _refId = value;
                SafeNotifyChanged();
            }
        }

        public override Boolean Equals(Object obj)
        {
            if (obj is Isa5RowPersistId)
            {
                return Equals((Isa5RowPersistId)obj);
            }
            return base.Equals(obj);
        }

        public override Int32 GetHashCode()
        {
            return _refId;
        }

        public override Int64 ToInt64()
        {
            return RefId;
        }

        public override String ToString()
        {
            // A reference id of 42 gives "REF:42", which subclasses embed in their own text.
            return "REF:" + _refId;
        }

        /// <summary>
        /// Walks up from the wrapper through its parents and asks each IIsa5CollectionItem to build
        /// its outer collection. The walk stops at the first element that is not such an item, or
        /// at the root.
        /// </summary>
        protected void InitializeOuterCollectionsIfNecessary(IAcfElement wrapper)
        {
            if (wrapper == null)
            {
                return;
            }

            if (!(wrapper is IIsa5CollectionItem))
            {
                return;
            }

            ((IIsa5CollectionItem)wrapper).InitializeOuterCollectionIfNecessary();

            if (wrapper.Parent == null)
            {
                return;
            }

            InitializeOuterCollectionsIfNecessary(wrapper.Parent);
        }

        public bool Equals(Isa5RowPersistId other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (other == null)
            {
                return false;
            }
            // Ids of different subclasses are never equal, even when their reference ids are the
            // same, so a definition-type id 5 differs from another kind of row id 5.
            if (other.GetType() != GetType())
            {
                return false;
            }
            if (other.GetHashCode() != GetHashCode())
            {
                return false;
            }
            return other._refId == _refId;
        }
    }
}
