namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The feedback status of one port of a multi-port device.
    /// </summary>
    public interface IFeedbackStatusPort : IFeedbackStatus, IPort
    {
    }
}
