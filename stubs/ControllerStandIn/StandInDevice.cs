// A device behind the stand-in driver connection: a controller or an operator-panel terminal. It
// answers each CIP request sent to it with a CIP general status and the reply data.
namespace ControllerStandIn
{
    public interface IStandInDevice
    {
        byte Answer(byte service, uint classNumber, uint? instance, uint? attribute, byte[] data, out byte[] reply);
    }
}
