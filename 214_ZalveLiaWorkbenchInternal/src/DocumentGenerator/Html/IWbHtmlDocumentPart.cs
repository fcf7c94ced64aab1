using System.Xml.Linq;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Represent a part of the XHtml structure that compose the final complete HTML documentation
	/// </summary>
	public interface IWbHtmlDocumentPart
	{
		/// <summary>
		/// Get the whole html document.  Like using <see cref="IWbHtmlGenerationSectionArgument.HtmlDocument"/> from a document generator.
		/// </summary>
		XElement Root {get;}

		/// <summary>
		/// Update the part that contains page information. Should be call when then html document is completed.
		/// </summary>
		/// <param name="pageNumber">the current page</param>
		/// <param name="totalpages">the count of page in the document</param>
		void SetPageNumber(int pageNumber, int totalpages);
	}
}
