/*
 * Transaction that copies the server's IsConnected flag into Connected, which stays false until
 * Execute runs; Client.IsConnected sends it after its local check.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class IsConnectedTransaction : PipeTransaction
    {
        public Boolean Connected { get; set; }

        public IsConnectedTransaction()
        {
            Connected = false;
        }

        public override void Execute(IPipeServer server)
        {
            logger_.Debug("IsConnected");
            Connected = server.IsConnected;
        }
    }
}
