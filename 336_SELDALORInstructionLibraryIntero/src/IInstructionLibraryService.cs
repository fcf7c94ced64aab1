using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace SELDALOR.InstructionLibrary.Interop
{
    /// <summary>
    /// Service for obtaining the instruction library control.
    /// </summary>
    [Guid("EBC81068-EE80-4D39-9340-3CB5FA6CEE62")]
    [ComVisible(true)]
    public interface IInstructionLibraryService
    {
        /// <summary>
        /// Creates an instruction library control to be used in the toolbox.
        /// </summary>
        /// <param name="moniker">Extension moniker.</param>
        /// <param name="lib">Language Instruction Library used to filter content of this control.</param>
        /// <param name="setF1KeywordCallBack">Callback method for setting the F1 help.</param>
        /// <param name="mode">Controls how instruction items should be displayed.</param>
        /// <returns>Returns the created control.</returns>
        IInstructionLibraryControl CreateInstructionLibraryControl(string moniker, ILanguageInstructionLibrary lib, Action<string> setF1KeywordCallBack, DisplayMode mode = DisplayMode.Toolbar);
    }

    /// <summary>
    /// Controls how instructions are displayed.
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// Display the instructions as small icons.
        /// </summary>
        Toolbar,

        /// <summary>
        /// Display the instructions as a list of instructions.
        /// </summary>
        Toolbox,

        /// <summary>
        /// The display used when a caller names none: the same as the service's default, Toolbar.
        /// </summary>
        Default = Toolbar
    }

    /// <summary>
    /// Represents the library of instructions for a given programming language.
    /// </summary>
    public interface ILanguageInstructionLibrary
    {
        /// <summary>
        /// Gets the number of predifined groups in the instruction library per language.
        /// </summary>
        int FixedGroupCount { get; }
        /// <summary>
        /// Gets the language instructions.
        /// </summary>
        /// <returns>Returns the list of instructions.</returns>
        IEnumerable<IInstruction> GetInstructions();

        /// <summary>
        /// Notify the InsctructionLibrary to refresh its instructions.
        /// Its event is triggered by the extension when it detects a change
        /// </summary>
        event EventHandler Updated;
    }
}
