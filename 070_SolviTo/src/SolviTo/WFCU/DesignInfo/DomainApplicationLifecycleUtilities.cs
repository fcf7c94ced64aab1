namespace SolviTo.WFCU.DesignInfo
{
	/// <summary>
	/// Summary description for DomainApplicationLifecycleUtilities.
	/// </summary>
	public class DomainApplicationLifecycleUtilities
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public DomainApplicationLifecycleUtilities()
		{
		}
	}
}
