/*
 * Marks the root of an XML tree: the document name serves as both the parent name and the node
 * name. It is also kept in DocumentName, which the writer uses for the root element.
 */
using System;
using System.Xml;

namespace ZalveLia.Workbench.XmlUtilities
{
    [Obsolete("Use XElement or XmlDocument from teh .net framework instead")]
    public class XmlDocumentNodeProvider : XmlNodeProvider
    {
        public XmlDocumentNodeProvider(String documentName)
            :base(documentName, documentName)
        {
            // Kept apart from NodeName, so changing one later leaves the other as it was.
            DocumentName = documentName; 
        }

        public String DocumentName { get; set; }

        public override String ToString()
        {
            return String.Format("{0} {1}", DocumentName, DocumentName);
        }
    }
}
