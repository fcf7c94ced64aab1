namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The unicast connection switch of a device.
    /// </summary>
    public interface IUnicastStatus : IEnabledStatus
    {
    }
}
