using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZalveLia.Workbench.Internal.DocumentGenerator
{
	/// <summary>
	/// Represent a Document Generation Section Source
	/// </summary>
	public interface IWbDocumentSectionSource
	{
		/// <summary>
		/// Get the identifier for this section source
		/// </summary>
		string Id { get;}
		/// <summary>
		/// Get all the known format generator
		/// </summary>
		IEnumerable<IWbDocumentFormatGenerator> FormatGenerators {get;}
		/// <summary>
		/// Test whether the section source can process the input element
		/// </summary>
		/// <param name="hierarchy">the document hierarchy for context data, don't not alter it</param>
		bool IsAvailableFor(IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// Generate the section object name from the document hierarchy element.
		/// </summary>
		string GetName(IWbDocumentHierarchy hierarchy);
		/// <summary>
		/// Generate the section display text from the document hierarchy element
		/// </summary>
		string GetDisplayText(IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// Build inner sections from the Document Hierarchy Section
		/// </summary>
		/// <param name="parent">the enclosing section</param>
		/// <param name="hierarchy">the document hierarchy for context data, don't not alter it</param>
		/// <returns>child sections</returns>
		IEnumerable<IWbDocumentSection> OnParentBuild(IWbDocumentSection parent, IWbDocumentHierarchy hierarchy);


		/// <summary>
		/// Return the name for a specific section
		/// </summary>
		/// <param name="section">the section for which generate the name</param>
		/// <returns>the generate name for that section</returns>
		string GetName(IWbDocumentSection section);
		/// <summary>
		/// Return the display text for this section
		/// </summary>
		/// <param name="section">the section for which the name must be generated</param>
		/// <returns>the display text or null. If null you should use the name like the display text</returns>
		string GetDisplayText(IWbDocumentSection section);

		/// <summary>
		/// Get the meta-data property.   <see cref="WbDocumentGeneratorWellKnownProperty"/> and <see cref="ZalveLia.Acf.Workspaces.WbSectionTypeWellKnownProperty"/> for typical meta-data
		/// </summary>
		/// <param name="section">the section in which to retrieve the meta-data</param>
		/// <param name="name">the meta-data name to retrieve</param>
		/// <returns>the meta-data value as string or null.</returns>
		string GetMetaData(IWbDocumentSection section, string name);


		/// <summary>
		/// Return 'true' if the source as some setting to display else false.
		/// </summary>
		bool IsHaveCustomSettings {get;}

		/// <summary>
		/// Display the wizard with the custom settings that the user can update.
		/// </summary>
		void DisplayCustomSettings();
	}

	/// <summary>
	/// Extension point for the Document generation section
	/// </summary>
	[ComVisible(true), GuidAttribute("8afd5d1d-fde1-4904-a020-bac52a370465")]
	public interface IWbDocumentSectionSourceManager
	{
		/// <summary>
		/// Return all the document section source ordered on insert
		/// </summary>
		/// <returns>a array of document section source</returns>
		IEnumerable<IWbDocumentSectionSource> GetSources();
	}
}
