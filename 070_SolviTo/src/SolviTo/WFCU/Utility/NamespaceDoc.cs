namespace SolviTo.WFCU.Utility
{
	/// <summary>
	/// Summary description for NamespaceDoc.
	/// </summary>
	public class NamespaceDoc
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public NamespaceDoc()
		{
		}
	}
}
