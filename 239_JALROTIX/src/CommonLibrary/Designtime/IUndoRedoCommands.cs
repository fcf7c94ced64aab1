namespace JALROTIX.CommonLibrary.Designtime
{
    /// <summary>
    /// Defines methods for undo/redo command executions.
    /// </summary>
    public interface IUndoRedoCommands
    {
        /// <summary>
        /// Undoes this instance.
        /// </summary>
        void Undo();

        /// <summary>
        /// Redoes this instance.
        /// </summary>
        void Redo();
    }
}
