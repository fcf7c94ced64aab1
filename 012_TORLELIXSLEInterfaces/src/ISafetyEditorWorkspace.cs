using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// SLE device workspace
    /// </summary>
    public interface ISafetyEditorWorkspace
    {
        /// <summary>
        /// Clean up workspace
        /// </summary>
        void CleanUp();
    }
}
