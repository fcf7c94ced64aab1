using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LORLEVEX.Utilities.Message
{
    /// <remarks>
    /// Object hierarchy to implement the interface.  
    /// 1 ICipMessagingService - The base object that is maintained for a driver.  There should be one instance per driver
    /// 2 IConnection - Per connection supported by the driver
    /// 3 ICipConnectedMessaging - Per device.  Corresponds to a managed device.
    /// </remarks>
    public interface IConnection : IDisposable
    {
        /// <summary>
        /// Opens the connection to a remote path specified by the generic bytearray passed to it.
        /// This path may be a Data Network Port (DNP) which allows a PC to connect to each Data Network.
        /// </summary>
        /// <param name="path">The path to open the port</param>
        Result Open(string path);

        /// <summary>
        /// Selects one of SupportedConnectionTypes as the transport used first.
        /// </summary>
        Guid PrimaryConnectionType { get; set; }

        /// <summary>
        /// Limits how many sent messages may await replies at the same time.
        /// </summary>
        uint MaximumOutstandingMessages { get; set; }

        /// <summary>
        /// A path which defines a remote device connection. In the case of a Data Network Port (DNP), it will
        /// just specify the Data Network and the Node Address to open a connection to that device. It may also
        /// be a significantly longer path showing how to find a specific device on a more complicated network.
        /// As a general rule, this property is for internal use only, and the ConnectionPathDisplay, which is
        /// generated from this byte array, should be used when interacting with a user.
        /// </summary>
        string ConnectionPath { get; }

        /// <summary>
        /// User-facing form of ConnectionPath, intended for display rather than addressing.
        /// </summary>
        string ConnectionPathDisplay { get; }

        string Name { get; }

        /// <summary>
        /// Current lifecycle state; any change is reported through StatusChanged.
        /// </summary>
        StatusConnection Status { get; }

        IEnumerable<Guid> SupportedConnectionTypes { get; }

        /// <summary>
        /// Raised with the new StatusConnection whenever Status changes.
        /// </summary>
        event EventHandler<EventArgs<StatusConnection>> StatusChanged;

        /// <summary>
        /// Sends asynchronously; the callback receives the reply, and userToken lets the caller
        /// match replies to requests.
        /// </summary>
        void SendMessage(OnlineMessage message, object userToken, Action<OnlineResponseMessage> callback);

        /// <summary>
        /// Cancels only the listed messages that are still pending.
        /// </summary>
        void Cancel(IEnumerable<OnlineMessage> messages);

        void CancelAllMessages();

        /// <summary>
        /// Perform a test to see if we are still connected.
        /// </summary>
        /// <returns>Status of the device on the network.</returns>
        Task<StatusConnection> TestConnection();
    }
}
