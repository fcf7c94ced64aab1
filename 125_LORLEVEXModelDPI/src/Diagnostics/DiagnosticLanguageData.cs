/*
 * Holds the language text for diagnostics keyed by a ushort number, each a
 * DiagnosticLanguageItemData, and carries freezing, equality, hashing and cloning down to the
 * items.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    public class DiagnosticLanguageData : RecordInfo
    {
        public IDictionary<ushort, DiagnosticLanguageItemData> Diagnostics { get; private set; }

        public DiagnosticLanguageData()
        {
            Diagnostics = new Dictionary<ushort, DiagnosticLanguageItemData>();
        }

        protected override void OnFrozen()
        {
            // Items are frozen first, then the dictionary is wrapped read-only, then the base hook
            // runs.
            foreach (var i in Diagnostics.Values)
                i.Freeze();
            Diagnostics = Diagnostics.AsReadOnly();
            base.OnFrozen();
        }

        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            DiagnosticLanguageData that = obj as DiagnosticLanguageData;
            if (that.IsNull())
                return false;
            return Diagnostics.SequenceEqual2(that.Diagnostics);
        }

        public override Int32 GetHashCode()
        {
            return IntHashAlgorithm.GetDictionaryHash(Diagnostics);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The copy gets a new dictionary of unfrozen item clones, assigned through the private
            // setter so it replaces the dictionary the constructor made.
            IDictionary<ushort, DiagnosticLanguageItemData> originalDiagnostics = new Dictionary<ushort, DiagnosticLanguageItemData>();
            foreach (var item in Diagnostics)
            {
                // Each item clones through its own override, so an enum item stays an enum item
                // with its enumeration texts.
                originalDiagnostics.Add(item.Key, (DiagnosticLanguageItemData)item.Value.CloneUnfrozen());
            }
            return new DiagnosticLanguageData
            {
                Diagnostics = originalDiagnostics
            };
        }
    }
}
