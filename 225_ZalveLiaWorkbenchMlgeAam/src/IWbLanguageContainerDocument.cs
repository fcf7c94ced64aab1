/*
 * A sub-document that holds one language container of a POU. A type manager picks it by language
 * kind for a master document, Load hands it the container, and it then follows debug mode switches
 * through OnDebugModeChanged, whose signature matches the master document's DebugModeChanged
 * event. The Show overloads navigate to a line and column, to a range inside a named sub-category
 * where an empty name means the POU itself, or to a breakpoint, each returning a bool.
 */
using System.Collections;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Fieldbus.Debug;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Mlge.Aam.Setting;
using System;

namespace ZalveLia.Workbench.Mlge.Aam
{
	/// <summary>
	/// Also a settings provider, so it can register default and global settings with a setting
	/// manager. LabelNameList is an untyped ArrayList, so its items need casting by the caller, and
	/// IsStencilSupported lets callers refuse stencil parts that cannot be inserted into this
	/// container.
	/// </summary>
	public interface IWbLanguageContainerDocument : IWbContainerDocument, IWbSubDocument, IWbDocument, IServiceProvider, System.ComponentModel.INotifyPropertyChanged, System.IDisposable, IWbSettingProvider, Workbench.Aam.IWbPart
	{
		/// <summary>Returns the kind of POU language the document holder can contain.</summary>
		AcfLanguageContainerKind SupportedKind { get; }

		/// <summary>Returns the POU's language container.</summary>
		IAcfLanguageContainer PouLanguageContainer { get; }

		/// <summary>Gets the comment.</summary>
		/// <value>The comment.</value>
		IAcfCommentedPart Comment { get; }

    /// <summary>Sets the comment.</summary>
    /// <param name="value">The value.</param>
		void SetComment(string value);

    /// <summary>Loads the specified language container.</summary>
    /// <param name="lc">The language container.</param>
		void Load(IAcfLanguageContainer lc);

    /// <summary>Called when debug mode is changed.</summary>
    /// <param name="dbgMode">The DBG mode.</param>
		void OnDebugModeChanged(AcfDBGMODE dbgMode);

    /// <summary>
    /// Shows the item.
    /// </summary>
    /// <param name="line">The line.</param>
    /// <param name="column">The column.</param>
    /// <param name="highligh">if set to <c>true</c> [highligh].</param>
    /// <returns></returns>
		bool Show(uint line, uint column, bool highligh);

    /// <summary>
    /// Shows the text box.
    /// </summary>
    /// <param name="subCategoryName">Name of the sub category or empty if root (POU).</param>
    /// <param name="line">The line.</param>
    /// <param name="column">The column.</param>
    /// <param name="endLine">The end line.</param>
    /// <param name="endColumn">The end column.</param>
    /// <param name="highligh">if set to <c>true</c> [highligh].</param>
    /// <returns></returns>
    bool Show(string subCategoryName, uint line, uint column, uint endLine, uint endColumn, bool highligh);

    /// <summary>
    /// Shows breakpoint item.
    /// </summary>
    /// <param name="breakpoint">The breakpoint.</param>
    /// <param name="highligh">if set to <c>true</c> [highligh].</param>
    /// <returns></returns>
    bool Show(IAcfBreakpoint breakpoint, bool highligh);

    /// <summary>
    /// Returns the list of existing labels.
    /// </summary>
    ArrayList LabelNameList { get; }

    /// <summary>
    /// Determines if a stencil is supported in this container.
    /// </summary>
    /// <param name="stencil">The stencil part.</param>
    /// <returns><c>true</c> if this stencil can be inserted here, false otherwise.</returns>
    bool IsStencilSupported(ZalveLia.Acf.Core.Authoring.IAcfStencilPart stencil);
	}
}
