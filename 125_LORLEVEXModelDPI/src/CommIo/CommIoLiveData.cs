/*
 * Keeps a dictionary of IO parameter keys to uint values as a record. Freezing replaces it with a
 * read-only view, and cloning copies its entries into a fresh dictionary.
 */
#region Using directives

using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

#endregion

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Communication IO live data
    /// </summary>
    public class CommIoLiveData : RecordInfo
    {
        private IDictionary<IoParameterKey, uint> m_parameterValues = new Dictionary<IoParameterKey, uint>();

        /// <summary>
        /// Communication parameter values
        /// </summary>
        public IDictionary<IoParameterKey, uint> ParameterValues
        {
            get { return m_parameterValues; }
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // Replacing the field means ParameterValues returns the read-only view from now on,
            // while a reference fetched before freezing still points at the original dictionary.
            m_parameterValues = m_parameterValues.AsReadOnly();
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The entries are copied into a new Dictionary, so the clone can be edited even when
            // this instance is frozen.
            return new CommIoLiveData()
            {
                m_parameterValues = new Dictionary<IoParameterKey, uint>(m_parameterValues)
            };
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as CommIoLiveData;
            if (other.IsNull())
                return false;
            var areEqual = true;
            // Without the ConfigNvsData flag, areEqual stays true, so any two CommIoLiveData
            // instances compare equal for that record type.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                areEqual &= m_parameterValues.DictionaryEqual(other.m_parameterValues);
            }
            return areEqual;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetDictionaryHash(m_parameterValues);
        }
    }
}
