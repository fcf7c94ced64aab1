using System.Collections.Generic;
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.Drive.Types
{
    /// <summary>
    /// ICCW project that deals with Drives.
    /// </summary>
    public interface ICcwDriveProject : ICcwProject
    {
        /// <summary>
        /// Drive Catalog details.
        /// </summary>
        IEnumerable<IDriveData> CatalogList { get; }
    }
}
