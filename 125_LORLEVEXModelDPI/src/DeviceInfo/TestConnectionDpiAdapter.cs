/*
 * Checks that a DPI device answers by sending two synchronous requests in turn on the owner's
 * connection: the family-code read for the owner's port, then the real-ports read. Each request is
 * marked ExpectedCommError.Internal. The first failing result is returned as is, and success comes
 * only when both succeed.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    public class TestConnectionDpiAdapter : ITestConnectionAdapter
    {
        private IDpiDeviceInfoClass m_owner;
        public TestConnectionDpiAdapter(IDpiDeviceInfoClass owner)
        {
            m_owner = owner;
        }

        public Result SendTest()
        {
            // Uses the owner's PortNumber and virtual flag, so the test targets the same port the
            // device info refers to.
            var request = PortManagementDpiReadSource.MessageFamilyCode(m_owner.PortNumber, m_owner.IsVirtualDevice);
            request.ExpectedCommError = ExpectedCommError.Internal;

            var result = m_owner.Connection.SendSynchronous(request).Result;
            if (!result.IsSuccess())
            {
                return result;
            }
            // Sent only after the family-code request succeeded; this request takes no port
            // argument.
            var ports = PortManagementDpiReadSource.GetRealPortsMessage();
            ports.ExpectedCommError = ExpectedCommError.Internal;

            result = m_owner.Connection.SendSynchronous(ports).Result;
            if (!result.IsSuccess())
            {
                return result;
            }
            return Result.GetSuccessResult();
        }
    }
}
