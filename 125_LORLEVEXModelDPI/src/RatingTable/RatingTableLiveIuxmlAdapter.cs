/*
 * Writes and reads the rating code and rating options of a rating-table record as hexadecimal XML
 * elements. SaveData and LoadData use the same element names, so a saved record loads back into
 * the same two fields.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.Iuxml;
    using LORLEVEX.Utilities;
    using System;
    using System.Xml;

    public class RatingTableLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        private const string s_XmlRatingCode = "RatingCode";
        private const string s_XmlRatingOptions = "RatingOptions";

        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            RatingTableLiveData nDbData = (RatingTableLiveData)databaseData;

            // A null value is left out entirely rather than written as an empty element.
            if (nDbData.RatingCode.IsNotNull()) writer.WriteElementString(s_XmlRatingCode, Math2.ToHexString(nDbData.RatingCode.Value));
            if (nDbData.RatingOptions.IsNotNull()) writer.WriteElementString(s_XmlRatingOptions, Math2.ToHexString(nDbData.RatingOptions.Value));
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            RatingTableLiveData ret = new RatingTableLiveData();

            // Children with other names are ignored, and only these two fields are restored; the
            // rest of the new record keeps its defaults.
            foreach (string _ in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlRatingCode: ret.RatingCode = Math2.ParseHexUInt(reader.ReadElementContentAsString()); break;
                    case s_XmlRatingOptions: ret.RatingOptions = Math2.ParseHexByte(reader.ReadElementContentAsString()); break;
                }
            }

            return ret;
        }
    }
}
