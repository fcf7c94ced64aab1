/*
 * Chooses a parser for a package config file from the version attribute on its root element.
 * GetFileParser reads that version, asks the shared ConfigFileParserFactory for the loader
 * registered under it, and returns the loader as an IMSPPackageConfigFileParser. A missing
 * version, an unknown version, or a loader that does not implement the parser interface each give
 * null. The caller still has to call Load on the returned parser.
 */
using System;
using System.Xml;
using SELDALOR.VersionControlFramework;

namespace SELDALOR.MSP.PackageToolBase
{
    public class MSPPackageConfigFileLoader : IMSPPackageConfigFileLoader
    {
        #region Public Methods

        public IMSPPackageConfigFileParser GetFileParser(string filePath)
        {
            // For a root element carrying version="1.0", the string "1.0" is passed to
            // GetFileLoader; MSPPackageConfigFileParser is exported with Version "1.0".
            string fileVersion = GetFileVersion(filePath);
            if (string.IsNullOrWhiteSpace(fileVersion))
            {
                return null;
            }

            IFileLoader fileLoader = ConfigFileLoaderMgr.GetFileLoader(fileVersion);
            if (null == fileLoader)
            {
                return null;
            }

            // The as cast gives null rather than throwing when the loader does not implement
            // IMSPPackageConfigFileParser.
            return fileLoader as IMSPPackageConfigFileParser;
        }

        #endregion

     
        #region Protected Methods

        /// <summary>
        /// Virtual, so a subclass can read the version from somewhere else. A blank path, an
        /// unreadable or malformed file, and a root element without the attribute all return an
        /// empty string.
        /// </summary>
        protected virtual string GetFileVersion(string filePath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched while it loads.
            xmlDoc.XmlResolver = null;

            if (string.IsNullOrWhiteSpace(filePath))
            {
                return string.Empty;
            }

            try
            {
                xmlDoc.Load(filePath);
                // Get document version
                if (xmlDoc.DocumentElement.HasAttribute(FILE_VERSION_NODE))
                {
                    return xmlDoc.DocumentElement.GetAttribute(FILE_VERSION_NODE);
                }

                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion


        #region Private Fields

        private const string FILE_VERSION_NODE = "version";


        /// <summary>
        /// file loader manager
        /// </summary>
        protected static IFileLoaderManager ConfigFileLoaderMgr = new ConfigFileParserFactory();

        #endregion
    }
}
