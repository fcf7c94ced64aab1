/*
 * Exposes the custom text of one process display item as a string datum that reports changes
 * through the owner's manager. A value is wrapped with the same text as both its value and its
 * display string. The default comes from the text in the owner's full-info default. For trending
 * it reports string-only usage with empty-string bounds and refuses to build a datum from a trend
 * variant.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    internal class DpiCustomTextString : BasicChangingData<string, IDpiProcessDisplayClass>, ICustomTextString
    {
        private IDpiProcessDisplayItem m_owner;
        public DpiCustomTextString(IDpiProcessDisplayItem owner, string path)
            : base(owner.Manager, path)
        {
            m_owner = owner;
        }

        public IDpiProcessDisplayItem Owner
        {
            get { return m_owner; }
        }

        #region Implemented Methods
        /// <summary>
        /// The raw string serves as both the stored value and its display text; no formatting or
        /// trimming is applied.
        /// </summary>
        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            return new Datum<string>(value, value, utcTimeStamp);
        }
        #endregion Implemented Methods

        #region Inherited Methods
        public override string Description
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_ProcessDispXCustomText, Owner.Instance);
            }
        }
        public override Datum<string> Default
        {
            // Uses DateTime.MinValue as the timestamp, the same as Minimum and Maximum below.
            get { return GetData(Owner.FullAllInfo.Default.Value.CustomTextString, DateTime.MinValue); }
        }
        #endregion Inherited Methods

        #region ITrendData Implemented Methods/Properties
        public DatumVariantType DataUsage { get { return DatumVariantType.StringOnly; } }

        /// <summary>
        /// A string has no numeric range, so both bounds are an empty-string datum.
        /// </summary>
        public Datum Minimum { get { return GetData(string.Empty, DateTime.MinValue); } }

        public Datum Maximum { get { return GetData(string.Empty, DateTime.MinValue); } }

        /// <summary>
        /// Always fails and leaves data null, because a trend variant cannot be turned back into
        /// this string.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = null;
            return new Result("try get data doesn't work for string data types.", Properties.Resources.UnableToGetData_Header, string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToGetData_Message, this.Description));
        }
        #endregion ITrendData Implemented Methods/Properties        
    }
}
