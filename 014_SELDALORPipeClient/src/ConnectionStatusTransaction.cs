/*
 * Transaction that logs the server's ConnectionStatus and copies it into its own property; the
 * value is Closed until Execute runs.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using LORLEVEX.Utilities.Message;
using System;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class ConnectionStatusTransaction : PipeTransaction
    {
        public ConnectionStatus ConnectionStatus { get; private set; }

        public ConnectionStatusTransaction()
        {
            // Closed is what a caller sees when the transaction comes back without being executed.
            ConnectionStatus = ConnectionStatus.Closed;
        }

        public override void Execute(IPipeServer server)
        {
            logger_.Debug("ConnectionStatusTransaction" + server.ConnectionStatus.ToString());
            ConnectionStatus = server.ConnectionStatus;
        }
    }
}
