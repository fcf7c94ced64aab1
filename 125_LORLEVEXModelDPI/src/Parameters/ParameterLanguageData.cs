/*
 * Holds a device type's language data: a DisabledText string and a ushort-keyed map of
 * per-parameter name and units items. Items are added through the get-only Parameters property
 * while the record is unfrozen. Freezing freezes every item, replaces the dictionary with its
 * AsReadOnly result and then runs the base freeze. Cloning copies each item unfrozen.
 */
#pragma warning disable 1591
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    ///     This holds all the language information for a specific device type.
    /// </summary>
    public class ParameterLanguageData : RecordInfo
    {
        #region Private Fields

        private string m_disabledText = string.Empty;
        private IDictionary<ushort, ParameterLanguageItemData> m_parameters = new Dictionary<ushort, ParameterLanguageItemData>();

        #endregion Private Fields

        #region Public Properties

        public string DisabledText
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_disabledText; }

            set
            {
                // Null is rejected before the freeze check. The stored text is the
                // TrimEndNullWhite result, so reading DisabledText back may not return exactly
                // what was assigned.
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_disabledText = value.TrimEndNullWhite();
            }
        }

        public IDictionary<ushort, ParameterLanguageItemData> Parameters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_parameters; }
        }

        #endregion Public Properties

        #region Protected Methods

        protected override void OnFrozen()
        {
            foreach (var param in m_parameters.Values)
            {
                param.Freeze();
            }

            m_parameters = m_parameters.AsReadOnly();

            base.OnFrozen();
        }
        #endregion Protected Methods

        #region Clone Methods

        protected override RecordInfo CloneUnfrozenOverride()
        {
            var theCopy =
                new ParameterLanguageData
                {
                    DisabledText = DisabledText
                };

            foreach (var pair in Parameters)
            {
                // Each item is cloned unfrozen, so the copy can be edited even while this record
                // stays frozen.
                theCopy.Parameters.Add(pair.Key, pair.Value.CloneUnfrozen() as ParameterLanguageItemData);
            }

            return theCopy;
        }
        #endregion Clone Methods

        #region Equals and GetHashCode Implementations

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var other = obj as ParameterLanguageData;
            if (other.IsNull()) { return false; }

            // DisabledText is compared with ordinal string ==, and Parameters pair by pair in
            // enumeration order.
            return
                this.DisabledText == other.DisabledText &&
                this.Parameters.SequenceEqual(other.Parameters);
        }

        public override int GetHashCode()
        {
            // Starts at 0, folds in each key and item in enumeration order, then the text.
            int hash = 0;
            foreach (var pair in this.Parameters)
            {
                hash = IntHashAlgorithm.GetNextHashCode(hash, pair.Key);
                hash = IntHashAlgorithm.GetNextHashCode(hash, pair.Value);
            }

            hash = IntHashAlgorithm.GetNextHashCode(hash, this.DisabledText);
            return hash;
        }

        #endregion
    }
}
#pragma warning restore 1591
