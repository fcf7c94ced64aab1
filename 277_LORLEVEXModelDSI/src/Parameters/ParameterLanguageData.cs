using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// Global collection of language dependent information for drive parameters
    /// </summary>
    public class ParametersLanguageData : RecordInfo
    {
        /// <summary>
        /// Keyed by parameter number; replaced by a read-only view once the record is frozen, so
        /// add entries only before freezing.
        /// </summary>
        private IDictionary<UInt16, ParametersLanguageItemData> m_parameters = new Dictionary<UInt16, ParametersLanguageItemData>();
        /// <summary>
        /// Language dependent information for each parameter
        /// </summary>
        public IDictionary<UInt16, ParametersLanguageItemData> Parameters { get { return m_parameters; } }

        /// <see cref="RecordInfo.OnFrozen" />
        protected override void OnFrozen()
        {
            // Items are frozen before the dictionary is wrapped, so no item in a frozen record can
            // still change its name or enumeration texts.
            foreach (ParametersLanguageItemData p in m_parameters.Values)
                p.Freeze();
            m_parameters = m_parameters.AsReadOnly();
        }

        /// <see cref="RecordInfo.Equals(RecordInfo,RecordTypes)" />
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            ParametersLanguageData other = obj as ParametersLanguageData;
            // Any other record type, or null, is never equal.
            if (other.IsNull())
                return false;
            bool isEqual = true;
            // Parameter texts count only for the changed comparison; under other record types two
            // instances compare equal whatever they hold.
            if (recordType.HasFlag(RecordTypes.Database))
                isEqual &= m_parameters.DictionaryEqual(other.m_parameters);
            return isEqual;
        }

        /// <see cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            // The hash covers all entries even when Equals ignores them, which is allowed because
            // unequal objects may share or differ in hash freely.
            return IntHashAlgorithm.GetSequenceHash(m_parameters);
        }

        /// <see cref="RecordInfo.CloneUnfrozenOverride" />
        protected override RecordInfo CloneUnfrozenOverride()
        {
            ParametersLanguageData r = new ParametersLanguageData();
            // Each item is cloned unfrozen, so the copy can be edited even when this record is
            // frozen.
            foreach (KeyValuePair<UInt16, ParametersLanguageItemData> kvp in this.Parameters)
                r.Parameters.Add(kvp.Key, (ParametersLanguageItemData)kvp.Value.CloneUnfrozen());
            return r;
        }
    }

    /// <summary>
    /// Language dependent information for each parameter
    /// </summary>
    public class ParametersLanguageItemData : FreezableBase
    {
        private string m_name = string.Empty;
        /// <summary>
        /// Name of parameter to be translated
        /// </summary>
        /// <exception cref="InvalidOperationException">Occurs when object is immutable</exception>
        public string Name
        {
            get { return m_name; }
            set
            {
                // Null names are rejected; the freeze check comes after, so a null value throws
                // the argument error even on a frozen item.
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                // Trailing nulls and white space from fixed-width drive text are trimmed, so
                // equality and hashing compare the visible name only.
                m_name = value.TrimEndNullWhite();
            }
        }

        /// <see cref="IFreezable.CloneUnfrozen" />
        public override IFreezable CloneUnfrozen()
        {
            return new ParametersLanguageItemData() { Name = this.Name, };
        }

        /// <see cref="object.Equals" />
        public override bool Equals(object obj)
        {
            ParametersLanguageItemData other = obj as ParametersLanguageItemData;
            if (other.IsNull())
                return false;
            // Comparison is ordinal and case-sensitive; names differing only in case are unequal.
            return Name.Equals(other.Name);
        }

        /// <see cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Name);
        }
    }

    /// <summary>
    /// Language dependent information for a parameter of enumerated type
    /// </summary>
    public class ParametersLanguageItemEnumData : ParametersLanguageItemData
    {
        private IDictionary<byte, string> m_enumerations;
        /// <summary>
        /// Mapping of an enumerated type value (corresponding to a parameter value)
        /// to a text description 
        /// </summary>
        public IDictionary<byte, string> Enumerations { get { return m_enumerations; } }

        /// <summary>
        /// Creates a new instance with an empty mapping
        /// </summary>
        public ParametersLanguageItemEnumData()
            : base()
        {
            // The validating wrapper lets every add or set pass through the handler below, which
            // rejects null text and edits after freezing.
            ValidationDictionary<byte, string> v = new ValidationDictionary<byte, string>(new Dictionary<byte, string>());
            m_enumerations = v;
            v.Validating += Enumerations_Validating;
        }

        /// <summary>
        /// Validation on items to be added to the mapping
        /// </summary>
        private void Enumerations_Validating(object sender, ValidationDictionaryEventArgs<byte, string> e)
        {
            Guard.ArgumentNotNull(e.Value, "Value");
            FailIfImmutable();
            // The stored text is replaced by its trimmed form, so "Run  " and "Run" become the
            // same entry.
            e.Value = e.Value.TrimEndNullWhite();
        }

        /// <see cref="IFreezable.CloneUnfrozen" />
        public override IFreezable CloneUnfrozen()
        {
            // Entries go through the new object's validating dictionary, so they are trimmed again
            // and the new item is not frozen.
            ParametersLanguageItemEnumData r = new ParametersLanguageItemEnumData() { Name = this.Name, };
            foreach (KeyValuePair<byte, string> kvp in this.Enumerations)
            {
                r.Enumerations.Add(kvp.Key, kvp.Value);
            }
            return r;
        }

        /// <see cref="object.Equals" />
        public override bool Equals(object obj)
        {
            ParametersLanguageItemEnumData other = obj as ParametersLanguageItemEnumData;
            if (other.IsNull())
                return false;
            // Entries are compared in enumeration order, so two maps with the same pairs added in
            // a different order may compare unequal.
            if (!this.Enumerations.SequenceEqual(other.Enumerations))
                return false;
            // The base check compares names; a base item is never equal to an enum item because
            // the cast above fails.
            return base.Equals(obj);
        }

        /// <see cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            int r = base.GetHashCode();
            r = IntHashAlgorithm.GetNextSequenceHash(r, Enumerations.Cast<object>());
            return r;
        }
    }


}
