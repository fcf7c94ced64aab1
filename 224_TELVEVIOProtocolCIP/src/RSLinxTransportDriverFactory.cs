/*
 * Implements the transport factory; each call returns a new RSLinxTransportDriver instance.
 */
namespace TELVEVIO.Protocol.CIP
{
    public class RSLinxTransportDriverFactory : IRSLinxTransportDriverFactory
    {
        public ICIPTransport CreateRSLinxTransportDriver()
        {
            return new RSLinxTransportDriver();
        }
    }
}
