/*
 * Per-section Word argument: section, global argument, header appending, and heading style lookup
 * by sub-level.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Word
{
	public interface IWbWordGenerationSectionArgument
	{
		IWbDocumentSection Section
		{
			get;
		}

		IWbWordGenerationArgument GlobalArgument
		{
			get;
		}

		void AppendHeader(string text);

		string GetHeadingStyle(int subLevel);
	}
}
