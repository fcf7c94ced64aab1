/*
 * Extends the base parameter definition with an ordered list of ushort selector values. The list
 * has no setter: it is filled in place while the record is unfrozen and replaced by its AsReadOnly
 * result when the record freezes. The copying constructor turns a plain definition into this type
 * with an empty list. Cloning, equality and hashing add the list to the base behavior.
 */
#pragma warning disable 1591
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    ///     This object holds information about an "Indirect" specific definition parameter, and it extends from the base parameter definition item class.
    /// </summary>
    public class ParameterDefinitionItemIndirectData : ParameterDefinitionItemData
    {
        #region Private Fields

        /// <summary>
        /// Starts empty and is never null. After freezing, this field holds the AsReadOnly result,
        /// while any reference to the list taken earlier still points at the original List.
        /// </summary>
        private IList<ushort> m_selectorList = new List<ushort>();

        #endregion Private Fields

        #region Public Properties

        public IList<ushort> SelectorList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_selectorList; }
        }

        #endregion Public Properties

        #region Clone Methods

        public ParameterDefinitionItemIndirectData()
        {
        }

        /// <summary>
        /// Copies every base field and Version from the source through this instance's setters.
        /// SelectorList starts empty here and has to be filled afterwards.
        /// </summary>
        public ParameterDefinitionItemIndirectData(ParameterDefinitionItemData itemDef)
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
        /// Copies the base fields by hand, because the base clone constructs a plain
        /// ParameterDefinitionItemData. It then copies the selector entries into the new record's
        /// own list, so the two records never share one list.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            var theCopy = new ParameterDefinitionItemIndirectData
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

            // Clone unique properties
            theCopy.SelectorList.AddRange(SelectorList);

            return theCopy;
        }

        protected override void OnFrozen()
        {
            // Call base first
            base.OnFrozen();

            // Then make this guy read-only.
            m_selectorList = m_selectorList.AsReadOnly();
        }
        #endregion Clone Methods

        #region Equals and GetHashCode Implementations

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as ParameterDefinitionItemIndirectData;

            if (other.IsNull()) { return false; }

            // The selector lists must match element by element in order, so the same values in a
            // different order make the records unequal. A non-Indirect argument has already failed
            // the cast above.
            if (!this.SelectorList.SequenceEqual(other.SelectorList)) return false;

            return base.Equals(obj, recordType);
        }

        public override int GetHashCode()
        {
            // Folds the selector list onto the base hash as a sequence, so order matters here just
            // as it does in Equals.
            return base.GetHashCode().GetNextSequenceHash(this.m_selectorList);
        }
        #endregion
    }
}
#pragma warning restore 1591
