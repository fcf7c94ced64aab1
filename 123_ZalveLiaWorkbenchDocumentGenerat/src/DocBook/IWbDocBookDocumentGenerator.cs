/*
 * Contract for producing DocBook output from one section argument.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.DocBook
{
	public interface IWbDocBookDocumentGenerator
	{
		void GenerateDocumentation(IWbDocBookGenerationSectionArgument argument);
	}
}
