using System;
using System.Xml;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Holds the information about a Catalog Item (before it is parsed)
    /// </summary>
    class CatalogItem
    {
        /// <summary>
        /// the type information
        /// </summary>
        public TypeInfo ObjectType { get; private set; }
        /// <summary>
        /// The original xml content
        /// </summary>
        public System.Xml.XmlNode XmlContent { get; private set; }
        /// <summary>
        /// Xml nodename
        /// </summary>
        public String NodeName { get; private set; }
        /// <summary>
        /// catalog item ID
        /// </summary>
        public String ID { get; private set; }
        /// <summary>
        /// Catalog Instance ID
        /// </summary>
        public String CatalogInstanceId { get; private set; }

        /// <summary>
        /// Full constructor
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="content"></param>
        /// <param name="nodeName"></param>
        /// <param name="id"></param>
        /// <param name="catalogInstanceId"></param>
        public CatalogItem(TypeInfo objectType, System.Xml.XmlNode content, String nodeName, String id, String catalogInstanceId)
        {
            ObjectType = objectType;
            XmlContent = content;
            NodeName = nodeName;
            ID = id;
            CatalogInstanceId = catalogInstanceId;

            // ID is normalized to String.Empty, so readers never see null from this constructor.
            if (ID.IsNull())
            {
                ID = String.Empty;
            }
        }

        /// <summary>
        /// Constructor that is only given the node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="catalogInstanceId"></param>
        public CatalogItem(System.Xml.XmlNode node, String catalogInstanceId)
        {
            // A null node throws when its members are read, before any ID handling.
            this.ObjectType = new TypeInfo(node);
            this.XmlContent = node;
            this.NodeName = node.Name;
            CatalogInstanceId = catalogInstanceId;

            // A missing ID attribute gives an empty ID, so an absent attribute and an empty one
            // cannot be told apart.
            XmlAttribute idAtt = node.Attributes["ID"];
            if (idAtt.IsNull()) { ID = String.Empty; }
            else { ID = idAtt.Value; }

            if (ID.IsNull())
            {
                ID = String.Empty;
            }
        }
    }

    /// <summary>
    /// holds the item as an object
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CatalogItem<T>
    {
        /// <summary>
        /// the parsed item
        /// </summary>
        public T Item { get; private set; }
        /// <summary>
        /// ID of item
        /// </summary>
        public String ID { get; private set; }
        /// <summary>
        /// xml node
        /// </summary>
        public System.Xml.XmlNode Node { get; private set; }
        /// <summary>
        /// catalog instance id
        /// </summary>
        public String CatalogInstanceId { get; private set; }

        /// <summary>
        /// full constructor
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id"></param>
        /// <param name="node"></param>
        /// <param name="catalogInstanceId"></param>
        public CatalogItem(T item, String id, XmlNode node, String catalogInstanceId)
        {
            // Unlike the non-generic item, this stores id as given, so ID may be null here.
            Item = item;
            ID = id;
            Node = node;
            CatalogInstanceId = catalogInstanceId;
        }
    }
}
