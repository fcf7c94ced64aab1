/*
 * Builds catalog data for a DPI config class from an XML node and stores it on or fetches it from
 * the target, which must be an IDpiConfigClass. NoCopyCats is set when any child element has that
 * name.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using System.Xml;

namespace LORLEVEX.Model.DPI.Config
{
    class ConfigCatalogDataAdapter : ICatalogAdapter
    {
        public void SetCatalogData(Object auxData, Object target)
        {
            ((IDpiConfigClass)target).CatalogData = (ConfigCatalogData)auxData;
        }

        public Object GetCatalogData(XmlNode sourceData)
        {
            ConfigCatalogData catalogData = new ConfigCatalogData();
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                String type = node.Name;
                // Only the element name is compared. Content and attributes are ignored, and other
                // child names are skipped.
                if (type == "NoCopyCats")
                    catalogData.NoCopyCats = true;
            }
            return catalogData;
        }

        public Object GetCatalogData(Object target)
        {
            return ((IDpiConfigClass)target).CatalogData;
        }
    }
}
