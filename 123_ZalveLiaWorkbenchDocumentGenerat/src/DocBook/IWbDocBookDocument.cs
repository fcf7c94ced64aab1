/*
 * DocBook document contract: title, hierarchy, content parts, a string-keyed context data bag, and
 * appending text under a style ID.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.DocBook
{
	public interface IWbDocBookDocument
	{
		string Title { get; set; }
		IWbDocumentHierarchy Hierarchy { get; }

		IEnumerable<IWbDocBookContent> ContentParts { get; }

		IDictionary<string, object> ContextData { get; }

		void AppendText(string styleId, string text);
	}
}
