/*
 * Transaction whose Execute ignores the server argument and reads the controller mode through a
 * new IXLClient. It stores the mapped ControllerOperatingState, which stays IsNull until Execute
 * runs.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;
using System.Security.Cryptography.X509Certificates;
using IXLStandard = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLStandard;

namespace SELDALOR.PipeClient
{
    [Serializable]
    public class ControllerModeTransaction : PipeTransaction
    {
        public IXLStandard.ControllerOperatingState ControllerMode { get; private set; }

        public ControllerModeTransaction()
        {
            ControllerMode = IXLStandard.ControllerOperatingState.IsNull;
        }

        public override void Execute(IPipeServer server)
        {
            // Each run builds a fresh client, whose constructor opens the server-ready event again
            // before any message is sent.
            IXLClient client = new IXLClient();
            IXLStandard.ControllerOperatingState controllerState = client.GetControllerMode();
            ControllerMode = controllerState;
        }

        public override String ToString()
        {
            return String.Format("ControllerModeTransaction: mode: {0}", ControllerMode.ToString());
        }
    }
}
