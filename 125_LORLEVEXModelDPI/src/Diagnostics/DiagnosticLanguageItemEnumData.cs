/*
 * Extends a diagnostic language item with a text for each byte value it can take, reports its kind
 * as "Enum", and adds those texts to freezing, equality, hashing and cloning.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    public class DiagnosticLanguageItemEnumData : DiagnosticLanguageItemData
    {
        public DiagnosticLanguageItemEnumData()
        {
            Enumerations = new Dictionary<byte, string>();
        }

        public override string ItemType
        {
            get { return "Enum"; }
        }

        public IDictionary<byte, string> Enumerations { get; private set; }

        protected override void OnFrozen()
        {
            // Wraps the enumeration texts read-only before the base hook freezes the rest of the
            // record.
            Enumerations = Enumerations.AsReadOnly();
            base.OnFrozen();
        }

        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            DiagnosticLanguageItemEnumData that = obj as DiagnosticLanguageItemEnumData;
            if (that.IsNull()) return false;
            // base.Equals also requires the same runtime type and the same name and units, and
            // then the enumeration tables must match via SequenceEqual2.
            return base.Equals(obj, recordType) && this.Enumerations.SequenceEqual2(that.Enumerations);
        }

        public override Int32 GetHashCode()
        {
            // Combines the name-and-units hash with the enumeration table hash, so items that
            // differ only in enum texts can still hash differently.
            return IntHashAlgorithm.GetNextHashCode(
                base.GetHashCode(),
                IntHashAlgorithm.GetDictionaryHash(this.Enumerations));
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Copies each byte and string into a fresh dictionary, so the clone can be edited
            // while this record stays frozen.
            IDictionary<byte, string> enumerations = new Dictionary<byte, string>();
            foreach (var e in this.Enumerations)
            {
                enumerations.Add(e.Key, e.Value);
            }
            // Name and Units go through the trimming setters again, which leaves already-trimmed
            // values unchanged.
            return new DiagnosticLanguageItemEnumData
            {
                Enumerations = enumerations,
                Name = this.Name,
                Units = this.Units
            };
        }
    }
}
