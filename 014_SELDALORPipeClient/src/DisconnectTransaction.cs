/*
 * Transaction carrying no data; Execute logs and calls Disconnect on the server it runs against,
 * and Client.Disconnect sends it.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class DisconnectTransaction : PipeTransaction
    {
        public DisconnectTransaction()
        {
        }

        public override void Execute(IPipeServer server)
        {
            logger_.Debug("Disconnect");
            server.Disconnect();
        }
    }
}
