namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Port number and description.
    /// </summary>
    public interface IPort
    {
        /// <summary>
        /// Gets the port number.
        /// </summary>
        int PortNum { get; }

        /// <summary>
        /// Gets the port description.
        /// </summary>
        string PortDescription { get; }
    }
}
