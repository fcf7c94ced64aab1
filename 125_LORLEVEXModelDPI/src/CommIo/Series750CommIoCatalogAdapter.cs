/*
 * Builds Series 750 communication I/O catalog data from XML and reads it back from a
 * Series750CommIoClass. Each datalink element gives a starting parameter ID and a count, which are
 * expanded into consecutive IDs for the to-device or to-network list. The data is frozen after
 * parsing, so both lists are complete before the data is returned.
 */
using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class Series750CommIoCatalogAdapter : ICatalogAdapter
    {
        private const string s_DeviceDatalinks = "DeviceDatalinks";
        private const string s_NetworkDatalinks = "NetworkDatalinks";
        private const string s_ParameterIDAttribute = "ParameterID";
        private const string s_NumberOfDataLinksAttribute = "NumberOfDatalinks";

        #region ICatalogAdapter Members

        public void SetCatalogData(object catalogData, object target)
        {
            Series750CommIoClass container = (Series750CommIoClass)target;
            container.CatalogData = (Series750CommIoCatalogData)catalogData;
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            Series750CommIoCatalogData catalogData = new Series750CommIoCatalogData();

            // Repeated elements append to the same list, and elements with unrecognised names are
            // skipped.
            foreach (XmlNode childNode in sourceData.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case s_DeviceDatalinks :
                        catalogData.ToDeviceDatalinks.AddRange(ParseDatalinks(childNode));
                        break;
                    case s_NetworkDatalinks :
                        catalogData.ToNetworkDatalinks.AddRange(ParseDatalinks(childNode));
                        break;
                }
            }

            catalogData.Freeze();
            return catalogData;
        }

        /// <summary>
        /// An example: ParameterID 100 with NumberOfDatalinks 4 yields 100, 101, 102, 103, and a
        /// count of 0 yields an empty list. A missing attribute makes the indexer return null, and
        /// reading its Value then throws NullReferenceException.
        /// </summary>
        private IList<ushort> ParseDatalinks(XmlNode source)
        {
            IList<ushort> datalinks = new List<ushort>();
            ushort startID = Math2.ParseIntegerUShort(
                source.Attributes[s_ParameterIDAttribute].Value);
            ushort count = Math2.ParseIntegerUShort(
                source.Attributes[s_NumberOfDataLinksAttribute].Value);

            for (ushort id = 0; id < count; ++id)
            {
                // The sum is cast to ushort, so IDs past 65535 wrap around: for instance, a start
                // of 65535 with a count of 2 gives 65535 and then 0.
                datalinks.Add((ushort)(startID + id));
            }
            
            return datalinks;
        }

        public object GetCatalogData(object target)
        {
            Series750CommIoClass container = (Series750CommIoClass)target;
            return container.CatalogData;
        }

        #endregion
    }
}
