namespace SolviTo.WFCU.DesignInfo
{
	/// <summary>
	/// Summary description for DomainWFCUXFormz.
	/// </summary>
	public class DomainWFCUXFormz
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public DomainWFCUXFormz()
		{
		}
	}
}
