namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The major-fault-on-connection-loss switch of a device.
    /// </summary>
    public interface IFaultedStatus : IEnabledStatus
    {
    }
}
