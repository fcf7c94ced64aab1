/*
 * Word format generator contract: renders one section from a Word section argument.
 */
using ZalveLia.Workbench.Internal.DocumentGenerator;
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Word
{
	public interface IWbWordDocumentGenerator : IWbDocumentFormatGenerator
	{
		void GenerateDocumentation(IWbWordGenerationSectionArgument argument);
	}
}
