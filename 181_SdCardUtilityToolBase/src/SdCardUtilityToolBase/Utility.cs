/*
 * Lists the removable drives that are ready, with their name, free space and total size, as
 * candidate SD cards.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SdCardUtilityToolBase
{
    /// <summary>
    /// The util for sd card program file.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Gets the avaliable usb driver list.
        /// </summary>
        /// <returns>Returns usb driver list</returns>
        public static IList<SdCardInfo> GetAvaliableSdCard()
        {
            var sdDriverList = new List<SdCardInfo>();
            try
            {
                foreach (var driverInfo in DriveInfo.GetDrives())
                {
                    // Drives that are not ready are skipped before their sizes are read.
                    if (driverInfo.DriveType != DriveType.Removable || !driverInfo.IsReady)
                    {
                        continue;
                    }
                    
                    sdDriverList.Add(new SdCardInfo
                    {
                        Name = driverInfo.Name,
                        AvaliableUsageMemory = driverInfo.AvailableFreeSpace,
                        TotalMemory = driverInfo.TotalSize
                    });
                }

                return sdDriverList;
            }
            catch (Exception)
            {
                // If listing or reading a drive throws, the drives collected so far are returned
                // instead of the error.
                return sdDriverList;
            }
        }
    }
}
