/*
 * Per-section DocBook argument: the section, the global argument, and AppendDocBookContent, which
 * yields an IWbDocBookContent.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.DocBook
{
	public interface IWbDocBookGenerationSectionArgument
	{
		IWbDocumentSection Section
		{
			get;
		}

		IWbDocBookGenerationArgument GlobalArgument
		{
			get;
		}

		IWbDocBookContent AppendDocBookContent();
	}
}
