/*
 * Represents the root project XML file and, through it, the configurations stored in sub-folders
 * named after them. It is the entry point for finding a node by dotted name and for saving the
 * whole tree. SaveHierarchy first lets each configuration rename its files and folders. It then
 * calls UpdatePaths on each one so cached paths match the new names and every document is written,
 * and finally saves the project file itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.ObviFen.DataImport.IXml;

namespace ZalveLia.ObviFen.DataImport.Xml.Model
{
    public class XProjectFile : IXFile
    {
        private XProject _project;

        private List<XConfigurationFile> _configurations;

        private string _filePath;

        public XProjectFile(string filePath)
        {
            _filePath = filePath;
            var document = XDocument.Load(_filePath);
            _project = new XProject();
            _project.Element = document.Root;
        }

        public string Name {
            get
            {
                return Project.Name;
            }
            set
            {
                Project.Name = value;
            }
        }

        public string FilePath {
            get { return _filePath; }
        }

        /// <summary>
        /// Plain flag, because unlike the configuration and POU files there is no reference to keep
        /// in step.
        /// </summary>
        public bool IsImporting { get; set; }

        public XProject Project {
            get { return _project; }
        }

        /// <summary>
        /// Each configuration is expected at &lt;project
        /// folder&gt;/&lt;name&gt;/&lt;name&gt;.isaxml and checked to stay inside the project
        /// folder; the list is built once and cached.
        /// </summary>
        public List<XConfigurationFile> Configurations
        {
            get
            {
                if (_configurations == null)
                {
                    var dirPath = Path.GetDirectoryName(_filePath);
                    _configurations = new List<XConfigurationFile>();
                    IXConfigurations configurations = Project.Configurations;
                    foreach (var configRef in configurations.Configurations)
                    {
                        var filePath = PathWithin(dirPath, Path.Combine(dirPath, configRef.Name, configRef.Name + ".isaxml"));
                        _configurations.Add(new XConfigurationFile(filePath, configRef));
                    }
                }
                return _configurations;
            }
        }

        /// <summary>
        /// Splits on dots, so "Proj.Cfg.Res.Pou" becomes four segments matched level by level, and
        /// a segment that matches nothing gives null.
        /// </summary>
        public IXFile FindXElement(string names)
        {
            return FindXElement(names.Split('.').ToList());
        }

        private IXFile FindXElement(List<string> names)
        {
            if (names.Count == 0)
            {
                return null;
            }

            if (names[0] != Project.Name)
            {
                return null;
            }

            if (names.Count == 1)
            {
                return this;
            }

            var configuration = Configurations.FirstOrDefault(c => c.Configuration.Name == names[1]);
            if (configuration != null)
            {
                return configuration.FindXElement(names.GetRange(1, names.Count - 1));
            }

            return null;
        }

        /// <summary>
        /// The two loops run in this order because renaming moves the folders first, and only
        /// afterwards do the new folders exist for UpdatePaths to write into.
        /// </summary>
        public void SaveHierarchy()
        {
            _project.ElementGuid = System.Guid.Empty;
            foreach (var config in Configurations)
            {
                config.SaveHierarchy();
            }
            var filePath = Path.GetDirectoryName(_filePath);
            foreach (var config in Configurations)
            {
                config.UpdatePaths(filePath);
            }
            _project.Element.Document.Save(_filePath);
        }

        private static string PathWithin(string baseDirectory, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }
            if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("The path '" + path + "' lies outside of the folder '" + baseDirectory + "'.");
            }
            return path;
        }
    }
}
