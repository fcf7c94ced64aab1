using System.Collections.ObjectModel;
using ZalveLia.Acf;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// section type
	/// </summary>
	public interface IWbDocumentSectionType : IAcfId
	{
		/// <summary>
		/// children
		/// </summary>
		ObservableCollection<IWbDocumentSectionType> Children
		{
			// Child types in the template tree, ordered per
			// IWbDocumentSectionTypeRelation.Priority.
			get;
		}

		/// <summary>
		/// section generator
		/// </summary>
		IWbDocumentSectionSource Source
		{
			// Source that creates the sections of this type.
			get;
		}

		/// <summary>
		/// parent type
		/// </summary>
		IWbDocumentSectionType Parent
		{
			get;
		}

		/// <summary>
		/// document hierarchy
		/// </summary>
		IWbDocumentHierarchy Hierarchy
		{
			get;
		}

		/// <summary>
		/// whether the section should be generated
		/// </summary>
		bool IsGenerating
		{
			// Whether sections of this type are generated; the user sets it in the dialog.
			get;set;
		}

		/// <summary>
		/// section data type
		/// </summary>
		string Name
		{
			get;
		}

		/// <summary>
		/// section display text
		/// </summary>
		string DisplayText
		{
			get;
		}
	}
}
