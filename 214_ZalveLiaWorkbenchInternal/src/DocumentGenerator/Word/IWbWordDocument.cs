using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.Word
{
	/// <summary>
	/// Represent a Word Open Xml document structure
	/// </summary>
	public interface IWbWordDocument
	{
		/// <summary>
		/// Get or set the document title8
		/// </summary>
		string Title {get;set;}

		/// <summary>
		/// Get the document hierarchy
		/// </summary>
		IWbDocumentHierarchy Hierarchy { get;}

		/// <summary>
		/// Get the author open Xml document that is the document for generation
		/// </summary>
		object OpenXmlDocument {get;}

		/// <summary>
		/// Get the document context data. Generators can store data in this object to share and exchange information between them.
		/// </summary>
		IDictionary<string, object> ContextData {get;}

		/// <summary>
		/// Append text to the document contents.
		/// </summary>
		/// <param name="styleId">the style id or null if none</param>
		/// <param name="text">the text to append</param>
		void AppendText(string styleId, string text);

		/// <summary>
		/// Append a page break to the document
		/// </summary>
		void AppendPageBreak();

		/// <summary>
		/// Add a element to the word document
		/// </summary>
		/// <param name="child">element to add</param>
		void AppendChild(object child);
	}
}
