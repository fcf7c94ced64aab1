/*
 * One part of an HTML document: an XML root element plus page numbering.
 */
using System.Xml.Linq;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlDocumentPart
	{
		XElement Root
		{
			get;
		}

		void SetPageNumber(int pageNumber, int totalpages);
	}
}
