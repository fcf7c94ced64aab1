/*
 * Holds the catalog items of one level of a file, either the Information element or a SubPartLevel
 * element. The constructor turns each child node into a CatalogItem, skipping comments and the
 * structural tags, and the two AddAllItems overloads filter those items by node name into either a
 * dictionary or a list.
 */
using System.Collections.Generic;
using System.Xml;

namespace LORLEVEX.Utilities
{
    internal class ObjectCatalogLevelInfo
    {
        public ObjectCatalogLevelInfo(XmlNode containerNode, string catalogInstanceId)
        {
            foreach (XmlNode childItem in containerNode.ChildNodes)
            {
                if (childItem.NodeType != XmlNodeType.Comment &&
                    childItem.Name != ObjectCatalogFileInfo.m_StrXmlTag_Information &&
                    childItem.Name != ObjectCatalogFileInfo.m_StrXmlTag_ParserRev &&
                    childItem.Name != ObjectCatalogFileInfo.m_StrXmlTag_SubPartLevel)
                {
                    m_items.Add(new CatalogItem(childItem, catalogInstanceId));
                }
            }
        }

        public void AddAllItems(IList<ObjectCatalogIdPart> parts, string nodeName, Dictionary<string, CatalogItem> foundItems)
        {
            foreach (var item in m_items)
            {
                // string.Equals compares ordinally, so node names must match exactly, including
                // case.
                if (string.Equals(nodeName, item.NodeName))
                {
                    // An item replaces any earlier entry with the same ID, whether from this level
                    // or from a level added before.
                    foundItems[item.ID] = item;
                }
            }
        }

        public void AddAllItems(string nodeName, List<CatalogItem> foundItems)
        {
            foreach (var item in m_items)
            {
                if (string.Equals(nodeName, item.NodeName))
                {
                    // Every match is appended, so duplicate IDs are kept.
                    foundItems.Add(item);
                }
            }
        }

        List<CatalogItem> m_items = new List<CatalogItem>();
    }
}
