/*
 * Declares the factory contract whose one method returns an ICIPTransport.
 */
namespace TELVEVIO.Protocol.CIP
{
    public interface IRSLinxTransportDriverFactory
    {
        ICIPTransport CreateRSLinxTransportDriver();
    }
}
