/*
 * Locates firmware packages by catalog. A static map from catalog to relative folder is built once
 * from the controller info XML. That folder is appended to the path given to SetControlFlashPath
 * to reach a folder of .nvs files. GetRevisions scans those files for revisions whose major number
 * passes the SD card check. GetFiles collects the file names and total size of one chosen revision
 * into the public properties. SetControlFlashPath must be called first, because both methods build
 * their paths from it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SdCardUtilityToolBase
{
    /// <summary>
    /// FirmwareInfo
    /// </summary>
    public class FirmwareInfo
    {
        /// <summary>
        /// control flash path
        /// </summary>
        private string controlFlashPath;
        
        /// <summary>
        /// nvs file path dictionary
        /// </summary>
        private static Dictionary<string, string> nvsFilePathDictionary;
        
        /// <summary>
        /// CatalogName
        /// </summary>
        public string CatalogName { get; set; }

        /// <summary>
        /// Revision
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// FileNameList
        /// </summary>
        public List<string> FileNameList { get; private set; }

        /// <summary>
        /// FirmwarePkgPath
        /// </summary>
        public string FirmwarePkgPath { get; private set; }

        /// <summary>
        /// TotalSize
        /// </summary>
        public string TotalSize { get; private set; }

        /// <summary>
        /// Built on first use and kept in a static field, so every instance shares one map; a
        /// catalog that is not a key makes the indexer in GetRevisions throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, string> NvsFilePathDictionary => nvsFilePathDictionary ?? (nvsFilePathDictionary = CcwControllerInfoParser.GetControllerNvsFilePathDictionary());
        
        /// <summary>
        /// Sets the control flash path.
        /// </summary>
        /// <param name="strContolFlashPath">controlFlashPath</param>
        public void SetControlFlashPath(string strContolFlashPath)
        {
            controlFlashPath = strContolFlashPath;
        }

        /// <summary>
        /// GetRevisions
        /// </summary>
        /// <param name="catalog">catalog</param>
        /// <returns>The supported revisions</returns>
        public List<string> GetRevisions(string catalog)
        {
            // The base path and the relative folder are joined as plain strings with no separator
            // added, so the base path is expected to end with one.
            var dirInfo = new DirectoryInfo(controlFlashPath + NvsFilePathDictionary[catalog]);
            var revisionNumberList = new List<string>();
            foreach (var fileInfo in dirInfo.GetFiles("*.nvs"))
            {
                // only the one associated with the current Firmware pkg is selected
                var sr = fileInfo.OpenText();
                string str;
                // Only lines starting with NewRevision matter here, and the last space-separated
                // token is taken as the revision, so "NewRevision 33.011" gives "33.011".
                while ((str = sr.ReadLine()) != null)
                {
                    if (!str.StartsWith("NewRevision"))
                    {
                        continue;
                    }

                    var param = str.Split(' ');
                    var revisionNumber = param[param.Length - 1];
                    if (!IsSdCardSupported(fileInfo, revisionNumber) || revisionNumberList.Contains(revisionNumber))
                    {
                        continue;
                    }

                    revisionNumberList.Add(revisionNumber);
                    // Once one revision is added, the rest of this file is skipped, so each file
                    // adds at most one revision; a NewRevision line that fails the check lets the
                    // scan go on to later lines.
                    break;
                }
            }

            return revisionNumberList;
        }

        /// <summary>
        /// Whether the Sd Card feature is supported.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="revisionNum">The revision num.</param>
        /// <returns>Returns whether the Sd Card feature is supported</returns>
        private bool IsSdCardSupported(FileInfo file, string revisionNum)
        {
            if (file == null)
            {
                return false;
            }

            try
            {
                // The catalog is the file name up to the first underscore, so "ABC_1.nvs" gives
                // "ABC", and the major part of the revision is checked against the controller info
                // XML; a revision that Version.Parse rejects, such as "33" with no dot, ends in
                // the catch and counts as unsupported.
                var strs = file.Name.Split('_');
                var catalog = strs[0];
                var verInfo = Version.Parse(revisionNum);
                return CcwControllerInfoParser.IsSdCardSupported(catalog, verInfo.Major);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// GetFiles
        /// </summary>
        /// <param name="fwCatalog">fwCatalog</param>
        /// <param name="fwRevision">fwRevision</param>
        /// <returns>bool</returns>
        public bool GetFiles(string fwCatalog, string fwRevision)
        {
            // Unlike GetRevisions, an unknown catalog is checked up front and reported as false
            // instead of throwing.
            if (fwCatalog == null || fwRevision == null || !NvsFilePathDictionary.ContainsKey(fwCatalog))
            {
                return false;
            }

            double totalFileSize = 0;

            var fileNameList = new List<string>();
            var dirInfo = new DirectoryInfo(controlFlashPath + NvsFilePathDictionary[fwCatalog]);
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
                    // A NewRevision line that differs from fwRevision ends the read of this file,
                    // so its later lines are not used; a matching one adds the .nvs file itself to
                    // the list and its own byte length to the total.
                    if (str.StartsWith("NewRevision"))
                    {
                        var param = str.Split(' ');
                        var revision = param[param.Length - 1];
                        if (!revision.Equals(fwRevision))
                        {
                            break;
                        }

                        fileNameList.Add(fileInfo.Name);
                        totalFileSize += Convert.ToDouble(fileInfo.Length);
                    }

                    // FileSize lines add their last token, parsed as a double, to the running byte
                    // total, and DataFileName lines add the data file name they refer to.
                    if (str.StartsWith("FileSize"))
                    {
                        var param = str.Split(' ');
                        totalFileSize += Convert.ToDouble(param[param.Length - 1]);
                    }

                    if (!str.StartsWith("DataFileName"))
                    {
                        continue;
                    }

                    var param1 = str.Split(' ');
                    fileNameList.Add(param1[param1.Length - 1]);
                }

                sr.Close();
            }

            // Bytes become kilobytes rounded to one decimal, so 2048 + 1536 = 3584 bytes gives
            // "3.5KB"; the properties are only set on success, so a false return leaves earlier
            // values in place.
            TotalSize = Math.Round(totalFileSize / 1024, 1) + "KB";
            FileNameList = fileNameList;
            CatalogName = fwCatalog;
            Revision = fwRevision;
            FirmwarePkgPath = controlFlashPath + NvsFilePathDictionary[fwCatalog];

            return true;
        }
    }
}
