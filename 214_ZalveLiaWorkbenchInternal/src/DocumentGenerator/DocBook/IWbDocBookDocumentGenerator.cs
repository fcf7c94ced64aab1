namespace ZalveLia.Workbench.Internal.DocumentGenerator.DocBook
{
	/// <summary>
	/// Provide the service to generate the DocBook documentation from the transient DocBook document structure <see cref="IWbDocBookDocument"/> 
	/// </summary>
	public interface IWbDocBookDocumentGenerator
	{
		/// <summary>
		/// Generate Document Book to final file
		/// </summary>
		/// <param name="argument">the DocBook main argument for document generation</param>
		void GenerateDocumentation(IWbDocBookGenerationSectionArgument argument);
	}
}
