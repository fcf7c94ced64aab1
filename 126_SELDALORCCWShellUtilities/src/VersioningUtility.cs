using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace SELDALOR.CCWShellUtilities
{
    /// <summary>
    /// The utility class for CAM Engine versioning
    /// </summary>
    public static class VersioningUtility
    {
        /// <summary>
        /// Get the CAM engine version.
        /// </summary>
        /// <returns></returns>
        public static Version GetCAMEngineVersion()
        {
            // Reads the CAMEngineVersion attribute on this assembly; returns null when the
            // attribute is absent.
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(CAMEngineVersionAttribute), false);

            if ((attributes != null) && attributes.Length >= 1)
            {
                return (attributes[0] as CAMEngineVersionAttribute).EngineVersion;
            }

            return null;
        }

        /// <summary>
        /// Get the version on the project file.
        /// </summary>
        /// <param name="projectPath">The full path of the project being migrated.</param>
        /// <returns>The project version.</returns>
        public static Version GetCAMProjectVersion(string projectPath)
        {
            // Returns null for an empty path, a missing file, or a file without a non-empty
            // CAMProjectVersion element.
            if (string.IsNullOrEmpty(projectPath) || !File.Exists(projectPath))
            {
                return null;
            }

            // Get the project version node from xml doc.
            XDocument doc;
            // DTDs are ignored and no resolver is set, so external entities and references are
            // never fetched while loading the file.
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
            using (XmlReader reader = XmlReader.Create(projectPath, settings))
            {
                doc = XDocument.Load(reader);
            }
            XNamespace ns = doc.Root.Name.Namespace;
            // The element is looked up in the root's namespace, so a CAMProjectVersion in a
            // different namespace is not found.
            XElement versionNode = doc.Descendants(ns + "CAMProjectVersion").FirstOrDefault();

            // Get the version info from the project version node
            if (versionNode != null && !string.IsNullOrEmpty(versionNode.Value))
            {
                // Throws if the text is not a valid Version, for example "1" or "abc".
                return new Version(versionNode.Value);
            }

            return null;
        }
    }
}
