using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Class that takes the existing means for writing a temporary control timeout using Pccc
    /// and turns it into something that can be used by SetupTool for temporary CIP writes.
    /// </summary>
    public class ControlTimeoutPcccAdapter : IWritable<TimeSpan>
    {
        #region Constructors

        /// <summary>
        /// Construct for a owner interface and connection.
        /// </summary>
        /// <param name="owner">Owner interface which will provide the write information.</param>
        /// <param name="connection">Connection which will be used for sending the messages.</param>
        public ControlTimeoutPcccAdapter(IStdDriveControl owner, IConnection connection)
        {
            // The owner is stored but never read here; only the connection is used to send the
            // timeout write.
            m_owner = owner;
            m_connection = connection;
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Get a timeout write message for PCCC connections.
        /// </summary>
        /// <param name="timeout">Timeout to write.</param>
        /// <returns>Readable message.</returns>
        public static PcccMessage GetTimeoutWriteMessage(TimeSpan timeout)
        {
            PcccMessage message = new PcccMessage();
            // The timeout is sent as whole seconds in one word of N42:3. TotalSeconds is truncated
            // toward zero and cast through ushort, so 90.7 s writes 90 and 40000 s writes the bit
            // pattern of 40000, which reads back as -25536 in the short array.
            message.MakeTypedWriteNFileMessage("N42:3", new short[] { (short)(ushort)timeout.TotalSeconds });
            // Low priority so the timeout write does not push ahead of other traffic on the
            // connection.
            message.Priority = MessagePriority.Low;

            return message;
        }


        /// <summary>
        /// Perform a write of the Timeout value.
        /// </summary>
        /// <param name="value">Value to write.</param>
        /// <param name="userToken">User token to use for completion return.</param>
        /// <param name="callback">Return for write completion.</param>
        public void BeginWrite(TimeSpan value, object userToken, Action<Response> callback)
        {
            // The callback is required because the completion lambda always invokes it.
            Guard.ArgumentNotNull(callback, "callback");

            // No user token is passed to the send; the caller's token is stamped onto the response
            // inside the completion instead.
            m_connection.SendIfValid(
                GetTimeoutWriteMessage(value),
                null,
                response =>
                {
                    response.UserToken = userToken;
                    callback(response);
                });
        }


        #endregion

        #region Members

        /// <summary>
        /// Owner interface for the adapter.
        /// </summary>
        private IStdDriveControl m_owner;

        /// <summary>
        /// Connection which the PCCC write will be performed on.
        /// </summary>
        private IConnection m_connection;

        #endregion
    }
}
