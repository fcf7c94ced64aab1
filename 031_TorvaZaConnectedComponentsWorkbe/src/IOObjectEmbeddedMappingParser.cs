/*
 * Finds the embedded I/O data element name for a controller type code. The code is looked up in an
 * XML resource that is parsed on first use, passed to MergeManager.MergeEmbeddedInfo, and then
 * cached. Lookup failures of any kind give an empty string.
 */
using System;
using System.Globalization;
using System.Xml;
using SELDALOR.ControlInfoCollector;
using Resource = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.Properties.Resource;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public class IOObjectEmbeddedMappingParser
    {
        #region Private Constant Values

        private const string EmbeddedIODataElementNameAttribute = "Name";

        #endregion Private Constant Values

        #region Private Variables

        /// <summary>
        /// Contains a mapping file
        /// </summary>
        private static XmlDocument mappingXmlDoc;

        #endregion Private Variables

        #region Properties

        /// <summary>
        /// The cache is set only after both the parse and the merge succeed. A failure returns null
        /// without caching, so the next access tries again.
        /// </summary>
        private static XmlDocument MappingXmlDoc
        {
            get
            {
                if (null != mappingXmlDoc)
                {
                    return mappingXmlDoc;
                }

                try
                {
                    string mappingXml = Resource.IOObjectEmbeddedMapping;

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(mappingXml);

                    // get data from db and merge with embedded data
                    MergeManager.MergeEmbeddedInfo(doc);

                    mappingXmlDoc = doc;
                    return mappingXmlDoc;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// If MappingXmlDoc is null, SelectSingleNode throws NullReferenceException, which the
        /// catch below turns into an empty string.
        /// </summary>
        public static string
            GetEmbeddedIODataElementName(uint controllerTypeCode)
        {
            try
            {
                // The type code is formatted in invariant decimal, so the TypeCode attribute must
                // hold that plain number.
                XmlNode xmlNode = MappingXmlDoc.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "Controllers/Controller[@TypeCode='{0}']", controllerTypeCode));

                if (null == xmlNode || xmlNode.ChildNodes.Count == 0)
                {
                    return string.Empty;
                }

                // Only the first child node is read. If it is a comment or lacks a Name attribute,
                // the result is an empty string even when a later child has a Name.
                XmlNode node = xmlNode.ChildNodes[0];
                if (null == node.Attributes || null == node.Attributes[IOObjectEmbeddedMappingParser.EmbeddedIODataElementNameAttribute])
                {
                    return string.Empty;
                }

                var ioObjectEmbeddedMappingParserIOObjectEmbeddedMappingAttributeNode = node.Attributes[EmbeddedIODataElementNameAttribute];
                return ioObjectEmbeddedMappingParserIOObjectEmbeddedMappingAttributeNode == null ? string.Empty : ioObjectEmbeddedMappingParserIOObjectEmbeddedMappingAttributeNode.Value;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion Public Methods
    }
}
