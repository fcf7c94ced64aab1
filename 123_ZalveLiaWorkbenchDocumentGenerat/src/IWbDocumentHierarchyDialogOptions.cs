/*
 * Extends hierarchy options with two flags for showing section types and sections in a dialog.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	public interface IWbDocumentHierarchyDialogOptions : IWbDocumentHierarchyOptions
	{
		bool ShowSectionType
		{
			get;
			set;
		}

		bool ShowSections
		{
			get;
			set;
		}
	}
}
