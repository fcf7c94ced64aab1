/*
 * Exposes a single read-only device type string.
 */
namespace LORLEVEX.PresentationModels.Models
{
    public interface IDeviceType
    {
        string DeviceType { get; }
    }
}
