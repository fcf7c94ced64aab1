/*
 * Keeps a per-project index of extra file attachments for ACF elements, read from and written to
 * an XML file in a base folder under the project folder. Entries are keyed by the element's Guid
 * string when it has a nonempty Guid, otherwise by its serialized persist id, and elements whose
 * Id is not an AcfPersistId wait in a temporary map keyed by the element object. The constructor
 * loads the XML, moves persist-id entries of Guid-capable elements to Guid keys, then links
 * entries to live elements. Callers then add, look up, remove and synchronize entries, and Save
 * writes the attachments and rebuilds the XML. Persist id change events rekey entries so they stay
 * findable.
 */
namespace ZalveLia.Acf.DataImport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.DataImport.FilePersistence;
    using ZalveLia.Acf.VsxBase.Utility;

    /// <summary>
    /// Represents extender information of a ACF project.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{_project.Name}")]
    internal class ExtendedProjectInfo : IAcfExtendedProjectInfo
    {
        #region Fields (7)

        /// <summary>
        /// Name of the index file, which XmlFile joins to BaseFolder; ROOT_ELEMENT names the
        /// document root, which the constructor adds when it is missing and Save always writes.
        /// </summary>
        public static string FILE_NAME = "ExtendedInfo.xml";
        public static string ROOT_ELEMENT = "ProjectElements";

        /// <summary>
        /// ACF_ELEMENT children are read back as persist-id entries and ACF_ELEMENT_GUID children
        /// as Guid entries; the two element info classes write these same names in their Element
        /// property.
        /// </summary>
        public static string ACF_ELEMENT = "AcfElement";
        public static string ACF_ELEMENT_GUID = "AcfElementGuid";

        /// <summary>
        /// Used by the constructor only to read entries; Save builds a fresh document rather than
        /// editing this one.
        /// </summary>
        private readonly XDocument _document;

        /// <summary>
        /// Entries for elements whose Id is not an AcfPersistId, keyed by the element object
        /// because they have no string key yet; Save and the Add methods move them into _extensions
        /// once a key exists.
        /// </summary>
        private readonly Dictionary<IAcfElement, ExtendedElementInfo>
            _tempExtensions;

        /// <summary>
        /// Main index, keyed by Guid string or serialized persist id; because it is sorted, Save
        /// writes the XML entries in key order.
        /// </summary>
        private readonly SortedDictionary<string, ExtendedElementInfo>
            _extensions;

        private readonly AcfFileSystemPort _service;

        private readonly IAcfProject _project;

        /// <summary>
        /// To solve the project save problem cause by persist id is changed.
        /// </summary>
        private readonly Dictionary<IAcfPersistId, string> _origPersistIds;

        #endregion Fields 

        #region Constructors (1)

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ExtendedProjectInfo"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="service">The service.</param>
        public ExtendedProjectInfo(IAcfProject project, AcfFileSystemPort service)
        {
            _project = project;
            _service = service;
            _extensions = new SortedDictionary<string, ExtendedElementInfo>();
            _tempExtensions = new Dictionary<IAcfElement, ExtendedElementInfo>(service);
            _origPersistIds = new Dictionary<IAcfPersistId, string>();

            string fileName = XmlFile;
            // Any read or parse failure is logged to the output window and replaced by an empty
            // document, so a damaged or locked index gives a project with no loaded entries
            // instead of an exception.
            if (File.Exists(fileName))
            {
                try
                {
                    _document = XDocument.Load(fileName);
                }
                catch (UnauthorizedAccessException ex)
                {
                    _document = new XDocument();
                    AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                }
                catch (IOException ex)
                {
                    _document = new XDocument();
                    AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                }
                catch (System.Security.SecurityException ex)
                {
                    _document = new XDocument();
                    AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                }
                catch (System.Xml.XmlException ex)
                {
                    _document = new XDocument();
                    AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                }
            }
            else
            {
                _document = new XDocument();
            }

            // An empty document, from a missing file or a failed load, has no root; adding one
            // lets the loops below run over zero children.
            XElement root = _document.Root;
            if (root == null)
            {
                root = new XElement(ROOT_ELEMENT);
                _document.Add(root);
            }

            // Load ACF elements.
            foreach (XElement item in root.Elements(ACF_ELEMENT))
            {
                // The indexer overwrites, so a later entry with the same Key replaces an earlier
                // one.
                ExtendedElementInfoPersistId elementInfo = Service.NewExtendedElementInfo(this, item);
                _extensions[elementInfo.Key] = elementInfo;
            }

            // Runs between the two loops, so it sees only persist-id entries; a Guid entry read
            // next under the same Guid string replaces the one created here.
            this.UpdatePersistIdBasedToGuid();

            // Load ACF elements.
            foreach (XElement item in root.Elements(ACF_ELEMENT_GUID))
            {
                ExtendedElementInfoGuid elementInfo = Service.NewExtendedElementInfoGuid(this, item);
                _extensions[elementInfo.Key] = elementInfo;
            }

            // Runs last so that entries from both loops, and any created by the move, can be
            // linked to live elements.
            this.UpdateExtendedElementInfoAcfElement();
        }

        /// <summary>
        /// Updates the extended element info acf element.
        /// </summary>
        private void UpdateExtendedElementInfoAcfElement()
        {
            // With no entries there is nothing to link, so the walk over the project's elements is
            // skipped.
            if (_extensions.Count == 0)
            {
                return;
            }

            IEnumerable<IAcfElement> elements = _service.IterateStrongElements(_project.CamProject);
            foreach (IAcfElement element in elements)
            {
                // Only elements whose Id is an IAcfPersistId can match, and only entries whose key
                // equals its serialized form; an entry that is already linked keeps its element.
                IAcfPersistId pid = element.Id as IAcfPersistId;
                if (pid != null)
                {
                    string tmp = pid.Serialize();
                    if (_extensions.ContainsKey(tmp))
                    {
                        if (_extensions[tmp].AcfElement == null)
                        {
                            _extensions[tmp].AcfElement = element;
                        }
                    }
                }
            }
        }

        #endregion Constructors 

        #region Properties (5)

        /// <summary>
        /// Gets the BaseFolder.
        /// </summary>
        /// <value>The BaseFolder.</value>
        public string BaseFolder
        {
            // For a project folder C:\Proj and a BaseFolderName of Ext this gives C:\Proj\Ext, and
            // XmlFile then gives C:\Proj\Ext\ExtendedInfo.xml.
            get { return Path.Combine(_project.ProjectFolder, _service.BaseFolderName); }
        }

        /// <summary>
        ///  Gets a value indicating the XML file.
        /// </summary>
        /// <value>The XML file.</value>
        public string XmlFile
        {
            get { return Path.Combine(BaseFolder, FILE_NAME); }
        }

        /// <summary>
        /// Gets the ACF project.
        /// </summary>
        /// <value>The ACF project.</value>
        public IAcfProject Project
        {
            get { return _project; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ZalveLia.Acf.DataImport.ExtendedProjectInfo"/> is dirty.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if dirty; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Supplies the factory methods used here to build entries and the walk over the project's
        /// elements.
        /// </summary>
        public AcfFileSystemPort Service
        {
            get { return _service; }
        }

        #endregion Properties 

        #region Methods (4)

        // Public Methods (3)

        /// <summary>
        /// Updates the PersistId based to GUID.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void UpdatePersistIdBasedToGuid()
        {
            // Moves each persist-id entry whose live element now has a nonempty Guid to a
            // Guid-keyed entry: a new entry is made, the old files are copied into it, the old
            // folder is moved or deleted, and the old key is dropped.
            IEnumerable<IAcfElement> elements = _service.IterateStrongElements(_project.CamProject);
            foreach (IAcfElement element in elements)
            {
                IAcfPersistId pid = element.Id as IAcfPersistId;
                if (pid != null)
                {
                    string tmp = pid.Serialize();
                    if (_extensions.ContainsKey(tmp))
                    {
                        ExtendedElementInfo elementInfo = _extensions[tmp];
                        // Entries that are already Guid entries are skipped, so a second run
                        // leaves those elements untouched.
                        if (elementInfo is ExtendedElementInfoPersistId &&
                            IsSupportingGuid(element) && element is IAcfGuidPart)
                        {
                            // The new entry is stored under the Guid string before copying, and
                            // tmp is removed after the try block whatever happened inside it, so
                            // afterwards the element sits only under its Guid key.
                            var info = Service.NewExtendedElementInfoGuid(this, element, null);
                            _extensions[(element as IAcfGuidPart).ElementGuid.ToString()] = info;
                            IsDirty = true;

                            // Copy the attached files to the new folder.
                            try
                            {
                                bool readFailed = false;
                                // ToArray snapshots the old file list; each file is read whole
                                // into memory and added to the new entry under the same name, and
                                // a read failure stores whatever bytes were read, possibly none,
                                // and sets readFailed.
                                foreach (IAcfExtendedFileInfo item in elementInfo.Files.ToArray())
                                {
                                    byte[] bytes = new byte[0];
                                    using (MemoryStream memStream = new MemoryStream())
                                    {
                                        try
                                        {
                                            if (item != null)
                                            {
                                                using (Stream stream = item.Open(FileMode.Open, FileAccess.Read))
                                                {
                                                    stream.CopyTo(memStream);
                                                }
                                            }
                                        }
                                        catch (UnauthorizedAccessException)
                                        {
                                            readFailed = true;
                                        }
                                        catch (IOException)
                                        {
                                            readFailed = true;
                                        }
                                        catch (System.Security.SecurityException)
                                        {
                                            readFailed = true;
                                        }
                                        bytes = memStream.ToArray();
                                    }

                                    info.AddFile(item.FileName, bytes);
                                }

                                // Delete the old folder
                                if (!readFailed && Directory.Exists(elementInfo.GetFullPath(string.Empty)))
                                {
                                    if (Directory.Exists(info.GetFullPath(string.Empty)))
                                    {
                                        Directory.Delete(elementInfo.GetFullPath(string.Empty), true);
                                    }
                                    else
                                    {
                                        Directory.Move(elementInfo.GetFullPath(string.Empty),
                                                       info.GetFullPath(string.Empty));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure while copying or moving is only logged; the loop
                                // goes on with the next element.
                                AcfOutputUtility.OutputService.PrintToOutputWindow(
                                    "UpdatePersistIdBasedToGuid exception: " + ex.Message);
                            }

                            _extensions.Remove(tmp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the ZalveLia.Acf.DataImport.ExtendedProjectInfo.
        /// </summary>
        public void Save()
        {
            // Temporary entries that now have a key are promoted to the index; those still without
            // one are dropped from the temporary map as well, so they are not written.
            foreach (var item in _tempExtensions.ToArray())
            {
                var pid = item.Value.Key;
                if (pid != null)
                {
                    _extensions[pid] = item.Value;
                }

                _tempExtensions.Remove(item.Key);
            }

            // A failure to create the base folder is only logged, and saving continues.
            if (!Directory.Exists(BaseFolder))
            {
                try
                {
                    Directory.CreateDirectory(BaseFolder);
                }
                catch (UnauthorizedAccessException e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
                catch (IOException e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
                catch (System.Security.SecurityException e)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
                }
            }

            // Save to local file system.
            foreach (var item in _extensions.Values.ToArray())
            {
                // A removed entry loses its whole folder and is dropped from the index, yet
                // SaveContent is still called on it; for the element infos shown that removes its
                // files unless UsedElseWhere reports them as shared.
                if (item.IsRemoved)
                {
                    string path = Path.Combine(BaseFolder, item.FolderPath);
                    if (Directory.Exists(path))
                    {
                        // Remove extended symbol folder.
                        try
                        {
                            VsxBase.Utility.FileSystem.DeleteFileSystemInfo(new DirectoryInfo(path), false, true);
                        }
                        catch (ArgumentException ex)
                        {
                            AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                        }
                        catch (IOException ex)
                        {
                            AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                        }
                        catch (System.Security.SecurityException ex)
                        {
                            AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                        }
                    }
                    _extensions.Remove(item.Key);
                }

                item.SaveContent();
            }

            // Unless the port is a file persistence port, the version-control check can refuse the
            // index write; attachments are already saved by then and IsDirty stays set.
            if (!(_service is AcfFilePersistencePort) && !ZalveLia.Acf.VsxBase.Utility.AcfVscUtility.QuerySaveVscFile(this.XmlFile))
            {
                return;
            }

            // The index is rebuilt from the current entries rather than edited, so removed entries
            // drop out of the file; for example, three entries with one removed give a root with
            // two children.
            var document = new XDocument();
            
            var root = new XElement(ROOT_ELEMENT);
            document.Add(root);

            foreach (var item in _extensions.Values)
            {
                root.Add(item.Element);
            }

            try
            {
                document.Save(XmlFile);
                // Cleared only after a successful write; a logged failure leaves the project
                // dirty.
                IsDirty = false;
            }
            catch (UnauthorizedAccessException e)
            {
                AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
            }
            catch (IOException e)
            {
                AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
            }
            catch (System.Security.SecurityException e)
            {
                AcfOutputUtility.OutputService.PrintToOutputWindow(e.Message);
            }
        }
        #endregion Methods

        #region IAcfExtendedProjectInfo Members (9)

        /// <summary>
        /// Gets the extended elements.
        /// </summary>
        public IEnumerable<IAcfExtendedElementInfo> ExtendedElements
        {
            // Enumerates lazily over both maps, index entries in key order first, then temporary
            // ones; changing either map while a caller is enumerating throws
            // InvalidOperationException.
            get
            {
                foreach (var extendedElementInfo in _extensions.Values)
                {
                    yield return extendedElementInfo;
                }

                foreach (var extendedElementInfo in _tempExtensions.Values)
                {
                    yield return extendedElementInfo;
                }
            }
        }

        /// <summary>
        /// Adds the extended element info.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The extended element information.
        /// </returns>
        public IAcfExtendedElementInfo AddExtendedElement(IAcfElement element)
        {
            return this.AddExtendedElement(element, null);
        }

        /// <summary>
        /// Adds the extended element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="owner">The owner.</param>
        /// <returns></returns>
        public IAcfExtendedElementInfo AddExtendedElement(IAcfElement element, IAcfElement owner)
        {
            if (element == null) throw new ArgumentNullException();

            IAcfExtendedElementInfo info = null;
            // An IAcfGuidPart whose Guid is Guid.Empty fails IsSupportingGuid and is stored by
            // persist id instead.
            if (IsSupportingGuid(element) && element is IAcfGuidPart)
            {
                info = this.AddExtendedElementInfoGuid(element, owner);
            }
            else
            {
                info = this.AddExtendedElementInfo(element, owner);
            }

            return info;
        }

        /// <summary>
        /// Adds the extended element info.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="owner">The owner.</param>
        /// <returns></returns>
        IAcfExtendedElementInfo AddExtendedElementInfoGuid(IAcfElement element, IAcfElement owner)
        {
            if (!(element is IAcfGuidPart))
            {
                throw new ArgumentException("Expecting IAcfGuidPart", "element");
            }

            ExtendedElementInfo extendedInfo;
            // A temporary entry made before the element had its Guid is promoted to the Guid key,
            // so that entry and its files carry over.
            _tempExtensions.TryGetValue(element, out extendedInfo);

            if (extendedInfo != null)
            {
                _extensions[(element as IAcfGuidPart).ElementGuid.ToString()] = extendedInfo;
                _tempExtensions.Remove(element);
                IsDirty = true;
            }

            _extensions.TryGetValue((element as IAcfGuidPart).ElementGuid.ToString(), out extendedInfo);
            // A missing or removed entry is replaced by a fresh one from the factory rather than
            // revived, and the project is marked dirty.
            if (extendedInfo == null || extendedInfo.IsRemoved)
            {
                // Create new extended element info.
                extendedInfo = Service.NewExtendedElementInfoGuid(this, element, owner);
                _extensions[(element as IAcfGuidPart).ElementGuid.ToString()] = extendedInfo;
                IsDirty = true;
            }

            return extendedInfo;
        }

        /// <summary>
        /// Adds the extended element info.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="owner">The owner.</param>
        /// <returns></returns>
        IAcfExtendedElementInfo
            AddExtendedElementInfo(IAcfElement element, IAcfElement owner)
        {
            ExtendedElementInfo extendedInfo;
            // Elements whose Id is not an AcfPersistId go to the temporary map, and a repeat call
            // returns the same entry instead of creating another.
            var pid = element.Id as AcfPersistId;
            if (pid == null)
            {
                _tempExtensions.TryGetValue(element, out extendedInfo);
                if (extendedInfo == null)
                {
                    extendedInfo = Service.NewExtendedElementInfo(this, element, owner);
                    _tempExtensions[element] = extendedInfo;
                    IsDirty = true;
                }
            }
            else
            {
                // The key is the serialized id at the time of this call; _origPersistIds keeps it
                // so OnPersistIdChanged can still find the entry after the id changes.
                var key = pid.Serialize();

                // Register AcfPesistId.Changed event.
                pid.Changed += this.OnPersistIdChanged;
                _origPersistIds[pid] = key;

                _tempExtensions.TryGetValue(element, out extendedInfo);

                // As in the Guid path, a temporary entry is promoted to the key first and then
                // looked up again, so it is the one returned unless it was already marked removed.
                if (extendedInfo != null)
                {
                    _extensions[key] = extendedInfo;
                    _tempExtensions.Remove(element);
                    IsDirty = true;
                }

                _extensions.TryGetValue(key, out extendedInfo);
                if (extendedInfo == null || extendedInfo.IsRemoved)
                {
                    extendedInfo = Service.NewExtendedElementInfo(this, element, owner);
                    _extensions[key] = extendedInfo;
                    IsDirty = true;
                }
            }

            return extendedInfo;
        }

        /// <summary>
        /// Determines whether [is supporting GUID] [the specified element].
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// 	<c>true</c> if [is supporting GUID] [the specified element]; otherwise, <c>false</c>.
        /// </returns>
        static bool IsSupportingGuid(IAcfElement element)
        {
            // The element is handled as IAcfGuidPart only when its Guid is not empty.
            bool bRes = false;
            // Example: an IAcfGuidPart with a nonempty Guid gives true; the same type with
            // Guid.Empty, or an element without the interface, gives false.
            if (element is IAcfGuidPart && (element as IAcfGuidPart).ElementGuid != Guid.Empty)
            {
                bRes = true;
            }

            return bRes;
        }

        /// <summary>
        /// Rekeys the entry from oldId to the new serialized id and marks the project dirty; it
        /// does nothing if oldId is absent, for example when OnPersistIdChanged has already moved
        /// the entry.
        /// </summary>
        void PersistIdChanged(string oldId, AcfPersistId newObj)
        {
            if (_extensions.ContainsKey(oldId))
            {
                _extensions[newObj.Serialize()] = _extensions[oldId];
                _extensions.Remove(oldId);
                IsDirty = true;
            }
        }

        /// <summary>
        /// Called when PersistId changed.
        /// </summary>
        /// <param name="obj">The obj.</param>
        void OnPersistIdChanged(AcfPersistId obj)
        {
            // The original key is found by reference identity of the stored id objects, not by
            // their equality, and ElementAt(i) reads the value at the same position the Keys loop
            // reached.
            string oldPid = string.Empty;
            int i = 0;
            foreach (var key in _origPersistIds.Keys)
            {
                if ((object)key == (object)obj)
                {
                    oldPid = _origPersistIds.ElementAt(i).Value;
                    break;
                }

                i++;
            }

            // Unlike PersistIdChanged this does not set IsDirty; for a stored key "A" and a new
            // serialized id "B", the entry moves from "A" to "B".
            if (_extensions.ContainsKey(oldPid))
            {
                _extensions[obj.Serialize()] = _extensions[oldPid];
                _extensions.Remove(oldPid);
            }
        }

        /// <summary>
        /// Synchronizes the elements.
        /// </summary>
        public void SyncronizeElements()
        {
            // Marks every entry removed, then clears the flag on each entry still reached from a
            // live element by Guid, by element object or by persist id; entries left flagged are
            // deleted on the next Save.
            IEnumerable<IAcfElement> elements = _service.IterateStrongElements(_project.CamProject);

            // Assume all extended elements are removed.
            foreach (var extendedElementInfo in _tempExtensions.Values)
            {
                extendedElementInfo.IsRemoved = true;
            }

            // A copy is iterated because PersistIdChanged changes _extensions during the loop; the
            // copy holds the same entry objects, so flags set through it reach the real entries.
            var dic = new SortedDictionary<string, ExtendedElementInfo>(_extensions);
            foreach (var item in dic)
            {
                item.Value.IsRemoved = true;

                // A linked, used persist-id entry whose element now serializes to a different id
                // is rekeyed in its project info, and its own stored id is updated, so the pass
                // below finds it under the new key.
                if (item.Value != null && item.Value.AcfElement != null && 
                    (item.Value.AcfElement.Status & AcfElementStatus.NotUsed) != AcfElementStatus.NotUsed &&
                    item.Value.AcfElement.Id is AcfPersistId && item.Value is ExtendedElementInfoPersistId)
                {
                    var pid = item.Value.AcfElement.Id as AcfPersistId;
                    var newKey = pid.Serialize();
                    if (item.Key != newKey)
                    {
                        var pinfo = item.Value.ProjectInfo as ExtendedProjectInfo;
                        if (pinfo != null)
                        {
                            pinfo.PersistIdChanged(item.Key, item.Value.AcfElement.Id as AcfPersistId);
                            (item.Value as ExtendedElementInfoPersistId).OnPersistIdChanged(pid);
                        }
                    }
                }
            }

            // An element with a nonempty Guid can revive its Guid entry as well as its temporary
            // and persist-id entries below.
            foreach (IAcfElement item in elements)
            {
                if (item is IAcfGuidPart)
                {
                    var guid = (item as IAcfGuidPart).ElementGuid;
                    if (guid != Guid.Empty)
                    {
                        if (_tempExtensions.ContainsKey(item))
                        {
                            _tempExtensions[item].IsRemoved = false;
                        }

                        if (_extensions.ContainsKey(guid.ToString()))
                        {
                            _extensions[guid.ToString()].IsRemoved = false;
                        }
                    }
                }

                if (_tempExtensions.ContainsKey(item))
                {
                    _tempExtensions[item].IsRemoved = false;
                }

                var pid = item.Id as IAcfPersistId;
                if (pid != null)
                {
                    var key = pid.Serialize();
                    if (_extensions.ContainsKey(key))
                    {
                        _extensions[key].IsRemoved = false;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the extended element.
        /// </summary>
        /// <param name="element">The element.</param>
        public void RemoveExtendedElement(IAcfElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException();
            }

            // Guid-keyed and temporary entries are removed outright rather than flagged, so Save
            // never reaches them and does not delete their folders.
            if (element is IAcfGuidPart)
            {
                var guid = (element as IAcfGuidPart).ElementGuid;
                if (guid != Guid.Empty)
                {
                    if (_tempExtensions.ContainsKey(element))
                    {
                        _tempExtensions.Remove(element);
                    }

                    if (_extensions.ContainsKey(guid.ToString()))
                    {
                        _extensions.Remove(guid.ToString());
                    }
                }
            }

            IAcfPersistId pid = null;
            // An element flagged NotUsed is treated as having no persist id, so only its temporary
            // entry is removed and any entry under its serialized id stays.
            if ((element.Status & AcfElementStatus.NotUsed) == 0)
            {
                pid = element.Id as IAcfPersistId;
            }

            if (pid == null)
            {
                if (_tempExtensions.ContainsKey(element))
                {
                    _tempExtensions.Remove(element);
                }

                return;
            }

            string key = pid.Serialize();
            if (_extensions.ContainsKey(key))
            {
                _extensions.Remove(key);
            }
        }

        /// <summary>
        /// Drops the entry under its current Key; if the index holds it under another key, nothing
        /// changes.
        /// </summary>
        internal void RemoveExtendedElement(ExtendedElementInfo extendedInfo)
        {
            if (_extensions.ContainsKey(extendedInfo.Key))
            {
                _extensions.Remove(extendedInfo.Key);
            }
        }

        /// <summary>
        /// Gets the extended element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The extended element.
        /// </returns>
        public IAcfExtendedElementInfo GetExtendedElement(IAcfElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException();
            }

            // Each successful lookup clears IsRemoved on the returned entry, undoing a flag set by
            // SyncronizeElements, so that entry is not deleted at the next Save.
            if (element is IAcfGuidPart)
            {
                var guid = (element as IAcfGuidPart).ElementGuid;
                if (guid != Guid.Empty)
                {
                    if (_extensions.ContainsKey(guid.ToString()))
                    {
                        var elementInfo = _extensions[guid.ToString()];
                        elementInfo.IsRemoved = false;
                        return elementInfo;
                    }
                }
            }

            // A Guid-capable element not found under its Guid falls through to the persist-id
            // lookup.
            var pid = element.Id as AcfPersistId;
            if (pid == null)
            {
                if (_tempExtensions.ContainsKey(element))
                {
                    ExtendedElementInfo extendedInfo = _tempExtensions[element];
                    extendedInfo.IsRemoved = false;
                    return extendedInfo;
                }
            }
            else
            {
                var key = pid.Serialize();
                if (_extensions.ContainsKey(key))
                {
                    ExtendedElementInfo extendedInfo = _extensions[key];
                    extendedInfo.IsRemoved = false;
                    return extendedInfo;
                }

                // If element is not fond, We may in non synchronized state.
                this.SyncronizeElements();
                // Reached after SyncronizeElements has rekeyed entries whose ids changed and reset
                // every entry's removed flag; if the key is still missing, null is returned.
                if (_extensions.ContainsKey(key))
                {
                    ExtendedElementInfo extendedInfo = _extensions[key];
                    extendedInfo.IsRemoved = false;
                    return extendedInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines whether this instance contains the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// 	<c>true</c> if the specified element is contains; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(IAcfElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException();
            }

            // Unlike GetExtendedElement, a nonempty Guid decides the answer alone, with no
            // fallback to the persist id, no synchronization and no change to any removed flag.
            if (element is IAcfGuidPart)
            {
                var guid = (element as IAcfGuidPart).ElementGuid;
                if (guid != Guid.Empty)
                {
                    return _extensions.ContainsKey(guid.ToString());
                }
            }

            var pid = element.Id as AcfPersistId;
            if (pid == null)
            {
                return _tempExtensions.ContainsKey(element);
            }

            string key = pid.Serialize();
            return _extensions.ContainsKey(key);
        }

        #endregion IAcfExtendedProjectInfo Members 
    }
}
