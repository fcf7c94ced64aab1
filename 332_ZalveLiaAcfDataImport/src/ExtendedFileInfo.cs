/*
 * Represents one file owned by a parent element, whose bytes live either in memory or on disk. The
 * file is read and written through streams, and renames, deletions and in-memory content are held
 * back until SaveContent runs. Renaming through FileName only records the first on-disk name in
 * OriginalName, so reads keep using that old path. SaveContent then moves or copies the file,
 * deletes it, or writes the in-memory bytes, encrypting them when the parent provides an
 * IAcfEncryption service. The parent resolves every path, checks for duplicate names and supplies
 * the project that is marked dirty.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.VsxBase.Utility;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// The debugger shows only the current short name. Full paths are always built by the parent,
    /// so this class stores names rather than paths.
    /// </summary>
    [DebuggerDisplay("{_fileName}")]
    internal class ExtendedFileInfo : IAcfExtendedFileInfo
    {
        /// <summary>
        /// The owning element is used to resolve names to full paths, to reject duplicate names, to
        /// reach the project for the dirty flag, and to look up the encryption service.
        /// </summary>
        private readonly IAcfExtendedElementInfo _parent;
        private string _fileName;
        /// <summary>
        /// Bytes not yet written to disk, or null once SaveContent has written them.
        /// </summary>
        private byte[] _content;
        /// <summary>
        /// An explicit in-memory marker, needed because a null or empty array alone does not count
        /// as in-memory content.
        /// </summary>
        private bool _isContenInMemory;

        /// <summary>
        /// Content is assigned through its property, so an empty array passed here marks the file
        /// as in-memory from the start.
        /// </summary>
        internal ExtendedFileInfo(IAcfExtendedElementInfo parent, string fileName, byte[] content)
        {
            _parent = parent;
            _fileName = fileName;
            Content = content;
        }

        /// <summary>Full name :Workpath + original filename</summary>
        /// <example>D:\Work\Aut_1\Telechargement.aut</example>
        protected virtual string OriginalFullName
        {
            // This is the path the file occupies on disk right now. It differs from FullName while
            // a rename is pending, for example OriginalName "a.aut" with FileName "b.aut".
            get
            {
                // Used in case refactored, the file name (OriginalName) have to be renamed with the new name (FileName) that not have been updated in file system level
                if (OriginalName == null)
                {
                    return FullName;
                }

                return _parent.GetFullPath(OriginalName);
            }
        }

        #region IAcfExtendedFileInfo Members

        /// <summary>
        /// Does nothing here; derived classes use it to capture state and call it again after
        /// saving.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Non-null only while a rename of an on-disk file is waiting for SaveContent, which clears
        /// it once the file sits at the new path.
        /// </summary>
        public string OriginalName { get; protected set; }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                // The comparison ignores case, so renaming "A.aut" to "a.aut" is ignored: nothing
                // is recorded and the project is not marked dirty.
                if (String.Equals(_fileName, value, StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }

                // A name the parent already holds is rejected before any field changes.
                if (_parent.Contains(value))
                {
                    throw new ArgumentException(Globalization.DataImport.ErrorInvalidFilename);
                }

                // refactor ,record original name
                if (OriginalName == null && !IsContentOnMemory)
                {
                    OriginalName = _fileName;
                }

                _fileName = value;

                // Save is required
                var prjInfo = _parent.ProjectInfo as ExtendedProjectInfo;
                // Only an ExtendedProjectInfo parent project gets the dirty flag.
                if (prjInfo != null)
                {
                    prjInfo.IsDirty = true;
                }
            }
        }

        /// <summary>Get current full name.</summary>
        /// <example>D:\Work\Aut_1\Telechargement.aut</example>
        public string FullName
        {
            get
            {
                return _parent.GetFullPath(FileName);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // In-memory content always counts as writable. For disk files the attributes of
                // the current on-disk path are read, and any listed failure leaves the value
                // Normal, so the result is false.
                bool result = false;

                if (!IsContentOnMemory)
                {
                    FileAttributes attributes = FileAttributes.Normal;
                    try
                    {
                        string fileOriginalName = OriginalFullName;
                        attributes = File.GetAttributes(fileOriginalName);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (System.Security.SecurityException)
                    {
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    catch (NotSupportedException)
                    {
                    }
                    result = ((attributes & FileAttributes.ReadOnly) != 0);
                }

                return result;
            }
        }

        public IAcfExtendedElementInfo ParentInfo
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// True when the flag is set or the array holds at least one byte. A null array with the
        /// flag cleared means the bytes are on disk.
        /// </summary>
        public bool IsContentOnMemory
        {
            get
            {
                if (_isContenInMemory)
                {
                    return true;
                }
                else if (_content != null && _content.Length > 0)
                {
                    return true;
                }
                return false;
            }
            set
            {
                _isContenInMemory = value;
            }
        }

        public bool IsRemoved { get; set; }

        /// <summary>Get file content in memory.
        /// Can be null
        /// </summary>
        public byte[] Content
        {
            get
            {
                return _content;
            }
            // Setting null does not clear the flag. Only SaveContent resets it.
            set
            {
                _content = value;

                // An empty array would fail the length test in the IsContentOnMemory getter, so it
                // sets the flag instead; a new empty file is then still saved from memory.
                if (_content != null && _content.Length == 0)
                {
                    IsContentOnMemory = true;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as OpenRead succeeds. The stream is disposed at once, and any
        /// exception from OpenRead passes to the caller, for instance FileNotFoundException when
        /// the file is marked removed.
        /// </summary>
        public bool Exist
        {
            get
            {
                bool result = false;

                using (Stream stream = OpenRead())
                {
                    result = true;
                }

                return result;
            }
        }

        /// <summary>Open file for reading.</summary>
        /// <exception cref="IOException">File does not exist.</exception>
        /// <exception cref="IOException">Locked by other process.</exception>
        public Stream OpenRead()
        {
            // A file marked removed cannot be opened, even though it may still exist on disk until
            // SaveContent deletes it.
            if (IsRemoved)
            {
                throw new FileNotFoundException();
            }

            // In-memory content is served through a stream tied to this object, so the disk is
            // never touched.
            if (IsContentOnMemory)
            {
                var result = new ExtendedMemoryStream(this);
                return result;
            }

            // The read uses the on-disk path, which is still the old name while a rename is
            // pending.
            string path = OriginalFullName;

            // Create file
            if (!File.Exists(path))
            {
                // A missing file is created before reading rather than reported. CreateFile may
                // instead switch this object to in-memory mode.
                CreateFile(path);
            }

            // Check if project provide a Cryptor
            var asp = _parent.AcfElement as IAcfServiceProviderElement;
            if (asp != null)
            {   // Use global cryptor
                var result = asp.GetService(typeof(IAcfEncryption)) as IAcfEncryption;
                if (result != null)
                {   // Crypted message found
                    // The whole file is decrypted into a string and re-encoded as UTF-8, so the
                    // caller gets a read-only snapshot in memory instead of a file handle.
                    var decrypted_xml = result.Decrypt(path);
                    // Note that it would be more efficient to bind to the Unicode encoded memory stream but StreamReader can only read char[]
                    return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(decrypted_xml));
                }
            }
            return new FileStream(path, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Unlike OpenRead and GetStream, this does not create a missing file and never applies
        /// encryption. The caller's mode and access go straight to the on-disk path.
        /// </summary>
        public Stream Open(FileMode mode, FileAccess access)
        {
            if (IsRemoved)
            {
                throw new FileNotFoundException();
            }

            if (IsContentOnMemory)
            {
                var result = new ExtendedMemoryStream(this);
                return result;
            }

            string path = OriginalFullName;
            return new FileStream(path, mode, access);
        }

        /// <summary>Create a stream from memory if exist if not try to read or create file, decrypt if is possible. <see cref="IAcfEncryption"/> is used.</summary>
        public Stream GetStream()
        {
            // Follows the same steps as OpenRead but opens for reading and writing. When
            // encryption is available, it returns an encrypted stream over the file rather than a
            // decrypted snapshot.
            if (IsRemoved)
            {
                throw new FileNotFoundException();
            }

            if (IsContentOnMemory)
            {
                var result = new ExtendedMemoryStream(this);
                return result;
            }

            string path = OriginalFullName;

            // Create file
            if (!File.Exists(path))
            {
                CreateFile(path);
            }

            // Check if project provide a Cryptor
            var asp = _parent.AcfElement as IAcfServiceProviderElement;
            if (asp != null)
            {   // Use global cryptor
                var result = asp.GetService(typeof(IAcfEncryption)) as IAcfEncryption;
                if (result != null)
                {   // Crypted message found
                    return new FilePersistence.AcfEncryptedStream(result, path, FileMode.Open, FileAccess.ReadWrite);
                }
            }
            return new FileStream(path, FileMode.Open, FileAccess.ReadWrite);
        }

        /// <summary>
        /// Has three outcomes: an on-disk file marked removed is deleted; an on-disk file with a
        /// pending rename is moved or copied to its new path; in-memory bytes are written to
        /// FullName and then released. Most file-system errors are printed to the output window
        /// instead of being thrown.
        /// </summary>
        public virtual void SaveContent()
        {
            if (!IsContentOnMemory)
            {
                // In this scenario we don't want the file anymore, so we must remove it.
                if (IsRemoved)
                {
                    try
                    {
                        var originalFilePath = OriginalFullName;
                        var fi = new FileInfo(originalFilePath);

                        if (fi.Exists)
                        {
                            // Deletes from the current on-disk path, so a file that was renamed
                            // and then removed is still deleted where it really is.
                            FileSystem.DeleteFileSystemInfo(new FileInfo(originalFilePath), false, true);
                        }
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
                else
                {
                    string fileName = FullName;
                    string originalName = OriginalFullName;

                    // We must make sure that this file was or have been moved or renamed
                    if (OriginalName != null || string.Compare(fileName, originalName, true) != 0)
                    {
                        if (File.Exists(originalName))
                        {
                            // Move original file to new location, the orginal file is overwrite if exist
                            try
                            {
                                if (File.Exists(fileName))
                                {
                                    // The file will be overwrited, first remove readonly attribute if need
                                    try
                                    {
                                        // Any file already at the target is removed first, so the
                                        // move or copy below does not fail because the target
                                        // exists.
                                        FileSystem.DeleteFileSystemInfo(new FileInfo(fileName), false, true);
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

                                EnsureDirectoryExist(Path.GetDirectoryName(FullName));

                                // Check  is used elsewhere (i.e in a Solution or other Aut)
                                // If shared then copy instead move
                                if (_parent.UsedElseWhere(originalName))
                                {
                                    File.Copy(originalName, fileName);
                                }
                                else
                                {
                                    File.Move(originalName, fileName);
                                }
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

                        // If the move failed, the original is kept and the rename stays pending.
                        if (File.Exists(originalName) && !File.Exists(fileName))
                        {
                            // OriginalName stays set, so the next SaveContent tries the rename
                            // again and reads keep using the old path.
                            return;
                        }

                        // If there was no original, an empty or saved file is made at the new
                        // path.
                        if (!File.Exists(fileName))
                        {
                            // Reached when there was no original at the old path; an empty file is
                            // created at the new one.
                            CreateFile(fileName);
                        }

                        // No more rename needs 
                        OriginalName = null;
                    }
                }
            }
            else
            {   // In case of new file .... content can be zero length but not null
                // The file watcher service may be missing, so every use below is guarded.
                var watcherServices = Package.GetGlobalService(typeof(Core.Authoring.Vsc.SAcfFileWatcher)) as Core.Authoring.Vsc.IAcfFileWatcher;

                try
                {
                    // Make sure that we can overwrite this file on disk
                    if (AcfVscUtility.QuerySaveVscFile(FullName) == false)
                    {
                        // The finally block still runs on this early return, so the watcher is
                        // resumed even though it was never suspended.
                        return;
                    }

                    if (watcherServices != null)
                    {   // suspend filesystem watcher (can be null !)
                        watcherServices.SuspendFileToWatch(FullName);
                    }

                    // The target folder must exist before FileMode.Create can open the file.
                    EnsureDirectoryExist(Path.GetDirectoryName(FullName));

                    Stream stream = null;

                    // Check if project provide a Cryptor
                    var asp = _parent.AcfElement as IAcfServiceProviderElement;
                    if (asp != null)
                    {   // Use global cryptor
                        var cryptoServices = asp.GetService(typeof(IAcfEncryption)) as IAcfEncryption;
                        if (cryptoServices != null)
                        {   // Load Encrypted data
                            // FileMode.Create truncates an existing file, so the whole file is
                            // replaced by the in-memory bytes.
                            stream = new FilePersistence.AcfEncryptedStream(cryptoServices, FullName, FileMode.Create, FileAccess.ReadWrite);
                        }
                    }

                    if (stream == null)
                    {   // file is not encrypted
                        stream = new FileStream(FullName, FileMode.Create, FileAccess.ReadWrite);
                    }

                    // write content
                    stream.Write(Content, 0, Content.Length);

                    // flush and close
                    stream.Flush();
                    // The stream is disposed before the content is dropped, so the bytes are fully
                    // flushed to disk first.
                    stream.Dispose();

                    // Clearing both the array and the flag turns this into an on-disk file, so
                    // later reads open the file instead of memory.
                    Content = null;
                    _isContenInMemory = false;
                }
                catch (ArgumentException ex)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                }
                catch (NotSupportedException ex)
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
                catch (UnauthorizedAccessException ex)
                {
                    AcfOutputUtility.OutputService.PrintToOutputWindow(ex.Message);
                }
                finally
                {
                    // Resumes watching on success, on early return and after a logged error alike.
                    if (watcherServices != null)
                    {   // Resume FileSystemwatcher notifications (can be null !)
                        watcherServices.ResumeFileToWatch(FullName);
                    }
                }
            }
        }

        /// <summary>
        /// Creation failures are only logged, so the next file operation on that folder then fails
        /// and is handled by its caller.
        /// </summary>
        public static void EnsureDirectoryExist(string path)
        {
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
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
        }

        /// <summary>
        /// Called when the on-disk path is missing. It writes in-memory content or creates an empty
        /// file, and falls back to memory if that fails.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        protected virtual void CreateFile(string fileName)
        {
            // The not-found message and the path are always printed, even when the file is then
            // created without trouble.
            AcfOutputUtility.OutputService.PrintToOutputWindow(new FileNotFoundException().Message + " : " + fileName, true);

            if (IsContentOnMemory)
            {
                try
                {
                    // Any exception from the save is swallowed here.
                    SaveContent();
                }
                catch (Exception)
                {
                }
            }
            else
            {
                var fileInfo = new FileInfo(fileName);
                if (!fileInfo.Exists)
                {
                    try
                    {
                        EnsureDirectoryExist(Path.GetDirectoryName(fileName));

                        using (fileInfo.Create()) { }
                    }
                    catch (Exception)
                    {
                        // If the empty file cannot be created, the object switches to in-memory
                        // mode so later reads use an empty memory stream. SaveContent then tries
                        // to write it out again.
                        if (!IsContentOnMemory)
                        {
                            IsContentOnMemory = true;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
