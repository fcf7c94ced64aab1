using System;
using System.Drawing.Printing;
using System.Windows;

namespace ZalveLia.Workbench.Internal.DocumentGenerator.Word
{
	/// <summary>
	/// Part of the formatter Object Model.    Hold the generation argument for a global document and section documents
	/// </summary>
	public interface IWbWordGenerationArgument : IWbDocumentGenerationArgument
	{
		/// <summary>
		/// Get or set the size of paper to used for document edition ( default is A4 - 210mm x 297mm)
		/// </summary>
		Size PaperSize { get; set;}

		/// <summary>
		/// Get or set the value indicating the paper orientation for page edition (defaut is portrait)
		/// </summary>
		bool IsPortraitOrientation {get; set;}

		/// <summary>
		/// Get or set the paper margin left, top, right, bottom
		/// </summary>
		Margins Margins {get; set;}

		/// <summary>
		/// Get the intermediate document for generation
		/// </summary>
		IWbWordDocument Document {get;}

		/// <summary>
		/// Get or set the generated document name for word contents (docx extension)
		/// </summary>
		string WordDocumentPath { get; set;}

		/// <summary>
		/// Get or set the template name
		/// </summary>
		string WordTemplatePath { get; set;}
	}
}
