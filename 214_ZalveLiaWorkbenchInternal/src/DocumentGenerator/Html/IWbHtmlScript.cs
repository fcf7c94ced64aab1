namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Represent a Javacript script
	/// </summary>
	public interface IWbHtmlScript
	{
		/// <summary>
		/// Get or set the script unique identifier within the HTML Document
		/// </summary>
		string ID { get; set;}

		/// <summary>
		/// Get or set the name of the script. The name can be a url addresse
		/// </summary>
		string Src { get; set;}

		/// <summary>
		/// Get or set the content of this Javascript.
		/// </summary>
		string Content {get; set;}
	}
}
