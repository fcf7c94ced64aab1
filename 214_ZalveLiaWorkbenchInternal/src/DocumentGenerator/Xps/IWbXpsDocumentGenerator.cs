namespace ZalveLia.Workbench.Internal.DocumentGenerator.Xps
{
	/// <summary>
	/// Represent service able to produce Xps contents for a section source
	/// </summary>
	public interface IWbXpsDocumentGenerator : IWbDocumentFormatGenerator
	{

		/// <summary>
		/// Generate an XPS content from an XPS walker argument. 
		/// </summary>
		/// <param name="argument">arguments for the Xps document Generation</param>
		void GenerateDocumentation(IWbXpsGenerationSectionArgument argument);
	}
}
