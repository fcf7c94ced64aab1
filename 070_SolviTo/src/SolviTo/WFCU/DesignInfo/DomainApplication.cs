namespace SolviTo.WFCU.DesignInfo
{
	/// <summary>
	/// Summary description for DomainApplication.
	/// </summary>
	public class DomainApplication
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public DomainApplication()
		{
		}
	}
}
