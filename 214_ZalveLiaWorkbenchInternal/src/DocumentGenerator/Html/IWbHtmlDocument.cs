using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Represent a complete Html document internal structure. This complete document will be generate as WEB Project
	/// </summary>
	public interface IWbHtmlDocument
	{
		/// <summary>
		/// Get the path for HTML file 
		/// </summary>
		string Path {get; }

		/// <summary>
		/// Get the Links to be used as part of HTML documentation
		/// </summary>
		IDictionary<string, IWbHtmlLink> Links { get; }

		/// <summary>
		/// Get the Styles to be used as part of HTML documentation
		/// </summary>
		IDictionary<string, IWbHtmlStyle> Styles { get; }

		/// <summary>
		/// Get the Scripts to be used as part of HTML documentation
		/// </summary>
		IDictionary<string, IWbHtmlScript> Scripts { get; }

		/// <summary>
		/// Get the resource files to include in the final HTML documentation
		/// </summary>
		IDictionary<string, IWbHtmlResourceFile> Files { get; }

		/// <summary>
		/// Get content parts retrieve as Html content for the document
		/// </summary>
		IEnumerable<IWbHtmlDocumentPart> HtmlParts { get;}

		/// <summary>
		/// Add html document part to end of the document
		/// </summary>
		/// <returns>the newly created html document part</returns>
		IWbHtmlDocumentPart AppendHtmlPart();

		/// <summary>
		/// Create a new Html Link Instance
		/// </summary>
		/// <returns>the new instance object</returns>
		IWbHtmlLink CreateLink();

		/// <summary>
		/// Create a new Html Style instance
		/// </summary>
		/// <returns>the new instance object</returns>
		IWbHtmlStyle CreateStyle();
		/// <summary>
		/// Create a new Html Script instance
		/// </summary>
		/// <returns>the new instance object</returns>
		IWbHtmlScript CreateScript();

	}
}
