/*
 * Holds a device type's parameter definitions keyed by ushort, plus ushort lists grouped by
 * DpiIndirectTypeSpecificInstances and two scalar settings. Entries are added through the get-only
 * Parameters and IndirectLists properties while the record is unfrozen. Freezing first freezes
 * each definition, then wraps each list and both dictionaries, and runs the base freeze last.
 * Cloning makes an unfrozen deep copy, and Equals and GetHashCode fold in the same members.
 */
#pragma warning disable 1591
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    ///     This object holds all the parameter definition data stored in a definition drive for a specific device type.
    /// </summary>
    public class ParameterDefinitionData : RecordInfo
    {
        #region Private Fields

        /// <summary>
        /// Values may be plain ParameterDefinitionItemData or its Bit and Indirect subclasses. The
        /// dictionary is filled through the Parameters getter, which has no setter, and is replaced
        /// by the AsReadOnly result in OnFrozen.
        /// </summary>
        private IDictionary<ushort, ParameterDefinitionItemData> m_parameters = new Dictionary<ushort, ParameterDefinitionItemData>();
        /// <summary>
        /// Maps each DpiIndirectTypeSpecificInstances key to a list of ushort values. Both the
        /// inner lists and the dictionary itself are replaced when the record is frozen.
        /// </summary>
        private IDictionary<DpiIndirectTypeSpecificInstances, IList<ushort>> m_indirectLists = new Dictionary<DpiIndirectTypeSpecificInstances, IList<ushort>>();
        private ushort m_numberOfSiDatalinks;
        private ushort m_maximumPasswordValue;

        #endregion Private Fields

        #region Public Properties

        public IDictionary<ushort, ParameterDefinitionItemData> Parameters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_parameters; }
        }

        public IDictionary<DpiIndirectTypeSpecificInstances, IList<ushort>> IndirectLists
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_indirectLists; }
        }

        public ushort NumberOfSiDatalinks
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_numberOfSiDatalinks; }

            set
            {
                FailIfImmutable();
                m_numberOfSiDatalinks = value;
            }
        }

        public ushort MaximumPasswordValue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_maximumPasswordValue; }

            set
            {
                FailIfImmutable();
                m_maximumPasswordValue = value;
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnFrozen()
        {
            foreach (ParameterDefinitionItemData itemDef in m_parameters.Values)
            {
                itemDef.Freeze();
            }

            // The keys are copied into a new list first, so the loop can overwrite entries without
            // enumerating the dictionary it is changing. Each inner list is wrapped before the
            // outer dictionary is.
            foreach (DpiIndirectTypeSpecificInstances key in new List<DpiIndirectTypeSpecificInstances>(m_indirectLists.Keys))
            {
                m_indirectLists[key] = m_indirectLists[key].AsReadOnly();
            }

            m_parameters = m_parameters.AsReadOnly();
            m_indirectLists = m_indirectLists.AsReadOnly();

            // base.OnFrozen runs last, after every child definition and collection has been
            // handled.
            base.OnFrozen();
        }

        #endregion Protected Methods

        #region Clone Methods

        protected override RecordInfo CloneUnfrozenOverride()
        {
            var theCopy =
                new ParameterDefinitionData
                {
                    NumberOfSiDatalinks = NumberOfSiDatalinks,
                    MaximumPasswordValue = MaximumPasswordValue
                };

            foreach (var pair in Parameters)
            {
                // Each definition is cloned unfrozen and each list is copied into a fresh List, so
                // the copy shares no collection with this record and stays editable even when this
                // record is frozen.
                theCopy.Parameters.Add(pair.Key, (ParameterDefinitionItemData)pair.Value.CloneUnfrozen());
            }

            foreach (var pair in this.IndirectLists)
            {
                theCopy.IndirectLists.Add(pair.Key, new List<ushort>(pair.Value));
            }

            return theCopy;
        }

        #endregion Clone Methods

        #region Equals and GetHashCode Implementations

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as ParameterDefinitionData;
            if (other.IsNull()) { return false; }

            // Parameters are compared pair by pair in enumeration order. The key sequence check
            // runs before Zip, so both sides already have the same count when Zip, which stops at
            // the shorter input, pairs the value lists; no list is skipped.
            return
                this.Parameters.SequenceEqual(other.Parameters) &&
                this.IndirectLists.Keys.SequenceEqual(other.IndirectLists.Keys) &&
                this.IndirectLists.Values.Zip(other.IndirectLists.Values, (a, b) => a.SequenceEqual(b)).All(x => x) &&
                this.NumberOfSiDatalinks == other.NumberOfSiDatalinks &&
                this.MaximumPasswordValue == other.MaximumPasswordValue;
        }

        public override int GetHashCode()
        {
            // Starts at 0 and folds in each key and definition, then each indirect key with its
            // list hashed as a sequence, then the two scalars. The walk follows the same
            // enumeration order that Equals uses.
            int hash = 0;
            foreach (var pair in this.Parameters)
            {
                hash = IntHashAlgorithm.GetNextHashCode(hash, pair.Key);
                hash = IntHashAlgorithm.GetNextHashCode(hash, pair.Value);
            }

            foreach (var pair in this.IndirectLists)
            {
                hash = IntHashAlgorithm.GetNextHashCode(hash, pair.Key);
                hash = IntHashAlgorithm.GetNextSequenceHash(hash, pair.Value);
            }

            hash = IntHashAlgorithm.GetNextHashCode(hash, this.NumberOfSiDatalinks);
            hash = IntHashAlgorithm.GetNextHashCode(hash, this.MaximumPasswordValue);
            return hash;
        }

        #endregion
    }
}
#pragma warning restore 1591
