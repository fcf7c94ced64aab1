/*
 * Transaction that carries a path and an edition string to the server, which uses them to set its
 * path and connect. Client.SetCIPPath sends it after clearing its local state.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class SetCIPPathTransaction : PipeTransaction
    {
        public String CIPPath { get; set; }

        public String CurrentRSLinxEdition { get; set; }

        public SetCIPPathTransaction()
        {
        }

        public SetCIPPathTransaction(String cipPath, String currentRSLinxEdition)
        {
            CIPPath = cipPath;
            CurrentRSLinxEdition = currentRSLinxEdition;
        }

        public override void Execute(IPipeServer server)
        {
            logger_.Debug("SetPath: " + CIPPath);
            // A false result adds error code 0xFFFFFFFF with the path in the message;
            // Client.EvaluateResponse then stores it as the client's ErrorObject.
            if(!server.SetPathAndConnect(CIPPath, CurrentRSLinxEdition))
            {
                AddErrorObject(0xFFFFFFFF, "Unable to connect to " + CIPPath);
            }
        }

        public override String ToString()
        {
            return String.Format("SetCipPath: {0}", CIPPath);
        }
    }
}
