using System.Drawing.Printing;
using System.Windows;

namespace ZalveLia.Workbench.DocumentGenerator.Internal.Word
{
	public interface IWbWordGenerationArgument : IWbDocumentGenerationArgument
	{
		/// <summary>
		/// Paper size
		/// </summary>
		Size PaperSize
		{
			get;set;
		}

		/// <summary>
		/// Print Margins
		/// </summary>
		Margins Margins
		{
			get;set;
		}

		/// <summary>
		/// Whether printing in portrait orientation
		/// </summary>
		bool IsPortraitOrientation
		{
			get;set;
		}

		/// <summary>
		/// Word Document
		/// </summary>
		IWbWordDocument Document
		{
			get;
		}

		/// <summary>
		/// Current document storage path
		/// </summary>
		string WordDocumentPath
		{
			// Output path of the document being written.
			get;set;
		}

		/// <summary>
		/// Word Template path
		/// </summary>
		string WordTemplatePath
		{
			get;set;
		}
	}
}
