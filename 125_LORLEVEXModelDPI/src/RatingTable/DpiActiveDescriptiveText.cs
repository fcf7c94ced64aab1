/*
 * Holds the descriptive text of the active rating as a string-valued changing datum owned by the
 * rating table module. The owner seeds a preferred default through Initialize during its setup,
 * points this item's read source at the rating-management reader, and later writes new text
 * whenever the selected rating option or the device language changes. Only text is carried, so the
 * trend members report a string-only usage, fixed empty bounds and a conversion that always fails.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
    /// <summary>Describes local active descriptive text.</summary>
    internal class DpiActiveDescriptiveText : BasicChangingData<string, IDpiRatingTableClass>, IDpiActiveDescriptiveText
    {
        #region Public Constants
        /// <summary>Serialization Path Name.</summary>
        public const string PathName = "ActiveDescriptiveText";
        #endregion

        public DpiActiveDescriptiveText(DpiRatingTableClass owner) : base(owner, PathName) { }

        #region Public Methods
        #region IChangingData<T> Implementations
        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            // The text is supplied for both of the first two Datum arguments and the timestamp is
            // kept as given; the owner passes DateTime.MinValue for seeded defaults and the rating
            // management timestamp for live updates.
            return new Datum<string>(value, value, utcTimeStamp);
        }
        #endregion
        #endregion

        #region Public Properties
        #region IChangingData<T> Implementations
        /// <summary>Describes the <see cref="IChangingData{T}">changing data</see>.</summary>
        /// <value>Description.</value>
        public override string Description
        {
            get { return Resources.Desc_ActiveRatingDesc; }
        }
        #endregion
        #region IDpiActiveDescriptiveText Implementations
        /// <summary>Gets default descriptive text data.</summary>
        /// <value>Default descriptive text.</value>
        public override Datum<string> Default
        {
            get
            {
                // Lazily builds an empty-text default stamped DateTime.MinValue when Initialize
                // was never called or was given null; once built it is cached in m_default and
                // reused on later reads.
                if (m_default.IsNull())
                    m_default = GetData(String.Empty, DateTime.MinValue);
                return m_default;
            }
        }
        #endregion
        #region ITrendData Implementation
        /// <summary><see cref="ITrendData">Trend Profile</see></summary>
        /// <value>Single data.</value>
        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.StringOnly; }
        }
        /// <summary><see cref="ITrendData">Trend Profile</see></summary>
        /// <value>Single data.</value>
        public Datum Minimum
        {
            // Text has no range, so both bounds are a fresh empty-text datum built on every call.
            get { return GetData(String.Empty, DateTime.MinValue); }
        }
        /// <summary><see cref="ITrendData">Trend Profile</see></summary>
        /// <value>Single data.</value>
        public Datum Maximum
        {
            get { return GetData(String.Empty, DateTime.MinValue); }
        }
        /// <summary><see cref="ITrendData">Trend Profile</see></summary>
        /// <param name="trendValue">Trend value.</param>
        /// <param name="utcTimeStamp">Data in UTC.</param>
        /// <param name="data">Resulting data.</param>
        /// <returns>True is successful, else false.</returns>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Trend values cannot be turned into text, so data is always null and the Result
            // carries the localized failure header and a message formatted with this item's
            // Description.
            data = null;
            return new Result("try get data doesn't work for string data types.", Resources.UnableToGetData_Header,
                (String.Format(CultureInfo.CurrentCulture, Resources.UnableToGetData_Message, Description)));
        }
        #endregion
        #endregion

        #region Private Fields
        /// <summary>Default Value.</summary>
        Datum<string> m_default;
        #endregion

        #region Internal Methods
        /// <summary>Initialize this instance.</summary>
        /// <param name="preferredDefault">Preferred default.</param>
        internal void Initialize(Datum<string> preferredDefault)
        {
            // Replaces any cached default; the rating table supplies the first rating option's
            // descriptive text for the device language, and passing null makes the Default getter
            // fall back to empty text.
            m_default = preferredDefault;
        }
        #endregion
    }
}
