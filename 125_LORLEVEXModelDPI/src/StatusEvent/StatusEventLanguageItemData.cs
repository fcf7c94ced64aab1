/*
 * Holds one function's language texts: a name, event texts keyed by code, and an ordered list of
 * status texts. It is a freezable value with value equality. Setters call FailIfImmutable, and
 * OnFrozen wraps both collections read-only. CloneUnfrozen copies every part into fresh
 * collections of a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
    public class StatusEventLanguageItemData : FreezableBase, IEquatable<StatusEventLanguageItemData>
    {
        public String FunctionName
        {
            get { return m_functionName; }
            set
            {
                // Null is rejected before the immutability check, so a null value throws from
                // Guard even on a frozen instance.
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_functionName = value;
            }
        }
        /// <summary>
        /// Starts as an empty string and the setter refuses null, so FunctionName is never null.
        /// </summary>
        private String m_functionName = String.Empty;

        public IDictionary<UInt16, String> EventText
        {
            get { return m_eventText; }
        }
        private IDictionary<UInt16, String> m_eventText = new Dictionary<UInt16, String>();

        /// <summary>
        /// Unlike EventText, this list can be replaced as a whole before freezing. The assigned
        /// list itself is stored, not a copy.
        /// </summary>
        public IList<String> StatusText
        {
            get { return m_statusText; }
            set
            {
                FailIfImmutable();
                m_statusText = value;
            }
        }
        private IList<String> m_statusText = new List<String>();


        public static Boolean operator ==(StatusEventLanguageItemData first, StatusEventLanguageItemData second)
        {
            return Object.Equals(first, second);
        }
        public static Boolean operator !=(StatusEventLanguageItemData first, StatusEventLanguageItemData second)
        {
            return !(Object.Equals(first, second));
        }
        public override Boolean Equals(Object obj)
        {
            return this.Equals(obj as StatusEventLanguageItemData);
        }
        public override Int32 GetHashCode()
        {
            // The hash combines the name, an ordered hash of the status texts and a dictionary
            // hash of the event texts. These are the same three parts that Equals compares.
            return IntHashAlgorithm.GetHashCode
                (
                    FunctionName,
                    IntHashAlgorithm.GetSequenceHash(StatusText),
                    IntHashAlgorithm.GetDictionaryHash(EventText)
                );
        }
        public virtual Boolean Equals(StatusEventLanguageItemData other)
        {
            if (other.IsNull() || this.GetType() != other.GetType()) { return false; }
            // Status texts must match in order, while event texts are compared as key/value
            // contents.
            return
                this.FunctionName == other.FunctionName &&
                this.StatusText.SequenceEqual(other.StatusText) &&
                this.EventText.DictionaryEqual(other.EventText);
        }

        public override IFreezable CloneUnfrozen()
        {
            StatusEventLanguageItemData cloned = new StatusEventLanguageItemData();

            cloned.FunctionName = this.FunctionName;
            cloned.StatusText.AddRange(this.StatusText);
            // Each key/value pair is copied into the clone's own dictionary, so the clone stays
            // editable.
            cloned.EventText.AddRange(this.EventText);

            return cloned;
        }
        protected override void OnFrozen()
        {
            // After freezing, both collections are read-only wrappers, so entries can no longer
            // change and the hash stays fixed.
            m_eventText = m_eventText.AsReadOnly();
            m_statusText = m_statusText.AsReadOnly();
            base.OnFrozen();
        }
    }
}
