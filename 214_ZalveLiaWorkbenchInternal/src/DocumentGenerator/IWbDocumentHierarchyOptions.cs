namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Base options for a hierarchy; the dialog options interface extends it with UI visibility
	/// flags.
	/// </summary>
	public interface IWbDocumentHierarchyOptions
	{
		/// <summary>
		/// Get the <see cref="IWbDocumentHierarchyService"/> that created this<see cref="IWbDocumentHierarchyOptions"/> object.
		/// </summary>
		IWbDocumentHierarchyService Service { get; }
		/// <summary>
		/// Get or set the source template for document generation
		/// </summary>
		IWbDocumentTemplate Template { get; set;}
		/// <summary>
		/// Get or set the selected generation format for the document
		/// </summary>
		IWbDocumentFormat Format { get; set;}
	}
}
