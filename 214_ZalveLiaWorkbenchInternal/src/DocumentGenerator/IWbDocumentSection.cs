/*
 * A node of the section tree, linked to its hierarchy, parent, child sections and section type;
 * Element and IsGenerating are the only settable members.
 */
using System;
using ZalveLia.Acf;
using System.Collections.ObjectModel;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Represent a Document Generation Section
	/// </summary>
	public interface IWbDocumentSection : ZalveLia.Acf.IAcfId
	{
		IWbDocumentHierarchy Hierarchy { get;}
		ObservableCollection<IWbDocumentSection> Children { get;}
		IWbDocumentSectionType Type { get;}
		IWbDocumentSection Parent { get;}
		object Element { get; set;}

		bool IsGenerating { get; set;}
		string Name { get;}
		string DisplayText { get;}
	}
}
