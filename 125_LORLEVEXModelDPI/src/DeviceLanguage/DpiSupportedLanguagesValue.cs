/*
 * Holds the read-only list of languages a drive supports, and shows it as one localized string.
 * Initialize copies the given sequence and sets the current data from Default, which is rebuilt
 * from that list on each read. The value is string-only, so Minimum and Maximum are both empty
 * lists and trend conversion always fails.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using U = LORLEVEX.Model.DPI.Properties.Resources;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    internal class DpiSupportedLanguagesValue
        : BasicChangingData<ReadOnlyCollection<StdDriveLanguage>, IDpiDeviceLanguageClass>,
          IDpiSupportedLanguagesValue
    {
        public ReadOnlyCollection<StdDriveLanguage> Languages 
        { get; private set; }

        public DpiSupportedLanguagesValue(IDpiDeviceLanguageClass owner)
            : base(owner, "SupportedLanguages")
        {
        }

        
        /// <summary>
        /// Because the sequence is copied into a new list, later changes to the caller's collection
        /// do not reach Languages.
        /// </summary>
        public void Initialize(IEnumerable<StdDriveLanguage> languages)
        {
            Languages = new ReadOnlyCollection<StdDriveLanguage>( new List<StdDriveLanguage>(languages) );
            // The timestamp is set to DateTime.MinValue so the initial list is marked as having no
            // real read time.
            Data = Default.ChangeTime(System.DateTime.MinValue);
        }


        /// <summary>
        /// Joins the local name of each language with the current UI culture's list separator. An
        /// empty list gives an empty string.
        /// </summary>
        public override Datum<ReadOnlyCollection<StdDriveLanguage>> GetData(ReadOnlyCollection<StdDriveLanguage> value, System.DateTime utcTimeStamp)
        {
            var s = string.Join(
                CultureInfo.CurrentUICulture.TextInfo.ListSeparator, 
                from item in value select item.ToLocalString());
                    
            return new Datum<ReadOnlyCollection<StdDriveLanguage>>(value, s, utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return U.SupportedLangsDescription;
            }
        }

        /// <summary>
        /// A new Datum is built from Languages on every read, so Default depends on Initialize
        /// having run.
        /// </summary>
        public override Datum<ReadOnlyCollection<StdDriveLanguage>> Default
        {
            get { return GetData(Languages, System.DateTime.MinValue); }
        }

        #region IDpiSupportedLanguagesValue Members

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.StringOnly; }
        }

        public Datum Minimum
        {
            get { return GetData(new ReadOnlyCollection<StdDriveLanguage>(new List<StdDriveLanguage>()), System.DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(new ReadOnlyCollection<StdDriveLanguage>(new List<StdDriveLanguage>()), System.DateTime.MinValue); }
        }

        /// <summary>
        /// Always sets data to null and returns a failure naming this value's description, because
        /// a list of languages has no numeric trend form.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, System.DateTime utcTimeStamp, out Datum data)
        {
            data = null;
            return new Result(
                "try get data doesn't work for string data types.",
                U.UnableToGetData_Header,
                string.Format(CultureInfo.CurrentCulture, U.UnableToGetData_Message, Description));
        }

        #endregion
    }

    
}
