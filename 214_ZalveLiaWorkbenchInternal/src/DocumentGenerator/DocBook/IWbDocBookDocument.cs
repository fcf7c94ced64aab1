using System.Collections.Generic;


namespace ZalveLia.Workbench.Internal.DocumentGenerator.DocBook
{
	/// <summary>
	/// Represent DocBook document transient structure
	/// </summary>
	public interface IWbDocBookDocument
	{
		/// <summary>
		/// Get or set the document title
		/// </summary>
		string Title {get;set;}

		/// <summary>
		/// Get the document hierarchy
		/// </summary>
		IWbDocumentHierarchy Hierarchy { get;}

		/// <summary>
		/// Get the content parts of this document hierarchy
		/// </summary>
		IEnumerable<IWbDocBookContent> ContentParts { get;}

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

	}
}
