using System.Collections.Generic;
using System.Xml;
using UtilityViewModelBase;

namespace SdCardUtilityToolBase
{
    /// <summary>
    /// controller information xml parser.
    /// </summary>
    public static class CcwControllerInfoParser
    {
        /// <summary>
        ///  xmlDoc variable to hold the xml DOM
        /// </summary>
        private static XmlDocument controllerInfoXml;

        /// <summary>
        /// The xml controller info document.
        /// </summary>
        private static XmlDocument ControllerInfoXmlDocument
        {
            // Parsed once on first use and cached; not locked, so two threads racing here may each
            // parse the resource.
            get
            {
                if (controllerInfoXml != null)
                {
                    return controllerInfoXml;
                }

                controllerInfoXml = new XmlDocument();
                controllerInfoXml.LoadXml(SdCardUtilityToolBaseResx.CcwControllerInfo);
                return controllerInfoXml;
            }
        }
        
        /// <summary>
        /// Gets the controller NVS file path dictionary.
        /// </summary>
        /// <returns>Returns controller catalog and NVS file path dictionary</returns>
        public static Dictionary<string, string> GetControllerNvsFilePathDictionary()
        {
            var controllerCatalogNvsFilePathDictionary = new Dictionary<string, string>();
            // The XPath is relative to the document node, so it matches nothing unless the root
            // element is named Controllers.
            var nodes = ControllerInfoXmlDocument.SelectNodes(SdCardUtilityContants.ControllerTypePath);
            if (nodes == null)
            {
                return controllerCatalogNvsFilePathDictionary;
            }

            foreach (var node in nodes)
            {
                // always true because we select all nodes with the same Xpath.
                
                if (!(node is XmlNode xmlNode))
                {
                    continue;
                }
                    
                foreach (var node1 in xmlNode.ChildNodes)
                {
                    // always true because we select all the child nodes.
                    if (!(node1 is XmlNode childXmlNode) || childXmlNode.Attributes == null || childXmlNode.Attributes[SdCardUtilityContants.CatalogId] == null || childXmlNode.Attributes[SdCardUtilityContants.VendorId] == null || childXmlNode.Attributes[SdCardUtilityContants.ProductType] == null || childXmlNode.Attributes[SdCardUtilityContants.ProductCode] == null)
                    {
                        continue;
                    }

                    var catalog = childXmlNode.Attributes[SdCardUtilityContants.CatalogId].Value;
                    var vendorId = childXmlNode.Attributes[SdCardUtilityContants.VendorId].Value;
                    var productType = childXmlNode.Attributes[SdCardUtilityContants.ProductType].Value;
                    var productCode = childXmlNode.Attributes[SdCardUtilityContants.ProductCode].Value;
                    // Add throws on a duplicate CatalogID, so each catalog must appear once in the
                    // resource. The value is a relative folder, e.g. vendor "V", type
                    // "Controller", code "219" gives "V\Controller\219".
                    controllerCatalogNvsFilePathDictionary.Add(catalog, string.Format(SdCardUtilityContants.ChildNvsFilePathFormat, vendorId, productType, productCode));
                }
            }

            return controllerCatalogNvsFilePathDictionary;
        }
        /// <summary>
        /// Determines whether [is sd card supported] [the specified controller catalog identifier].
        /// </summary>
        /// <param name="controllerCatalogId">The controller catalog identifier.</param>
        /// <param name="revision">The revision.</param>
        /// <returns>
        ///   <c>true</c> if [is sd card supported] [the specified controller catalog identifier]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSdCardSupported(string controllerCatalogId, int revision)
        {
            if (string.IsNullOrWhiteSpace(controllerCatalogId))
            {
                return false;
            }

            var nodes = ControllerInfoXmlDocument.SelectNodes(SdCardUtilityContants.ControllerTypePath);
            if (nodes == null)
            {
                return false;
            }

            foreach (var node in nodes)
            {
                // always true because we select all nodes with the same Xpath.
                if (!(node is XmlNode xmlNode))
                {
                    continue;
                }

                foreach (var node1 in xmlNode.ChildNodes)
                {
                    // always true because we select all the child nodes.
                    if (!(node1 is XmlNode childXmlNode) || childXmlNode.Attributes == null || childXmlNode.Attributes[SdCardUtilityContants.MinCcwVersionSupportSdCard] == null || childXmlNode.Attributes[SdCardUtilityContants.CatalogId] == null || !controllerCatalogId.ToLower().Contains(childXmlNode.Attributes[SdCardUtilityContants.CatalogId].Value.ToLower()))
                    {
                        continue;
                    }

                    // Throws FormatException if the attribute is not an integer.
                    var minMajorVersion = int.Parse(childXmlNode.Attributes[SdCardUtilityContants.MinCcwVersionSupportSdCard].Value);
                    // Example: a minimum of 12 accepts revision 12 and above and rejects 11.
                    return revision >= minMajorVersion;
                }
            }
            
            // Unknown catalogs count as unsupported.
            return false;
        }
    }
}
