using System.Xml;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Manager the xml node on file.
    /// </summary>
    public interface IMSPXMLFileNodeManager
    {
        /// <summary>
        /// Get child XmlNode object from other XmlNode
        /// </summary>
        /// <param name="ParentNode"> The node will be find</param>
        /// <param name="nodeName"> The name of node which will be find</param>
        /// <returns></returns>
        XmlNode GetChildNodeByName(XmlNode ParentNode, string nodeName);

        /// <summary>
        /// Get the value of placed in the node.
        /// </summary>
        /// <param name="ParentNode"> The parent node</param>
        /// <param name="childCaption"> The designated node title</param>
        /// <returns></returns>
        string GetChildValueByName(XmlNode ParentNode, string childCaption);

        /// <summary>
        /// Get designated attribute value
        /// </summary>
        /// <param name="node"> Designated node</param>
        /// <param name="attrCaption"> The designated attribute</param>
        /// <returns></returns>
        string GetAttributeValue(XmlNode node, string attrCaption);

        /// <summary>
        /// Throws when nothing matches, and searches all descendants.
        /// </summary>
        XmlNodeList GetNodeListByNodeName(XmlNode parentNode, string nodeName);
    }
}
