/*
 * Represents one XML element as its name, its parent's name, a child list and an attribute set.
 * The list and the set are created lazily, so readers and writers use them without null checks.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZalveLia.Workbench.XmlUtilities
{
    [Obsolete("Use XElement or XmlDocument from teh .net framework instead")]
    public class XmlNodeProvider
    {
        public XmlNodeProvider(String parentNodeName, String newNodeName)
        {
            ParentNodeName = parentNodeName;
            NodeName = newNodeName;
        }

        public IList<XmlNodeProvider> XmlChildNodeList
        {
            get
            {
                if (null == xmlChildNodeList)
                {
                    xmlChildNodeList = new List<XmlNodeProvider>();
                }
                return xmlChildNodeList;
            }
        }

        public XmlAttributeNodeProvider Attributes
        {
            get
            {
                if (null == attributes)
                {
                    // The attribute set copies NodeName on first access, and renaming the node
                    // later does not update it.
                    attributes = new XmlAttributeNodeProvider(NodeName); 
                }
                return attributes;
            }
        }

        public String ParentNodeName { get; set; }
        public String NodeName { get; set; }
        
        public override String ToString()
        {
            // Prints the parent name, then the node name, separated by a space.
            return String.Format("{0} {1}", ParentNodeName, NodeName);
        }

        IList<XmlNodeProvider> xmlChildNodeList;
        XmlAttributeNodeProvider attributes;
    }
}
