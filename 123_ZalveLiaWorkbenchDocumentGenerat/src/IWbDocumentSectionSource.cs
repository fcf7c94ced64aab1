using ZalveLia.Workbench.Internal.DocumentGenerator;
using System.Collections.Generic;

namespace ZalveLia.Workbench.DocumentGenerator.Internal
{
	/// <summary>
	/// document section generator
	/// </summary>
	public interface IWbDocumentSectionSource
	{
		/// <summary>
		/// unique ID
		/// </summary>
		string Id
		{
			// Must be unique among the sources of a source manager.
			get;
		}

		/// <summary>
		/// format generator
		/// </summary>
		IEnumerable<IWbDocumentFormatGenerator> FormatGenerators
		{
			// Generators for each format; IWbDocumentFormat.AllowGenerator decides which of them
			// are used.
			get;
		}

		/// <summary>
		/// whether the section is available for specified hierarchy
		/// </summary>
		/// <param name="hierarchy"></param>
		/// <returns></returns>
		bool IsAvailableFor(IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// get section name
		/// </summary>
		/// <param name="hierarchy"></param>
		/// <returns></returns>
		string GetName(IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// get section display text
		/// </summary>
		/// <param name="hierarchy"></param>
		/// <returns></returns>
		string GetDisplayText(IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// called when a document node is displayed by tree view
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="hierarchy"></param>
		/// <returns></returns>
		IEnumerable<IWbDocumentSection> OnParentBuild(IWbDocumentSection parent, IWbDocumentHierarchy hierarchy);

		/// <summary>
		/// get section name
		/// </summary>
		/// <param name="section"></param>
		/// <returns></returns>
		string GetName(IWbDocumentSection section);

		/// <summary>
		/// get section display text
		/// </summary>
		/// <param name="section"></param>
		/// <returns></returns>
		string GetDisplayText(IWbDocumentSection section);

		/// <summary>
		/// get section meta data
		/// </summary>
		/// <param name="section"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		string GetMetaData(IWbDocumentSection section, string name);

		/// <summary>
		/// indicates whether have any extra settings test
		/// </summary>
		bool IsHaveCustomSettings
		{
			// When true, DisplayCustomSettings has a dialog to show.
			get;
		}

		/// <summary>
		/// show extra settings dialog
		/// </summary>
		void DisplayCustomSettings();

		/// <summary>
		/// indicates whether this section should be always generated
		/// </summary>
		/// <param name="section"></param>
		/// <returns></returns>
		bool IsUnlocked(IWbDocumentSection section);
	}
}
