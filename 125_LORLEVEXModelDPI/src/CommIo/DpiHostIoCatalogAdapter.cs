/*
 * Reads DPI host I/O catalog settings from XML and stores them on a DpiHostIoClass, or reads them
 * back from one. Each recognised child element is parsed as an unsigned 16-bit integer into the
 * matching field of the catalog data.
 */
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class DpiHostIoCatalogAdapter : ICatalogAdapter
    {
        private const string s_DatalinkToDrive = "DatalinkToDrive";
        private const string s_DatalinkToNet = "DatalinkToNet";
        private const string s_ByteSizeofDatalinks = "ByteSizeofDatalinks";

        #region ICatalogAdapter Members

        /// <summary>
        /// Both arguments are cast directly, so an object of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        public void SetCatalogData(object catalogData, object target)
        {
            DpiHostIoClass container = (DpiHostIoClass)target;
            container.CatalogData = (DpiHostIoCatalogData)catalogData;
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            DpiHostIoCatalogData catalogData = new DpiHostIoCatalogData();

            // Elements with other names are ignored, and a missing element leaves its field at the
            // DpiHostIoCatalogData default. When a name repeats, the last occurrence wins.
            foreach (XmlNode childNode in sourceData.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case s_DatalinkToDrive:
                        catalogData.FirstToDeviceDatalink = Math2.ParseIntegerUShort(childNode.InnerText);
                        break;
                    case s_DatalinkToNet:
                        catalogData.FirstToNetworkDatalink = Math2.ParseIntegerUShort(childNode.InnerText);
                        break;
                    case s_ByteSizeofDatalinks:
                        catalogData.ByteSizeofDatalinks = Math2.ParseIntegerUShort(childNode.InnerText);
                        break;
                }
            }

            return catalogData;
        }

        public object GetCatalogData(object target)
        {
            DpiHostIoClass container = (DpiHostIoClass)target;
            return container.CatalogData;
        }

        #endregion
    }
}
