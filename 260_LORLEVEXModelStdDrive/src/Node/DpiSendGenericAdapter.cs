using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Active adapter for driving DPI communications for DPI Originator VS PCCC commands.
    /// </summary>
    public class DpiSendGenericAdapter : ISendDpiGenericAdapter
    {
        /// <summary>
        /// Construct for the node in question.
        /// </summary>
        /// <param name="node">Node that we are communicating with.</param>
        public DpiSendGenericAdapter(IStdDriveNode node)
        {
            Node = node;
        }

        #region Methods

        /// <summary>
        /// Send a message that comes from generic DPI services.
        /// </summary>
        /// <param name="message">Generic DPI message to send.</param>
        /// <returns>Response received.</returns>
        public OnlineResponseMessage SendGeneric(DpiMessage message)
        {
            // If data write service, check to see if the node is in a writeable state.
            if (message.ServiceType == (DpiService)99)
            {
                // Only service 99 is gated by CanWrite; every other DPI service goes straight to
                // the connection.
                Result canWriteResult = Node.CanWrite(null);
                if (!canWriteResult.IsSuccess())
                {
                    // A refused write never reaches the drive: the caller gets a response carrying
                    // only the CanWrite failure and no data.
                    OnlineResponseMessage returnMessage = new OnlineResponseMessage();
                    returnMessage.Result = canWriteResult;
                    return returnMessage;
                }
            }

            // Sent synchronously, so the caller's thread blocks until the connection returns a
            // response.
            return Node.Connection.SendSyncIfValid(message);
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Node for this node interface.
        /// </summary>
        public IStdDriveNode Node { get; private set; }

        #endregion
    }
}
