namespace LORLEVEX.Model.StdDrive.Node
{
    using Utilities.Message;

    /// <summary>
    /// A limited method for sending DPI Messages out of an adapter.
    /// </summary>
    public interface ISendDpiGenericAdapter
    {
        /// <summary>
        /// Sends a DPI message to the adapter.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>An OnlineResponseMessage.</returns>
        OnlineResponseMessage SendGeneric(DpiMessage message);
    }
}
