namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Represent an html Link
	/// </summary>
	public interface IWbHtmlLink
	{
		/// <summary>
		/// Get or set the link unique name
		/// </summary>
		string ID { get; set;}

		/// <summary>
		/// Get or set the link relation
		/// </summary>
		string Rel { get; set;}

		/// <summary>
		/// Get the Link source
		/// </summary>
		string HRef { get; set;}

		/// <summary>
		/// Get or set the link 'type' attribute
		/// </summary>
		string Media { get; set;}
	}
}
