/*
 * Holds one node's attributes as name-to-value strings, along with a NodeName label that ToString
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZalveLia.Workbench.XmlUtilities
{
    [Obsolete("Use XElement or XmlDocument from teh .net framework instead")]
    public class XmlAttributeNodeProvider
    {
        public XmlAttributeNodeProvider(String newNodeName)
        {
            NodeName = newNodeName;
        }

        public IDictionary<String, String> XmlAttributeColl
        {
            get
            {
                // Created on first access, so callers can Add without a null check. The default
                // comparer makes keys case-sensitive, so Value and value are distinct.
                if (null == xmlAttributeColl)
                {
                    xmlAttributeColl = new Dictionary<String, String>();   
                }
                return xmlAttributeColl;
            }
        }

        public Boolean HasAttributes
        {
            get
            {
                // Reads the field rather than the property, so asking this does not allocate an
                // empty dictionary.
                if (null == xmlAttributeColl)
                {
                    return false;   
                }
                
                if (xmlAttributeColl.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        public String NodeName { get; set; }

        public override String ToString()
        {
            return String.Format("{0}", NodeName);
        }

        private IDictionary<String, String> xmlAttributeColl;
    }
}
