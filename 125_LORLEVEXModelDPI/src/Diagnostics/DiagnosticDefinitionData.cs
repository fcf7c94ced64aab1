/*
 * Holds diagnostic definitions keyed by a ushort number, each a DiagnosticDefinitionItemData, and
 * carries freezing, equality, hashing and cloning down to the items.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    public class DiagnosticDefinitionData : RecordInfo
    {
        public IDictionary<ushort, DiagnosticDefinitionItemData> Diagnostics { get; private set; }

        public DiagnosticDefinitionData()
        {
            Diagnostics = new Dictionary<ushort, DiagnosticDefinitionItemData>();
        }

        protected override void OnFrozen()
        {
            // Each item is frozen before the dictionary is wrapped read-only, and the base hook
            // runs last, so neither the items nor the dictionary stay writable.
            foreach (var i in Diagnostics.Values)
                i.Freeze();
            Diagnostics = Diagnostics.AsReadOnly();
            base.OnFrozen();
        }

        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            DiagnosticDefinitionData that = obj as DiagnosticDefinitionData;
            if (that.IsNull())
                return false;
            // The record type argument is not used; equality rests only on SequenceEqual2 over the
            // two dictionaries.
            return Diagnostics.SequenceEqual2(that.Diagnostics);
        }

        public override Int32 GetHashCode()
        {
            return IntHashAlgorithm.GetDictionaryHash(Diagnostics);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            DiagnosticDefinitionData definitionData = new DiagnosticDefinitionData();
            // Each item is cloned unfrozen, so the copy and its items can be edited while the
            // source stays frozen.
            foreach (var item in Diagnostics)
            {
                definitionData.Diagnostics.Add(item.Key, (DiagnosticDefinitionItemData)item.Value.CloneUnfrozen());
            }
            return definitionData;
        }
    }
}
