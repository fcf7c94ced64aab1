/*
 * Wraps a device file system exposed as a CIP object. FromPacket decodes its status (media type,
 * file count, used and total size, lock state), while the other methods drive a FileManager over
 * the supplied transport. Mount opens a session and must succeed first; every file operation
 * otherwise throws InvalidOperationException. The session ID, the cached current remote directory
 * and the search handle live in fields shared across calls, so directory-changing helpers alter
 * where later bare file names resolve. FileParameters describes one file by path, flags and a
 * caller-chosen creation date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TELVEVIO.Protocol.CIP;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class FileManagementObject : CIPObject, IDisposable
    {
        // *** Constants ***
        private const int SUCCESS = 0;
        /// <summary>
        /// The CreateFile status that makes CopyFile and DownloadFile close the returned handle and
        /// retry the open once.
        /// </summary>
        private const uint CREATE_FILE_SHARING_ERROR = 0x1F8002;

        // *** Private Members ***
        private uint _sessionID = 1;
        /// <summary>
        /// The current remote directory as last reported by the device. ChangeDirectory compares
        /// against it to skip redundant calls, and FindFirst and FindNext join found names onto it.
        /// </summary>
        private string _directoryServicePath = string.Empty;
        /// <summary>
        /// Set by Mount to the topmost directory below the root of the path the device reported.
        /// </summary>
        private string _projectDirectory;

        /// <summary>
        /// The search handle filled by FindFirst and reused by FindNext and FindClose, so each
        /// instance runs only one directory search at a time.
        /// </summary>
        private uint _pot;
        /// <summary>
        /// Stays null when no transport was given, in which case Mount throws.
        /// </summary>
        private FileManager _fileManager;
        private bool _isDisposed = false;

        public FileManagementObject(ICIPTransport transportProtocol) : this(transportProtocol, null) { }
        
        /// <summary>
        /// With a null transport, the object can still decode status through FromPacket but cannot
        /// mount.
        /// </summary>
        public FileManagementObject(ICIPTransport transportProtocol, IMicro800Data controllerData)
            : base(794, 1, controllerData)
        {
            if (transportProtocol != null)
            {
                _fileManager = new FileManager(transportProtocol);
            }
        }

        //Clean up resources
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (_isDisposed)
                return;

            // Get rid of managed ressources
            if (disposing && IsMounted)
            {
                // Unmount's result is ignored, so a failed unmount still marks the object
                // disposed.
                Unmount();
            }

            _isDisposed = true;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        // *** Properties ***
        [XmlIgnore]
        public DeviceType StorageMediaType { get; private set; }
        [XmlIgnore]
        public UInt32 NumberOfFiles { get; private set; }
        [XmlIgnore]
        public UInt64 UsedSize { get; private set; }
        [XmlIgnore]
        public UInt64 TotalSize { get; private set; }
        [XmlIgnore]
        public LockedState LockStatus { get; private set; }
        [XmlIgnore]
        public bool IsMounted { get; private set; }
        

        /// <summary>
        /// Throws InvalidOperationException when unmounted instead of returning the value kept from
        /// an earlier session.
        /// </summary>
        public string ProjectDirectory
        {
            get
            {
                CheckIsMountedBeforeFileOperation();
                return _projectDirectory;
            }
        }


        public override Guid GetGuid()
        {
            return TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_FileManagerObject;
        }

        /// <summary>
        /// Reads in order: media type (4), file count (4), used size (8), total size (8) and lock
        /// state (1), 25 bytes in all. Values outside the named enum members are still cast and
        /// stored.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, Byte[] data)
        {
            using (MemoryStream memStream = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(memStream))
                {
                    
                    StorageMediaType = (DeviceType)reader.ReadUInt32(); ;
                    NumberOfFiles = reader.ReadUInt32();
                    UsedSize = reader.ReadUInt64();
                    TotalSize = reader.ReadUInt64();
                    LockStatus = (LockedState)reader.ReadByte();

                }
            }
        }

        /// <summary>
        /// Status is only decoded from packets; building a request body throws.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only GetFileManagerInfo has transfer info, built around the Get service GUID; any other
        /// type returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.GetFileManagerInfo)
                return new UploadDownloadInfo(eUploadDownload.GetFileManagerInfo, new List<Guid>() { TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_Get }, 96);
            else
                return null;
        }

        public void CreateDirectory(string path)
        {
            CheckIsMountedBeforeFileOperation();
            // Any nonzero status becomes a bare IOException.
            if (_fileManager.DirCreate(path) != SUCCESS)
                throw new System.IO.IOException();
        }

        public FileParameters FindFirst(string path, string fileExtension)
        {
            return FindFirst(path, fileExtension, DateTime.Now);
        }

        /// <summary>
        /// First changes the current remote directory to path, then passes fileExtension to the
        /// device search. The device's size and time values are discarded: the result's creation
        /// date is creationDate, which the shorter overloads set to DateTime.Now.
        /// </summary>
        public FileParameters FindFirst(string path, string fileExtension, DateTime creationDate)
        {
            CheckIsMountedBeforeFileOperation();
            ChangeDirectory(path);
            string filename = null;
            UInt64 size = 0, accessedTime = 0, modifiedTime = 0;
            UInt32 flags = 0;
            UInt64 creationTime = 0, directoryIndex = 0;
            UInt32 nextEntry = 0;
            if (_fileManager.FindFirst(fileExtension, out _pot, out flags, out size, out accessedTime, out modifiedTime, out creationTime, out directoryIndex, out nextEntry, out filename) == SUCCESS)
            {
                // A null entry returns null, the same result as no further entries. A "." or ".."
                // entry is skipped.
                if ((filename != null) && (!filename.Equals(".")) && (!filename.Equals("..")))
                    return new FileParameters(Path.Combine(_directoryServicePath, filename), flags, creationDate);
                else if (filename != null)
                    return FindNext(creationDate);
            }

            return null;
        }

        public FileParameters FindNext()
        {
            return FindNext(DateTime.Now);
        }

        /// <summary>
        /// Continues the search held in _pot. Each "." or ".." entry recurses once more, so a run
        /// of them is skipped until a real name, a null name or a failed call; the last two return
        /// null.
        /// </summary>
        public FileParameters FindNext(DateTime creationDate)
        {
            CheckIsMountedBeforeFileOperation();
            string filename = null;
            UInt64 size, accessedTime, modifiedTime;
            UInt32 flags;
            UInt64 creationTime, directoryIndex;
            UInt32 nextEntry;
            if (_fileManager.FindNext(_pot, out flags, out size, out accessedTime, out modifiedTime, out creationTime, out directoryIndex, out nextEntry, out filename) == SUCCESS)
            {
                if ((filename != null) && (!filename.Equals(".")) && (!filename.Equals("..")))
                    return new FileParameters(Path.Combine(_directoryServicePath, filename), flags, creationDate);
                else if (filename != null)
                    return FindNext(creationDate);
            }

            return null;
        }

        /// <summary>
        /// Releases the handle from FindFirst, but _pot keeps its value afterward.
        /// </summary>
        public void FindClose()
        {
            CheckIsMountedBeforeFileOperation();
            _fileManager.FindClose(_pot);
        }

        /// <summary>
        /// Throws InvalidOperationException when there is no transport or the object is already
        /// mounted, and IOException when the device refuses the mount, so the method never returns
        /// false.
        /// </summary>
        public bool Mount()
        {
            if ((_fileManager == null) || (IsMounted))
                throw new System.InvalidOperationException();
            IsMounted = false;
            if (_fileManager.Mount(out _sessionID) == SUCCESS)
            {
                IsMounted = true;
                // Requests "." so that the device's out value records its current directory in
                // _directoryServicePath, from which the project directory is derived.
                ChangeDirectory(".");
                _projectDirectory = GetProjectDirectory(_directoryServicePath);
            }
            else
                throw new System.IO.IOException();
            return IsMounted;
        }

        /// <summary>
        /// Returns false and stays mounted when the device reports a failure, so a later call can
        /// try again.
        /// </summary>
        public bool Unmount()
        {
            CheckIsMountedBeforeFileOperation();
            if (_fileManager.UnMount(_sessionID) == SUCCESS)
            {
                IsMounted = false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Opens param's file by bare name after ensuring and entering its directory. On success it
        /// returns the contents with Result 0; when the open fails it returns null, and Result
        /// holds the status. A sharing error closes the returned handle and retries the open once.
        /// </summary>
        public byte[] CopyFile(FileParameters param, out uint Result)
        {
            CheckIsMountedBeforeFileOperation();
            byte[] data = null;
            Result = 0;
            UInt32 DesiredAccess = 0x80000000;     //read only
            UInt32 ShareMode = 0;
            UInt32 SecurityAttributes = 0;
            UInt32 CreationDisposition = 3;
            UInt32 FlagsAndAttributes = 4;			//normal
            UInt32 TemplateFile = 0;

            // EnsureDirectory creates the directory when changing into it fails. The open below
            // uses only the file name, so the current remote directory must be param's directory.
            EnsureDirectory(param.DirectoryName);
            SetCurrentDirectory(param);

            UInt32 hdlFile;
            Result = _fileManager.CreateFile(Path.GetFileName(param.Path), DesiredAccess, ShareMode, SecurityAttributes, CreationDisposition, FlagsAndAttributes, TemplateFile, out hdlFile);
            if (Result == SUCCESS)
            {
                // The progress callback does nothing, and ReadFile's return value is not checked.
                _fileManager.ReadFile(hdlFile, out data, progress => { });

                _fileManager.Close(hdlFile);
            }
            else if (CREATE_FILE_SHARING_ERROR == Result)
            {
                Result = _fileManager.CloseFile(hdlFile);
                if(Result == SUCCESS)
                {
                    Result = _fileManager.CreateFile(Path.GetFileName(param.Path), DesiredAccess, ShareMode, SecurityAttributes, CreationDisposition, FlagsAndAttributes, TemplateFile, out hdlFile);
                    if(Result == SUCCESS)
                    {
                        _fileManager.ReadFile(hdlFile, out data, progress => { });
                        _fileManager.Close(hdlFile);
                    }
                }
            }

            return data;
        }
        /// <summary>
        /// Reads the whole local file at param.Path, then creates a file with the same name in the
        /// remote directory and writes the bytes. Returns 0 on success, otherwise the status of the
        /// failing create or write. A missing local file throws from File.ReadAllBytes before
        /// anything remote changes.
        /// </summary>
        public uint DownloadFile(FileParameters param, string directory)
        {
            CheckIsMountedBeforeFileOperation();
            uint Result = 0;
            byte[] data = System.IO.File.ReadAllBytes(param.Path);            
            UInt32 DesiredAccess = 0xC0000000;     //read and write
            UInt32 ShareMode = 0;
            UInt32 SecurityAttributes = 0;
            UInt32 CreationDisposition = 2;
            UInt32 FlagsAndAttributes = 4;			//normal
            UInt32 TemplateFile = 0;
            
            EnsureDirectory(directory);
            ChangeDirectory(directory);

            UInt32 hdlFile;
            Result = _fileManager.CreateFile(Path.GetFileName(param.Path), DesiredAccess, ShareMode, SecurityAttributes, CreationDisposition, FlagsAndAttributes, TemplateFile, out hdlFile);
            if (Result == SUCCESS)
            {
                Result = _fileManager.WriteFile(hdlFile, data, progress => { });
                _fileManager.Close(hdlFile);
            }
            else if (CREATE_FILE_SHARING_ERROR == Result)
            {
                Result = _fileManager.CloseFile(hdlFile);
                if(Result == SUCCESS)
                {
                    Result = _fileManager.CreateFile(Path.GetFileName(param.Path), DesiredAccess, ShareMode, SecurityAttributes, CreationDisposition, FlagsAndAttributes, TemplateFile, out hdlFile);
                    if (Result == SUCCESS)
                    {
                        Result = _fileManager.WriteFile(hdlFile, data, progress => { });
                        _fileManager.Close(hdlFile);
                    }
                }
                
            }
            return Result;
        }

        /// <summary>
        /// Changes to the file's directory, then deletes by bare name; any nonzero status returns
        /// false.
        /// </summary>
        public bool DeleteFile(FileParameters file)
        {
            CheckIsMountedBeforeFileOperation();
            SetCurrentDirectory(file);
            string filename = Path.GetFileName(file.Path);
            if (_fileManager.Delete(filename) == 0)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Tests by changing into folderPath, so a true result also leaves that folder as the
        /// current remote directory. Only DirectoryNotFoundException maps to false; other
        /// exceptions propagate.
        /// </summary>
        public bool IsDirectoryPresent(string folderPath)
        {
            CheckIsMountedBeforeFileOperation();
            try
            {
                ChangeDirectory(folderPath);
            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// As a side effect of the check, an existing path becomes the current remote directory.
        /// </summary>
        public void EnsureDirectory(string path)
        {
            CheckIsMountedBeforeFileOperation();
            if (!IsDirectoryPresent(path))
            {
                CreateDirectory(path);
            }
        }


        /// <summary>
        /// Compares the strings exactly with the cached device path, so a different spelling of the
        /// same directory still goes to the device. A nonzero status throws
        /// DirectoryNotFoundException, which IsDirectoryPresent relies on.
        /// </summary>
        private void ChangeDirectory(string path)
        {
            if ((path != _directoryServicePath))
            {
                if (_fileManager.ChangeDirectory(_sessionID, path, out _directoryServicePath) != SUCCESS)
                    throw new System.IO.DirectoryNotFoundException();
            }
            else
            {
                //leave it, you are already here
            }
        }

        private void SetCurrentDirectory(FileParameters file)
        {
            // For example, \A\f.txt gives \A.
            string directory = Path.GetDirectoryName(file.Path);
            ChangeDirectory(directory);
        }

        private void CheckIsMountedBeforeFileOperation()
        {
            if (!IsMounted)
                throw new System.InvalidOperationException("File system needs to be mounted before file operations");
        }

        /// <summary>
        /// Walks up through parents until the next parent is the root, returning the topmost
        /// directory below it. For \A\B\C the root is \ and the parents run \A\B, then \A, stopping
        /// at \, which gives \A. A root path has a null parent and is returned as is.
        /// </summary>
        private string GetProjectDirectory(string path)
        {
            string root = Path.GetPathRoot(path);
            string p = path;
            string parent = Path.GetDirectoryName(p);
            while ((parent != null) && (string.Compare(root, parent) != 0))
            {
                p = parent;
                parent = Path.GetDirectoryName(p);
            }
            return p;
        }
        
        /// <summary>
        /// Only SDCard has a name; FromPacket casts any other value into this type unchanged.
        /// </summary>
        public enum DeviceType : uint
        {
            SDCard = 3,
        }

        public enum LockedState : byte
        {
            Locked = 1,
            Unlocked = 2,
        }


    }

    /// <summary>
    /// Path names a remote file when built by FindFirst or FindNext, and a local one when
    /// DownloadFile reads it.
    /// </summary>
    public class FileParameters
    {
        public string Path { get; set; }
        public uint flags { get; set; }

        /// <summary>
        /// These date parts come from CreationDate, which the search methods set to the caller's
        /// date rather than the device's file time.
        /// </summary>
        public int Year { get { return CreationDate.Year; } }
        public int Month { get { return CreationDate.Month; } }
        public int Day { get { return CreationDate.Day; } }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// For example, \A\B\f.txt gives B, taken from the parent directory of the full path.
        /// </summary>
        public string ParentDirectoryName
        {
            get
            {
                return Directory.GetParent(Path).Name;
            }
        }

        public string DirectoryName
        {
            get
            {
                return System.IO.Path.GetDirectoryName(Path);
            }
        }

        public string FileName
        {
            get
            {
                return System.IO.Path.GetFileName(Path);
            }
        }

        public FileParameters(string filename, uint flags, DateTime creationDate)
        {
            this.Path = filename;
            this.flags = flags;
            this.CreationDate = creationDate;
        }
    }
}
