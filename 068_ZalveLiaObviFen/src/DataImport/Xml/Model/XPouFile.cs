/*
 * Represents one POU XML file of an imported resource, its child POUs stored as files in the same
 * folder, and the type dependencies between POUs of the same resource. A POU depends on another
 * when any variable of it or of its nested children has a data type equal to the other POU's name.
 * The direct, transitive and reverse dependency sets are derived from this and computed once, and
 * the dependency level is derived from the direct set. Renaming a POU rewrites the matching data
 * types of variables that use it. SaveHierarchy renames the files on disk, and UpdatePaths then
 * records the new paths and saves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.DataImport.Xml.Model
{
    public class XPouFile : IXFile
    {
        private XPou _pou;

        private List<XPouFile> _pous;

        private string _filePath;

        private readonly IXml.IXPouRef _pouRef;

        private bool _isImporting;
        private readonly XResourceFile _resourceFile;

        /// <summary>
        /// Caches filled on first access and never reset, so they reflect the POUs and variables as
        /// they were at that moment. The sets compare POU files by reference.
        /// </summary>
        private HashSet<XPouFile> _dependencies;
        private HashSet<XPouFile> _dependsOnThisPou;
        private HashSet<XPouFile> _allDependencies;

        public XPouFile(string filePath, IXml.IXPouRef pouRef, XResourceFile resourceFile)
        {
            _resourceFile = resourceFile;
            _filePath = filePath;
            _pouRef = pouRef;
            var document = XDocument.Load(filePath);
            _pou = new XPou();
            _pou.Element = document.Root;
        }

        public string Name
        {
            get
            {
                return Pou.Name;
            }
            // Data types are compared with the old name, so Pou.Name is changed only after the
            // loop. The variables checked are the resource's global variables and all variables of
            // POUs that directly depend on this one. For example, renaming FB1 to FB2 changes a
            // global of type FB1 and a local of type FB1 in a dependent POU to FB2.
            set
            {
                var variables = new List<XVariable>();
                // var in the same resource
                variables.AddRange(ResourceFile.Resource.GlobalVars.Collection);
                // plus all children of the POUs of the same resource
                // if they had a dependency with this POU
                foreach (var pou in DependsOnThisPou)
                {
                    pou.GetAllVariables(variables);
                }
                foreach (var variable in variables.Where(
                    v => v.DataType == Pou.Name).ToList())
                {
                    variable.DataType = value;
                }
                Pou.Name = value;
                _pouRef.Name = value;
            }
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        public bool IsImporting
        {
            get { return _isImporting; }
            // Setting IsImporting also sets the reference's exclusion to the opposite value.
            set
            {
                _isImporting = value;
                _pouRef.IsExcluded = !value;
            }
        }

        public XPou Pou
        {
            get { return _pou; }
        }

        public IXml.IXPouRef PouRef
        {
            get { return _pouRef; }
        }

        public XResourceFile ResourceFile
        {
            get { return _resourceFile; }
        }

        public List<XPouFile> Pous
        {
            get
            {
                // Child POUs are loaded once and share the resource file of this POU.
                if (_pous == null)
                {
                    var dirPath = Path.GetDirectoryName(_filePath);
                    _pous = new List<XPouFile>();
                    foreach (var pouRef in Pou.Childs.Collection)
                    {
                        // Child files sit beside this file as <child name>.isaxml, not in a
                        // sub-folder.
                        var filePath = PathWithin(dirPath, Path.Combine(dirPath, pouRef.Name + ".isaxml"));
                        _pous.Add(new XPouFile(filePath, pouRef, _resourceFile));
                    }
                }
                return _pous;
            }
        }

        /// <summary>
        /// Length of the longest chain of direct dependencies below this POU. For example, if A
        /// uses B and B uses C, then C is 0, B is 1 and A is 2. The value is recomputed on every
        /// read, recursing through each dependency.
        /// </summary>
        public int DependencyLevel
        {
            get
            {
                //level 0 for those have no dependency
                if (DependsOnPouFiles.Count == 0)
                {
                    return 0;
                }
                return DependsOnPouFiles.Max(p => p.DependencyLevel) + 1;
            }
        }

        public HashSet<XPouFile> DependsOnThisPou
        {
            get
            {
                // Scans the resource's POU list for POUs with a direct dependency on this one;
                // POUs that use it only through another POU are not included.
                if (_dependsOnThisPou == null)
                {
                    _dependsOnThisPou = new HashSet<XPouFile>();
                    foreach (var pou in ResourceFile.Pous)
                    {
                        if (pou.DependsOnPouFiles.Contains(this))
                        {
                            _dependsOnThisPou.Add(pou);
                        }
                    }
                }
                return _dependsOnThisPou;
            }
        }

        public HashSet<XPouFile> DependsOnPouFiles
        {
            get
            {
                // Variables of this POU and all nested children are checked. Each data type is
                // matched by exact name against the resource's POU list, and names of other types
                // simply find no match.
                if (_dependencies == null)
                {
                    _dependencies = new HashSet<XPouFile>();
                    var variables = new List<XVariable>();
                    GetAllVariables(variables);
                    foreach (var variable in variables)
                    {
                        var dependency =
                            ResourceFile.Pous.FirstOrDefault(p => p.Name == variable.DataType);
                        if (dependency != null)
                        {
                            _dependencies.Add(dependency);
                        }
                    }

                }
                return _dependencies;
            }
        }

        public HashSet<XPouFile> AllDependsOnPouFiles
        {
            get
            {
                // Union of the direct dependencies and each one's own transitive set; for example,
                // A→B→C gives A the set {B, C}.
                if (_allDependencies == null)
                {
                    _allDependencies = new HashSet<XPouFile>();
                    foreach (var item in DependsOnPouFiles)
                    {
                        _allDependencies.Add(item);
                        foreach (var subItem in item.AllDependsOnPouFiles)
                        {
                            _allDependencies.Add(subItem);
                        }
                    }

                }
                return _allDependencies;
            }
        }

        /// <summary>
        /// Appends rather than replaces, so callers can gather variables from several POUs into one
        /// list. The order is this POU's locals first, then each child's, depth-first.
        /// </summary>
        public void GetAllVariables(List<XVariable> variables)
        {
            variables.AddRange(Pou.LocalVars.Collection);
            foreach (var childPou in Pous)
            {
                childPou.GetAllVariables(variables);
            }
        }

        /// <summary>
        /// The first segment must equal this POU's name, and the second selects a direct child, to
        /// which the remaining segments are passed.
        /// </summary>
        public IXFile FindXElement(List<String> names)
        {
            if (names.Count == 0)
            {
                return null;
            }

            if (names[0] != Pou.Name)
            {
                return null;
            }

            if (names.Count == 1)
            {
                return this;
            }

            var pou = Pous.FirstOrDefault(c => c.Pou.Name == names[1]);
            if (pou != null)
            {
                return pou.FindXElement(names.GetRange(1, names.Count - 1));
            }

            return null;
        }

        /// <summary>
        /// Children are handled first. When the file name differs from Name, every file in the
        /// folder named &lt;old name&gt;.&lt;anything&gt; is renamed to Name plus the same suffix,
        /// so Old.isaxml and Old.txt become New.isaxml and New.txt. The folder stays where it is,
        /// and _filePath is not changed here.
        /// </summary>
        public void SaveHierarchy()
        {
            _pou.ElementGuid = Guid.Empty;
            foreach (var p in Pous)
            {
                p.SaveHierarchy();
            }
            {
                string fileName = Path.GetFileNameWithoutExtension(FilePath);
                if (fileName == null)
                {
                    throw new NoNullAllowedException("fileName");
                }
                if (fileName != Name)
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

                }
            }
        }

        /// <summary>
        /// Children receive the same folder, since they live beside their parent, and the XML is
        /// then written under the new file name.
        /// </summary>
        public void UpdatePaths(string path)
        {
            _filePath = PathWithin(path, Path.Combine(path, Name + ".isaxml"));
            foreach (var pou in Pous)
            {
                pou.UpdatePaths(path);
            }
            _pou.Element.Document.Save(_filePath);
        }

        /// <summary>
        /// Throws InvalidDataException when the full path leaves the base folder, using the same
        /// trailing-separator and case-insensitive check as the configuration file; otherwise the
        /// path is returned unchanged.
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
