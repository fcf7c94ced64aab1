/*
 * A record of live parameter entries keyed by ushort number, with an optional password. The map
 * and the password can be changed only until the record is frozen. Freezing swaps the map for a
 * read-only view and freezes each entry. Equality compares contents only when recordType includes
 * ConfigNvsData, and cloning deep-copies every entry.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParameterLiveData : RecordInfo
    {
        private IDictionary<ushort, ParameterLiveItemData> m_parameters =
            new Dictionary<ushort, ParameterLiveItemData>();
        public IDictionary<ushort, ParameterLiveItemData> Parameters
        { get { return m_parameters; } }

        /// <summary>
        /// Null means no password is held, which is different from a password of 0.
        /// </summary>
        private ushort? m_password;
        public ushort? Password
        {
            get { return m_password; }
            set
            {
                FailIfImmutable();
                m_password = value;
            }
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            ParameterLiveData other = obj as ParameterLiveData;
            if (other.IsNull())
                return false;

            // If ConfigNvsData is absent the result stays true, so any two ParameterLiveData
            // records compare equal for that record type.
            bool rvalue = true;

            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                // Nullable equality: two nulls match, and null never matches a number.
                rvalue &= Password.Equals(other.Password);
                rvalue &= Parameters.DictionaryEqual(other.Parameters);
            }

            return rvalue;
        }

        public override int GetHashCode()
        {
            // The hash always includes the password and entries, whatever record type is later
            // used for comparison.
            return IntHashAlgorithm.GetHashCode(
                m_password,
                Parameters.GetSequenceHash());
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            ParameterLiveData clone = new ParameterLiveData();

            // The Password setter succeeds here because the new clone is not frozen.
            clone.Password = Password;

            foreach (KeyValuePair<ushort, ParameterLiveItemData> kvp in m_parameters)
            {
                // Each entry is cloned unfrozen, so the clone and its entries can be edited
                // without touching this record.
                clone.Parameters.Add(
                    kvp.Key,
                    (ParameterLiveItemData)kvp.Value.CloneUnfrozen());
            }

            return clone;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();

            // The map is made read-only first, then each entry is frozen, so neither the keys nor
            // the entries can change afterwards.
            m_parameters = m_parameters.AsReadOnly();
            foreach (KeyValuePair<ushort, ParameterLiveItemData> kvp in m_parameters)
            {
                kvp.Value.Freeze();
            }
        }
    }
}
