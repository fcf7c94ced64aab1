/*
 * Tests whether a device answers by sending two DPI port-management requests in order: a
 * message-family-code read for the owner's port, then a real-ports query. Each request is marked
 * ExpectedCommError.NoSend. The first failure is returned, and success comes only when both
 * requests succeed.
 */
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    public class TestConnectionDpiAdapter : ITestConnectionAdapter
    {
        IDsiDeviceInfoClass m_owner;
        public TestConnectionDpiAdapter(IDsiDeviceInfoClass owner)
        {
            m_owner = owner;
        }

        public Result SendTest()
        {
            var message = PortManagementDpiReadSource.MessageFamilyCode(m_owner.PortNumber, false);
            message.ExpectedCommError = ExpectedCommError.NoSend;
            Result result = m_owner.Connection.SendSynchronous(message).Result;
            if (!result.IsSuccess()) return result;

            var getRealPortMessage = PortManagementDpiReadSource.GetRealPortsMessage();
            getRealPortMessage.ExpectedCommError = ExpectedCommError.NoSend;
            result = m_owner.Connection.SendSynchronous(getRealPortMessage).Result;
            if (!result.IsSuccess()) return result;

            return Result.GetSuccessResult();
        }
    }
}
