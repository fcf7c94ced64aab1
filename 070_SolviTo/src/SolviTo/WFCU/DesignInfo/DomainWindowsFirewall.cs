namespace SolviTo.WFCU.DesignInfo
{
	/// <summary>
	/// Summary description for DomainWindowsFirewall.
	/// </summary>
	public class DomainWindowsFirewall
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public DomainWindowsFirewall()
		{
		}
	}
}
