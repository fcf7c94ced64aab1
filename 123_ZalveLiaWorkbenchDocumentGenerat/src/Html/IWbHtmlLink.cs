/*
 * Settable fields of an HTML link element: ID, rel, href and media.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlLink
	{
		string ID
		{
			get;
			set;
		}

		string Rel
		{
			get;
			set;
		}

		string HRef
		{
			get;
			set;
		}

		string Media
		{
			get;
			set;
		}
	}
}
