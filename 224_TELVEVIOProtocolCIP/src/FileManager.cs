/*
 * Wraps the file services of a CIP device reached through an ICIPTransport. Each request is built
 * with CIPStreamWriter and sent by TransportDriver.SendMessage to class 0x31A, instance 1. The
 * reply is decoded with CIPStreamReader in a fixed field order. The low-level methods each map one
 * service code to a status: 0 on success, otherwise Error_General or a specific
 * FileManagerConstants error. The higher methods chain them: Mount retries after clearing a find
 * or a stale session; DownloadFile and UploadFile open a remote handle, move data in 432-byte
 * chunks through WriteFile or ReadFile, then close it; FindAll walks FindFirst, FindNext and
 * FindClose over one find context called a pot. The retry paths for duplicate-create,
 * duplicate-find and duplicate-session errors close the handle, pot or session named in the error
 * reply and try again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.Linq;
using System.Linq;

namespace TELVEVIO.Protocol.CIP
{
    /// <summary>
    /// Restore options are bits to be combined with OR. The zero-valued ones (UserTrigger, RunMode,
    /// EnableSupervisor, YesEthernet) stand for leaving the matching bit clear, so OR-ing them in
    /// changes nothing and a bitwise AND cannot detect them.
    /// </summary>
    public static class FileManagerConstants
    {
        /// <summary>
        /// Largest payload per read or write request. ReadFile asks for this many bytes per request
        /// and WriteFile cuts data into pieces of at most this size, so a 1000-byte file moves as
        /// 432, 432 and 136 bytes.
        /// </summary>
        public const UInt16 FILE_TRANSFER_CHUNK_SIZE = 432;
        public const UInt16 RestoreOption_General = 64512;	// 0x1111 1100 0000 0000
        public const UInt16 RestoreOption_Trigger_Always = (UInt16)0x2;		// Restore Periodically
        public const UInt16 RestoreOption_Automatic = (UInt16)0x4;	//	Restore Automatic upon user program archive change
        public const UInt16 RestoreOption_UserTrigger = (UInt16)0x0;	// Restore on user trigger (first (unenabled) restore will be triggered automatically)
        public const UInt16 RestoreOption_ProgramMode = (UInt16)0x8;		// restore to put controller in program mode
        public const UInt16 RestoreOption_RunMode = (UInt16)0x0;	// Does not put in program mode
        public const UInt16 RestoreOption_EnableSupervisor = (UInt16)0x0;	// Send data from memory to storage even in Supervisor Mode
        public const UInt16 RestoreOption_DisableSupervisor = (UInt16)0x100;	// Do not send data from memory to storage when in Supervisor Mode
        public const UInt16 RestoreOption_YesEthernet = (UInt16)0x0; // Ethernet Configuration
        public const UInt16 RestoreOption_NoEthernet = (UInt16)0x200; // No Ethernet Configuration

        /// <summary>
        /// The create options are a plain enumeration from 1 to 5, not bit flags, and exactly one
        /// of them is passed as the option argument of CreateFile.
        /// </summary>
        public const UInt32 FileCreateOption_New = 0x01;             // Add new file or fails if the file already exists
        public const UInt32 FileCreateOption_AlwaysCreate = 0x02;    // Always add the new file, overwrite any existing
        public const UInt32 FileCreateOption_OpenExisting = 0x03;    // Open an existing file, fails if the file does not exist
        public const UInt32 FileCreateOption_AlwaysOpen = 0x04;      // Always open or create the file
        public const UInt32 FileCreateOption_TruncateExisting = 0x05;

        /// <summary>
        /// Access bits: ReadWrite is ReadOnly OR WriteOnly, 0x80000000 | 0x40000000 = 0xC0000000.
        /// </summary>
        public const UInt32 FileAccess_ReadOnly = 0x80000000;
        public const UInt32 FileAccess_WriteOnly = 0x40000000;
        public const UInt32 FileAccess_ReadWrite = 0xC0000000;
        public const UInt32 FileAccess_QueryOnly = 0x0000000;

        public const UInt32 FileShareMode_None = 0x00;		// Share nothing
        public const UInt32 FileShareMode_ReadOnly = 0x01;		// Share for reading
        public const UInt32 FileShareMode_WriteOnly = 0x02;

        /// <summary>
        /// Attribute bits; FindAll tests the Directory bit (0x10) in each found entry's flags to
        /// sort folders from files.
        /// </summary>
        public const UInt32 FileFlagAttribute_ReadOnly = 0x00000001;
        public const UInt32 FileFlagAttribute_Hidden = 0x00000002;
        public const UInt32 FileFlagAttribute_System = 0x00000004;
        public const UInt32 FileFlagAttribute_Directory = 0x00000010;
        public const UInt32 FileFlagAttribute_Archive = 0x00000020;
        public const UInt32 FileFlagAttribute_Normal = 0x00000080;

        public const UInt32 FileCompression_No = 0x00;
        public const UInt32 FileCompression_Yes = 0x01;

        public const UInt32 FileMove_FromBeginning = 0x00;		// Move from beginning of file
        public const UInt32 FileMove_FromCurrent = 0x01;			// Move from current file pointer
        public const UInt32 FileMove_FromEnd = 0x02;			    // Move from end of file

        public const UInt32 FileSecurity_None = 0x00;

        public static UInt32 pot = 0x00;

        public const System.String DATALOG = "DATALOG";
        public const System.String RECIPE = "RECIPE";
        public const System.String TXT_EXTENSION = "*.txt";

        /// <summary>
        /// Default result of most service wrappers when the reply is not a success and matches none
        /// of the specific error cases below.
        /// </summary>
        public const UInt32 Error_General = 0xFF;

        /// <summary>
        /// Equals 0x0F, the general error code that CreateFile maps to this value.
        /// </summary>
        public const UInt32 Error_FileAccessDenied = 15;
        /// <summary>
        /// These values put the vendor error code 0x1F in the upper bits and the additional status
        /// in the lower 16 bits, e.g. 0x1F &lt;&lt; 16 | 0x8002 = 0x1F8002. The wrappers return
        /// them in place of the raw reply codes.
        /// </summary>
        public const UInt32 Error_Service_Not_Finished = 0x1F8001;
        public const UInt32 Error_Duplicate_Create = 0x1F8002;	    // File is already opened for create/write/append
        public const UInt32 Error_Duplicate_Find = 0x1F8003;	    // File has outstanding finds against it
        public const UInt32 Error_Find_GoingOn = 0x1F8004;		    // Service failed, outstanding finds ongoing
        public const UInt32 Error_Duplicate_Session = 0x1F8005;	// File has outstanding mounts against it.

        public static UInt32 sessionID = 0x01;

        public static System.String DirectoryServicePath = System.String.Empty;
    }

    /// <summary>
    /// Being a struct, a FileInfo is copied whenever it is assigned or passed by value.
    /// </summary>
    public struct FileInfo
    {
        /// <summary>
        /// Name of file
        /// </summary>
        public String Name;

        /// <summary>
        /// Size of file
        /// </summary>
        public UInt64 FileSize;

        /// <summary>
        /// Bit coded flags. 
        /// </summary>
        public UInt32 Flags;

        /// <summary>
        /// This identification number is unique for the life of the file system, regardless of System Power Cycles
        /// </summary>
        public UInt64 UniqueID;


        /// <summary>
        /// CRC value used for verification of file contents.  
        /// </summary>
        public UInt32 CRC;

        /// <summary>
        /// Timestamp of file creation
        /// </summary>
        public UInt64 TimestampCreation;

        /// <summary>
        /// Timestamp of file last access
        /// </summary>
        public UInt64 TimestampLastAccess;

        /// <summary>
        /// Timestamp of file modification
        /// </summary>
        public UInt64 TimestampLastWrite;
    }

    /// <summary>
    /// Implements IFileManager over TransportDriver. Most service methods throw
    /// NullReferenceException when TransportDriver is null rather than returning a status.
    /// </summary>
    public class FileManager : BaseCIPObject, IFileManager
    {
        /// <summary>
        /// Does not assign TransportDriver itself; one must be set before any service is called.
        /// </summary>
        public FileManager()
        {
        }

        /// <summary>
        /// Stores the transport that every request of this instance goes through.
        /// </summary>
        public FileManager(ICIPTransport transport)
        {
            TransportDriver = transport;
        }

        #region Exposed Functions

        /// <summary>
        /// Mounts a file session, retrying in two cases. If the first mount reports
        /// Error_Find_GoingOn, Internal_FindReset closes one find context and the mount is tried
        /// again. If the latest mount then reports Error_Duplicate_Session, the session ID read
        /// from that error reply is unmounted and, if that succeeds, mounting is tried once more.
        /// sessionID receives the session only when the final status is 0; otherwise it stays 0.
        /// </summary>
        public virtual UInt32 Mount(out UInt32 sessionID)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            sessionID = 0;

            UInt32 tmpSessionID = 0;

            // mount
            stat = Internal_Mount(out tmpSessionID);

            // if find ongoing error
            if (stat == FileManagerConstants.Error_Find_GoingOn)
            {
                // remove all find list
                stat = Internal_FindReset();

                // Mount again
                stat = Internal_Mount(out tmpSessionID);
            }

            // if Mount session duplicated error
            if (stat == FileManagerConstants.Error_Duplicate_Session)
            {
                // unmount first
                stat = Internal_UnMount(tmpSessionID);
                // A failed unmount leaves its Error_General as the result, with no further mount
                // attempt.
                if (stat == 0)
                {
                    stat = Internal_Mount(out tmpSessionID);
                }
            }

            // tmpSessionID may hold a stale session from a duplicate-session reply, so it is
            // copied out only on success.
            if (stat == 0)
            {
                sessionID = tmpSessionID;
            }

            return stat;
        }


        /// <summary>
        /// Ends the given session; returns 0 on success and Error_General otherwise.
        /// </summary>
        public virtual UInt32 UnMount(UInt32 sessionID)
        {
            return Internal_UnMount(sessionID);
        }

        /// <summary>
        /// Downloads a file from the source to a directory on the destination.
        /// </summary>
        /// <param name="source">The path of a file in the source to download.</param>
        /// <param name="dest_dir">The directory on the destination to download the file to.</param>
        /// <param name="cb">A call back that is invoked after each chunk of the file is downloaded (432 bytes.)</param>
        public virtual UInt32 DownloadFile(String source, String dest_dir, Action<int> cb)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            try
            {
                // The whole local file is read into memory before any remote call. A missing or
                // unreadable file ends up in the catch and gives status 1.
                FileStream fileStream = File.OpenRead(source);
                byte[] buff_in = new byte[fileStream.Length];
                fileStream.Read(buff_in, 0, (int)fileStream.Length);
                fileStream.Close();

                UInt32 fileAccess = FileManagerConstants.FileAccess_ReadWrite;
                UInt32 fileShareMode = FileManagerConstants.FileShareMode_None;
                UInt32 fileSecurity = 0;
                UInt32 fileCreateOption = FileManagerConstants.FileCreateOption_AlwaysCreate;
                UInt32 fileAttributes = FileManagerConstants.FileFlagAttribute_System;
                UInt32 fileCompression = FileManagerConstants.FileCompression_No;
                UInt32 fileHandle = 0;

                // Only the file name of source is kept and joined to dest_dir with a backslash,
                // e.g. source C:\temp\log.txt and dest_dir \Data give \Data\log.txt.
                String dest = dest_dir + "\\" + Path.GetFileName(source);

                // Uses the eight-argument overload directly: AlwaysCreate overwrites an existing
                // remote file, and no duplicate-create retry is made here.
                stat = CreateFile(dest,
                                    fileAccess, 
                                    fileShareMode, 
                                    fileSecurity, 
                                    fileCreateOption, 
                                    fileAttributes, 
                                    fileCompression, 
                                    out fileHandle);

                // The handle is closed after the write whether or not WriteFile succeeded. The
                // close status is not used, so the result is the status from WriteFile.
                if (stat == 0)
                {
                    // write file
                    stat = WriteFile(fileHandle, buff_in, cb);
                    // close file
                    CloseFile(fileHandle);
                }
            }
            catch
            {
                // Any exception, from the local read or from the transport, becomes status 1
                // rather than a FileManagerConstants error.
                stat = 1;
            }

            return stat;
        }

        /// <summary>
        /// Uploads a file from the source to a directory on the destination.
        /// </summary>
        /// <param name="sourcepath">The path of the file on the source to be uploaded from.</param>
        /// <param name="dest_dir">The local directory the uploaded file is saved to.</param>
        /// <param name="cb">A call back that is invoked after each chunk of the file is uploaded (432 bytes.)</param>
        public virtual UInt32 UploadFile(String sourcepath, String dest_dir, Action<int> cb)
        {
            UInt32 fileAccess = FileManagerConstants.FileAccess_ReadOnly;
            UInt32 fileShareMode = FileManagerConstants.FileShareMode_None;
            UInt32 fileSecurity = 0;
            // OpenExisting makes a missing remote file fail at CreateFile, so nothing local is
            // written.
            UInt32 fileCreateOption = FileManagerConstants.FileCreateOption_OpenExisting;
            UInt32 fileAttributes = FileManagerConstants.FileFlagAttribute_System;
            UInt32 fileCompression = FileManagerConstants.FileCompression_No;
            UInt32 fileHandle = 0;

            UInt32 stat = CreateFile(sourcepath, fileAccess, fileShareMode, fileSecurity, fileCreateOption, fileAttributes, fileCompression, out fileHandle);
            if (stat == 0)
            {
                byte[] data = null;
                stat = ReadFile(fileHandle, out data, cb);
                // The local copy is written only when every chunk was read. The outcome of
                // SaveUploadData does not change the returned status.
                if (stat == 0)
                {
                    SaveUploadData(data, dest_dir + "\\" + Path.GetFileName(sourcepath));
                }
                // Closed even when the read failed; the close status is discarded.
                CloseFile(fileHandle);
            }
            return stat;
        }

        /// <summary>
        /// Lists the entries matching option and sorts them into folders and files by the Directory
        /// flag. If FindFirst reports Error_Duplicate_Find, the pot named in that error is closed
        /// and the search restarted once. A failure of either of those two steps returns that
        /// status with both lists empty.
        /// </summary>
        public UInt32 FindAll(String option, out List<string> folders, out List<string> files)
        {
            files = new List<string>();
            folders = new List<string>();

            UInt32 pot = 0;
            UInt32 flags = 0;
            UInt64 timestamp_create = 0;
            UInt64 timestamp_lastAccess = 0;
            UInt64 timestamp_lastWrite = 0;
            UInt64 fielsize = 0;
            UInt64 uniqueID = 0;
            UInt32 crc = 0;
            string name = "";

            UInt32 stat = FindFirst(option, out pot, out flags, out timestamp_create, out timestamp_lastAccess, out timestamp_lastWrite, out fielsize, out uniqueID,
                out crc, out name);

            if (stat == FileManagerConstants.Error_Duplicate_Find)
            {//pot in use, close and try again
                stat = FindClose(pot);
                if (stat != 0) return stat;
                stat = FindFirst(option, out pot, out flags, out timestamp_create, out timestamp_lastAccess, out timestamp_lastWrite, out fielsize, out uniqueID,
                    out crc, out name);
                if (stat != 0) return stat;
            }

            // The entry returned by FindFirst is added first (a failed FindFirst leaves name null);
            // collecting goes on with FindNext and stops at the first non-zero status.
            if (name != null)
            {
                if ((flags & FileManagerConstants.FileFlagAttribute_Directory) != 0)
                {
                    folders.Add(name);
                }
                else
                {
                    files.Add(name);
                }
            }
            // The only exit is the first non-zero status from FindNext, so the end of the listing
            // and a transport failure stop the walk the same way.
            while (true)
            {
                stat = FindNext(pot, out flags, out timestamp_create, out timestamp_lastAccess, out timestamp_lastWrite, out fielsize, out uniqueID,
                out crc, out name);

                if (stat != 0)
                    break;

                if ((flags & FileManagerConstants.FileFlagAttribute_Directory) != 0)
                {
                    folders.Add(name);
                }
                else
                {
                    files.Add(name);
                }
            }

            // The pot is released after the walk; its status is not reported.
            stat = FindClose(pot);

            return 0;
        }


        #endregion //Exposed Functions

        #region CIP Services
        #region POSIX Services

        /// <summary>
        /// Opens or creates name with read-write access, no sharing, no security and the Archive
        /// attribute, passing option as the create option (one of the FileCreateOption_* values).
        /// On Error_Duplicate_Create it closes the handle named in the error reply and retries
        /// once. If that close fails, its status is returned instead.
        /// </summary>
        public UInt32 CreateFile(String name, out UInt32 handle, uint option)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            handle = 0;

            UInt32 fileAccess = FileManagerConstants.FileAccess_ReadWrite;
            UInt32 fileShareMode = FileManagerConstants.FileShareMode_None;
            UInt32 fileSecurity = FileManagerConstants.FileSecurity_None;
            UInt32 fileCreateOption = option;
            UInt32 fileAttributes = FileManagerConstants.FileFlagAttribute_Archive;
            UInt32 fileCompression = FileManagerConstants.FileCompression_No;

            // Create or Open file
            stat = CreateFile(name, fileAccess, fileShareMode, fileSecurity, fileCreateOption, fileAttributes, fileCompression, out handle);
            if (stat == FileManagerConstants.Error_Duplicate_Create)
            {// File Duplicated Create Error
                stat = Close(handle);
                if (stat == 0)
                {
                    // Create or Open file
                    stat = CreateFile(name, fileAccess, fileShareMode, fileSecurity, fileCreateOption, fileAttributes, fileCompression, out handle);
                }
            }

            return stat;
        }

        public UInt32 CloseFile(UInt32 handle)
        {
            return Close(handle);
        }

        /// <summary>
        /// Reads a remote file to its end in requests of FILE_TRANSFER_CHUNK_SIZE bytes and joins
        /// the chunks. A reply shorter than 432 bytes ends the loop: a 1000-byte file takes reads
        /// of 432, 432 and 136, while an 864-byte file needs a third read that returns 0. cb(0)
        /// runs after each successful request. A failed request stops the loop and its status is
        /// returned, while data still holds the chunks read before it. An empty file yields the
        /// initial empty array.
        /// </summary>
        public UInt32 ReadFile(UInt32 handle, out byte[] data, Action<int> cb)
        {
            data = new byte[0];
            byte[] data2read = null;
            List<byte[]> DATA = new List<byte[]>();
            UInt16 bytesRead = 0;
            UInt32 stat = 0;

            do
            {
                stat = Internal_Read(handle, FileManagerConstants.FILE_TRANSFER_CHUNK_SIZE, out bytesRead, out data2read);
                if (stat != 0)
                {             
                    break;
                }
                cb(0);

                if ((bytesRead > 0) && (data2read != null))
                {
                    DATA.Add(data2read);
                }
            }
            while (bytesRead >= FileManagerConstants.FILE_TRANSFER_CHUNK_SIZE && bytesRead > 0);

            if (DATA.Count > 0)
            {
                data = ChunksToArray(DATA);
            }

            return stat;
        }

        /// <summary>
        /// Stops at the first failed request or short write, returning that status, or Error_General
        /// for a short write. An empty array returns 0 without any request. A null array is not
        /// caught by the first check and fails on data.Length.
        /// </summary>
        public UInt32 WriteFile(UInt32 handle, byte[] data, Action<int> cb)
        {
            if (data != null && data.Length == 0)
            {
                return 0;
            }

            UInt32 stat = FileManagerConstants.Error_General;
            Int32 current_written_index = 0;
            Int32 written = 0;

            // Example: 1000 bytes go out as pieces at offsets 0, 432 and 864, of 432, 432 and 136
            // bytes.
            while (current_written_index < data.Length)
            {
                written = data.Length - current_written_index;
                if(written > FileManagerConstants.FILE_TRANSFER_CHUNK_SIZE)
                {
                    written = FileManagerConstants.FILE_TRANSFER_CHUNK_SIZE; 
                }

                UInt16 bytesWrite = 0;
                byte[] data2write = new byte[written];
                Buffer.BlockCopy(data, current_written_index, data2write, 0, written);

                // Internal_Write calls cb with the reply status of each piece, so the callback
                // runs once per request, including a failed one.
                stat = Internal_Write(handle, (UInt16)written, data2write, out bytesWrite, cb);
                // A short write counts as an error and returns Error_General, and no more chunks
                // are sent.
                if (stat != 0 || bytesWrite != written)
                {
                    if (stat == 0)
                    {
                        stat = FileManagerConstants.Error_General;
                    }
                    break;//Write error
                }

                current_written_index += written;
            }
            return stat;
        }

        /// <summary>
        /// Collects the trimmed text of the root's direct children named Folder; deeper elements
        /// are not searched. The name is compared without a namespace, so elements in an XML
        /// namespace do not match. Malformed XML makes XElement.Parse throw.
        /// </summary>
        public String[] ParseXMLFolders(string xml)
        {
            List<string> list = new List<string>();
            var folders = from folder in XElement.Parse(xml).Elements() where folder.Name == "Folder" select folder.Value;

            if (folders != null)
            {
                foreach (String folder in folders)
                {
                    list.Add(folder.Trim());
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// For each direct child of the root named File, takes the trimmed text of its Name child.
        /// File elements without a Name child are skipped, and malformed XML makes XElement.Parse
        /// throw.
        /// </summary>
        public String[] ParseXMLFiles(string xml)
        {
            List<string> list = new List<string>();
            var files = from file in XElement.Parse(xml).Elements() where file.Name == "File" select file;

            if (files != null)
            {
                foreach (XElement file in files)
                {
                    XElement name = file.Element("Name");
                    if (name != null)
                    {
                        list.Add(name.Value.Trim());
                    }
                }
            }

            return list.ToArray();
        }

        #endregion //POSIX Services

        #region File System Services

        /// <summary>
        /// Sends service 0x5B with no payload and, on success, reads a 4-byte session ID from the
        /// reply. Two vendor errors with general code 0x1F are mapped. Additional status 0x8004
        /// becomes Error_Find_GoingOn. Additional status 0x8005 becomes Error_Duplicate_Session,
        /// and the already-open session ID is read from the error reply so Mount can unmount it.
        /// Any other failure returns Error_General with sessionID 0.
        /// </summary>
        public UInt32 Internal_Mount(out UInt32 sessionID)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            sessionID = 0;

            CIPResponse response = TransportDriver.SendMessage(0x5B, 0x31A, 0x01, 0xFFFF, null);

            if ((response.Status == 0) && (response.ResponseData != null))
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);

                sessionID = byteReader.ReadUInt32();
                stat = 0;
            }
            else if (response.ErrorCode == 0x1F)
            { // Vendor Specified Error
                if (response.AdditionalStatus == 0x8004)
                {// File Get Pot Ongoing Error 
                    stat = FileManagerConstants.Error_Find_GoingOn;
                }
                else if (response.AdditionalStatus == 0x8005)
                {// File Duplicated Session Error  
                    CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                    sessionID = byteReader.ReadUInt32();
                    stat = FileManagerConstants.Error_Duplicate_Session;
                }
            }

            return stat;
        }

        /// <summary>
        /// Sends service 0x5E with the 4-byte session ID; any non-zero reply status gives
        /// Error_General.
        /// </summary>
        private UInt32 Internal_UnMount(UInt32 sessionID)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(sessionID);

            CIPResponse response = TransportDriver.SendMessage(0x5E, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0)
            {
                stat = 0;
            }

            return stat;
        }

        /// <summary>
        /// The payload order is restoreOption (2 bytes), timestamp (8 bytes), restoreOption again
        /// (2 bytes), then filename. Returns 0 on success and -1 on any failure, as a signed int
        /// unlike the UInt32 statuses of other methods.
        /// </summary>
        public int Save(UInt16 restoreOption, UInt64 timestamp, String filename)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            UInt16 saveOption1 = restoreOption;
            UInt64 saveOption2 = timestamp;
            UInt16 saveOption4 = restoreOption;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(saveOption1);
            byteWriter.Write(saveOption2);
            byteWriter.Write(saveOption4);
            byteWriter.Write(filename);

            CIPResponse response = TransportDriver.SendMessage(0x4C, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());
            if (response.Status != 0)
            {
                return -1;
            }
            return response.Status;
        }

        /// <summary>
        /// Sends service 0x4D with no payload and returns the raw reply status without decoding
        /// anything.
        /// </summary>
        public int Restore()
        {
            CIPResponse response = TransportDriver.SendMessage(0x4D, 0x31A, 0x01, 0xFFFF, null);

            return response.Status;
        }

        /// <summary>
        /// On success, decodes in this order: timestamp (8 bytes), controller type (4), controller
        /// version (4), restore option (2), actual size (8), uncompressed size (8), type (2) and
        /// name. A failure or a reply without data returns -1, with every out value zero and name
        /// null.
        /// </summary>
        public int GetFileInfo(out UInt64 timestamp, out UInt32 controllerType, out UInt32 controllerVersion, out UInt16 restoreOption, out UInt64 actualSize, out UInt64 uncompressSize, out UInt16 type, out String name)
        {
            timestamp = 0;
            controllerType = 0;
            controllerVersion = 0;
            restoreOption = 0;
            actualSize = 0;
            uncompressSize = 0;
            type = 0;
            name = null;

            CIPResponse response = TransportDriver.SendMessage(0x4E, 0x31A, 0x01, 0xFFFF, null);
            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                timestamp = byteReader.ReadUInt64();
                controllerType = byteReader.ReadUInt32();
                controllerVersion = byteReader.ReadUInt32();
                restoreOption = byteReader.ReadUInt16();
                actualSize = byteReader.ReadUInt64();
                uncompressSize = byteReader.ReadUInt64();
                type = byteReader.ReadUInt16();
                name = byteReader.ReadString();
            }
            else
            {
                return -1;
            }
            return response.Status;
        }

        #endregion //File System Services
        #region IO Services

        /// <summary>
        /// Asks for up to bytesCount bytes from handle with service 0x4F. The reply starts with a
        /// 2-byte count of the bytes actually read, followed by that many bytes. A count of 0
        /// leaves dataRead null but still returns 0.
        /// </summary>
        public UInt32 Internal_Read(UInt32 handle, ushort bytesCount, out ushort bytesRead, out byte[] dataRead)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            UInt32 stat = FileManagerConstants.Error_General;
            bytesRead = 0;
            dataRead = null;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(handle);
            byteWriter.Write(bytesCount);

            CIPResponse response = TransportDriver.SendMessage(0x4F, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                bytesRead = byteReader.ReadUInt16();
                if (bytesRead > 0)
                {
                    dataRead = byteReader.ReadBytes(bytesRead);
                }

                stat = 0;
            }

            return stat;
        }

        /// <summary>
        /// Function to get the amount of free space in controller
        /// </summary>
        public virtual UInt32 GetInternalFreeSpaceInByte(out UInt64 ulValue)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            UInt32 bRetval = FileManagerConstants.Error_General;
            ulValue = 0;

            // Unlike the other requests here, this uses the standard GET_ATTRIBUTE_ALL service on
            // attribute 0x04 rather than a specific service code with attribute 0xFFFF.
            CIPResponse response = TransportDriver.SendMessage(CIPStandard.GET_ATTRIBUTE_ALL, 0x31A, 0x01, 0x04, null);
            // A null reply, missing data or a non-zero status returns Error_General and leaves
            // ulValue at 0.
            if (response == null || response.ResponseData == null || response.Status != 0)
            {
                return bRetval;
            }
                       
            // Add Contents to byte reader
            CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
            // This reply is decoded big-endian, unlike the other replies in this class, which use
            // the reader's default byte order.
            byteReader.BigEndian = true;

            UInt64 totalCapacity = byteReader.ReadUInt64(8);
            UInt64 freeSpace = byteReader.ReadUInt64();

            // Set Free Space
            ulValue = freeSpace - totalCapacity;
            bRetval = 0;
            return bRetval;
        }

        /// <summary>
        /// Sends handle, bytesCount and the bytes with service 0x50. The reply's 2-byte count is
        /// how many bytes the device accepted, which WriteFile compares with what it sent. cb
        /// receives the reply status after every request, successful or not.
        /// </summary>
        private UInt32 Internal_Write(UInt32 handle, ushort bytesCount, byte[] data, out ushort bytesWrite, Action<int> cb)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            bytesWrite = 0;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(handle);
            byteWriter.Write(bytesCount);
            byteWriter.Write(data);

            CIPResponse response = TransportDriver.SendMessage(0x50, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                bytesWrite = byteReader.ReadUInt16();
                stat = 0;
            }

            cb((int)response.Status);

            return stat;
        }

        #endregion //IO Services
        #region Object Specific Services

        /// <summary>
        /// Sends the file name with service 0x51. On success it reads into info, in this order:
        /// flags (4 bytes), the creation, last-access and last-write timestamps, size, unique ID (8
        /// bytes each) and CRC (4 bytes). Failure returns Error_General.
        /// </summary>
        public UInt32 GetGeneralFileInfo(String name, FileInfo info)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(name);

            CIPResponse response = TransportDriver.SendMessage(0x51, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);

                info.Flags = byteReader.ReadUInt32();
                info.TimestampCreation = byteReader.ReadUInt64();
                info.TimestampLastAccess = byteReader.ReadUInt64();
                info.TimestampLastWrite = byteReader.ReadUInt64();
                info.FileSize = byteReader.ReadUInt64();
                info.UniqueID = byteReader.ReadUInt64();
                info.CRC = byteReader.ReadUInt32();

                stat = 0;
            }

            return stat;
        }



        /// <summary>
        /// The payload order is name, then access flags, share mode, security, create option,
        /// attributes and compression. On success the reply holds a 4-byte handle. General error
        /// 0x0F maps to Error_FileAccessDenied. Vendor error 0x1F with additional status 0x8002
        /// maps to Error_Duplicate_Create, and the handle is read from the error reply, which the
        /// three-argument overload then closes. Anything else returns Error_General with handle 0.
        /// </summary>
        public UInt32 CreateFile(String name, UInt32 accessFlags, UInt32 shareMode, UInt32 security, UInt32 option, UInt32 attributes, UInt32 compressed, out UInt32 handle)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            handle = 0;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(name);
            byteWriter.Write(accessFlags);
            byteWriter.Write(shareMode);
            byteWriter.Write(security);
            byteWriter.Write(option);
            byteWriter.Write(attributes);
            byteWriter.Write(compressed);

            CIPResponse response = TransportDriver.SendMessage(0x52, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                handle = byteReader.ReadUInt32();

                stat = 0;
            }
            else if (response.ErrorCode == 0x0F) 
            {// File Access Denied
                stat = FileManagerConstants.Error_FileAccessDenied;
            }
            else if (response.ErrorCode == 0x1F)
            { // Vendor Specified Error
                if (response.AdditionalStatus == 0x8002)
                {// File Duplicated Create Error  
                    CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                    handle = byteReader.ReadUInt32();
                    stat = FileManagerConstants.Error_Duplicate_Create;
                }
            }

            return stat;
        }


        /// <summary>
        /// Sends handle, an 8-byte distance and mode with service 0x53. On success it returns 0 and
        /// the resulting 8-byte offset; otherwise it returns -1 with offset 0.
        /// </summary>
        public int SetFilePointer(UInt32 handle, UInt64 distance, UInt32 mode, out UInt64 offset)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            offset = 0;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(handle);
            byteWriter.Write(distance);
            byteWriter.Write(mode);

            CIPResponse response = TransportDriver.SendMessage(0x53, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                offset = byteReader.ReadUInt64();
            }
            else
            {
                return -1;
            }
            return response.Status;
        }

        /// <summary>
        /// Releases a handle with service 0x54. On failure it returns the reply's general error
        /// code rather than Error_General, so a caller may see 0x0F instead of 0xFF.
        /// </summary>
        public UInt32 Close(UInt32 handle)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(handle);

            CIPResponse response = TransportDriver.SendMessage(0x54, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0)
            {
                stat = 0;
            }
            else
            {
                stat = (UInt32)response.ErrorCode;
            }

            return stat;
        }


        /// <summary>
        /// Sends path with service 0x55 and returns the raw reply status.
        /// </summary>
        public int Delete(String path)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(path);

            CIPResponse response = TransportDriver.SendMessage(0x55, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            return response.Status;
        }

        /// <summary>
        /// Creates a directory with service 0x56, sending path and then a 4-byte permission value
        /// of 0. Returns 0 on success or Error_General.
        /// </summary>
        public UInt32 DirCreate(String path)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            // Paths longer than 140 characters are refused locally with Error_General, so a
            // 141-character path never reaches the device.
            if (path.Length > 140)
            {
                return stat;
            }

            // Specify default file permission settings.
            UInt32 permissions = 0x00000000;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(path);
            byteWriter.Write(permissions);

            CIPResponse response = TransportDriver.SendMessage(0x56, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0)
            {
                stat = 0;
            }

            return stat;
        }

        /// <summary>
        /// Sends source and then destination with service 0x57, and returns the raw reply status.
        /// </summary>
        public virtual int Move(String source, String destination)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(source);
            byteWriter.Write(destination);

            CIPResponse response = TransportDriver.SendMessage(0x57, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            return response.Status;
        }

        /// <summary>
        /// Starts a find for the pattern search with service 0x58. From the reply it reads the pot
        /// (4 bytes), then the entry fields in FindNext's order: flags, three timestamps, size,
        /// unique ID, CRC and name. The status starts at 0, so a failure other than vendor error
        /// 0x1F/0x8003 still returns 0, with every out value zero and name null; FindAll checks for
        /// that null name. Error 0x8003 returns Error_Duplicate_Find together with the pot read
        /// from the error reply.
        /// </summary>
        public UInt32 FindFirst(String search,
                                    out UInt32 pot, out UInt32 flags,
                                    out UInt64 timestamp_create, out UInt64 timestamp_lastAccess, out UInt64 timestamp_lastWrite, out UInt64 fielsize,
                                    out UInt64 uniqueID, out UInt32 crc, out String name)
        {

            UInt32 stat = 0;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            pot = 0;
            flags = 0;
            timestamp_create = 0;
            timestamp_lastAccess = 0;
            timestamp_lastWrite = 0;
            fielsize = 0;
            uniqueID = 0;
            crc = 0;
            name = null;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(search);

            CIPResponse response = TransportDriver.SendMessage(0x58, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);

                pot = byteReader.ReadUInt32();
                flags = byteReader.ReadUInt32();
                timestamp_create = byteReader.ReadUInt64();
                timestamp_lastAccess = byteReader.ReadUInt64();
                timestamp_lastWrite = byteReader.ReadUInt64();
                fielsize = byteReader.ReadUInt64();
                uniqueID = byteReader.ReadUInt64();
                crc = byteReader.ReadUInt32();
                name = byteReader.ReadString();
            }
            else if (response.ErrorCode == 0x1F)
            { // Vendor Specified Error
                if (response.AdditionalStatus == 0x8003)
                {// File Duplicated Find Error  
                    CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                    // Get Pot from Exception
                    pot = byteReader.ReadUInt32();
                    stat = FileManagerConstants.Error_Duplicate_Find;
                }
            }
            return stat;
        }

        /// <summary>
        /// Fetches the next entry for pot with service 0x59, decoding the same fields as FindFirst
        /// except the pot. Any failure returns Error_General with all out values cleared, which
        /// ends the loop in FindAll.
        /// </summary>
        public UInt32 FindNext(UInt32 pot,
                                out UInt32 flags,
                                out UInt64 timestamp_create,
                                out UInt64 timestamp_lastAccess,
                                out UInt64 timestamp_lastWrite,
                                out UInt64 fielsize,
                                out UInt64 uniqueID,
                                out UInt32 crc,
                                out String name)
        {

            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            flags = 0;
            timestamp_create = 0;
            timestamp_lastAccess = 0;
            timestamp_lastWrite = 0;
            fielsize = 0;
            uniqueID = 0;
            crc = 0;
            name = null;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(pot);

            CIPResponse response = TransportDriver.SendMessage(0x59, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);

                flags = byteReader.ReadUInt32();
                timestamp_create = byteReader.ReadUInt64();
                timestamp_lastAccess = byteReader.ReadUInt64();
                timestamp_lastWrite = byteReader.ReadUInt64();
                fielsize = byteReader.ReadUInt64();
                uniqueID = byteReader.ReadUInt64();
                crc = byteReader.ReadUInt32();
                name = byteReader.ReadString();

                stat = 0;
            }

            return stat;
        }


        /// <summary>
        /// Releases pot with service 0x5A; returns 0 or Error_General.
        /// </summary>
        public UInt32 FindClose(UInt32 pot)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(pot);

            CIPResponse response = TransportDriver.SendMessage(0x5A, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0)
            {
                stat = 0;
            }
            return stat;
        }

        /// <summary>
        /// Gets a pot by starting a find over "*". A fresh find returns its own pot, while a
        /// duplicate-find error returns the pot read from the error reply; both count as success
        /// here.
        /// </summary>
        private UInt32 Internal_FindGetPot(out UInt32 pot)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            pot = 0;

            UInt32 flags = 0;
            UInt64 timestamp_create = 0;
            UInt64 timestamp_lastAccess = 0;
            UInt64 timestamp_lastWrite = 0;
            UInt64 fielsize = 0;
            UInt64 uniqueID = 0;
            UInt32 crc = 0;
            String name = "";

            stat = FindFirst("*", out pot, out flags, out timestamp_create, out timestamp_lastAccess, out timestamp_lastWrite, out fielsize, out uniqueID,
                out crc, out name);

            if (stat == FileManagerConstants.Error_Duplicate_Find)
            {//find the pot
                stat = 0;
            }

            return stat;
        }


        /// <summary>
        /// Closes the pot that Internal_FindGetPot returns, clearing one outstanding find so that
        /// Mount can retry. Only one pot is closed per call.
        /// </summary>
        private UInt32 Internal_FindReset()
        {
            UInt32 stat = 0;
            UInt32 pot = 0;

            stat = Internal_FindGetPot(out pot);
            if (stat == 0)
            {
                stat = FindClose(pot);
            }
            return stat;
        }

        /// <summary>
        /// Fetches the listing as XML through DirectoryServiceRaw, then parses folders and files
        /// from it. Both arrays stay null when the status is not 0 or no XML came back. The status
        /// is the one from DirectoryServiceRaw: 0, 1 for an incomplete set of chunks, or -1 for a
        /// failed first request.
        /// </summary>
        public Int32 DirectoryService(UInt32 sessionID, out String[] folders, out String[] files)
        {
            String xml = null;
            folders = null;
            files = null;

            int stat = DirectoryServiceRaw(sessionID, out xml);
            if (stat == 0 && xml != null)
            {
                folders = ParseXMLFolders(xml);
                files = ParseXMLFiles(xml);
            }
            return stat;
        }

        /// <summary>
        /// Builds folder and file arrays from a FindAll over "*" instead of from the XML listing.
        /// sessionID is not sent, and the status is the one from FindAll.
        /// </summary>
        public UInt32 DirectoryService2(UInt32 sessionID, out String[] folders, out String[] files)
        {
            folders = null;
            files = null;

            List<String> s1 = null;
            List<String> s2 = null;
            UInt32 res = FindAll("*", out s1, out s2);
            folders = s1.ToArray();
            files = s2.ToArray();

            return res;
        }

        /// <summary>
        /// Reads the XML listing of a session with service 0x5C at offset 0. The reply starts with
        /// a 2-byte chunk count, followed by data. The assembled bytes are decoded as ASCII. A
        /// failed first request returns -1 with xml null.
        /// </summary>
        public Int32 DirectoryServiceRaw(UInt32 sessionID, out String xml)
        {
            Int32 stat = 0;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            UInt32 offset = 0;
            xml = null;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(sessionID);
            byteWriter.Write(offset);

            CIPResponse response = TransportDriver.SendMessage(0x5C, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());
            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                // Read out the 2 byte chunk count (number of response chunks)
                UInt16 chunks = byteReader.ReadUInt16();
                byte[] data = byteReader.ReadBytes(response.ResponseData.Length - 2);
                List<byte[]> DATA = new List<byte[]>();

                offset = (UInt32)(data.Length);

                // With a count n above 0, the bytes of the first reply only set the starting
                // offset, and n further reads are appended, each starting where the previous one
                // ended. With n = 2 and a 300-byte first reply, the reads go to offset 300 and
                // then to 300 plus the second read's length. A failed read breaks the loop early.
                if (chunks > 0)
                {
                    for (int i = 0; i < chunks; i++)
                    {
                        data = InternalDirectoryServiceRead(sessionID, offset);

                        if (data == null)
                        {
                            break;
                        }

                        DATA.Add(data);

                        offset += (UInt32)(data.Length);
                    }
                }
                else
                {
                    // With a count of 0, the data of the first reply is the whole listing, counted
                    // as one chunk so the check below passes.
                    DATA.Add(data);
                    chunks = 1;
                }

                // Only a full set of chunks is decoded; otherwise the status is 1 and xml is
                // empty.
                if (chunks == DATA.Count)
                {
                    byte[] c = ChunksToArray(DATA);

                    xml = Encoding.ASCII.GetString(c, 0, c.Length);
                }
                else
                {
                    stat = 1;
                    xml = "";
                }
            }
            else
            {
                return -1;
            }

            return stat;
        }

        /// <summary>
        /// Sends the session ID and path with service 0x5D and returns the path from the reply in
        /// newPath. Failure gives Error_General with newPath null.
        /// </summary>
        public UInt32 ChangeDirectory(UInt32 sessionID, String path, out String newPath)
        {
            UInt32 stat = FileManagerConstants.Error_General;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            newPath = null;

            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(sessionID);
            byteWriter.Write(path);

            CIPResponse response = TransportDriver.SendMessage(0x5D, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());
            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                newPath = byteReader.ReadString();

                stat = 0;
            }
            return stat;
        }

        /// <summary>
        /// Reads two 1-byte flags and a signature with service 0x5F. Each flag is true only when
        /// its byte is exactly 1, so 0 and every other value read as false. Failure returns -1,
        /// with both flags false and signature null.
        /// </summary>
        public int GetSafetyFileInfo(out bool safetyAppExist, out bool safetyLock, out String signature)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            safetyAppExist = false;
            safetyLock = false;
            signature = null;

            CIPResponse response = TransportDriver.SendMessage(0x5F, 0x31A, 0x01, 0xFFFF, null);
            if (response.Status == 0 && response.ResponseData != null)
            {
                CIPStreamReader byteReader = new CIPStreamReader(response.ResponseData);
                // The signature is read as STRING: a 2-byte byte count with no pad byte.
                byteReader.StringEncoding = CIP_STRING_ENCODING.STRING;

                safetyAppExist = byteReader.ReadByte() == 1;
                safetyLock = byteReader.ReadByte() == 1;
                signature = byteReader.ReadString();
            }
            else
            {
                return -1;
            }
            return response.Status;
        }

        #endregion //Object Specific Services
        #endregion //CIP Services

        #region Utility Functions

        /// <summary>
        /// Requests one further chunk of the directory listing at offset with service 0x5C, and
        /// returns the reply minus its first 2 bytes, the chunk count field. A failed request, or a
        /// reply of 2 bytes or fewer, returns null, which stops the loop in DirectoryServiceRaw.
        /// </summary>
        private byte[] InternalDirectoryServiceRead(UInt32 sessionID, UInt32 offset)
        {
            CIPStreamWriter byteWriter = new CIPStreamWriter();
            byteWriter.Write(sessionID);
            byteWriter.Write(offset);

            CIPResponse response = TransportDriver.SendMessage(0x5C, 0x31A, 0x01, 0xFFFF, byteWriter.ToBytes());

            if (response.Status == 0 && response.ResponseData != null && response.ResponseData.Length > 2)
            {
                byte[] data = new byte[response.ResponseData.Length - 2];

                Buffer.BlockCopy(response.ResponseData, 2, data, 0, response.ResponseData.Length - 2);

                return data;
            }
            return null;
        }

        /// <summary>
        /// Concatenates the chunks in list order into one array: chunks of 432 and 136 bytes give
        /// 568 bytes, with the second one starting at index 432. An empty list, or one whose chunks
        /// are all empty, returns null rather than an empty array.
        /// </summary>
        private byte[] ChunksToArray(List<byte[]> chunks)
        {
            int totalbytes = 0;
            foreach (byte[] b in chunks)
            {
                totalbytes += b.Length;
            }

            if (totalbytes > 0)
            {
                byte[] o = new byte[totalbytes];
                int j = 0;

                foreach (byte[] b in chunks)
                {
                    Buffer.BlockCopy(b, 0, o, j, b.Length);
                    j += b.Length;
                }

                return o;
            }

            return null;
        }


        /// <summary>
        /// Writes data to path, deleting any existing file first so that FileMode.CreateNew does
        /// not fail. Every exception, including one caused by a null data array or an unwritable
        /// path, is swallowed, and the method returns true in every case.
        /// </summary>
        private Boolean SaveUploadData(byte[] data, String path)
        {
            try
            {
                // if target prject already exists, first delete it
                if (File.Exists(path) == true)
                    File.Delete(path);

                FileStream fs = File.Open(path, FileMode.CreateNew);

                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();

            }
            catch
            {
          
            }
            return true;
        }
        #endregion //Utility Functions
    }
}
