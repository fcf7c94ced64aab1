/*
 * Lets the rating-table language record take part in IUXML without storing anything. SaveData
 * writes nothing, LoadData returns an empty RatingTableLanguageData without reading, and SetData
 * passes the record to the target's LoadLanguage. MaxSupportedVersion is Math2.Version0.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System;
using System.Xml;

namespace LORLEVEX.Model.DPI.RatingTable
{
    public class RatingTableLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        #region IBaseIuxmlAdapter and IDefinitionCacheAdapter

        #region Public/External/Definition Methods

        #region IDefinitionCacheAdapter Members
        public RecordInfo CreateEmptyData()
        {
            return new RatingTableLanguageData();
        }

        /// <summary>
        /// target must be an IDpiRatingTableClass and databaseData a RatingTableLanguageData, or
        /// the casts throw.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiRatingTableClass)target).LoadLanguage((RatingTableLanguageData)databaseData);
        }
        #endregion
        #endregion


        #region IBaseIuxmlAdapter Members

        public Version MaxSupportedVersion
        {
            get { return Math2.Version0; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            return new RatingTableLanguageData();
        }

        #endregion

        #endregion
    }
}
