namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// SLE View model
    /// </summary>
    public interface ISafetyEditorVM
    {
        /// <summary>
        /// Editor view
        /// </summary>
        ISafetyEditorView EditorView { get; set; }

        /// <summary>
        /// Save the changes to backend service.
        /// </summary>
        void SaveSafetyConfigs();

        /// <summary>
        /// Reload the safety diagram.
        /// </summary>
        /// <param name="editor">SLE editor view interface</param>
        void ReloadSafetyConfigurations(ISafetyEditorView editor);

        /// <summary>
        /// This API is used to check/determine if any terminal in plugin 1, plugin 2, Embedded is used or not 
        /// so that device ID cann't be changed while connected to device.
        /// </summary>
        /// <param name="source">IO pin source</param>
        /// <returns>boolean result</returns>
        bool IsAnyTerminalUsed(IOSource source);

        /// <summary>
        /// Clean up resource.
        /// </summary>
        void Clean();
    }
}
