namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// From a template express 1 parent child relation ship between document template type
	/// </summary>
	public interface IWbDocumentSectionTypeRelation
	{
		/// <summary>
		/// Both ids name section types; Priority orders sibling children from one template.
		/// </summary>
		string ParentId { get; set;}
		string ChildId { get; set;}
		int Priority { get; set;}
	}
}
