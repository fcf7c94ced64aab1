using System.Collections.Generic;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Provide services to create and manage <see cref="IWbDocumentHierarchy"/> object and show the document hierarchy dialog
	/// </summary>
	public interface IWbDocumentHierarchyService
	{
		/// <summary>
		/// Get default option for document hierarchy creation
		/// </summary>
		IWbDocumentHierarchyOptions DefaultOptions{get;}

		/// <summary>
		/// Create a hierarchy dialog option object
		/// </summary>
		/// <returns>new <see cref="IWbDocumentHierarchyDialogOptions"/> instance</returns>
		IWbDocumentHierarchyDialogOptions CreateDialogOptions();

		/// <summary>
		/// Show the dialog box to specify all document production data
		/// </summary>
		/// <param name="hierarchy">the document hierarchy object to give the dialog as to update content with information from the dialog. See <see cref="IWbDocumentHierarchy"/></param>
		/// <param name="options">the hierarchy dialog options given to the dialog</param>
		/// <returns>true if the dialog returns yes</returns>
		bool ShowDialog(IWbDocumentHierarchy hierarchy, IWbDocumentHierarchyDialogOptions options);

		/// <summary>
		/// Create a new hierarchy object for a root element
		/// </summary>
		/// <param name="rootElement">the element that will be generate as documentation</param>
		/// <param name="options">the hierarchy options</param>
		IWbDocumentHierarchy CreateHierarchy(object rootElement, IWbDocumentHierarchyDialogOptions options );

		/// <summary>
		/// Get the templates from which the document hierarchy can be built
		/// </summary>
		ICollection<IWbDocumentTemplate> Templates { get;}

		/// <summary>
		/// Get the document format available for document generation
		/// </summary>
		ICollection<IWbDocumentFormat> Formats { get;}
	}

}
