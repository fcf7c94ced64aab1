using System.Threading.Tasks;
using System.Xml.Linq;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Provide a way to detect the document format and to generate the document according to either the 'Document Structure' or a Data Structure
	/// </summary>
	public interface IWbDocumentFormat
	{
		/// <summary>
		/// Get the name to be used to recognize the format
		/// </summary>
		string FormatId {get;}

		/// <summary>
		/// Get a name suitable for display
		/// </summary>
		string DisplayName {get;}

		/// <summary>
		/// Get the extension applied for the generated file
		/// </summary>
		string Extension {get;}

		/// <summary>
		/// Get the dialog 'selected format' that will be used to generate the document
		/// </summary>
		string DialogExtension{get;}

		/// <summary>
		/// Get the current generation argument
		/// </summary>
		IWbDocumentGenerationArgument CurrentGenerationArgument {get;}

		/// <summary>
		/// Get the default generation argument (when none has been load from file.
		/// </summary>
		IWbDocumentGenerationArgument DefaultGenerationArgument {get;}


		/// <summary>
		/// Set current generation argument to default
		/// </summary>
		void ResetCurrentGenerationArgument();

		/// <summary>
		/// Load the specific data for the format, from a previously saved context'
		/// </summary>
		/// <param name="context">the saved format context</param>
		/// <param name="hierarchy">the document hierarchy to retrieve the section and section type</param>
		void LoadCurrentContext(XElement context, IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// Save the specific data for the format. The data can be reloaded using 'LoadCurrentContext'
		/// </summary>
		/// <returns>a object contain the format context to be save to file</returns>
		XElement SaveCurrentContext();

		/// <summary>
		/// Request the format object to generate the generation argument from a document hierarchy.  It can display a specific dialog widget to gather the necessary document generation data
		/// </summary>
		/// <param name="hierarchy">the document hierarchy description to use to generate the document</param>
		/// <returns>a generation argument objects that can be display in the main generation dialog</returns>
		IWbDocumentGenerationArgument GenerateArgument(IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// Build final document, synchronously or asynchrounsly according to situation
		/// </summary>
		/// <param name="argument">the generation argument to be use to generation document</param>
		/// <returns>a task for ansychronous build</returns>
		Task BuildDocumentation(IWbDocumentGenerationArgument argument);

		/// <summary>
		/// Determine whether a specific format generator can be use to generation document from current formatter
		/// </summary>
		/// <param name="documentFormatGenerator">generator candidate</param>
		/// <returns>true if it can</returns>
		bool AllowGenerator(IWbDocumentFormatGenerator documentFormatGenerator);
	}
}
