namespace SolviTo.WFCU.DesignInfo
{
	/// <summary>
	/// Summary description for DomainWindowsOS.
	/// </summary>
	public class DomainWindowsOS
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public DomainWindowsOS()
		{
		}
	}
}
