/*
 * Gathers the files that version-control info is reported for in a project: the project file, the
 * project XML file of each file-system port except the file-persistence port, and one file per
 * ISA5 target device. ProjectSpecialFilesProvider builds that list each time VscInfo is read. Each
 * entry is a leaf info object whose own VscInfo is an empty read-only list. Reading an entry's
 * FileInfo also registers its file with the project node's file watcher, if that service exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.DataImport.FilePersistence;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
namespace ZalveLia.ObviFen.Control.Iec61131
{
    public partial class Isa5Library : AcfLibrary, IIsa5Library
    {
        private partial class ProjectSpecialFilesProvider : IAcfVscInfoProvider, IAcfPart
        {
            public IList<IAcfVscInfo> VscInfo
            {
                get
                {
                    // Builds a fresh list on each read, so callers can modify it. Entries come in
                    // a fixed order: project file, then port files, then device files.
                    IList<IAcfVscInfo> result = new List<IAcfVscInfo>().ToList();
                    //Project File
                    result.Add(new AcfProjVscInfo(_projectNode));
                    
                    // If the service is absent, the `is` test below is false and no port files are
                    // added. A service that is not an IAcfMainPort makes this cast throw.
                    IAcfMainPort acfMainPort = (IAcfMainPort)_projectNode.GetService(typeof(IAcfMainPort));
                    // Only the concrete AcfMainPort exposes PortServices, so any other
                    // implementation adds no port files.
                    if (acfMainPort is AcfMainPort)
                    {
                        foreach (IAcfPort port in ((AcfMainPort)acfMainPort).PortServices.Values)
                        {
                            // File-persistence ports are excluded even though they are file-system
                            // ports, so their files never appear in this list.
                            if (port is IAcfFileSystemPort && !(port is AcfFilePersistencePort))
                            {
                                result.Add(new ProjectSpecialFile(
                                               ((IAcfFileSystemPort)port).GetProjectInfo(
                                                   _projectNode.Selection.Project.CamProject).XmlFile,
                                               _projectNode));
                            }
                        }
                    }
                    //Device
                    if (_library != null)
                    {
                        // OfType keeps only Isa5Target entries and skips nulls, so other device
                        // types add nothing.
                        foreach (var target in _library.DeviceInfos.OfType<Isa5Target>())
                        {
                            // Example: project path C:\P, default name "dev" and extension ".xml"
                            // give C:\P\dev.xml. The extension is appended as is, so it must carry
                            // its own dot.
                            string filemane = Path.Combine(_library.GetProjectFullPath(), target.FileDefaultName + target.FileDefaultExtension);
                            result.Add(new ProjectSpecialFile(filemane, _projectNode));
                        }
                    }
                                      
                    return result;
                }
            }

            public object SyncRoot
            {
                get
                {
                    // Returns the sync object itself. The lock is released before the caller
                    // receives it, so it only orders this read with other users of sync.
                    lock (sync)
                    {
                        return sync;
                    }
                }
            }
        }

        [Serializable]
        private class ProjectSpecialFile : IAcfVscInfo, IAcfVscInfoProvider, IAcfPart
        {
            private string _xmlFile;
            private AcfTreeNode _projectNode;

            /// <summary>
            /// Empty and read-only, because this entry has no child infos. It also serves as
            /// SyncRoot.
            /// </summary>
            readonly IList<IAcfVscInfo> _vscInfo = new List<IAcfVscInfo>().ToList().AsReadOnly();

            public ProjectSpecialFile(string xmlfile, AcfTreeNode projectNode)
            {
                _xmlFile = xmlfile;
                _projectNode = projectNode;
            }

            public FileInfo FileInfo
            {
                get
                {
                    // The file is watched only when it exists and a node is set. A FileInfo is
                    // returned in every case, even for a missing file.
                    if (_projectNode != null && System.IO.File.Exists(_xmlFile))
                    {
                        IAcfFileWatcher watchFiles = _projectNode.GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
                        if (watchFiles != null)
                            watchFiles.AddFileToWatch(_xmlFile, _projectNode);
                    }
                    return new FileInfo(_xmlFile);
                }
            }

            public IList<IAcfVscInfo> VscInfo
            {
                get { return _vscInfo; }
            }

            public object SyncRoot
            {
                get { return _vscInfo; }
            }
        }

        [Serializable]
        private class AcfProjVscInfo : IAcfVscInfo, IAcfVscInfoProvider, IAcfPart
        {
            readonly IList<IAcfVscInfo> _vscInfo = new List<IAcfVscInfo>().ToList().AsReadOnly();
            private AcfTreeNode _projectNode;

            public AcfProjVscInfo(AcfTreeNode projectNode)
            {
                _projectNode = projectNode;
            }

            public FileInfo FileInfo
            {
                get
                {
                    // Unlike ProjectSpecialFile, this returns null when the node is null or the
                    // project file does not exist.
                    if (_projectNode != null && System.IO.File.Exists(_projectNode.CanonicalName))
                    {
                        // Make sure the file's presence is monitored.
                        IAcfFileWatcher watchFiles = _projectNode.GetService(typeof(SAcfFileWatcher)) as IAcfFileWatcher;
                        if (watchFiles != null)
                            watchFiles.AddFileToWatch(_projectNode.CanonicalName, _projectNode);
                        // The node's CanonicalName is used as the project file path.
                        return new FileInfo(_projectNode.CanonicalName);
                    }
                    return null;
                }
            }

            public IList<IAcfVscInfo> VscInfo
            {
                get { return _vscInfo; }
            }

            public object SyncRoot
            {
                get { return _vscInfo; }
            }
        }
    }
}
