namespace ZalveLia.Workbench.Internal.DocumentGenerator.Word
{
	/// <summary>
	/// Provide the service to generate the Open XML Word Document from the transient Open Xml Word structure <see cref="IWbWordDocument"/> 
	/// </summary>
	public interface IWbWordDocumentGenerator : IWbDocumentFormatGenerator
	{
		/// <summary>
		/// Generate Open XML Word document
		/// </summary>
		/// <param name="argument">the Open Xml main argument for document generation</param>
		void GenerateDocumentation(IWbWordGenerationSectionArgument argument);
	}
}
