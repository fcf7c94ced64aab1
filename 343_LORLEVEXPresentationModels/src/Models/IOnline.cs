namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Online flag shared by the status models.
    /// </summary>
    public interface IOnline
    {
        /// <summary>
        /// Gets if the device is online.
        /// </summary>
        bool IsOnline { get; }
    }
}
