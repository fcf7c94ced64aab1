namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The module-inhibited switch of a device.
    /// </summary>
    public interface IModuleInhibitedStatus : IEnabledStatus
    {
    }
}
