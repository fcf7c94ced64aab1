using System.Collections.Generic;
using System.Linq;


namespace JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo
{
    /// <summary>
    /// The System Info Interface provides methods and events nessesary to obtain 
    /// the Engine information to build a list of Screen resolutions that are applicable
    /// </summary>
    public interface IPVcSystemInfo
    {
         /// <summary>
        /// Gets the platfor information from PVc Runtime Engine
        /// </summary>
        /// <param name="availableResolutions">List of all available resolutions for the current platform</param>
        /// <param name="isManualEntryeNabled">is manual entry enabled on the current platform</param>
        /// <param name="platform">the current platform information</param>
        /// <returns>true if successful, otherwise false</returns>
        bool GetPlatformInfo (ref List<string> availableResolutions, out bool isManualEntryeNabled, out string platform);
    }
}
