/*
 * Holds one status/event definition: support bits, queue depth, parameter numbers, a
 * status-supported flag and event codes. It is a freezable value with value equality. The scalar
 * setters call FailIfImmutable, while the two lists have no setter and stay editable in place
 * until OnFrozen replaces them with read-only wrappers. CloneUnfrozen copies every field into a
 * new, editable instance. Equals and GetHashCode both use all five fields, comparing and hashing
 * the lists in element order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class StatusEventDefinitionItemData : FreezableBase, IEquatable<StatusEventDefinitionItemData>
    {
        public StatusEventItemSupportBits SupportBits
        {
            get { return m_supportBits; }
            set
            {
                FailIfImmutable();
                m_supportBits = value;
            }
        }
        private StatusEventItemSupportBits m_supportBits;

        public UInt16 DepthOfQueue
        {
            get { return m_depthOfQueue; }
            set
            {
                FailIfImmutable();
                m_depthOfQueue = value;
            }
        }
        private UInt16 m_depthOfQueue;

        /// <summary>
        /// There is no setter, so numbers are added to the list itself; once frozen, this property
        /// returns the read-only wrapper.
        /// </summary>
        public IList<UInt16> ParameterList { get { return m_parameterList; } }
        private IList<UInt16> m_parameterList = new List<UInt16>();

        /// <summary>
        /// This setter calls FailIfImmutable, so StatusSupported cannot change after freezing,
        /// and Equals and GetHashCode stay fixed.
        /// </summary>
        public Boolean StatusSupported
        {
            get { return m_statusSupported; }
            set
            {
                FailIfImmutable();
                m_statusSupported = value;
            }
        }
        private Boolean m_statusSupported;

        public IList<UInt16> EventCodes { get { return m_eventCodes; } }
        private IList<UInt16> m_eventCodes = new List<UInt16>();


        /// <summary>
        /// Object.Equals handles nulls first: two nulls are equal and one null is unequal. Only
        /// otherwise does it reach the overridden Equals.
        /// </summary>
        public static Boolean operator ==(StatusEventDefinitionItemData first, StatusEventDefinitionItemData second)
        {
            return Object.Equals(first, second);
        }
        public static Boolean operator !=(StatusEventDefinitionItemData first, StatusEventDefinitionItemData second)
        {
            return !(Object.Equals(first, second));
        }
        public override Boolean Equals(Object obj)
        {
            return this.Equals(obj as StatusEventDefinitionItemData);
        }
        /// <summary>
        /// The hash uses the same fields as Equals, and each list contributes a sequence hash to
        /// match the ordered SequenceEqual comparison.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode
                (
                    m_supportBits,
                    m_depthOfQueue,
                    IntHashAlgorithm.GetSequenceHash(m_parameterList),
                    m_statusSupported,
                    IntHashAlgorithm.GetSequenceHash(m_eventCodes)
                );
        }
        public virtual Boolean Equals(StatusEventDefinitionItemData other)
        {
            // The exact type check means an instance of a derived type never equals a base
            // instance, even when every field matches.
            if (other.IsNull() || this.GetType() != other.GetType()) { return false; }
            return
                this.SupportBits == other.SupportBits &&
                this.DepthOfQueue == other.DepthOfQueue &&
                this.ParameterList.SequenceEqual(other.ParameterList) &&
                this.StatusSupported == other.StatusSupported &&
                this.EventCodes.SequenceEqual(other.EventCodes);
        }

        public override IFreezable CloneUnfrozen()
        {
            StatusEventDefinitionItemData cloned = new StatusEventDefinitionItemData();

            cloned.SupportBits = this.SupportBits;
            cloned.DepthOfQueue = this.DepthOfQueue;
            // The elements are copied into the clone's own new lists, so a clone of a frozen
            // instance gets editable lists rather than this instance's read-only wrappers.
            cloned.ParameterList.AddRange(this.ParameterList);
            cloned.StatusSupported = this.StatusSupported;
            cloned.EventCodes.AddRange(this.EventCodes);

            return cloned;
        }
        protected override void OnFrozen()
        {
            // Swapping in read-only wrappers makes adding or removing items through ParameterList
            // and EventCodes fail after freezing, which keeps Equals and GetHashCode stable.
            m_parameterList = m_parameterList.AsReadOnly();
            m_eventCodes = m_eventCodes.AsReadOnly();
            base.OnFrozen();
        }
    }
}
