using ZalveLia.Acf;
using System.Collections.ObjectModel;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Represent the type of the document section. 
	/// As this type are linked together we should be able to recognize the top most association. 
	/// </summary>
	public interface IWbDocumentSectionType : ZalveLia.Acf.IAcfId
	{
		/// <summary>
		/// Section types form their own tree, separate from sections; Parent is null for the
		/// topmost type.
		/// </summary>
		IWbDocumentHierarchy Hierarchy { get;}
		ObservableCollection<IWbDocumentSectionType> Children { get;}
		/// <summary>
		/// Source supplies names, child sections and metadata for sections of this type.
		/// </summary>
		IWbDocumentSectionSource Source { get;}
		IWbDocumentSectionType Parent { get;}

		bool IsGenerating{ get; set;}
		string Name { get;}
		string DisplayText { get;}
	}
}
