namespace ZalveLia.Acf.ProjectType
{
	/// <summary>
	/// Defines the project Vsh property used by a HierarchyNode.
	/// </summary>
	public static class VshPropertyId
	{
		/// <summary>
		/// An IUnknown to the IAcfTreeNode of the hierarchy node.
		/// </summary>
		public const int IAcfTreeNode = 0x8001;
	}
}
