using System;


namespace ZalveLia.Workbench.Internal.DocumentGenerator.Html
{
	/// <summary>
	/// Part of the formatter Object Model.    Hold the generation argument for a global document and section documents
	/// </summary>
	public interface IWbHtmlGenerationArgument : IWbDocumentGenerationArgument
	{
		/// <summary>
		/// Get or set the root path of the file
		/// </summary>
		string RootPath { get; set; }

		/// <summary>
		/// Get or set a value indicating whether generation of the monitoring pages should happen
		/// </summary>
		bool GenerateMonitoring {get; set;}

		/// <summary>
		/// Get or set a value indicating whether the formatter will generate a file per page or just one page
		/// </summary>
		bool GenerateMultipleDocument {get; set;}

		/// <summary>
		/// Get or set a value indicating whether the formatter will include the generated file in a removal support container.    The option is important only on Windows CE since files are not remove auto pre-matically
		/// </summary>
		bool GenerateInToDownload {get; set;}
	}
}
