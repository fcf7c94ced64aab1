using System;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Hosts a module editor session.
    /// </summary>
    public interface IModuleEditorContainer
    {
        /// <summary>
        /// ModuleConfigChanged is generated during start of the editor session when the 
        /// module editor tries to copy the existing configuration data from the project
        /// into its own data structure.
        /// </summary>
        event EventHandler<ModuleConfigChangedEventArgs> ModuleConfigChanged;

        /// <summary>
        /// Occurs after the module revision is changed.
        /// </summary>
        event EventHandler<ModuleSelectedEventArgs> ModuleRevisionChanged;

        /// <summary>
        /// Occurs after the editor is closed.
        /// </summary>
        event EventHandler EditorClosed;

        /// <summary>
        /// Gets the IO module manager.
        /// </summary>
        IIOModuleManager IOModuleManager { get; }

        /// <summary>
        /// Gets the module configuration page manager.
        /// </summary>
        IModuleConfigPageMgr ModuleConfigPageMgr { get; }

        /// <summary>
        /// Indicates whether the module configuration data changed.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Indicates whether CCW is connected to the controller.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the editor window title.
        /// </summary>
        string WindowTitle { get; }

        /// <summary>
        /// Shows the editor for the module.
        /// </summary>
        /// <param name="module">The module to edit.</param>
        /// <param name="pageID">The page to show.</param>
        void ShowEditor(IIOModule module, Guid pageID);

        /// <summary>
        /// Forces the editor to close.
        /// </summary>
        void ForceToClose();

        /// <summary>
        /// Gets the module being edited.
        /// </summary>
        /// <returns>The module being edited.</returns>
        IIOModule GetEditingModuleType();
    }

    /// <summary>
    /// Module type.
    /// </summary>
    public enum ModuleType
    {
        /// <summary>
        /// Embedded module
        /// </summary>
        Emb = 0,

        /// <summary>
        /// Expansion module
        /// </summary>
        Exp = 1,

        /// <summary>
        /// Universal Port module
        /// </summary>
        UPM = 2,

        /// <summary>
        /// All module types
        /// </summary>
        All = 0xFF
    };
}
