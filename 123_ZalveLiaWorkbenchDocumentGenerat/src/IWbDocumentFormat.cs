using ZalveLia.Workbench.Internal.DocumentGenerator;
using System.Xml.Linq;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// document output format
	/// </summary>
	public interface IWbDocumentFormat
	{
		/// <summary>
		/// Format ID
		/// </summary>
		string FormatId
		{
			// Identifier used to tell formats apart, for example when saving and restoring
			// context.
			get;
		}

		/// <summary>
		/// Format Name
		/// </summary>
		string DisplayName
		{
			get;
		}

		/// <summary>
		/// Format's File extension
		/// </summary>
		string Extension
		{
			// File extension of the output file; DialogExtension below is the form used by the
			// save dialog.
			get;
		}

		/// <summary>
		/// format's file extension for save dialog
		/// </summary>
		string DialogExtension
		{
			get;
		}

		/// <summary>
		/// Current Generation Argument. Customize per Document Provider
		/// </summary>
		IWbDocumentGenerationArgument CurrentGenerationArgument
		{
			// Holds the settings of this format between generations; per document provider, unlike
			// DefaultGenerationArgument.
			get;
		}

		/// <summary>
		/// Default Generation Argument
		/// </summary>
		IWbDocumentGenerationArgument DefaultGenerationArgument
		{
			get;
		}

		/// <summary>
		/// Reset current generation argument
		/// </summary>
		void ResetCurrentGenerationArgument();

		/// <summary>
		/// Restore current generation argument from configuration
		/// </summary>
		void LoadCurrentContext(XElement context, IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// Save current generation argument from configuration
		/// </summary>
		XElement SaveCurrentContext();

		/// <summary>
		/// get document generation argument
		/// </summary>
		/// <param name="hierarchy"></param>
		/// <returns></returns>
		IWbDocumentGenerationArgument GenerateArgument(IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// Begin document building process
		/// </summary>
		/// <param name="argument"></param>
		void BuildDocumentation(IWbDocumentGenerationArgument argument);

		/// <summary>
		/// check whether current format allows the documentation format generator
		/// </summary>
		/// <param name="documentFormatGenerator"></param>
		/// <returns></returns>
		bool AllowGenerator(IWbDocumentFormatGenerator documentFormatGenerator);
	}
}
