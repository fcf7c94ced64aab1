/*
 * Holds one parameter's name and units text, both starting empty and never null. The setters
 * reject null, check for freezing and store the TrimEndNullWhite result. CloneUnfrozen returns a
 * fresh unfrozen copy, and Equals and GetHashCode both use the same two strings.
 */
#pragma warning disable 1591
namespace LORLEVEX.Model.DPI.Parameters
{
    using LORLEVEX.Utilities;

    /// <summary>
    ///     This object holds all the language information for a specific verbose given parameter number.
    /// </summary>
    public class ParameterLanguageItemData : FreezableBase
    {
        #region Private Fields

        private string m_name = string.Empty;
        private string m_units = string.Empty;

        #endregion Private Fields

        #region Public Properties

        public string Name
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_name; }

            set
            {
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_name = value.TrimEndNullWhite();
            }
        }

        public string Units
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_units; }

            set
            {
                Guard.ArgumentNotNull(value, "value");
                FailIfImmutable();
                m_units = value.TrimEndNullWhite();
            }
        }

        #endregion Public Properties

        #region Clone Methods

        public override IFreezable CloneUnfrozen()
        {
            // The values pass through the setters again, so the copy starts unfrozen and holds the
            // strings exactly as this item stored them.
            return
                new ParameterLanguageItemData
                {
                    Name = Name,
                    Units = Units
                };
        }

        #endregion Clone Methods

        #region Equals and GetHashCode Implementations

        public override bool Equals(object obj)
        {
            var other = obj as ParameterLanguageItemData;
            if (other.IsNull()) { return false; }

            // Uses ordinal, case-sensitive string ==, so names that differ only in letter case are
            // unequal.
            return
                Name == other.Name &&
                Units == other.Units;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                Name,
                Units);
        }
        #endregion
    }
}
#pragma warning restore 1591
