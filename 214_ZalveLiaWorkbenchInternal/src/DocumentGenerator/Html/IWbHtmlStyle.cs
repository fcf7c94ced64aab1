namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Represent a HTML Css style
	/// </summary>
	public interface IWbHtmlStyle
	{
		/// <summary>
		/// Get or set the style unique name within the HTML Document
		/// </summary>
		string ID { get; set;}
		/// <summary>
		/// Get or set the full content of this Css
		/// </summary>
		string Content { get; set;}
	}
}
