using System;


namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Part of the formatter Object Model. Argument for document generators
	/// </summary>
	public interface IWbHtmlGenerationSectionArgument
	{
		/// <summary>
		/// Get the detail argument 
		/// </summary>
		IWbHtmlGenerationArgument GlobalArgument { get;}

		/// <summary>
		/// Get the current Html document
		/// </summary>
		IWbHtmlDocument HtmlDocument { get;}

		/// <summary>
		/// Get the document hierarchy section
		/// </summary>
		IWbDocumentSection Section {get; }

		/// <summary>
		/// Get The relative path of the container document
		/// </summary>
		string RelativePath {get;}

		/// <summary>
		/// Get the path to be used in HTML Document to address the specified section
		/// </summary>
		/// <param name="section">the section for which to get the path</param>
		/// <returns>the relative URI to locate the specified section from the current document. <c>null</c> if the seciton is outside the boundary of the set</returns>
		string GetHRef(IWbDocumentSection section);
	}
}
