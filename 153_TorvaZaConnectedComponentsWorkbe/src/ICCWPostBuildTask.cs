namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This interface is implemented by the classes that does any build actions after framer and instance engine
    /// </summary>
    public interface ICCWPostBuildTask
    {
        /// <summary>
        /// Method to execute the post build task
        /// </summary>
        void Execute();
    }
}
