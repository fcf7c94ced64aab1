/*
 * An HTML style entry: an ID and its content.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlStyle
	{
		string ID
		{
			get;
			set;
		}
		string Content
		{
			get;
			set;
		}
	}
}
