using System.Collections.Generic;

namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates a drives ControlAcquisition objects.
    /// </summary>
    public abstract class ControlAcquisitionCollection : System.Collections.ObjectModel.ReadOnlyCollection<ControlAcquisition>
    {
        /// <summary>
        /// Returns the ControlAcquisition for a drive port on the DeviceAccess.
        /// </summary>
        public abstract ControlAcquisition this[int nPortValue] { get; }

        /// <summary>
        /// Gets an instance of the <see cref="ControlAcquisitionCollection"/> object.
        /// </summary>
        public ControlAcquisitionCollection(IList<ControlAcquisition> list)
            : base(list)
        {
        }
    }
}
