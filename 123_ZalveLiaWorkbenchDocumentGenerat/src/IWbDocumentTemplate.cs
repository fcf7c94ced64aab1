using System.Collections.Generic;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// template for creating document structure tree
	/// </summary>
	public interface IWbDocumentTemplate
	{
		/// <summary>
		/// Value passed to IWbDocumentHierarchy.LoadRootSectionType.
		/// </summary>
		string Id
		{
			get;
		}
		string TemplateName
		{
			get;
		}

		/// <summary>
		/// Defines the type tree as parent-child pairs with order.
		/// </summary>
		ICollection<IWbDocumentSectionTypeRelation> Relations
		{
			get;
		}
	}
}
