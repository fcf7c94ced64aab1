namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Represent a resource file to be include within the final HTML documentation. Like image ect..
	/// </summary>
	public interface IWbHtmlResourceFile
	{
		/// <summary>
		/// Used as the key in IWbHtmlDocument.Files; Path gives the resource location.
		/// </summary>
		string ID { get; set;}

		/// <summary>
		/// Get or set the url path of this resource file
		/// </summary>
		string Path { get; set;} 
	}
}
