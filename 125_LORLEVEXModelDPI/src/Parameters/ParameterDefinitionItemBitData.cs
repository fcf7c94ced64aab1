/*
 * Extends the base parameter definition with a uint BitEnumMask. The copying constructor turns a
 * plain definition into this type. Cloning, equality and hashing reuse the base field set and add
 * the mask.
 */
#pragma warning disable 1591
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;

    /// <summary>
    ///     This object holds information about a Bit/Enum specific definition parameter, and it extends from the base parameter definition item class.
    /// </summary>
    public class ParameterDefinitionItemBitData : ParameterDefinitionItemData
    {
        #region Private Fields

        /// <summary>
        /// Stays 0 until assigned; the copying constructor never sets it.
        /// </summary>
        private uint m_bitEnumMask;

        #endregion Private Fields

        #region Public Properties

        public uint BitEnumMask
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_bitEnumMask; }
            set
            {
                FailIfImmutable();
                m_bitEnumMask = value;
            }
        }

        #endregion Public Properties

        #region Clone Methods

        public ParameterDefinitionItemBitData()
        {
        }

        /// <summary>
        /// Reads every base field and Version from the source and writes them through this new
        /// instance's setters, which accept the writes because the instance is not yet frozen. The
        /// source is only read, so it may be frozen.
        /// </summary>
        public ParameterDefinitionItemBitData(ParameterDefinitionItemData itemDef)
        {
            this.Base = itemDef.Base;
            this.BaseInstance = itemDef.BaseInstance;
            this.DefaultInstance = itemDef.DefaultInstance;
            this.DefaultLink = itemDef.DefaultLink;
            this.Descriptor = itemDef.Descriptor;
            this.Divisor = itemDef.Divisor;
            this.DivisorInstance = itemDef.DivisorInstance;
            this.ExtendedDescriptor = itemDef.ExtendedDescriptor;
            this.FormulaNumber = itemDef.FormulaNumber;
            this.HelpInstance = itemDef.HelpInstance;
            this.MaximumInstance = itemDef.MaximumInstance;
            this.MinimumInstance = itemDef.MinimumInstance;
            this.Multiplier = itemDef.Multiplier;
            this.MultiplierInstance = itemDef.MultiplierInstance;
            this.OfflineDefault = itemDef.OfflineDefault;
            this.OfflineMaximum = itemDef.OfflineMaximum;
            this.OfflineMinimum = itemDef.OfflineMinimum;
            this.Offset = itemDef.Offset;
            this.OffsetInstance = itemDef.OffsetInstance;
            this.Version = itemDef.Version;
        }

        /// <summary>
        /// Lists every base field by hand instead of calling the base clone, because that clone
        /// constructs a plain ParameterDefinitionItemData. A field added to the base class must be
        /// added here as well.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            return new ParameterDefinitionItemBitData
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

                // Unique properties
                BitEnumMask = BitEnumMask
            };
        }

        #endregion Clone Methods

        #region Equals and GetHashCode Implementations

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            // The `as` cast yields null for a plain definition or an Indirect record, so those
            // never equal a Bit record here, even when every base field matches.
            var other = obj as ParameterDefinitionItemBitData;

            if (other.IsNull()) { return false; }

            // The mask is checked first because it is a single compare; base.Equals then compares
            // the nineteen shared fields.
            if (BitEnumMask != other.BitEnumMask) return false;

            return base.Equals(obj, recordType);
        }

        public override int GetHashCode()
        {
            // Chains the mask onto the base hash, which keeps the hash in step with Equals, since
            // Equals also requires the masks to match.
            return base.GetHashCode().GetNextHashCode(m_bitEnumMask);
        }
        #endregion
    }
}
#pragma warning restore 1591
