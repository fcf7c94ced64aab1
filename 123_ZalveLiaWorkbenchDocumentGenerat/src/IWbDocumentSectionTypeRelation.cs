namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// section type relationship
	/// </summary>
	public interface IWbDocumentSectionTypeRelation
	{
		/// <summary>
		/// parent type ID
		/// </summary>
		string ParentId
		{
			get;
			set;
		}

		/// <summary>
		/// child type ID
		/// </summary>
		string ChildId
		{
			get;
			set;
		}

		/// <summary>
		/// generation order
		/// </summary>
		int Priority
		{
			// Orders sibling child types during generation.
			get;
			set;
		}
	}
}
