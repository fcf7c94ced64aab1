using System.Collections.ObjectModel;
using ZalveLia.Acf;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// document hierarchy
	/// </summary>
	public interface IWbDocumentHierarchy : IAcfId
	{
		/// <summary>
		/// Root element
		/// </summary>
		object RootElement
		{
			// Project element the section tree is built from, typed as object so any element kind
			// fits.
			get;
		}

		/// <summary>
		/// Dialog Options
		/// </summary>
		IWbDocumentHierarchyDialogOptions Options
		{
			get;
		}

		/// <summary>
		/// section types
		/// </summary>
		ObservableCollection<IWbDocumentSectionType> SectionTypes
		{
			get;
		}

		/// <summary>
		/// Load sub section types for root element, the options.Template must be given before call this method
		/// </summary>
		void LoadRootSectionType(string templateId);

		/// <summary>
		/// Document root sections
		/// </summary>
		ObservableCollection<IWbDocumentSection> Sections
		{
			get;
		}

		/// <summary>
		/// build document sections 
		/// </summary>
		void UpdateSections();

		/// <summary>
		/// try to find document section,if section is not created and was selected before dialog, it will be created
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		IWbDocumentSection TryFindSection(params string[] path);

		/// <summary>
		/// create a document section
		/// </summary>
		/// <returns></returns>
		IWbDocumentSection CreateDocumentSection();

		/// <summary>
		/// manipulate serialization of selected sections
		/// </summary>
		IWbSectionsSerializer SectionsSerializer
		{
			// Persists which sections the user deselected, keyed by root, child id and child type.
			get;
		}
	}
}
