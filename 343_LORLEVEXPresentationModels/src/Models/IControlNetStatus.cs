namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The ControlNet connection switch of a device.
    /// </summary>
    public interface IControlNetStatus : IEnabledStatus
    {
    }
}
