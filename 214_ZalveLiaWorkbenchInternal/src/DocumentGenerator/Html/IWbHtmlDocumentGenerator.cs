namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Represent service able to produce Html contents for a document section as well as support overall project organization
	/// </summary>
	public interface IWbHtmlDocumentGenerator : IWbDocumentFormatGenerator
	{
		/// <summary>
		/// Test whether a specified sections is a HTML document or not. 
		/// </summary>
		/// <param name="sectino">the section to test</param>
		/// <returns>true if the section is an html section</returns>
		bool IsHtmlPage(IWbDocumentSection sectino);

		/// <summary>
		/// Generate the full HTML documentation from an Html Document structure
		/// </summary>
		/// <param name="argument">the Html generation parameter</param>
		void GenerateDocumentation(IWbHtmlGenerationSectionArgument argument);


		/// <summary>
		/// Generate the global contents for the documentation. Those contents will be part of the content.js file. It can be used to create the table of contents.
		/// </summary>
		/// <param name="argument">the Html Generation parameter</param>
		void PreGenerateDocumentation(IWbHtmlGenerationArgument argument);
	}
}
