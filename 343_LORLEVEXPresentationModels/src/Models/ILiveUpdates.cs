namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Pauses and resumes live polling, for example while the screen is hidden.
    /// </summary>
    public interface ILiveUpdates
    {
        /// <summary>
        /// Resume getting live updates.
        /// </summary>
        void EnableUpdates();

        /// <summary>
        /// Stop getting live updates.
        /// </summary>
        void DisableUpdates();
    }
}
