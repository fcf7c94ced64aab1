

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// The Translator Status.
    /// </summary>
    public enum TranslatorStatus
    {
        /// <summary>
        /// The translator is available and must be closed.
        /// </summary>
        Open,
        /// <summary>
        /// The translator is closed.
        /// </summary>
        Closed,
        /// <summary>
        /// The translator is waiting for asynchronous data.
        /// </summary>
        Pending
    }
}
