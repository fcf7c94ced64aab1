/*
 * Builds DpiExtensionsCatalogData from catalog XML and moves it onto and off an
 * IDsiDpiExtensionsClass target. GetCatalogData(XmlNode) scans the child elements. SetCatalogData
 * attaches the object it built, and GetCatalogData(object) returns it.
 */
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    class DpiExtensionsCatalogAdapter : ICatalogAdapter
    {
        public void SetCatalogData(object auxData, object target)
        {
            ((IDsiDpiExtensionsClass)target).CatalogData = (DpiExtensionsCatalogData)auxData;
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            DpiExtensionsCatalogData auxData = new DpiExtensionsCatalogData();

            foreach (XmlNode node in sourceData.ChildNodes)
            {
                // The IsSupported element only has to be present; its content is never read.
                // Elements that are absent leave the defaults of a new DpiExtensionsCatalogData.
                if (node.Name == "IsSupported")
                {
                    auxData.IsSupported = true;
                }
                else if (node.Name == "CmdStatSelect")
                {
                    // The CmdStatSelect element must carry a Parameter attribute; its text goes
                    // through Math2.ParseIntegerUShort.
                    auxData.CmdStatSelectParameter = Math2.ParseIntegerUShort(node.Attributes["Parameter"].Value);
                }
            }
            return auxData;
        }

        public object GetCatalogData(object target)
        {
            return ((IDsiDpiExtensionsClass)target).CatalogData;
        }
    }

}
