/*
 * Holds one group: the element name for the group, the element name for each entry, and a lazily
 * created, mutable list of XmlAttributeNodeProvider entries that LayoutInfoXML edits and
 * serialises in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Workbench.XmlUtilities
{
    [Obsolete("Use XElement or XmlDocument from teh .net framework instead")]
    public class XmlRootNodeProvider
    {
        #region Fields
        IList<XmlAttributeNodeProvider> xmlRootNodeList;
        #endregion

        #region ctor, dtor
        public XmlRootNodeProvider(string rootNodeName, string newNodeName)
        {
            RootNodeName = rootNodeName;
            NewNodeName = newNodeName;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Never returns null: the first read creates the list, and every later read returns that
        /// same instance.
        /// </summary>
        public IList<XmlAttributeNodeProvider> XmlRootNodeList
        {
            get
            {
                if (xmlRootNodeList == null)
                {
                    xmlRootNodeList = new List<XmlAttributeNodeProvider>();
                }

                return xmlRootNodeList;
            }
        }


        public string RootNodeName
        {
            get;
            set;
        }

        public string NewNodeName
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Joins both names with a space; for example, R and N give "R N".
        /// </summary>
        public override string ToString()
        {
            string text = String.Format("{0} {1}", RootNodeName, NewNodeName);
            return text;
        }
        #endregion
    }
}
