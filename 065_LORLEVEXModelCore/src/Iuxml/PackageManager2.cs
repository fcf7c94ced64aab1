/*
 * Manages package archives from System.IO.Packaging, either private to one caller or shared per
 * file path through a static dictionary of lazily opened PackageData. Packages opened from files
 * or created here live on a ChunkedMemoryStream; GetPackageForReading uses the caller's stream.
 * Save closes the Package so the working stream holds a complete archive, copies it out, and
 * reopens it. PackageData keeps a PackageDir tree mirroring part URIs, updated as parts are
 * created or removed, which the directory-listing methods browse. Instance members that touch the
 * package take PackageData's lock; the dynamic read and write methods leave it held and return an
 * UnlockStream that releases it on dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO.Packaging;
using System.IO;
using System.Xml;
using System.Xml.Linq;

using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    /// <summary>
    /// A basic package manager class for iuuxml compliant files
    /// </summary>
    internal class PackageManager2
    {
        /// <summary>
        /// Shared state of the package; several PackageManager2 instances can wrap the same
        /// PackageData when opened through the shared methods, so access goes through its _2_lock.
        /// </summary>
        private readonly PackageData m_packageData_99r;

        /// <summary>
        /// Guards only the s_openPackages_1 dictionary; the per-package lock is
        /// PackageData._2_lock. The shared-opening methods evaluate the Lazy outside this lock,
        /// though GetPackageAsStream reads Value while holding it.
        /// </summary>
        private static readonly object s_1_PackagesLock = new object();

        /// <summary>
        /// list of all the open packages mapped by their names
        /// </summary>
        static private readonly LORLEVEX.Utilities.WeakValueDictionary<string, Lazy<PackageData>> s_openPackages_1 =
            new WeakValueDictionary<string, Lazy<PackageData>>();

        /// <summary>
        /// Root of the directory tree; it has an empty name and no parent.
        /// </summary>
        public PackageDir Root { [System.Diagnostics.DebuggerStepThrough]get { return m_packageData_99r.Root_2r; } }

        #region construction----------

        /// <summary>
        /// initializes a new instance of the <see cref="PackageManager2"/> class over the given package data.
        /// </summary>
        /// <remarks>Cannot be accessed directly because references stored in the dictionary could become dangling references.</remarks>
        private PackageManager2(PackageData packageData)
        {
            // Counts the managers created over this PackageData; the increment is interlocked
            // because shared data can be wrapped from several threads at once.
            Interlocked.Increment(ref packageData.RefCount_99);
            m_packageData_99r = packageData;
        }

        /// <summary>
        /// returns a copy of the package contents for the given file path, taken from an open shared package if there is one.
        /// Multi-thread access is permitted
        /// </summary>
        /// <returns>A stream with the package contents, or null if the file could not be opened</returns>
        static public Stream GetPackageAsStream(string filePath)
        {
            bool exists;

            lock (s_1_PackagesLock)
            {
                Lazy<PackageData> temp;
                // If the path is open as a shared package, the copy comes from its in-memory
                // working stream, so it includes edits not yet saved to the file.
                if (s_openPackages_1.TryGetValue(filePath, out temp) && temp.Value.IsNotNull())
                {
                    return temp.Value.GetStreamCopy();
                }
            }

            // Otherwise the file is copied into memory so its handle is closed before returning;
            // null means the file is missing or could not be opened after the retries.
            using (FileStream fileStream = TryOpenFileStream(filePath, out exists))
            {
                if (fileStream.IsNull())
                {
                    return null;
                }

                ChunkedMemoryStream workingStream = new ChunkedMemoryStream();
                fileStream.CopyTo(workingStream);
                // Rewound so the caller reads from the first byte.
                workingStream.Position = 0;

                return workingStream;
            }
        }

        /// <summary>
        /// Opens the caller's stream read-only and uses it directly as the working stream, with
        /// DisposeWorkingStream_99r false, unlike the streams this class allocates; the result is
        /// not registered as shared.
        /// </summary>
        static public PackageManager2 GetPackageForReading(Stream inputStream)
        {
            PackageData packageData = new PackageData();
            packageData.WorkingStream_2 = inputStream;
            packageData.DisposeWorkingStream_99r = false;
            packageData.Package_2 = Package.Open(inputStream, FileMode.Open, FileAccess.Read);

            // InitRoot needs Package_2 to be set, because it builds the directory tree from the
            // parts already in the archive.
            packageData.InitRoot();

            return new PackageManager2(packageData);
        }

        /// <summary>
        /// Creates an empty writable package on a fresh memory stream, outside the shared
        /// dictionary; its bytes reach a file or stream only through Save.
        /// </summary>
        static public PackageManager2 CreateUnsharedPackage()
        {
            PackageData packageData = new PackageData();
            packageData.WorkingStream_2 = new ChunkedMemoryStream();
            packageData.DisposeWorkingStream_99r = true;
            packageData.Package_2 = Package.Open(packageData.WorkingStream_2, FileMode.Create);

            packageData.InitRoot();

            return new PackageManager2(packageData);
        }

        /// <summary>
        /// Returns the shared package for filePath, opening the file into memory or, if it cannot
        /// be opened, starting an empty package; the file is written only by Save(path). The return
        /// value is true only when the factory created in this call made an empty package, and
        /// false when an existing entry was found.
        /// </summary>
        static public bool GetOrCreateSharedPackage(string filePath, out PackageManager2 package)
        {
            bool newlyCreated = false;
            Lazy<PackageData> temp;

            lock (s_1_PackagesLock)
            {
                if (!s_openPackages_1.TryGetValue(filePath, out temp))
                {
                    // ExecutionAndPublication makes concurrent callers for the same path share one
                    // open attempt, which runs on the first access to Value.
                    temp = new Lazy<PackageData>(() =>
                        {
                            return InitPackage_OpenOrCreate(filePath, out newlyCreated);
                        }, LazyThreadSafetyMode.ExecutionAndPublication);
                    s_openPackages_1.Add(filePath, temp);
                }
            }

            // A null value can come only from an entry made by TryOpenSharedPackage for a file
            // that could not be opened, because the open-or-create factory never returns null;
            // such an entry is replaced by an open-or-create one.
            if (temp.Value.IsNull())
            {
                lock (s_1_PackagesLock)
                {
                    s_openPackages_1.Remove(filePath);
                    temp = new Lazy<PackageData>(() =>
                        {
                            return InitPackage_OpenOrCreate(filePath, out newlyCreated);
                        }, LazyThreadSafetyMode.ExecutionAndPublication);
                    s_openPackages_1.Add(filePath, temp);
                }
            }

            package = new PackageManager2(temp.Value);

            return newlyCreated;
        }

        /// <summary>
        /// Returns false with a null package when the file cannot be opened and never creates an
        /// empty package. The entry holding the null value stays in the dictionary, so later calls
        /// for the same path also return false until GetOrCreateSharedPackage replaces it.
        /// </summary>
        static public bool TryOpenSharedPackage(string filePath, out PackageManager2 package)
        {
            Lazy<PackageData> temp;

            lock (s_1_PackagesLock)
            {
                if (!s_openPackages_1.TryGetValue(filePath, out temp))
                {
                    temp = new Lazy<PackageData>(() =>
                        {
                            return InitPackage_TryOpenShared(filePath);
                        }, LazyThreadSafetyMode.ExecutionAndPublication);
                    s_openPackages_1.Add(filePath, temp);
                }
            }

            var packageData = temp.Value;

            if (packageData.IsNull())
            {
                package = null;
                return false;
            }

            package = new PackageManager2(packageData);

            return true;
        }

        /// <summary>
        /// Tries the file first; if it is missing or unreadable, starts an empty writable package
        /// in memory, where InitRoot is not needed because there are no parts.
        /// </summary>
        static private PackageData InitPackage_OpenOrCreate(string filePath, out bool newlyCreated)
        {
            PackageData data;
            data = InitPackage_TryOpenShared(filePath);

            if (data.IsNotNull())
            {
                newlyCreated = false;
                return data;
            }

            data = new PackageData();
            data.WorkingStream_2 = new ChunkedMemoryStream();
            data.DisposeWorkingStream_99r = true;

            data.Package_2 = Package.Open(data.WorkingStream_2, FileMode.Create);
            newlyCreated = true;
            return data;
        }

        /// <summary>
        /// Copies the whole file into memory and opens the package there read/write, so the file
        /// handle is released at the end of the using block and edits stay in memory until saved.
        /// </summary>
        static private PackageData InitPackage_TryOpenShared(string filePath)
        {
            bool fileDoesNotExist;
            PackageData data;

            using (FileStream fileStream = TryOpenFileStream(filePath, out fileDoesNotExist))
            {
                if (fileStream.IsNull())
                {
                    return null;
                }
                data = new PackageData();
                data.WorkingStream_2 = new ChunkedMemoryStream();
                data.DisposeWorkingStream_99r = true;
                fileStream.CopyTo(data.WorkingStream_2);
                data.WorkingStream_2.Position = 0;
                data.Package_2 = Package.Open(data.WorkingStream_2, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }

            data.InitRoot();
            return data;
        }

        /// <summary>
        /// Makes up to 4 attempts, sleeping 500 ms after each failure, so a persistent error costs
        /// about 2 seconds before null is returned. A missing file returns null at once with
        /// fileDoesNotExist set to true. FileShare.Read lets other readers open the file meanwhile.
        /// </summary>
        static private FileStream TryOpenFileStream(string filePath, out bool fileDoesNotExist)
        {
            fileDoesNotExist = false;

            for (int i = 0; i < 4; i++)
            {
                try
                {
                    var fileInfo = new FileInfo(filePath);
                    if (!fileInfo.Exists)
                    {
                        fileDoesNotExist = true;
                        return null;
                    }

                    return fileInfo.Open(System.IO.FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (Exception e)
                {
                    Logger.Instance.Error("Error opening file", e);
                    // sometimes it seems that windows fails to give us the file so we need to retry
                    System.Threading.Thread.Sleep(500);
                }
            }

            return null;
        }

        /// <summary>
        /// Clears all parts out of the Package
        /// </summary>
        public void ClearAllFiles()
        {
            // Part URIs are collected first so that no part is deleted while GetParts is being
            // enumerated.
            lock (m_packageData_99r._2_lock)
            {
                List<Uri> allUris = new List<Uri>();
                foreach (var part in m_packageData_99r.Package_2.GetParts())
                {
                    allUris.Add(part.Uri);
                }

                foreach (var uri in allUris)
                {
                    m_packageData_99r.Package_2.DeletePart(uri);
                }

                // The directory tree is emptied to match the now empty package.
                Root.Files.Clear();
                Root.SubDirectories.Clear();

                m_packageData_99r.DataNeedsSaved_2 = true;
            }
        }

        #endregion

        /// <summary>
        /// State shared by every PackageManager2 over one package: the Package, its working stream,
        /// the directory tree and the dirty flag. RecordPath and GetStreamCopy take _2_lock
        /// themselves; DeletePath relies on its caller holding it.
        /// </summary>
        private class PackageData
        {
            public readonly object _2_lock = new object();
            public Package Package_2;
            public PackageDir Root_2r = new PackageDir(string.Empty, null);
            public int RefCount_99;
            /// <summary>
            /// Set by WriteStream, WriteXmlDynamic, ClearAllFiles and RemoveFile, and cleared by
            /// Save(Stream).
            /// </summary>
            public bool DataNeedsSaved_2;

            public Stream WorkingStream_2;
            public bool DisposeWorkingStream_99r;

            /// <summary>
            /// Returns a rewound memory copy of the package bytes. A writable Package is flushed
            /// and closed first so the working stream holds a complete archive, then reopened
            /// read/write over the same stream; a read-only one is copied as it is. The reopen
            /// replaces Package_2, so PackagePart objects obtained earlier belong to the closed
            /// package.
            /// </summary>
            public Stream GetStreamCopy()
            {
                lock (_2_lock)
                {
                    bool wasOpen = Package_2.FileOpenAccess != FileAccess.Read;
                    if (wasOpen)
                    {
                        Package_2.Flush();
                        Package_2.Close();
                    }

                    ChunkedMemoryStream stream = new ChunkedMemoryStream();
                    WorkingStream_2.Position = 0;
                    WorkingStream_2.CopyTo(stream);
                    stream.Position = 0;

                    if (wasOpen)
                    {
                        WorkingStream_2.Position = 0;
                        OpenPackage(wasOpen);
                    }

                    return stream;
                }
            }

            public void OpenPackage(bool canSave)
            {
                WorkingStream_2.Position = 0;
                // Reopens over the existing working stream from its start; canSave selects
                // Read|Write access, otherwise Read only.
                Package_2 = Package.Open(WorkingStream_2, FileMode.Open, canSave ? (FileAccess.Read | FileAccess.Write) : FileAccess.Read);
            }

            /// <summary>
            /// Adds every existing part URI to the directory tree; it is called after a package is
            /// opened over existing bytes.
            /// </summary>
            public void InitRoot()
            {
                foreach (var part in Package_2.GetParts())
                {
                    RecordPath(part.Uri.OriginalString);
                }
            }

            /// <summary>
            /// Splits the part URI on '/', drops empty segments, creates missing directories for
            /// all but the last segment and adds the last one as a file if it is not present yet.
            /// Example: "/a/b/c.xml" gives [a, b, c.xml]; directories a and a/b are created under
            /// the root and c.xml is added to b.
            /// </summary>
            public void RecordPath(string path)
            {
                string[] dirArray = path.Split('/').Where(s => s != "").ToArray();
                lock (_2_lock)
                {
                    PackageDir temp = this.Root_2r;
                    PackageDir temp2;
                    int i = 0;
                    for (; i < dirArray.Length - 1; i++)
                    {
                        string dir = dirArray[i];
                        if (!temp.SubDirectories.TryGetValue(dir, out temp2))
                        {
                            temp2 = new PackageDir(dir, temp);
                            temp.SubDirectories[dir] = temp2;
                        }
                        temp = temp2;
                    }
                    string fileName = dirArray[i];
                    if (!temp.Files.ContainsKey(fileName))
                    {
                        temp.Files[fileName] = new PackageFile(fileName, temp);
                    }
                }
            }

            /// <summary>
            /// Reverse of RecordPath: returns quietly if any directory or the file is missing.
            /// After removing the file, it walks upward and removes each directory left with no
            /// files and no subdirectories; the root has no parent, so it is never removed.
            /// Example: deleting the only file /a/b/c.xml removes b from a and then a from the
            /// root.
            /// </summary>
            public void DeletePath(string path)
            {
                string[] dirArray = path.Split('/').Where(s => s != "").ToArray();
                PackageDir temp = this.Root_2r;
                PackageDir temp2;

                int i = 0;

                for (; i < dirArray.Length - 1; i++)
                {
                    string dir = dirArray[i];
                    if (!temp.SubDirectories.TryGetValue(dir, out temp2))
                    {
                        return;
                    }
                    temp = temp2;
                }

                string fileName = dirArray[i];

                if (!temp.Files.Remove(fileName))
                {
                    return;
                }

                // trim off empty space in the directory structure
                temp2 = temp;
                temp = temp.Parent;
                while (temp.IsNotNull() && temp2.Files.Count == 0 && temp2.SubDirectories.Count == 0)
                {
                    temp.SubDirectories.Remove(temp2.Name);
                    temp2 = temp;
                    temp = temp.Parent;
                }
            }
        }

        #region reading/writing streams ----------

        /// <summary>
        /// Saves the entire package to the path specified, overwriting anything already there.
        /// </summary>
        public void Save(Stream saveTo)
        {
            lock (m_packageData_99r._2_lock)
            {
                // Access is captured before Close so that the package is reopened with the same
                // rights.
                bool isNowOpen = m_packageData_99r.Package_2.FileOpenAccess != FileAccess.Read;

                if (isNowOpen)
                {
                    m_packageData_99r.Package_2.Flush();
                }
                // Close runs for read-only packages as well; afterwards the working stream holds
                // the complete archive, which is copied from its start before the package is
                // reopened over it.
                m_packageData_99r.Package_2.Close();
                m_packageData_99r.DataNeedsSaved_2 = false;

                m_packageData_99r.WorkingStream_2.Position = 0;
                m_packageData_99r.WorkingStream_2.CopyTo(saveTo);

                m_packageData_99r.OpenPackage(isNowOpen);
            }
        }

        /// <summary>
        /// Writes the whole package to a file, creating its directory if needed. An existing
        /// read-only file is left untouched without error, and exceptions are logged rather than
        /// thrown. DataNeedsSaved is cleared only when Save(Stream) is actually reached.
        /// </summary>
        public void Save(string path)
        {
            lock (m_packageData_99r._2_lock)
            {
                FileInfo fileInfo = new FileInfo(path);

                try
                {
                    if (!fileInfo.Exists || (fileInfo.Attributes & FileAttributes.ReadOnly) == 0)
                    {
                        fileInfo.Directory.Create();
                        using (FileStream fileStream = fileInfo.Open(FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            Save(fileStream);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.Error("Error saving whole Package", e);
                }
            }
        }

        /// <summary>
        /// Indicates whether the package is writable.
        /// </summary>
        /// <value>True if the given archive is writable, false if it is read only.</value>
        public bool CanWrite
        {
            get
            {
                lock (m_packageData_99r._2_lock)
                {
                    // Writable means the package was opened with any access other than Read alone.
                    return m_packageData_99r.Package_2.FileOpenAccess != FileAccess.Read;
                }
            }
        }

        public bool DataNeedsSaved
        {
            get
            {
                lock (m_packageData_99r._2_lock)
                {
                    return m_packageData_99r.DataNeedsSaved_2;
                }
            }
        }

        public bool PartExists(string path)
        {
            lock (m_packageData_99r._2_lock)
            {
                // path is turned into a relative part URI, so it has to be in part-name form with
                // a leading '/'.
                return m_packageData_99r.Package_2.PartExists(new Uri(path, UriKind.Relative));
            }
        }

        /// <summary>
        /// Takes in a stream and writes it to the package at the given URI. The stream may be written uncompressed or pre-compressed, depending on how compressionOption is set.
        /// If the file does not already exist in the package, the given content type is used to create the part.
        /// </summary>
        private void WriteStream(Uri partUri, Stream inputStream, string contentType, CompressionOption compressionOption)
        {
            lock (m_packageData_99r._2_lock)
            {
                // CanWrite takes the same lock again; Monitor locks are reentrant, so this does
                // not deadlock.
                if (!CanWrite)
                {
                    throw new InvalidOperationException("Cannot write to a read-only package.");
                }
                var package = m_packageData_99r.Package_2;

                PackagePart part;
                // New parts get the given content type and compression and are recorded in the
                // directory tree; an existing part keeps the content type and compression it was
                // created with.
                if (!package.PartExists(partUri))
                {
                    part = package.CreatePart(partUri, contentType, compressionOption);
                    m_packageData_99r.RecordPath(partUri.OriginalString);
                }
                else
                {
                    part = package.GetPart(partUri);
                }

                // FileMode.Create replaces the part's previous content. The input is rewound
                // first, so it must be seekable and is copied in full whatever its position was.
                using (Stream toWriteTo = part.GetStream(FileMode.Create, FileAccess.Write))
                {
                    inputStream.Position = 0;
                    inputStream.CopyTo(toWriteTo);
                    toWriteTo.Flush();
                    toWriteTo.Close();
                }

                m_packageData_99r.DataNeedsSaved_2 = true;
            }
        }

        public void WriteXml(string path, Stream toWrite)
        {
            // XML parts are stored as text/xml with maximum compression.
            WriteStream(new Uri(path, UriKind.Relative), toWrite, "text/xml", CompressionOption.Maximum);
        }

        public void WriteXml(string path, StringBuilder toWrite)
        {
            WriteStream(new Uri(path, UriKind.Relative), new StringBuilderStream(toWrite), "text/xml", CompressionOption.Maximum);
        }

        public void WritePreCompressedStream(string path, Stream toWrite)
        {
            // Content that is already compressed is stored as application/zip without further
            // compression.
            WriteStream(new Uri(path, UriKind.Relative), toWrite, "application/zip", CompressionOption.NotCompressed);
        }

        /// <summary>
        /// Returns an XmlWriter over a new or truncated text/xml part while still holding _2_lock.
        /// The lock is released only when the UnlockStream under the writer is disposed, and
        /// Monitor.Exit requires that to happen on the thread that called this method. Until then,
        /// other threads block on every locked member of this package.
        /// </summary>
        public XmlWriter WriteXmlDynamic(string path)
        {
            Uri partUri = new Uri(path, UriKind.Relative);
            Stream stream = null;
            System.Threading.Monitor.Enter(m_packageData_99r._2_lock);
            try
            {
                if (!CanWrite)
                {
                    throw new InvalidOperationException("Cannot write to a read-only package.");
                }
                var package = m_packageData_99r.Package_2;

                PackagePart part;
                if (!package.PartExists(partUri))
                {
                    part = package.CreatePart(partUri, "text/xml", CompressionOption.Maximum);
                    m_packageData_99r.RecordPath(partUri.OriginalString);
                }
                else
                {
                    part = package.GetPart(partUri);
                }

                stream = part.GetStream(FileMode.Create, FileAccess.Write);

                stream = new UnlockStream(stream, m_packageData_99r._2_lock);

                var toWriteTo = XmlHelper.GetStandardDisposeWriter(stream);

                // Marked dirty before any content is written, because the writing happens after
                // this method returns.
                m_packageData_99r.DataNeedsSaved_2 = true;

                return toWriteTo;
            }
            catch (Exception)
            {
                // On failure, any opened stream is disposed and the lock released before the
                // exception is rethrown.
                if (stream.IsNotNull())
                {
                    stream.Dispose();
                }

                System.Threading.Monitor.Exit(m_packageData_99r._2_lock);

                throw;
            }
        }

        /// <summary>
        /// Returns null when the part does not exist; otherwise returns an XmlReader over the
        /// stream from TryReadPartDynamic, which holds the package lock in the same way.
        /// </summary>
        public XmlReader TryReadPartXmlDynamic(string path)
        {
            var partStream = TryReadPartDynamic(path);

            if (partStream.IsNull())
                return null;

            return XmlHelper.GetDisposeReader(partStream);
        }

        /// <summary>
        /// Reads a part without copying it. On success the lock stays held until the returned
        /// UnlockStream is disposed on this thread; when the part is missing, the lock is released
        /// before null is returned.
        /// </summary>
        public Stream TryReadPartDynamic(string path)
        {
            System.Threading.Monitor.Enter(m_packageData_99r._2_lock);
            try
            {
                Uri partUri = new Uri(path, UriKind.Relative);
                if (!m_packageData_99r.Package_2.PartExists(partUri))
                {
                    System.Threading.Monitor.Exit(m_packageData_99r._2_lock);
                    return null;
                }
                PackagePart part = m_packageData_99r.Package_2.GetPart(partUri);
                return new UnlockStream(part.GetStream(FileMode.Open, FileAccess.Read), m_packageData_99r._2_lock);
            }
            catch (Exception)
            {
                System.Threading.Monitor.Exit(m_packageData_99r._2_lock);
                throw;
            }
        }

        /// <summary>
        /// Copies the part into a memory stream inside an ordinary lock block, so, unlike
        /// TryReadPartDynamic, the lock is free on return and the copy is independent of the
        /// package.
        /// </summary>
        public Stream TryReadPart(string path)
        {
            lock (m_packageData_99r._2_lock)
            {
                Uri partUri = new Uri(path, UriKind.Relative);
                if (!m_packageData_99r.Package_2.PartExists(partUri))
                {
                    return null;
                }
                PackagePart part = m_packageData_99r.Package_2.GetPart(partUri);
                using (Stream stream = part.GetStream(FileMode.Open, FileAccess.Read))
                {
                    ChunkedMemoryStream workingStream = new ChunkedMemoryStream();
                    stream.CopyTo(workingStream);
                    return workingStream;
                }
            }
        }

        #endregion

        #region file access ----------

        /// <summary>
        /// Walks the directory tree one segment at a time, ignoring empty segments, so "" and "/"
        /// name the root and "a//b" names a/b. A missing directory gives an empty list; otherwise
        /// the result is a new list of file names in the SortedList's key order.
        /// </summary>
        public IList<string> GetFilesInDirectory(string folder)
        {
            PackageDir curDir = this.Root;
            string[] dirArray = folder.Split('/').Where(s => s != "").ToArray();
            lock (m_packageData_99r._2_lock)
            {
                for (int i = 0; i < dirArray.Length; i++)
                {
                    string dirName = dirArray[i];

                    // On a miss, TryGetValue sets curDir to null, which is why the method returns
                    // at once.
                    if (!curDir.SubDirectories.TryGetValue(dirName, out curDir))
                    {
                        return new List<string>();
                    }
                }

                return new List<string>(curDir.Files.Keys);
            }
        }

        /// <summary>
        /// Same walk as GetFilesInDirectory, returning the names of subdirectories instead of
        /// files.
        /// </summary>
        public IList<string> GetDirInDirectory(string folder)
        {
            PackageDir curDir = this.Root;
            string[] dirArray = folder.Split('/').Where(s => s != "").ToArray();
            lock (m_packageData_99r._2_lock)
            {
                for (int i = 0; i < dirArray.Length; i++)
                {
                    string dirName = dirArray[i];

                    if (!curDir.SubDirectories.TryGetValue(dirName, out curDir))
                    {
                        return new List<string>();
                    }
                }

                return new List<string>(curDir.SubDirectories.Keys);
            }
        }

        /// <summary>
        /// path is given without its leading '/': "a/b.xml" deletes part /a/b.xml, and DeletePath,
        /// which drops empty segments, removes the same entry from the tree.
        /// </summary>
        public void RemoveFile(string path)
        {
            lock (m_packageData_99r._2_lock)
            {
                // The package part is deleted and the directory tree is updated to match.
                m_packageData_99r.Package_2.DeletePart(new Uri("/" + path, UriKind.Relative));
                m_packageData_99r.DeletePath(path);
                m_packageData_99r.DataNeedsSaved_2 = true;
            }
        }

        /// <summary>
        /// Exits the package lock on dispose; Owner must be set before that.
        /// </summary>
        private class LockDisposing : IDisposable
        {
            public PackageManager2 Owner { get; set; }

            public virtual void Dispose()
            {
                System.Threading.Monitor.Exit(Owner.m_packageData_99r._2_lock);
            }
        }

        private class LockReleaseDisposing : LockDisposing
        {
            public Stream ToDispose { get; set; }

            /// <summary>
            /// The stream is flushed and closed before the lock is released, so no other thread
            /// reaches the package while the part stream is still open.
            /// </summary>
            public override void Dispose()
            {
                ToDispose.Flush();
                ToDispose.Close();
                ToDispose.Dispose();

                base.Dispose();
            }
        }

        /// <summary>
        /// Stream wrapper that forwards every call to the part stream and exits the monitor on
        /// m_toUnlock when disposed, so the lock held since the stream was handed out is released
        /// with it.
        /// </summary>
        private class UnlockStream : Stream
        {
            private Stream m_stream;
            private object m_toUnlock;

            public UnlockStream(Stream stream, object toUnlock)
            {
                m_stream = stream;
                m_toUnlock = toUnlock;
            }

            /// <summary>
            /// Exit runs whatever the value of disposing, and it must run on the thread that holds
            /// the lock, otherwise Monitor.Exit throws SynchronizationLockException.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);

                if (disposing)
                {
                    m_stream.Dispose();
                }
                System.Threading.Monitor.Exit(m_toUnlock);
            }

            #region Stream forwarding methods
            /// <summary>
            /// The members below pass calls through unchanged; Close inherited from Stream ends in
            /// Dispose(true), so it also releases the lock.
            /// </summary>
            public override bool CanRead
            {
                get { return m_stream.CanRead; }
            }

            public override bool CanSeek
            {
                get { return m_stream.CanSeek; }
            }

            public override bool CanWrite
            {
                get { return m_stream.CanWrite; }
            }

            public override void Flush()
            {
                m_stream.Flush();
            }

            public override long Length
            {
                get { return m_stream.Length; }
            }

            public override long Position
            {
                get
                {
                    return m_stream.Position;
                }
                set
                {
                    m_stream.Position = value;
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return m_stream.Read(buffer, offset, count);
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                return m_stream.Seek(offset, origin);
            }

            public override void SetLength(long value)
            {
                m_stream.SetLength(value);
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                m_stream.Write(buffer, offset, count);
            }

            #endregion
        }

        #endregion
    }
}
