/*
 * Transaction carrying no data; Execute logs and calls Stop on the server it runs against, and
 * Client.Stop sends it without checking the reply.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class StopServerTransaction : PipeTransaction
    {
        public StopServerTransaction()
        {
        }

        public override void Execute(IPipeServer server)
        {
            logger_.Debug("Stop Pipe Server");
            server.Stop();
        }
    }
}
