/*
 * Transaction that reads the connection path of the server's CommDriver into CIPPath and logs it;
 * Client.GetCIPPath returns that value after a successful send.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class GetCIPPathTransaction : PipeTransaction
    {
        public String CIPPath { get; private set; }

        public GetCIPPathTransaction()
        {
        }

        public override void Execute(IPipeServer server)
        {
            // With no CommDriver the path is "", so callers can't tell that case apart from an
            // empty path.
            CIPPath = (server.CommDriver != null) ? server.CommDriver.ConnectionPath : "";
            logger_.Debug("GetPath: " + CIPPath);
        }

        public override String ToString()
        {
            return String.Format("GetCipPath: {0}", CIPPath);
        }
    }
}
