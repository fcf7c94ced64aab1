namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Represents a place holder for the task when a code or
    /// feature compile error occurs.
    /// </summary>
    public interface IErrorTaskService
    {
        /// <summary>
        /// Clear the Error List
        /// </summary>
        void Clear();

        /// <summary>
        /// Add error into Error List
        /// </summary>
        int AddErrorTask(Micro800BuildError task);
    }
}
