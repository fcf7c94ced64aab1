namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Schedules transactions that repeat at a fixed interval; each transaction is registered and
    /// removed by its delegate instance.
    /// </summary>
    public interface IScanManager
    {
        /// <summary>
        /// Adds a specific transaction to the scan manager
        /// </summary>
        /// <param name="rate">The rate in milliseconds to invoke transaction.</param>
        /// <param name="txn">The transaction to invoke.</param>
        void Add(long rate, ScanItemTransaction txn, object state);

        /// <summary>
        /// Removes a specific transaction from the scan manager
        /// </summary>
        void Remove(ScanItemTransaction txn);

        /// <summary>
        /// Starts the managed scan
        /// </summary>
        void Start();
        
        /// <summary>
        /// Stops the managed scan
        /// </summary>
        /// <remarks>
        /// Stop is used instead of Pause because resources are disposed
        /// when the timer is paused, therefore an entire restart is
        /// needed as opposed to a simple pause and resume.
        /// </remarks>
        void Stop();

    }
}
