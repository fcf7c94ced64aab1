namespace SolviTo.WFCU.DesignInfo
{
	/// <summary>
	/// Summary description for DomainFTAP.
	/// </summary>
	public class DomainFTAP
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public DomainFTAP()
		{
		}
	}
}
