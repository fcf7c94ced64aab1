using LORLEVEX.Utilities;
using System.Xml;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// A utility class to convert an xml <see cref="XmlNode" /> into
    /// <see cref="TimeCatalogData" />.
    /// </summary>
    class TimeCatalogAdapter 
        : LORLEVEX.Model.Core.ICatalogAdapter
    {
        private const string s_DefaultTimeZoneID = "DefaultTimeZoneID";
        private const string s_TimeZoneMapXml = "TimeZoneMap";
        private const string s_TimeZoneEntryXml = "TimeZoneEntry";
        private const string s_TimeZoneWindowsIdXml = "TimeZoneWindowsId";
        private const string s_TimeZoneDpiIdXml = "TimeZoneDpiId";
        private const string s_ForceTimezoneDownloadOutsideConfigBlocks = "ForceTimezoneDownloadOutsideConfigBlocks";

        #region ICatalogAdapter Members

        /// <summary>
        /// Sets the catalog data for the instance.
        /// </summary>
        public void SetCatalogData(object catalogData, object target)
        {
            // Throws InvalidCastException if target is not a DpiTimeClass or catalogData is not a
            // TimeCatalogData.
            DpiTimeClass clock = (DpiTimeClass)target;
            clock.TimeZoneCatalog = (TimeCatalogData)catalogData;
        }

        /// <summary>
        /// Parses the catalog xml into a TimeCatalogData object
        /// </summary>
        public object GetCatalogData(XmlNode sourceData)
        {
            // Children with unknown names are ignored. If an element repeats, the last
            // DefaultTimeZoneID wins, and TimeZoneMap entries add to or overwrite earlier ones.
            TimeCatalogData catalogData = new TimeCatalogData();

            foreach (XmlNode xmlNode in sourceData.ChildNodes)
            {
                switch (xmlNode.Name)
                {
                    case s_DefaultTimeZoneID:
                        catalogData.DefaultActiveTimeZoneID = Math2.ParseIntegerUShort(xmlNode.InnerText);
                        break;

                    case s_TimeZoneMapXml:
                        ParseTimeZoneMap(xmlNode, catalogData);
                        break;
                    // Only the presence of this element matters. Its content is not read, so any
                    // value, even "false", turns the flag on.
                    case s_ForceTimezoneDownloadOutsideConfigBlocks:
                        catalogData.ForceTimezoneOutsideConfigBlocks = true;
                        break;
                }
            }

            return catalogData;
        }

        /// <summary>
        /// Parses the xml for the TimeZoneMap property and adds the data
        /// to the dictionary in the TimeCatalogData data object.
        /// </summary>
        private void ParseTimeZoneMap(XmlNode sourceData, TimeCatalogData catalogData)
        {
            foreach (XmlNode node in sourceData)
            {
                string name = node.Name;
                if (name == s_TimeZoneEntryXml)
                {
                    // A TimeZoneEntry without either attribute throws NullReferenceException.
                    // Failures in the ushort parse are up to Math2.ParseIntegerUShort.
                    string strKey = node.Attributes[s_TimeZoneWindowsIdXml].Value;
                    ushort usValue = Math2.ParseIntegerUShort(node.Attributes[s_TimeZoneDpiIdXml].Value);

                    // The indexer is used instead of Add, so a duplicate Windows id keeps the last
                    // DPI id rather than throwing.
                    catalogData.TimeZoneMap[strKey] = usValue;
                }
            }
        }
        #endregion
    }
}
