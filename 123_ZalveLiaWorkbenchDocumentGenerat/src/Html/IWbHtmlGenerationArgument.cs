/*
 * HTML-specific settings added to the shared generation argument: a root path and three output
 * toggles.
 */
namespace ZalveLia.Workbench.DocumentGenerator.Internal.Html
{
	public interface IWbHtmlGenerationArgument : IWbDocumentGenerationArgument
	{
		string RootPath
		{
			get;
			set;
		}

		bool GenerateMonitoring
		{
			get;
			set;
		}

		bool GenerateMultipleDocument
		{
			get;
			set;
		}

		bool GenerateInToDownload
		{
			get;
			set;
		}
	}
}
