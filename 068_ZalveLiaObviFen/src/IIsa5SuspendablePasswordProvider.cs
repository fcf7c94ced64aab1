using ZalveLia.ObviFen.Core.Rights;

namespace ZalveLia.ObviFen
{
    /// <summary>
    /// Adds a switch that turns off password handling for a single object.
    /// </summary>
    internal interface IIsa5SuspendablePasswordProvider : IIsa5PasswordProvider
    {
        /// <summary>
        /// Gets a value or sets the value indicating whether password handling should be suspended for this object.
        /// </summary>
        bool IsPasswordSuspended { get; set; }
    }
}
