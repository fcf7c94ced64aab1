namespace SolviTo.WFCU.DesignInfo
{
	/// <summary>
	/// Summary description for DomainDesignInfoOverview.
	/// </summary>
	public class DomainDesignInfoOverview
	{
		/// <summary>
		/// An empty placeholder with no fields, properties or other members.
		/// </summary>
		public DomainDesignInfoOverview()
		{
		}
	}
}
