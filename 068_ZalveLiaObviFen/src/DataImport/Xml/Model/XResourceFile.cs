/*
 * Wraps one resource XML file, loaded when the object is built, and the program-unit files listed
 * in it. The unit list and the dependency sets are built on first access and cached, so later
 * edits to the resource's units or global variables are not picked up. Setting Name or IsImporting
 * also updates the shared resource reference, keeping the reference and the file consistent.
 * SaveHierarchy renames files and folder on disk to match Name, and UpdatePaths moves the file
 * path under a new root and saves there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ZalveLia.ObviFen.DataImport.Xml.Model
{
    public class XResourceFile : IXFile
    {
        private XResource _resource;
        private List<XPouFile> _pous;
        private string _filePath;
        /// <summary>
        /// Reference entry that mirrors this file; the Name and IsImporting setters write through
        /// to it.
        /// </summary>
        private readonly XResourceRef _resourceRef;
        private bool _isImporting;
        private HashSet<XPouFile> _dependencies;
        private HashSet<XPouFile> _allDependencies;

        public XResourceFile(string filePath, XResourceRef resourceRef)
        {
            _filePath = filePath;
            _resourceRef = resourceRef;
            var doc = XDocument.Load(filePath);
            _resource = new XResource { Element = doc.Root };
        }

        public string Name
        {
            get { return Resource.Name; }
            set
            {
                Resource.Name = value;
                _resourceRef.Name = value;
            }
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        public bool IsImporting
        {
            get { return _isImporting; }
            set
            {
                _isImporting = value;
                // A resource that is not being imported is marked excluded on its reference.
                _resourceRef.IsExcluded = !value;
            }
        }

        public XResource Resource
        {
            get { return _resource; }
        }

        public List<XPouFile> Pous
        {
            get
            {
                // Built once; each unit reference becomes an XPouFile whose path sits beside the
                // resource file.
                if (_pous == null)
                {
                    var dir = Path.GetDirectoryName(_filePath);
                    _pous = new List<XPouFile>();
                    foreach (var pouRef in Resource.Pous.Pous)
                    {
                        // Rejects empty names and names with directory parts: for "sub\P1",
                        // GetFileName gives "P1", which differs from the name, so it throws.
                        if (string.IsNullOrEmpty(pouRef.Name) || Path.GetFileName(pouRef.Name) != pouRef.Name)
                        {
                            throw new InvalidDataException("Invalid unit name: " + pouRef.Name);
                        }
                        var file = Path.Combine(dir, pouRef.Name + ".isaxml");
                        // Programs flagged Is1499 are resolved two folders up, under
                        // DATA_IEC61499, instead of beside the resource.
                        if (pouRef.Is1499 && pouRef is XProgramRef)
                        {
                            file = Path.Combine(dir, @"..\..\DATA_IEC61499", pouRef.Name + ".isaxml");
                        }
                        _pous.Add(new XPouFile(file, pouRef, this));
                    }
                }
                return _pous;
            }
        }

        /// <summary>
        /// Resolves a name path whose first entry must be this resource's name: for ["R1","P1","x"]
        /// it finds unit P1 and passes ["P1","x"] down, and returns null on an empty path or any
        /// mismatch.
        /// </summary>
        public IXFile FindXElement(List<string> names)
        {
            if (names.Count == 0) return null;
            if (names[0] != Resource.Name) return null;
            if (names.Count == 1) return this;
            var pouFile = Pous.FirstOrDefault(c => c.Pou.Name == names[1]);
            return pouFile == null ? null : pouFile.FindXElement(names.GetRange(1, names.Count - 1));
        }

        public HashSet<XPouFile> DependsOnPouFiles
        {
            get
            {
                // Direct dependencies: the units whose name equals a global variable's data type.
                if (_dependencies == null)
                {
                    _dependencies = new HashSet<XPouFile>();
                    foreach (var globVar in Resource.GlobalVars.Collection)
                    {
                        var pou = Pous.FirstOrDefault(p => p.Name == globVar.DataType);
                        if (pou != null)
                        {
                            _dependencies.Add(pou);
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
                // Transitive closure: each direct dependency plus everything it depends on, with
                // the set removing units that are shared.
                if (_allDependencies == null)
                {
                    _allDependencies = new HashSet<XPouFile>();
                    foreach (var dependency in DependsOnPouFiles)
                    {
                        _allDependencies.Add(dependency);
                        foreach (var pouFile in dependency.AllDependsOnPouFiles)
                        {
                            _allDependencies.Add(pouFile);
                        }
                    }
                }
                return _allDependencies;
            }
        }

        public void SaveHierarchy()
        {
            // Units are saved before the resource's own files and folder are renamed.
            _resource.ElementGuid = Guid.Empty;
            foreach (var pouFile in Pous) pouFile.SaveHierarchy();
            string fileName = Path.GetFileNameWithoutExtension(FilePath);
            if (fileName == null) throw new NoNullAllowedException("fileName");
            string directoryPath = Path.GetDirectoryName(FilePath);
            if (directoryPath == null) throw new NoNullAllowedException("directoryPath");
            string directoryName = Path.GetFileName(directoryPath);
            // Renaming only happens when the folder name differs from Name. For folder "Old"
            // holding "Old.isaxml" and Name "New", each file matching "Old.*" becomes "New" plus
            // its old suffix, and then the folder becomes "New". Files are renamed before the
            // folder because their paths still point inside the old folder.
            if (directoryName != Name)
            {
                string path = Path.GetDirectoryName(_filePath);
                if (path == null) throw new NoNullAllowedException("path");
                string[] files = Directory.GetFiles(path, fileName + ".*");
                foreach (string file in files)
                {
                    string oldName = Path.GetFileName(file);
                    if (oldName == null) throw new NoNullAllowedException("oldName");
                    string newName = Name + oldName.Substring(fileName.Length);
                    string newPath = Path.Combine(path, newName);
                    File.Move(file, newPath);
                }
                string parent = Path.GetDirectoryName(directoryPath);
                if (parent == null) throw new NoNullAllowedException("path");
                string newDiPath = Path.Combine(parent, Name);
                Directory.Move(directoryPath, newDiPath);
            }
        }

        /// <summary>
        /// The new location is path/Name/Name.isaxml; units get the new folder before the document
        /// is saved there.
        /// </summary>
        public void UpdatePaths(string path)
        {
            string directoryPath = Path.Combine(path, Name);
            _filePath = Path.Combine(directoryPath, Name + ".isaxml");

            foreach (var pouFile in Pous) pouFile.UpdatePaths(directoryPath);

            _resource.Element.Document.Save(_filePath);
        }
    }
}
