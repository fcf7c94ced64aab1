/*
 * An HTML resource file entry: an ID and a path.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlResourceFile
	{
		string ID
		{
			get;
			set;
		}
		string Path
		{
			get;
			set;
		}
	}
}
