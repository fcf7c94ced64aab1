/*
 * Serves the active catalog number as string-only changing data. GetData turns each value into a
 * Datum, and the default is built lazily unless Initialize supplies one. Numeric access through
 * TryGetData always fails.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   class DpiActiveCatalogNumberText : BasicChangingData<string, IDpiRatingTableClass>, IDpiActiveCatalogNumberText
   {
      public const String PathName = "ActiveCatalogNumberText";

      private Datum<string> m_default;

      public DpiActiveCatalogNumberText(DpiRatingTableClass owner)
         : base(owner, PathName)
      {
      }

      public override Datum<string> GetData(string value, DateTime utcTimeStamp)
      {
         return new Datum<String>(value, value, utcTimeStamp);
      }

      public override String Description
      {
         get
         {
            return Resources.Desc_ActiveCatalogNumberText;
         }
      }

      public override Datum<string> Default
      {
         get
         {
            // The default stays unset until first read, when an empty string stamped with
            // DateTime.MinValue is built. Initialize can replace it at any time, including with
            // null, which makes the next read rebuild the empty default.
            if (m_default.IsNull())
            {
               m_default = GetData(string.Empty, DateTime.MinValue);
            }

            return m_default;
         }
      }

      public DatumVariantType DataUsage
      {
         get
         {
            return DatumVariantType.StringOnly;
         }
      }

      public Datum Minimum
      {
         get
         {
            // String data has no range, so Minimum and Maximum each build a fresh empty datum on
            // every read.
            return GetData(string.Empty, DateTime.MinValue);
         }
      }

      public Datum Maximum
      {
         get
         {
            return GetData(string.Empty, DateTime.MinValue);
         }
      }

      public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
      {
         data = null;
         return new Result("try get data doesn't work for string data types.", Resources.UnableToGetData_Header,
             String.Format(CultureInfo.CurrentCulture,
                 Resources.UnableToGetData_Message, Description));
      }

      internal void Initialize(Datum<String> preferredDefault)
      {
         m_default = preferredDefault;
      }
   }
}
