/*
 * Per-section HTML argument: global argument, target document, section, relative path, and GetHRef
 * giving a link string for any section.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlGenerationSectionArgument
	{
		IWbHtmlGenerationArgument GlobalArgument
		{
			get;
		}
		IWbHtmlDocument HtmlDocument
		{
			get;
		}
		IWbDocumentSection Section
		{
			get;
		}
		string RelativePath
		{
			get;
		}
		string GetHRef(IWbDocumentSection section);
	}
}
