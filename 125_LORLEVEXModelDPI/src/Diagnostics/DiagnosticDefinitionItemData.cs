/*
 * Holds one diagnostic definition: DPI descriptor and extended descriptor, minimum, maximum and
 * default values, multiplier, divisor, base, a signed offset and an item type string. Every setter
 * calls FailIfImmutable first, so values can change only until the record is made immutable, and
 * CloneUnfrozenOverride gives an editable copy. Equals and GetHashCode use the same nine fields
 * and leave out ItemType.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    public class DiagnosticDefinitionItemData : RecordInfo
    {
        /// <summary>
        /// Each backing field's initializer gives a new record its starting value, and the matching
        /// setter is the only way to change it.
        /// </summary>
        private DpiDiagnosticDescriptor m_dpiDiagnosticDescriptor = default(DpiDiagnosticDescriptor);

        public DpiDiagnosticDescriptor DpiDiagnosticDescriptor
        {
            [DebuggerStepThrough]
            get
            {
                return m_dpiDiagnosticDescriptor;
            }
            set
            {
                FailIfImmutable();
                m_dpiDiagnosticDescriptor = value;
            }
        }

        private DpiDiagnosticExtendedDescriptor m_dpiDiagnosticExtendedDescriptor = default(DpiDiagnosticExtendedDescriptor);

        public DpiDiagnosticExtendedDescriptor DpiDiagnosticExtendedDescriptor
        {
            [DebuggerStepThrough]
            get
            {
                return m_dpiDiagnosticExtendedDescriptor;
            }
            set
            {
                FailIfImmutable();
                m_dpiDiagnosticExtendedDescriptor = value;
            }
        }

        /// <summary>
        /// Minimum, Maximum and Default are unsigned 32-bit values, each stored as given with no
        /// ordering enforced between them.
        /// </summary>
        private uint m_minimum = default(uint);

        public uint Minimum
        {
            [DebuggerStepThrough]
            get
            {
                return m_minimum;
            }
            set
            {
                FailIfImmutable();
                m_minimum = value;
            }
        }

        private uint m_maximum = default(uint);

        public uint Maximum
        {
            [DebuggerStepThrough]
            get
            {
                return m_maximum;
            }
            set
            {
                FailIfImmutable();
                m_maximum = value;
            }
        }

        private uint m_default = default(uint);

        public uint Default
        {
            [DebuggerStepThrough]
            get
            {
                return m_default;
            }
            set
            {
                FailIfImmutable();
                m_default = value;
            }
        }

        /// <summary>
        /// Multiplier starts at 1 rather than 0, as do Divisor and Base, so a new record holds ones
        /// in all three.
        /// </summary>
        private ushort m_multiplier = 1;

        public ushort Multiplier
        {
            [DebuggerStepThrough]
            get
            {
                return m_multiplier;
            }
            set
            {
                FailIfImmutable();
                m_multiplier = value;
            }
        }

        private ushort m_divisor = 1;

        public ushort Divisor
        {
            [DebuggerStepThrough]
            get
            {
                return m_divisor;
            }
            set
            {
                FailIfImmutable();
                m_divisor = value;
            }
        }

        private ushort m_base = 1;

        public ushort Base
        {
            [DebuggerStepThrough]
            get
            {
                return m_base;
            }
            set
            {
                FailIfImmutable();
                m_base = value;
            }
        }

        /// <summary>
        /// Offset is the only signed scale field, ranging from -32768 to 32767.
        /// </summary>
        private short m_offset = default(short);

        public short Offset
        {
            [DebuggerStepThrough]
            get
            {
                return m_offset;
            }
            set
            {
                FailIfImmutable();
                m_offset = value;
            }
        }

        /// <summary>
        /// ItemType starts empty rather than null.
        /// </summary>
        private string m_itemType = string.Empty;

        public string ItemType
        {
            [DebuggerStepThrough]
            get
            {
                return m_itemType;
            }
            set
            {
                FailIfImmutable();
                m_itemType = value;
            }
        }

        /// <summary>
        /// Sets the three scale fields to 1 again through their setters, which also run
        /// FailIfImmutable on the new record.
        /// </summary>
        public DiagnosticDefinitionItemData()
        {
            Base = 1;
            Multiplier = 1;
            Divisor = 1;
        }

        public override Int32 GetHashCode()
        {
            // Hashes the same nine fields that Equals compares, so equal records hash alike;
            // ItemType is in neither.
            return IntHashAlgorithm.GetHashCode(Base, Default, Divisor, DpiDiagnosticDescriptor, DpiDiagnosticExtendedDescriptor, Maximum, Minimum, Multiplier, Offset);
        }

        public override Boolean Equals(RecordInfo obj, RecordTypes recordType)
        {
            DiagnosticDefinitionItemData data = obj as DiagnosticDefinitionItemData;
            // Returns false when obj is null or not a DiagnosticDefinitionItemData; recordType is
            // ignored.
            if (data.IsNull())
                return false;
            return Base == data.Base
                && Default == data.Default
                && Divisor == data.Divisor
                && DpiDiagnosticDescriptor == data.DpiDiagnosticDescriptor
                && DpiDiagnosticExtendedDescriptor == data.DpiDiagnosticExtendedDescriptor
                && Maximum == data.Maximum
                && Minimum == data.Minimum
                && Multiplier == data.Multiplier
                && Offset == data.Offset;
        }


        /// <summary>
        /// The copy is unfrozen and editable.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The object initializer runs every setter on the new record, copying all ten values
            // including ItemType.
            return new DiagnosticDefinitionItemData
            {
                Base = Base,
                Default = Default,
                Divisor = Divisor,
                DpiDiagnosticDescriptor = DpiDiagnosticDescriptor,
                DpiDiagnosticExtendedDescriptor = DpiDiagnosticExtendedDescriptor,
                Maximum = Maximum,
                Minimum = Minimum,
                Multiplier = Multiplier,
                Offset = Offset,
                ItemType = ItemType
            };
        }
    }
}
