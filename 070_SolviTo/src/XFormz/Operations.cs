/*
 * Ready-made callback for CallbackOperation that upper-cases the text of each selected node.
 * Setting InnerText replaces an element's children with one text node.
 */
using System.Xml;
using System.Collections;

namespace XFormz 
{
	public class Operations
	{
		public static void NodeTextToUpper(SimpleVisitor v, XmlNodeList nodes)
		{
			IEnumerator	ie	= nodes.GetEnumerator();
			while(ie.MoveNext()) {
				XmlNode	node = (XmlNode) ie.Current;
				if(node.InnerText != null) {
					node.InnerText = node.InnerText.ToUpper();
				}
			}
		}
	}
}
