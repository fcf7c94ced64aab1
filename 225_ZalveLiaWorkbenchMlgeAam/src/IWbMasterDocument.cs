/*
 * The top document of a POU editor, which owns the sub-documents through SubDocManager and drives
 * loading and saving. Loading comes in layers: the POU alone, the POU with its document info, or
 * those plus a variable and a monitoring document name, used when the sight is attached to
 * variable monitoring. Mode holds the current debug mode and DebugModeChanged reports every
 * switch, carrying the new mode. The two Create methods build the content or the info part by hand
 * for a document that is not read from disk.
 */
using System;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.Workbench.Mlge.Aam
{
	/// <summary>
	/// Combines the generic document contract with IAcfEditorDocument and adds description
	/// handling, where SetDescription returns a bool status. Saving exists in four shapes across
	/// this type and IWbDocument, Save with or without document info, SaveAs with a full path and
	/// OnSave, all reporting success as a bool; the Load overloads return nothing, so the inherited
	/// Loaded flag is the only state a caller can check afterwards.
	/// </summary>
	public interface IWbMasterDocument : IWbDocument, Workbench.Aam.IWbPart, IServiceProvider, System.ComponentModel.INotifyPropertyChanged, IDisposable, IAcfEditorDocument
	{
		/// <summary>
		/// Gets description.
		/// </summary>
		IAcfDocumentedPart Description { get; }

		/// <summary>
		/// Gets the mode.
		/// </summary>
		AcfDBGMODE Mode { get; }

		/// <summary>
		/// Sets the description.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		bool SetDescription(string value);

		/// <summary>
		/// Loads the POU containing the document to load.
		/// </summary>
		/// <param name="pou">The pou.</param>
		void	Load(IAcfPou pou);

    /// <summary>
    /// Saves the document.
    /// </summary>
    /// <param name="acfDocument">The document.</param>
    /// <returns><c>true</c> if the document has been saved succesfully.</returns>
		bool	Save(IAcfDocumentInfo acfDocument);

    /// <summary>
    /// Saves the document as.
    /// </summary>
    /// <param name="acfDocument">The document.</param>
    /// <param name="fullPath">The full path.</param>
    /// <returns><c>true</c> if the document has been saved succesfully.</returns>
		bool	SaveAs(IAcfDocumentInfo acfDocument, string fullPath);

    /// <summary>
    /// Loads the POU and its document.
    /// </summary>
    /// <param name="pou">The pou.</param>
    /// <param name="acfDocument">The acf document.</param>
		void	Load(IAcfPou pou, IAcfDocumentInfo acfDocument);

    /// <summary>
    /// Loads the POU, its document and a variable. When the sight is attached to variable
    /// monitoring tool window, this operation monitors this specific variable.
    /// </summary>
    /// <param name="pou">The pou.</param>
    /// <param name="acfDocument">The acf document.</param>
    /// <param name="acfVariable">The acf variable.</param>
    /// <param name="acfMonitoringDocument">The acf monitoring document.</param>
		void	Load(IAcfPou pou, IAcfDocumentInfo acfDocument, IAcfVariable acfVariable, string acfMonitoringDocument);

		/// <summary>
		/// Saves this instance.
		/// </summary>
		/// <returns></returns>
		bool	Save();

		/// <summary>
		/// Reloads this instance.
		/// </summary>
		/// <returns></returns>
		bool	Reload();

    /// <summary>
    /// Return the sub-document container.
    /// </summary>
    IWbSubDocumentManager SubDocManager { get; }

    /// <summary>
    /// Occurs when document debug mode changed.
    /// </summary>
    event Action<AcfDBGMODE> DebugModeChanged; // Informs sub-Doc of language container to make them like the DBGMODE switch.

                                               /// <summary>
                                               /// Creates the document content.
                                               /// </summary>
                                               /// <param name="acfDocument">
                                               /// The document info part. To manually created document content.
                                               /// It is created automatically when reading the file from the disk/
                                               /// </param>
    void CreateDocumentContent(IAcfDocumentInfo acfDocument);

    /// <summary>
    /// Creates the document information part.
    /// </summary>
    /// <param name="acfDocument">
    /// The document info part. To manually created document info .
    /// It is created automatically when reading the file from the disk/
    /// </param>
    void CreateDocumentInfoContent(IAcfDocumentInfo acfDocument);
	}
}
