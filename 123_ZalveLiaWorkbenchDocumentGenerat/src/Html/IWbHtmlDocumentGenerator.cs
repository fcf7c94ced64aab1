/*
 * HTML format generator contract: PreGenerateDocumentation takes the whole-run argument,
 * GenerateDocumentation takes a per-section argument, and IsHtmlPage tests a section.
 */
using ZalveLia.Workbench.Internal.DocumentGenerator;
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlDocumentGenerator : IWbDocumentFormatGenerator
	{
		bool IsHtmlPage(IWbDocumentSection sectino);
		void GenerateDocumentation(IWbHtmlGenerationSectionArgument argument);
		void PreGenerateDocumentation(IWbHtmlGenerationArgument argument);
	}
}
