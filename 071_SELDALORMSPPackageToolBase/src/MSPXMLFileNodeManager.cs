using System;
using System.Xml;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Manager the xml node on file.
    /// </summary>
    public class MSPXMLFileNodeManager : IMSPXMLFileNodeManager
    {
        /// <summary>
        /// Get child XmlNode object from other XmlNode
        /// </summary>
        /// <param name="ParentNode"> The node will be find</param>
        /// <param name="nodeName"> The name of node which will be find</param>
        /// <returns></returns>
        public XmlNode GetChildNodeByName(XmlNode ParentNode,string nodeName)
        {
            if (string.IsNullOrWhiteSpace(nodeName) || ParentNode == null)
            {
                throw new MSPPackageException("Get child node failed.");
            }

            if (ParentNode.HasChildNodes)
            {
                foreach (XmlNode subNode in ParentNode.ChildNodes)
                {
                    if (string.Equals(subNode.Name, nodeName, StringComparison.OrdinalIgnoreCase))
                    {
                        return subNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get the value of placed in the child node.
        /// </summary>
        /// <param name="ParentNode"> The parent node</param>
        /// <param name="childCaption"> The designated node title</param>
        /// <returns></returns>
        public string GetChildValueByName(XmlNode ParentNode, string childCaption)
        {
            if (string.IsNullOrWhiteSpace(childCaption) || ParentNode == null)
            {
                throw new MSPPackageException("Get child value failed.");
            }

            if (ParentNode.HasChildNodes)
            {
                foreach (XmlNode subNode in ParentNode.ChildNodes)

                {
                    if (string.Equals(subNode.Name, childCaption, StringComparison.OrdinalIgnoreCase))
                    {
                        return subNode.InnerText;                            
                    }
                }
            }                        
            return string.Empty;                        
        }

        /// <summary>
        /// Get designated attribute value
        /// </summary>
        /// <param name="node"> Designated node</param>
        /// <param name="attrCaption"> The designated attribute</param>
        /// <returns></returns>
        public string GetAttributeValue(XmlNode node, string attrCaption)
        {
            if (string.IsNullOrWhiteSpace(attrCaption) || node == null)
            {
                throw new MSPPackageException("Get attribute value failed.");
            }

            if (node.Attributes != null && node.Attributes.GetNamedItem(attrCaption) != null)
            {
                return node.Attributes.GetNamedItem(attrCaption).Value;
            }

            return string.Empty;
        }

        public XmlNodeList GetNodeListByNodeName(XmlNode parentNode, string nodeName)
        {
            // The parent must be an XmlElement, or the cast throws. All descendants are searched,
            // not only direct children, and an empty result throws.
            XmlNodeList nodeCollection = ((XmlElement)parentNode).GetElementsByTagName(nodeName);
            if (nodeCollection.Count==0)
            {
                throw new MSPPackageException("Can't get node list.");
            }
            return nodeCollection;
        }       
    }
}
