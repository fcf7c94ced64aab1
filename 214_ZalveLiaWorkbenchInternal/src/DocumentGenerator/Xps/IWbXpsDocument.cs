using System.Windows.Controls;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.Xps
{
	/// <summary>
	/// A intermediate structure for XPS document generation
	/// </summary>
	public interface IWbXpsDocument
	{
		/// <summary>
		/// Get or set the document title
		/// </summary>
		string Title {get;set;}

		/// <summary>
		/// Retrieve the hierarchy that created this document
		/// </summary>
		IWbDocumentHierarchy Hierarchy { get;}
	}
}
