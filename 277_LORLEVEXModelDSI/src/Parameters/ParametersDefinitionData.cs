/*
 * Record of parameter definitions keyed by parameter number. Freezing freezes every item and swaps
 * the dictionary for the AsReadOnly wrapper. Equality compares the dictionaries only when the
 * Database record type is asked for. Cloning makes unfrozen copies of each item.
 */
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    public class ParametersDefinitionData : RecordInfo
    {
        private IDictionary<ushort, ParametersDefinitionItemData> m_parameters = new Dictionary<ushort, ParametersDefinitionItemData>();
        public IDictionary<ushort, ParametersDefinitionItemData> Parameters
        {
            [DebuggerStepThrough]
            get
            {
                return m_parameters;
            }
        }

        protected override void OnFrozen()
        {
            foreach (ParametersDefinitionItemData item in m_parameters.Values)
            {
                item.Freeze();
            }
            // After this, Parameters returns the wrapper, but a reference obtained earlier still
            // points to the original dictionary.
            m_parameters = m_parameters.AsReadOnly();
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as ParametersDefinitionData;
            if (other.IsNull())
            {
                return false;
            }
            bool match = true;
            // Without the Database flag, any two ParametersDefinitionData records match, e.g.
            // comparing with none of its flags set returns true.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                match &= m_parameters.DictionaryEqual(other.m_parameters);
            }
            return match;
        }

        public override int GetHashCode()
        {
            // The hash covers the whole dictionary, whatever recordType Equals is later called
            // with.
            return IntHashAlgorithm.GetSequenceHash(m_parameters);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            var cloned = new ParametersDefinitionData();
            foreach (var kvp in Parameters)
            {
                // Each item is cloned unfrozen, so the copy can be edited even when the source is
                // frozen.
                cloned.Parameters.Add(kvp.Key, (ParametersDefinitionItemData)kvp.Value.CloneUnfrozen());
            }
            return cloned;
        }
    }
}
