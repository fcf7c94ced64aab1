namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// options for creating document hierarchy
	/// </summary>
	public interface IWbDocumentHierarchyOptions
	{
		/// <summary>
		/// the hierarchy service
		/// </summary>
		IWbDocumentHierarchyService Service
		{
			get;
		}

		/// <summary>
		/// document template
		/// </summary>
		IWbDocumentTemplate Template
		{
			// Must be set before IWbDocumentHierarchy.LoadRootSectionType is called.
			get;
			set;
		}

		/// <summary>
		/// document output format
		/// </summary>
		IWbDocumentFormat Format
		{
			// Output format chosen for the hierarchy.
			get;
			set;
		}
	}
}
