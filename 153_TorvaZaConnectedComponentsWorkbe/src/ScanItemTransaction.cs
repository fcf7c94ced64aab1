namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// An 'action' that can be performed upon an object
    /// </summary>
    public abstract class ScanItemTransaction
    {
        /// <summary>
        /// Executes a transaction upon a given state/object
        /// </summary>
        /// <param name="state">State/data object</param>
        public abstract void Execute(object state);

        /// <summary>
        /// Transaction name
        /// </summary>
        public abstract string Name { get; }

    }
}
