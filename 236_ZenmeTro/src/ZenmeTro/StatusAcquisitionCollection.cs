using System.Collections.Generic;

namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates collection of drives StatusAcquisition objects.
    /// </summary>
    public abstract class StatusAcquisitionCollection : System.Collections.ObjectModel.ReadOnlyCollection<StatusAcquisition>
    {
        /// <summary>
        /// Returns the StatusAcquisition for a drive port on the DeviceAccess.
        /// </summary>
        public abstract StatusAcquisition this[int nPortValue] { get; }

        /// <summary>
        /// Gets an instance of the <see cref="StatusAcquisitionCollection"/> object.
        /// </summary>
        public StatusAcquisitionCollection(IList<StatusAcquisition> list)
            : base(list)
        {
        }
    }
}
