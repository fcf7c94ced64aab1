using System.Collections.ObjectModel;
using ZalveLia.Acf;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Represent a document hierarchy structure. It contains all the section that make the document ans its layout
	/// </summary>
	public interface IWbDocumentHierarchy : ZalveLia.Acf.IAcfId
	{
		/// <summary>
		/// Get the Root element for generation
		/// </summary>
		object RootElement {get;}

		/// <summary>
		/// Get the option for this document hierarchy
		/// </summary>
		IWbDocumentHierarchyDialogOptions Options { get;}


		/// <summary>
		/// Get the collection of section type for this hierarchy
		/// </summary>
		ObservableCollection<IWbDocumentSectionType> SectionTypes {get;}
		
		/// <summary>
		/// Load the root section type from the specified template
		/// </summary>
		/// <param name="templateId">where to load the section type from</param>
		void LoadRootSectionType(string templateId);

		/// <summary>
		/// Get the collection of root section for this hierarchy
		/// </summary>
		ObservableCollection<IWbDocumentSection> Sections {get;}

		/// <summary>
		/// Update all section within this document.
		/// </summary>
		void UpdateSections();

		/// <summary>
		/// Find a section into hierarchy
		/// </summary>
		/// <param name="path">path to locate the section from the root section</param>
		/// <returns>the section found else null</returns>
		IWbDocumentSection TryFindSection(params string[] path);

		/// <summary>
		/// Creat a root document section 
		/// </summary>
		/// <returns>the root section created</returns>
		IWbDocumentSection CreateDocumentSection();
	}
}
