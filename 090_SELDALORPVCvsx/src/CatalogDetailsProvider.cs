/*
 * Parses the catalog XML held in a resource string and answers text lookups for devices from it.
 * The constructor loads the document into static fields, so every instance shares the most
 * recently loaded tree, and lookups need at least one constructed instance. Each per-device lookup
 * finds the device by its Id attribute, takes one named child, and returns the first Text child
 * whose LCID attribute matches the given culture, or an empty string. The keyword merge instead
 * scans all devices for the current culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using SELDALOR.PVC.Globalization;

namespace SELDALOR.PVC.vsx
{
    public class CatalogDetailsProvider
    {
        #region Fields

        /// <summary>
        /// Static, so each new instance reloads and overwrites the tree seen by all instances.
        /// </summary>
        private static XmlElement _xmlRoot;
        private static XmlNode _xNode;
        /// <summary>
        /// Used both to split stored keyword lists and to end each entry in the merged result.
        /// </summary>
        private const char Separator = ',';

        #endregion

        #region cstor

        public CatalogDetailsProvider()
        {
            LoadCatalogDetailsXml();
        }

        #endregion

        #region Public methods

        public string GetDeviceDescriptionById(string deviceId, CultureInfo cultureInfo)
        {
            var deviceNode = GetDevice(deviceId);
            if(deviceNode != null)
            {
                // The element indexer gives the first child element with that name, or null if
                // there is none.
                var description = deviceNode[ShellAndIFRes.PvcCatalogDescriptionText];
                if (description != null)
                {
                    // Selects Text children whose LCID attribute equals the culture's LCID, for
                    // example 1033; there is no fallback to another language.
                    var specificLanguageNodes = description.SelectNodes(string.Format("Text[@LCID='{0}']", cultureInfo.LCID));
                    if(specificLanguageNodes != null && specificLanguageNodes.Count > 0)
                    {
                        // InnerXml keeps any markup; tabs and line breaks are removed before
                        // trimming, which the detail and keyword lookups do not do.
                        return Regex.Replace(specificLanguageNodes[0].InnerXml, "\\t|\\n|\\r", string.Empty).Trim();
                    }
                }
            }
            return String.Empty;
        }

        public string GetDeviceAdditionalDescriptionById(string deviceId, CultureInfo cultureInfo)
        {

            var deviceNode = GetDevice(deviceId);
            if (deviceNode != null)
            {
                var description = deviceNode[ShellAndIFRes.PvcCatalogDetailText];
                if (description != null)
                {
                    var specificLanguageNodes = description.SelectNodes(string.Format("Text[@LCID='{0}']", cultureInfo.LCID));
                    if (specificLanguageNodes != null && specificLanguageNodes.Count > 0)
                    {
                        return specificLanguageNodes[0].InnerXml;
                    }
                }
            }
            return String.Empty;
        }

        public string GetDeviceKeywordById(string deviceId, CultureInfo cultureInfo)
        {
            var deviceNode = GetDevice(deviceId);
            if (deviceNode != null)
            {
                var description = deviceNode[ShellAndIFRes.PvcCatalogKeywordText];
                if (description != null)
                {
                    var specificLanguageNodes = description.SelectNodes(string.Format("Text[@LCID='{0}']", cultureInfo.LCID));
                    if (specificLanguageNodes != null && specificLanguageNodes.Count > 0)
                    {
                        return specificLanguageNodes[0].InnerXml;
                    }
                }
            }
            return String.Empty;
        }

        public string GetAllKeywordsAndMerge()
        {
            var keyword = string.Empty;
            // Uses the current culture rather than a parameter, and the leading "//" searches the
            // whole document, not only the devices node.
            var keywordNodes = _xmlRoot.SelectNodes(string.Format("//Device/Keyword/Text[@LCID='{0}']",CultureInfo.CurrentCulture.LCID));
            if (keywordNodes != null && keywordNodes.Count > 0)
            {
                foreach (XmlNode keywordNode in keywordNodes)
                {
                    var keywords = keywordNode.InnerXml.Split(Separator);
                    foreach (var onekeyword in keywords)
                    {
                        // This is a substring test on the accumulated text: with "pumps, pump",
                        // "pump" is skipped because "pumps," already contains it. Empty entries
                        // are skipped too, and the result ends with a trailing separator.
                        if (!keyword.Contains(onekeyword.Trim()))
                            keyword = keyword + onekeyword.Trim() + Separator;
                    }
                }
            }
            return keyword;
        }

        #endregion

        #region Private methods

        private void LoadCatalogDetailsXml()
        {
            var xmlDoc = new XmlDocument {PreserveWhitespace = false};
            // LoadXml throws XmlException if the resource is not well-formed XML.
            xmlDoc.LoadXml(ShellAndIFRes.Catalog);
            _xmlRoot = xmlDoc.DocumentElement;
            if (_xmlRoot != null) _xNode = _xmlRoot.SelectSingleNode(ShellAndIFRes.PvcCatalogDevicesText);
        }

        private XmlNodeList GetAllDevices()
        {
            // A missing devices node makes every per-device lookup return an empty string.
            if (_xNode == null)
            {
                return null;
            }
            return _xNode.SelectNodes(ShellAndIFRes.PvcCatalogDeviceText);
        }

        private XmlNode GetDevice(string deviceId)
        {
            var deviceNodes = GetAllDevices();

            if (deviceNodes == null)
            {
                return null;
            }
            // The Id comparison is case-sensitive and ordinal; the first matching device wins, and
            // null is returned if none matches.
            return deviceNodes.Cast<XmlNode>().FirstOrDefault(deviceNode => deviceNode.Attributes != null && deviceNode.Attributes["Id"].Value.Equals(deviceId));
        }

        #endregion
    }
}
