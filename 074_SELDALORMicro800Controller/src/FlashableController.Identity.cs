using System.Threading;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using LORLEVEX.Comm;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;

namespace SELDALOR.Micro800Controller
{
    public partial class FlashableController
    {
        /// <summary>
        /// Reads the controller's identity object (Get_Attributes_All) and from it the state of
        /// the controller, as ReadControllerPortObject reads the port object.
        /// </summary>
        private CIPResponse ReadControllerIdentity(CommConnection commDriver, out IdentityObject.eState state)
        {
            state = default(IdentityObject.eState);
            OnlineResponseMessage response = null;
            using (AutoResetEvent commsComplete = new AutoResetEvent(false))
            {
                commDriver.SendMessage(
                    IdentityObjectGetAttributeAllMessage(), 0x123456, (messageReponse) =>
                    {
                        response = messageReponse;
                        commsComplete.Set();
                    });

                if (!commsComplete.WaitOne(FlashableController.CIPTimeout))
                {
                    return CIPResponse.Timeout;
                }
            }

            if (!response.Result.IsSuccess())
            {
                return CIPResponse.Failure;
            }

            state = ReadControllerStateFromCIPResponse(response.Data);
            return CIPResponse.Success;
        }
    }
}
