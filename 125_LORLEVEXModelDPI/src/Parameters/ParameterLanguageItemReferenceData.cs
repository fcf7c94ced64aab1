/*
 * A language item that adds a ZeroText string to the name and units of its base. The setter
 * rejects null, refuses changes once frozen, and stores the TrimEndNullWhite result. Equality
 * needs the same ZeroText plus base equality, and the hash combines both.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParameterLanguageItemReferenceData : ParameterLanguageItemData
    {
        /// <summary>
        /// Starts as an empty string, so ZeroText is never null.
        /// </summary>
        private string m_zeroText = string.Empty;
        public string ZeroText
        {
            get { return m_zeroText; }
            set
            {
                Guard.ArgumentNotNull(value, nameof(value));
                FailIfImmutable();
                m_zeroText = value.TrimEndNullWhite();
            }
        }

        public ParameterLanguageItemReferenceData()
        { }

        /// <summary>
        /// Copies only Name and Units from the given item; ZeroText stays empty.
        /// </summary>
        public ParameterLanguageItemReferenceData(ParameterLanguageItemData itemDef)
        {
            Name = itemDef.Name;
            Units = itemDef.Units;
        }

        public override IFreezable CloneUnfrozen()
        {
            // The initializer runs the setters on an unfrozen object, so the copied values pass
            // through the same checks.
            return new ParameterLanguageItemReferenceData()
            {
                Name = Name,
                Units = Units,
                ZeroText = ZeroText
            };
        }

        public override bool Equals(object obj)
        {
            ParameterLanguageItemReferenceData other = obj as ParameterLanguageItemReferenceData;
            if (other.IsNull())
                return false;

            // Compared with ordinal string equality, so case differences count.
            if (ZeroText != other.ZeroText)
                return false;

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The base hash is extended with ZeroText to match the equality test.
            return IntHashAlgorithm
                .GetNextHashCode(base.GetHashCode(), ZeroText);
        }
    }
}
