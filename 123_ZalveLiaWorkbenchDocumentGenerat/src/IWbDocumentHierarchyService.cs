using System.Collections.Generic;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// Entry point for building hierarchies and listing available templates and formats.
	/// </summary>
	public interface IWbDocumentHierarchyService
	{
		/// <summary>
		/// default options for creating document hierarchy
		/// </summary>
		IWbDocumentHierarchyOptions DefaultOptions
		{
			get;
		}

		/// <summary>
		/// create dialog options
		/// </summary>
		/// <returns></returns>
		IWbDocumentHierarchyDialogOptions CreateDialogOptions();

		/// <summary>
		/// display document hierarchy dialog
		/// </summary>
		/// <param name="hierarchy"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		bool ShowDialog(IWbDocumentHierarchy hierarchy, IWbDocumentHierarchyDialogOptions options);

		/// <summary>
		/// create document hierarchy
		/// </summary>
		/// <param name="rootElement"></param>
		/// <param name="options"></param>
		/// <returns></returns>
		IWbDocumentHierarchy CreateHierarchy(object rootElement, IWbDocumentHierarchyDialogOptions options);

		/// <summary>
		/// Enumerate templates
		/// </summary>
		ICollection<IWbDocumentTemplate> Templates
		{
			// Templates a caller may assign to IWbDocumentHierarchyOptions.Template.
			get;
		}

		/// <summary>
		/// Enumerate formats
		/// </summary>
		ICollection<IWbDocumentFormat> Formats
		{
			// Formats a caller may assign to IWbDocumentHierarchyOptions.Format.
			get;
		}
	}
}
