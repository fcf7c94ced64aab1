using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Provides a means for differentiating between an update send for a pending
    /// edit and a normal update.
    /// </summary>
    public class PendingEditUpdateInfo : UpdateInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PendingEditUpdateInfo"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="data">The data.</param>
        public PendingEditUpdateInfo(IChangingData source, Datum data)
            : base(source, data, null)
        {
        }
    }
}
