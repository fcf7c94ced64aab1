/*
 * Reads the firmware package in a folder, such as one on an SD card, from its .nvs files:
 * NewRevision lines give the revision, Identity1 lines give the catalog, and NewRevision and
 * FileSize lines add to a byte total, all kept in the public properties.
 */
using System;
using System.Globalization;
using System.IO;

namespace SdCardUtilityToolBase
{
    /// <summary>
    /// SDCardFirmwareInfo
    /// </summary>
    public class SDCardFirmwareInfo
    {
        /// <summary>
        /// CatalogName
        /// </summary>
        public string CatalogName { get; set; }

        /// <summary>
        /// Revision
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// FirmwarePkgPath
        /// </summary>
        public string FirmwarePkgPath { get; set; }

        /// <summary>
        /// TotalSize
        /// </summary>
        public string TotalSize { get; set; }

        /// <summary>
        /// GetInfoFromSDCard
        /// </summary>
        /// <param name="fwPath">fwPath</param>
        /// <returns>bool</returns>
        public bool GetInfoFromSDCard(string fwPath)
        {
            double totalFileSize = 0;
            var dirInfo = new DirectoryInfo(fwPath);
            if (!dirInfo.Exists)
            {
                return false;
            }

            foreach (var fileInfo in dirInfo.GetFiles("*.nvs"))
            {
                // only the one associated with the current Firmware pkg is selected
                var sr = fileInfo.OpenText();
                string str;
                while ((str = sr.ReadLine()) != null)
                {
                    // Revision is overwritten by each NewRevision line, so with several .nvs files
                    // the last one read wins; each such line also adds that .nvs file's own length
                    // to the total.
                    if (str.StartsWith("NewRevision"))
                    {
                        var param = str.Split(' ');
                        Revision = param[param.Length - 1];
                        totalFileSize += Convert.ToDouble(fileInfo.Length);
                    }

                    if (str.StartsWith("FileSize"))
                    {
                        var param = str.Split(' ');
                        totalFileSize += Convert.ToDouble(param[param.Length - 1]);
                    }

                    if (!str.StartsWith("Identity1"))
                    {
                        continue;
                    }

                    var param1 = str.Split(' ');
                    // The catalog is the last space-separated token cut at the first semicolon, so
                    // "Identity1 ABC;x" gives "ABC"; like Revision, a later line overwrites it.
                    CatalogName = param1[param1.Length - 1].Split(';')[0];
                }

                sr.Close();
            }

            // With no .nvs files the method still returns true, setting the total to "0KB" and
            // leaving the catalog and revision unchanged.
            TotalSize = Math.Round(totalFileSize / 1024, 1).ToString(CultureInfo.CurrentCulture) + "KB";
            FirmwarePkgPath = fwPath;

            return true;
        }
    }
}
