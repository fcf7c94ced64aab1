using System.Collections.Generic;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.Word
{
	/// <summary>
	/// standard document
	/// </summary>
	public interface IWbWordDocument
	{
		/// <summary>
		/// Document title; ContextData lets generators share state within one run.
		/// </summary>
		string Title { get; set; }
		IWbDocumentHierarchy Hierarchy { get; }

		/// <summary>
		/// Open XML document From .Net Framework 4.5
		/// </summary>
		object OpenXmlDocument { get; }

		IDictionary<string, object> ContextData { get; }

		/// <summary>
		/// append text
		/// </summary>
		/// <param name="styleId"></param>
		/// <param name="text"></param>
		void AppendText(string styleId, string text);

		/// <summary>
		/// append page break
		/// </summary>
		void AppendPageBreak();

		/// <summary>
		/// append body content
		/// </summary>
		/// <param name="child"></param>
		void AppendChild(object child);
	}
}
