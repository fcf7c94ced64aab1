using System.Collections.ObjectModel;
using ZalveLia.Acf;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// One node of the built section tree; its kind comes from Type and its data from Element.
	/// </summary>
	public interface IWbDocumentSection : IAcfId
	{
		/// <summary>
		/// children sections
		/// </summary>
		ObservableCollection<IWbDocumentSection> Children
		{
			get;
		}

		/// <summary>
		/// section type
		/// </summary>
		IWbDocumentSectionType Type
		{
			get;
		}

		/// <summary>
		/// Null is expected for root sections in IWbDocumentHierarchy.Sections.
		/// </summary>
		IWbDocumentSection Parent
		{
			get;
		}

		/// <summary>
		/// Reference Element
		/// </summary>
		object Element
		{
			// Settable so a source can bind a section to its element after creation.
			get;set;
		}

		/// <summary>
		/// Document hierarchy
		/// </summary>
		IWbDocumentHierarchy Hierarchy
		{
			get;
		}

		/// <summary>
		/// whether this section have been generated
		/// </summary>
		bool IsGenerating
		{
			// Despite the summary, this flag marks whether the section is to be generated.
			get;set;
		}

		/// <summary>
		/// whether section can be unlocked
		/// </summary>
		bool IsUnlocked { get; set; }

		/// <summary>
		/// section name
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
