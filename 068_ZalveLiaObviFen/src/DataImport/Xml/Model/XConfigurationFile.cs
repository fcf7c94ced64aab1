/*
 * Represents one configuration XML file of an imported project and its resource files, which sit
 * in sub-folders named after each resource. The root element is loaded on construction, and
 * resources are created on first access and cached. Renaming sets the name in the XML and in the
 * configuration reference. SaveHierarchy then renames the files and folder on disk to match, after
 * which XProjectFile calls UpdatePaths with the containing folder so the cached path follows the
 * new name and the document is saved there. PathWithin rejects any computed path that leaves the
 * folder it was built from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Data;

namespace ZalveLia.ObviFen.DataImport.Xml.Model
{
    public class XConfigurationFile : IXFile
    {
        private XConfiguration _configuration;

        private List<XResourceFile> _resources;

        private string _filePath;

        private readonly IXml.IXConfigRef _configRef;

        private bool _isImporting;

        public XConfigurationFile(string filePath, IXml.IXConfigRef configRef)
        {
            _filePath = filePath;
            _configRef = configRef;
            var document = XDocument.Load(filePath);
            _configuration = new XConfiguration();
            _configuration.Element = document.Root;
        }

        public string Name {
            get
            {
                return Configuration.Name;
            }
            // Keeps the configuration reference in step by reading the name back from
            // Configuration after setting it.
            set
            {
                Configuration.Name = value;
                _configRef.Name = Configuration.Name;
            }
        }

        public string FilePath {
            get { return _filePath; }
        }

        /// <summary>
        /// Importing and exclusion are opposites, so setting true marks the reference as not
        /// excluded.
        /// </summary>
        public bool IsImporting {
            get { return _isImporting; }
            set
            {
                _isImporting = value;
                _configRef.IsExcluded = !value;
            }
        }

        public XConfiguration Configuration {
            get { return _configuration; }
        }

        /// <summary>
        /// Each resource is expected at &lt;config folder&gt;/&lt;name&gt;/&lt;name&gt;.isaxml. The
        /// list is built once, so resources added to the XML later are not picked up.
        /// </summary>
        public List<XResourceFile> Resources
        {
            get
            {
                if (_resources == null)
                {
                    var dirPath = Path.GetDirectoryName(_filePath);
                    _resources = new List<XResourceFile>();
                    foreach (var resourceRef in Configuration.Resources)
                    {
                        var filePath = PathWithin(dirPath, Path.Combine(dirPath, resourceRef.Name, resourceRef.Name + ".isaxml"));
                        _resources.Add(new XResourceFile(filePath, resourceRef));
                    }
                }
                return _resources;
            }
        }

        /// <summary>
        /// Matches dotted-name segments: the first must equal this configuration's name, and the
        /// rest go to the resource named by the second. For example, [Cfg, Res, Pou] goes to
        /// resource Res as [Res, Pou]; an unknown name at any level gives null.
        /// </summary>
        public IXFile FindXElement(List<string> names)
        {
            if (names.Count == 0)
            {
                return null;
            }

            if (names[0] != Configuration.Name)
            {
                return null;
            }

            if (names.Count == 1)
            {
                return this;
            }

            var resource = Resources.FirstOrDefault(c => c.Resource.Name == names[1]);
            if (resource != null)
            {
                return resource.FindXElement(names.GetRange(1, names.Count - 1));
            }

            return null;
        }

        /// <summary>
        /// Resources are handled first. Then, if the folder name differs from Name, every file in
        /// the folder named &lt;old file name&gt;.&lt;anything&gt; is renamed with its suffix kept,
        /// and the folder itself is moved to Name. For example, Old/Old.isaxml with Name New
        /// becomes New/New.isaxml. _filePath still points at the old place until UpdatePaths runs.
        /// </summary>
        public void SaveHierarchy()
        {
            _configuration.ElementGuid = System.Guid.Empty;
            foreach (var resource in Resources)
            {
                resource.SaveHierarchy();
            }
            {
                var fileName = Path.GetFileNameWithoutExtension(FilePath);
                if (fileName == null)
                {
                    throw new NoNullAllowedException("fileName");
                }
                var directoryPath = Path.GetDirectoryName(FilePath);
                if (directoryPath == null)
                {
                    throw new NoNullAllowedException("directoryPath");
                }
                var xmlDirectoryName = Path.GetFileName(directoryPath);
                if (xmlDirectoryName != Name)
                {
                    #region Process the actual file

                    var path = Path.GetDirectoryName(_filePath);
                    if (path == null)
                    {
                        throw new NoNullAllowedException("path");
                    }
                    var files = Directory.GetFiles(path, fileName + ".*");
                    foreach (var filePath in files)
                    {
                        var i = Path.GetFileName(filePath);
                        if (i == null)
                        {
                            throw new NoNullAllowedException("oldName");
                        }
                        var newName = Name + i.Substring(fileName.Length);
                        var newFilePath = PathWithin(path, Path.Combine(path, newName));
                        File.Move(filePath, newFilePath);
                    }

                    #endregion

                    var containerPath = Path.GetDirectoryName(directoryPath);
                    if (containerPath == null)
                    {
                        throw new NoNullAllowedException("path");
                    }
                    var combinepath = PathWithin(containerPath, Path.Combine(containerPath, Name));
                    Directory.Move(directoryPath, combinepath);
                }
            }
        }

        /// <summary>
        /// path is the folder that holds the configuration folder. Resources receive the new
        /// configuration folder, and the document is written at its new location.
        /// </summary>
        public void UpdatePaths(string path)
        {
            string combinepath = PathWithin(path, Path.Combine(path, Name));
            _filePath = PathWithin(path, Path.Combine(combinepath, Name + ".isaxml"));
            foreach (var item in Resources)
            {
                item.UpdatePaths(combinepath);
            }
            _configuration.Element.Document.Save(_filePath);
        }

        /// <summary>
        /// Resolves both paths in full, adds a trailing separator so that a base of C:\p does not
        /// accept C:\p2, and compares without regard to case; an empty base means the current
        /// folder. The path is returned unchanged. For example, base C:\p with C:\p\..\x\a.isaxml
        /// throws InvalidDataException, because it resolves to C:\x\a.isaxml.
        /// </summary>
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
