namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Represent the hierarchy option, especially for UI option
	/// </summary>
	public interface IWbDocumentHierarchyDialogOptions : IWbDocumentHierarchyOptions
	{
		/// <summary>
		/// Get or set a value indicating to show the document section type part on the dialog box
		/// </summary>
		bool ShowSectionType { get; set;}
		/// <summary>
		/// Get or set a value indicating whether the tree section should be show
		/// </summary>
		bool ShowSections {get; set;}
	}
}
