namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Interface to manage Feature configuration file (in XML format)
    /// </summary>
    public interface IFeatureConfigFileManager
    {
        /// <summary>
        /// Major file version, major changes to the file structure, major sytnax change etc.
        /// </summary>
        uint MajorVersion
        {
            // Bump the major version when the file structure or syntax changes in a major way;
            // files with a different major version cannot be read as if they were the same format.
            get;
            set;
        }

        /// <summary>
        /// Minor file version, minor changes to the file strcutre, minor syntax change etc.
        /// </summary>
        uint MinorVersion
        {
            get;
            set;
        }

        /// <summary>
        /// When set, exporting skips writing to the file, so ExportConfiguration may leave the file
        /// on disk unchanged.
        /// </summary>
        bool SkipSaveToFileDuringExport
        {
            get;
            set;

        }

        /// <summary>
        /// Gets the full path and filename of the xml file
        /// </summary>
        /// <returns>XML Path</returns>
        string GetXMLConfigFilePath();

        /// <summary>
        /// Load Configuration from XML file
        /// </summary>
        /// <param name="filePath">Path of the file to load from</param>
        /// <returns>true if load successfully, false otherwise</returns>
        bool GetFromXMLFile(string filePath);

        /// <summary>
        /// Export Configuration to Zip file for major revision update
        /// </summary>
        /// <param name="fileName">Name of the export file</param>
        void ExportConfiguration(string fileName);
        /// <summary>
        /// Store Configuration to XML file
        /// </summary>
        /// <param name="filePath">Path of the xml file</param>
        /// <returns>true if save successfully, false otherwise</returns>
        bool SaveToXMLFile(string filePath);

        /// <summary>
        /// Store Configuration to Stream
        /// </summary>
        /// <param name="stream">Feature file stream</param>
        /// <returns>true if save successfully, false otherwise</returns>
        bool SaveToStream(System.IO.Stream stream);

        /// <summary>
        /// Sets the current feature compile last result.
        /// </summary>
        void SetCompileStatus(bool bPassed);

        /// <summary>
        /// Checks the configuration file to see if we are up to date with hte features file.
        /// </summary>
        /// <returns>true, if we are up to date</returns>
        bool IsConfigFileUpToDate();
    }
}
