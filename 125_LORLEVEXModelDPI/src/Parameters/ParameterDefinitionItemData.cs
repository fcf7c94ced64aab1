/*
 * Holds one parameter's definition: two descriptors, offline minimum, maximum and default, a set
 * of instance numbers, a formula number, a help instance, multiplier, divisor, base, a signed
 * offset and a default link. Each property has a getter and a setter that calls FailIfImmutable
 * before it writes, so values are filled in while the record is unfrozen. The Bit and Indirect
 * subclasses list these same fields by hand in their own constructors and clones. A new field
 * therefore has to be added to this class's clone, Equals and GetHashCode, and also to theirs.
 */
#pragma warning disable 1591
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;

    /// <summary>
    ///     This object contains all the information about a parameter definition for a build-in group (AC-Basic, DC, PI Drive, etc).
    /// </summary>
    public class ParameterDefinitionItemData : RecordInfo
    {
        #region Private Fields

        /// <summary>
        /// There are nineteen fields, each backing the property of the same name. All nineteen are
        /// copied by the clone, compared by Equals and hashed by GetHashCode below.
        /// </summary>
        private DpiParameterDescriptor m_descriptor;
        private DpiParameterExtendedDescriptor m_extendedDescriptor;
        /// <summary>
        /// Multiplier, Divisor and Base start at 1, while every other numeric field starts at 0. A
        /// definition that never has these three assigned therefore holds 1 in each, not 0.
        /// </summary>
        private ushort m_multiplier = 1;
        private ushort m_divisor = 1;
        private ushort m_base = 1;
        /// <summary>
        /// The offline minimum, maximum and default are unsigned 32-bit values, wider than the
        /// 16-bit instance fields that follow.
        /// </summary>
        private uint m_offlineMinimum;
        private uint m_offlineMaximum;
        private uint m_offlineDefault;
        private ushort m_minimumInstance;
        private ushort m_maximumInstance;
        private ushort m_defaultInstance;
        private ushort m_multiplierInstance;
        private ushort m_divisorInstance;
        private ushort m_baseInstance;
        private ushort m_offsetInstance;
        /// <summary>
        /// As a byte, FormulaNumber holds only 0 to 255.
        /// </summary>
        private byte m_formulaNumber;
        private ushort m_helpInstance;
        /// <summary>
        /// Offset is the only signed numeric field: as a short it holds -32768 to 32767.
        /// Multiplier, Divisor and Base are ushort and cannot go below 0.
        /// </summary>
        private short m_offset;
        private ushort m_defaultLink;

        #endregion Private Fields

        #region Public Properties

        public DpiParameterDescriptor Descriptor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_descriptor; }

            set
            {
                // FailIfImmutable runs before the assignment, so if it throws, the old value
                // stays. Every setter in this class follows this same order.
                FailIfImmutable();
                m_descriptor = value;
            }
        }

        public DpiParameterExtendedDescriptor ExtendedDescriptor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_extendedDescriptor; }

            set
            {
                FailIfImmutable();
                m_extendedDescriptor = value;
            }
        }

        public uint OfflineMinimum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_offlineMinimum; }

            set
            {
                FailIfImmutable();
                m_offlineMinimum = value;
            }
        }

        public uint OfflineMaximum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_offlineMaximum; }

            set
            {
                FailIfImmutable();
                m_offlineMaximum = value;
            }
        }

        public uint OfflineDefault
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_offlineDefault; }

            set
            {
                FailIfImmutable();
                m_offlineDefault = value;
            }
        }

        public ushort MinimumInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_minimumInstance; }

            set
            {
                FailIfImmutable();
                m_minimumInstance = value;
            }
        }

        public ushort MaximumInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_maximumInstance; }

            set
            {
                FailIfImmutable();
                m_maximumInstance = value;
            }
        }

        public ushort DefaultInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_defaultInstance; }

            set
            {
                FailIfImmutable();
                m_defaultInstance = value;
            }
        }

        public ushort MultiplierInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_multiplierInstance; }

            set
            {
                FailIfImmutable();
                m_multiplierInstance = value;
            }
        }

        public ushort DivisorInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_divisorInstance; }

            set
            {
                FailIfImmutable();
                m_divisorInstance = value;
            }
        }

        public ushort BaseInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_baseInstance; }

            set
            {
                FailIfImmutable();
                m_baseInstance = value;
            }
        }

        public ushort OffsetInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_offsetInstance; }

            set
            {
                FailIfImmutable();
                m_offsetInstance = value;
            }
        }

        /// <summary>
        /// Narrower than every other numeric field in the record.
        /// </summary>
        public byte FormulaNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_formulaNumber; }

            set
            {
                FailIfImmutable();
                m_formulaNumber = value;
            }
        }

        public ushort HelpInstance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_helpInstance; }

            set
            {
                FailIfImmutable();
                m_helpInstance = value;
            }
        }

        public ushort Multiplier
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_multiplier; }

            set
            {
                FailIfImmutable();
                m_multiplier = value;
            }
        }

        public ushort Divisor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_divisor; }

            set
            {
                FailIfImmutable();
                m_divisor = value;
            }
        }

        public ushort Base
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_base; }

            set
            {
                FailIfImmutable();
                m_base = value;
            }
        }

        public short Offset
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_offset; }

            set
            {
                FailIfImmutable();
                m_offset = value;
            }
        }

        public ushort DefaultLink
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_defaultLink; }

            set
            {
                FailIfImmutable();
                m_defaultLink = value;
            }
        }

        #endregion Public Properties

        #region Clone Methods

        /// <summary>
        /// Builds a new unfrozen instance through its setters, copying all nineteen property
        /// values, so the copy compares equal to this record under Equals below.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            return new ParameterDefinitionItemData
            {
                Descriptor = Descriptor,
                ExtendedDescriptor = ExtendedDescriptor,
                OfflineMinimum = OfflineMinimum,
                OfflineMaximum = OfflineMaximum,
                OfflineDefault = OfflineDefault,
                MinimumInstance = MinimumInstance,
                MaximumInstance = MaximumInstance,
                DefaultInstance = DefaultInstance,
                MultiplierInstance = MultiplierInstance,
                DivisorInstance = DivisorInstance,
                BaseInstance = BaseInstance,
                OffsetInstance = OffsetInstance,
                FormulaNumber = FormulaNumber,
                HelpInstance = HelpInstance,
                Multiplier = Multiplier,
                Divisor = Divisor,
                Base = Base,
                Offset = Offset,
                DefaultLink = DefaultLink,
            };
        }

        #endregion Clone Methods

        #region Equals and GetHashCode Implementations

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            // Any object that is not this type or a subclass fails the cast and compares unequal.
            // A Bit or Indirect record passed in here is compared on the shared fields only.
            var other = obj as ParameterDefinitionItemData;

            if (other.IsNull()) { return false; }

            // Compares the nineteen fields with == one by one and stops at the first mismatch.
            return
                this.Descriptor == other.Descriptor &&
                this.ExtendedDescriptor == other.ExtendedDescriptor &&
                this.OfflineMinimum == other.OfflineMinimum &&
                this.OfflineMaximum == other.OfflineMaximum &&
                this.OfflineDefault == other.OfflineDefault &&
                this.MinimumInstance == other.MinimumInstance &&
                this.MaximumInstance == other.MaximumInstance &&
                this.DefaultInstance == other.DefaultInstance &&
                this.MultiplierInstance == other.MultiplierInstance &&
                this.DivisorInstance == other.DivisorInstance &&
                this.BaseInstance == other.BaseInstance &&
                this.OffsetInstance == other.OffsetInstance &&
                this.FormulaNumber == other.FormulaNumber &&
                this.HelpInstance == other.HelpInstance &&
                this.Multiplier == other.Multiplier &&
                this.Divisor == other.Divisor &&
                this.Base == other.Base &&
                this.Offset == other.Offset &&
                this.DefaultLink == other.DefaultLink;
        }

        public override int GetHashCode()
        {
            // Combines the same nineteen fields that Equals compares, in declaration order.
            // Records that Equals treats as equal therefore get the same hash, as long as each
            // field's hash agrees with its ==.
            return IntHashAlgorithm.GetHashCode(
                Descriptor,
                ExtendedDescriptor,
                OfflineMinimum,
                OfflineMaximum,
                OfflineDefault,
                MinimumInstance,
                MaximumInstance,
                DefaultInstance,
                MultiplierInstance,
                DivisorInstance,
                BaseInstance,
                OffsetInstance,
                FormulaNumber,
                HelpInstance,
                Multiplier,
                Divisor,
                Base,
                Offset,
                DefaultLink);
        }

        #endregion
    }
}
#pragma warning restore 1591
