namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlScript
	{
		string ID
		{
			get;
			set;
		}

		/// <summary>
		/// reference
		/// if this property was set, other properties will be ignored
		/// </summary>
		string Src
		{
			get;
			set;
		}
		/// <summary>
		/// script content
		/// if this property was set, other properties will be ignored
		/// </summary>
		string Content
		{
			get;
			set;
		}
	}
}
