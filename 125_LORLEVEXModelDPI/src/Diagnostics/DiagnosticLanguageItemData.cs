/*
 * Holds the display name and units for one diagnostic, trimmed on set and editable until frozen;
 * subclasses report their kind through ItemType.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    public class DiagnosticLanguageItemData : RecordInfo
    {
        private string m_name = string.Empty;
        public string Name
        {
            [DebuggerStepThrough]
            get
            {
                return m_name;
            }
            set
            {
                // Null is rejected before the immutability check, and the stored value is trimmed,
                // so " Speed " is kept as "Speed".
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_name = value.Trim();
            }
        }

        private string m_units = string.Empty;
        public string Units
        {
            [DebuggerStepThrough]
            get
            {
                return m_units;
            }
            set
            {
                FailIfImmutable();
                // Trimmed on set like Name, so " rpm " is stored as "rpm".
                m_units = value.Trim();
            }
        }

        public virtual string ItemType
        {
            get { return string.Empty; }
        }

        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            DiagnosticLanguageItemData that = obj as DiagnosticLanguageItemData;
            // Requires the same runtime type, so a plain item never equals an enum item with the
            // same name and units.
            return that.IsNotNull() && obj.IsNotNull()
                && GetType() == obj.GetType()
                && Name == that.Name
                && Units == that.Units;
        }

        public override Int32 GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Name, Units);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // Builds a plain DiagnosticLanguageItemData; a subclass must override this to keep its
            // own type and data in the copy.
            return new DiagnosticLanguageItemData
            {
                Name = Name,
                Units = Units
            };
        }
    }
}
