using System;
using System.Threading.Tasks;

namespace LORLEVEX.Utilities.Message
{
    /// <remarks>
    /// Object hierarchy to implement the interface.  
    /// 1 ICipMessagingService - The base object that is maintained for a driver.  There should be one instance per driver
    /// 2 IConnection - Per connection supported by the driver
    /// 3 ICipConnectedMessaging - Per device.  Corresponds to a managed device.
    /// </remarks>
    public interface ICipConnectedMessaging : IConnection
    {
        /// <summary>
        /// Default connection timeout offered to callers of ConnectAsync.
        /// </summary>
        uint CipConnectionTimeoutDefaultValue { get; }

        /// <summary>
        /// Default requested packet interval offered to callers of ConnectAsync.
        /// </summary>
        uint CipConnectionRpiDefaultValue { get; }

        /// <summary>
        /// Upper packet size for the connection, a bound for the packetSize argument.
        /// </summary>
        uint CipConnectionMaxPacketSize { get; }

        uint ConnectionId { get; }

        /// <summary>
        /// Reports whether the CIP connection is up, which is separate from the IConnection Status.
        /// </summary>
        bool IsCipConnected { get; }

        /// <summary>
        /// Connect to the device and attempt do a forward open for io
        /// </summary>
        Task<Result> ConnectAsync(byte[] ioi, uint packetSize, uint rpi, uint connectionTimeout, uint userToken, Action<Response<ConnectionStatus>> connectionStatusDelegate);


        /// <summary>
        /// Disconnects from the device.  All the device device buffers will be released.
        /// </summary>
        Task DisconnectAsync();
    }
}
