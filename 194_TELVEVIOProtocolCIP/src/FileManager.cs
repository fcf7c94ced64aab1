/*
 * Drives a remote file system through an ICipTransport by sending each operation as a service code
 * to class 0x31a, instance 1, with no attribute. Each low-level method packs its arguments with a
 * fresh CipStreamWriter, calls SendMessage and, on success, unpacks ResponseData with a
 * CipStreamReader in the service's field order. Results are 0 on success and mostly 0xff on
 * failure; some failures become composite codes such as 0x1F8004, which is error code 31 (0x1F)
 * shifted left 16 bits and OR-ed with the additional status 0x8004. Mount, FindAll and the
 * three-argument CreateFile react to those codes by closing the leftover session, search or handle
 * and retrying once. Handles from CreateFile feed ReadFile, WriteFile, SetFilePointer and
 * CloseFile, and the pot from FindFirst feeds FindNext and FindClose.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace TELVEVIO.Protocol.CIP
{
    /// <summary>
    /// Helper structure of attirbuttes from the file system
    /// </summary>
    public struct FileInfo
    {
        public String Name;
        public UInt64 FileSize;
        public UInt32 Flags;
        public UInt64 UniqueID;
        public UInt32 Crc;
        public UInt64 TimestampCreation;
        public UInt64 TimestampLastAccess;
        public UInt64 TimestampLastWrite;
    }
    public class FileManager
    {
        public FileManager()
        {
        }
        /// <summary>
        /// Every service method throws NullReferenceException while TransportDriver is null, so a
        /// transport must be set before use.
        /// </summary>
        public FileManager(ICipTransport transport)
        {
            TransportDriver = transport;
        }
        /// <summary>
        /// Gets or sets the driver
        /// </summary>
        public ICipTransport TransportDriver
        {
            get;
            set;
        }
        /// <summary>
        /// Mount the filesystem and sets a sessionID, unmounting it first if it was mounted by someone else
        /// </summary>
        /// <param name="sessionID">sessionID</param>
        public UInt32 Mount(out UInt32 sessionID)
        {
            sessionID = 0;
            UInt32 currentSession;
            UInt32 rs = Internal_Mount(out currentSession);
            // On 0x1F8004, a "*" search is opened and closed through Internal_FindReset, and the
            // mount is attempted again.
            if (rs == 0x1F8004)
            {
                Internal_FindReset();
                rs = Internal_Mount(out currentSession);
            }
            // A 0x1F8005 result comes with a session ID in currentSession; that session is
            // unmounted and the mount retried. This check also applies to the result of the retry
            // above.
            if (rs == 0x1F8005)
            {
                rs = Internal_UnMount(currentSession);
                if (rs == 0)
                {
                    rs = Internal_Mount(out currentSession);
                }
            }
            // sessionID stays 0 unless the final attempt succeeded; for example, a 0x1F8005 whose
            // unmount fails returns 0xff with sessionID 0.
            if (rs == 0)
            {
                sessionID = currentSession;
            }
            return rs;
        }
        /// <summary>
        /// Unmount the filesystem
        /// </summary>
        /// <param name="sessionID">sessionID</param>
        public UInt32 UnMount(UInt32 sessionID)
        {
            return Internal_UnMount(sessionID);
        }
        /// <summary>
        /// Lists names matching option. The entry returned by FindFirst is added, followed by the
        /// FindNext results.
        /// </summary>
        public UInt32 FindAll(string option, out List<string> names)
        {
            names = new List<string>();
            UInt32 pot;
            UInt32 flags;
            UInt64 timeCreate;
            UInt64 timeLastAccess;
            UInt64 timeLastWrite;
            UInt64 fileSize;
            UInt64 uniqueID;
            UInt32 crc;
            String name;

            UInt32 rs = FindFirst(option, out pot, out flags, out timeCreate, out timeLastAccess, out timeLastWrite, out fileSize, out uniqueID, out crc, out name);
            // A 0x1F8003 reply carries a pot; that pot is closed and FindFirst is tried once more,
            // and a failure of either step is returned with names empty.
            if (rs == 0x1F8003)
            {
                rs = FindClose(pot);
                if (rs != 0)
                {
                    return rs;
                }
                rs = FindFirst(option, out pot, out flags, out timeCreate, out timeLastAccess, out timeLastWrite, out fileSize, out uniqueID, out crc, out name);
                if (rs != 0)
                {
                    return rs;
                }
            }
            if (rs != 0)
            {
                return rs;
            }
            // The FindFirst entry comes first, and later entries follow in FindNext order.
            names.Add(name);
            while (true)
            {
                // Any nonzero FindNext result ends the loop, and the code does not tell a normal
                // end apart from an error.
                rs = FindNext(pot, out flags, out timeCreate, out timeLastAccess, out timeLastWrite, out fileSize, out uniqueID, out crc, out name);
                if (rs != 0)
                {
                    break;
                }
                names.Add(name);
            }
            // The FindClose status is ignored.
            FindClose(pot);
            // names already holds the first entry at this point, so this path always returns 0.
            if (names.Count > 0)
            {
                rs = 0;
            }
            return rs;
        }
        /// <summary>
        /// Opens name with fixed access and attribute values and passes option through. If the
        /// server answers 0x1F8002 with a handle, that handle is closed and the create is retried
        /// once. If the close fails, its error code is returned and handle keeps the value from the
        /// first reply.
        /// </summary>
        public UInt32 CreateFile(string name, out UInt32 handle, UInt32 option)
        {
            UInt32 rs = CreateFile(name, 0x80000000 | 0x40000000, 0, 0, option, 0x20, 0, out handle);
            if (rs == 0x1F8002)
            {
                rs = Close(handle);
                if (rs == 0)
                {
                    rs = CreateFile(name, 0x80000000 | 0x40000000, 0, 0, option, 0x20, 0, out handle);
                }
            }
            return rs;
        }
        public UInt32 CloseFile(UInt32 handle)
        {
            return Close(handle);
        }
        /// <summary>
        /// Reads the file in 300-byte requests until a reply returns fewer than 300 bytes. For
        /// example, a 650-byte file takes reads of 300, 300 and 50 and yields 650 bytes. A 600-byte
        /// file needs a fourth read that returns 0, and its null chunk is skipped.
        /// </summary>
        public UInt32 ReadFile(UInt32 handle, out byte[] data)
        {
            data = new byte[0];
            List<byte[]> chunks = new List<byte[]>();
            UInt16 bytesread;
            UInt32 rs;
            do
            {
                byte[] chunk;
                rs = Internal_Read(handle, (ushort)300, out bytesread, out chunk);
                // A failed read keeps the chunks gathered so far: data holds them and the nonzero
                // status is returned.
                if (rs != 0)
                {
                    break;
                }
                if (chunk != null)
                {
                    chunks.Add(chunk);
                }
            } while (bytesread >= 300 && bytesread > 0);
            // data stays an empty array, not null, when nothing was read.
            if (chunks.Count > 0)
            {
                data = ChunksToArray(chunks);
            }
            return rs;
        }

        /// <summary>
        /// Sends data in chunks of at most 300 bytes, so 650 bytes go out as 300, 300 and 50.
        /// offset advances only after a chunk is fully acknowledged.
        /// </summary>
        public UInt32 WriteFile(UInt32 handle, byte[] data)
        {
            // An empty array succeeds without sending any request, while null is rejected below
            // with ArgumentNullException.
            if (data != null && data.Length == 0)
            {
                return 0;
            }

            UInt32 rs = 0xff;
            int offset = 0;
            if (data != null)
            {
                while (offset < data.Length)
                {
                    int remains = data.Length - offset;
                    if (remains > 300)
                    {
                        remains = 300;
                    }
                    UInt16 written;
                    byte[] chunk = new byte[remains];
                    System.Buffer.BlockCopy(data, offset, chunk, 0, remains);
                    rs = Internal_Write(handle, (UInt16)(remains), chunk, out written);
                    // A short write stops the loop and returns 0xff.
                    if (rs != 0 || written != remains)
                    {
                        if (rs == 0)
                        {
                            rs = 0xff;
                        }
                        break;
                    }
                    offset += remains;
                }
            }
            else
            {
                throw (new ArgumentNullException("data"));
            }

            return rs;
        }

        /// <summary>
        /// Collects the trimmed text of each Folder element directly under the root; nested Folder
        /// elements are not searched. For example, &lt;Root&gt;&lt;Folder&gt; a
        /// &lt;/Folder&gt;&lt;/Root&gt; gives ["a"]. Malformed XML throws from XElement.Parse.
        /// </summary>
        public string[] ParseXmlFolders(String xml)
        {
            List<String> path = new List<String>();
            foreach (string folder in XElement.Parse(xml).Elements().Where(folder => folder.Name == "Folder").Select(folder => folder.Value))
            {
                path.Add(folder.Trim());
            }
            return path.ToArray();
        }

        /// <summary>
        /// Collects the trimmed text of the Name child of each File element directly under the
        /// root; a File without a Name child is skipped.
        /// </summary>
        public string[] ParseXmlFiles(String xml)
        {
            List<String> path = new List<String>();

            foreach (XElement file in XElement.Parse(xml).Elements().Where(file => file.Name == "File"))
            {
                XElement n = file.Element("Name");
                if (n != null)
                {
                    path.Add(n.Value.Trim());
                }
            }
            return path.ToArray();
        }

        /// <summary>
        /// Sends a mount request with no arguments; on success, the first four bytes of the reply
        /// are the new session ID.
        /// </summary>
        public UInt32 Internal_Mount(out UInt32 sessionID)
        {
            UInt32 generalStatus = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            sessionID = 0;
            CipResponse rs = TransportDriver.SendMessage(0x5b, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, null);
            if (rs.Status == 0 && rs.ResponseData != null)
            {
                CipStreamReader reader = new CipStreamReader(rs.ResponseData);
                sessionID = reader.ReadUInt32();
                generalStatus = 0;
            }
            else if (rs.ErrorCode == 31)
            {
                // Only error code 31 is mapped here. Additional status 0x8004 becomes 0x1F8004,
                // and 0x8005 becomes 0x1F8005 with the current session ID read from the reply;
                // anything else stays 0xff.
                switch (rs.AdditionalStatus)
                {
                    case 0x8004:
                        generalStatus = 0x1F8004;
                        break;
                    case 0x8005:
                        CipStreamReader readerid = new CipStreamReader(rs.ResponseData);
                        sessionID = readerid.ReadUInt32();
                        generalStatus = 0x1F8005;
                        break;
                    default:
                        break;
                }
            }
            return generalStatus;
        }

        /// <summary>
        /// Sends the session ID as four bytes and returns 0 when the reply status is 0, otherwise
        /// 0xff.
        /// </summary>
        private UInt32 Internal_UnMount(UInt32 sessionID)
        {
            UInt32 rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(sessionID);
            CipResponse cr = TransportDriver.SendMessage(0x5e, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0)
            {
                rs = 0;
            }
            return rs;
        }
        /// <summary>
        /// Sends a six-byte request made of the handle and the count. The reply is a UInt16 count
        /// followed by the data. If the reply holds fewer bytes than its count, ReadBytes clamps,
        /// so dataRead can be shorter than bytesRead. dataRead stays null when the count is 0.
        /// </summary>
        public UInt32 Internal_Read(UInt32 handle, UInt16 bytesCount, out UInt16 bytesRead, out byte[] dataRead)
        {
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }

            UInt32 rs = 0xff;
            bytesRead = 0;
            dataRead = null;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(handle);
            writer.Write(bytesCount);
            CipResponse cr = TransportDriver.SendMessage(0x4f, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                bytesRead = read.ReadUInt16();
                if (bytesRead > 0)
                {
                    dataRead = read.ReadBytes(bytesRead);
                }
                rs = 0;
            }
            return rs;
        }
        /// <summary>
        /// The request is the handle, a UInt16 count and then the bytes, which is 306 bytes for a
        /// full 300-byte chunk and fits within the writer's 512. The UInt16 in the reply is the
        /// number of bytes accepted, which WriteFile compares with the count sent.
        /// </summary>
        private UInt32 Internal_Write(UInt32 handle, UInt16 bytesCount, byte[] data, out UInt16 bytesWrite)
        {
            UInt32 rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            bytesWrite = 0;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(handle);
            writer.Write(bytesCount);
            writer.Write(data);
            CipResponse cr = TransportDriver.SendMessage(0x50, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                bytesWrite = read.ReadUInt16();
                rs = 0;
            }
            return rs;
        }
        /// <summary>
        /// Sends the name and, on success, reads Flags, the creation, last-access and last-write
        /// timestamps, FileSize, UniqueID and Crc in that order; Name is not part of the reply.
        /// </summary>
        public UInt32 GetGeneralFileInfo(String name, FileInfo info)
        {
            UInt32 rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(name);
            CipResponse cr = TransportDriver.SendMessage(0x51, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                info.Flags = read.ReadUInt32();
                info.TimestampCreation = read.ReadUInt64();
                info.TimestampLastAccess = read.ReadUInt64();
                info.TimestampLastWrite = read.ReadUInt64();
                info.FileSize = read.ReadUInt64();
                info.UniqueID = read.ReadUInt64();
                info.Crc = read.ReadUInt32();
                rs = 0;
            }
            return rs;
        }
        /// <summary>
        /// The request is the String2 name followed by six UInt32 values. With the 512-byte writer,
        /// the name can use at most 512 - 2 - 24 = 486 bytes, or 243 characters, before the writes
        /// throw.
        /// </summary>
        public UInt32 CreateFile(String name, UInt32 accessFlags, UInt32 shareMode, UInt32 security, UInt32 option, UInt32 attributes, UInt32 compressed, out UInt32 handle)
        {
            UInt32 rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            handle = 0;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(name);
            writer.Write(accessFlags);
            writer.Write(shareMode);
            writer.Write(security);
            writer.Write(option);
            writer.Write(attributes);
            writer.Write(compressed);
            CipResponse cr = TransportDriver.SendMessage(0x52, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                handle = read.ReadUInt32();
                rs = 0;
            }
            else if (cr.ErrorCode == 15)
            {
                rs = 15;
            }
            else if (cr.ErrorCode == 31 && cr.AdditionalStatus == 0x8002)
            {
                // Error 31 with additional status 0x8002 still carries a handle, which is returned
                // with 0x1F8002 so that the three-argument CreateFile can close it and retry.
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                handle = read.ReadUInt32();
                rs = 0x1F8002;
            }
            return rs;
        }
        /// <summary>
        /// Sends the handle, distance and mode (4 + 8 + 4 = 16 bytes) and reads a UInt64 from the
        /// reply into offset. Returns -1 on failure or an empty reply; otherwise it returns Status,
        /// which is 0 on that path.
        /// </summary>
        public int SetFilePointer(UInt32 handle, UInt64 distance, UInt32 mode, out UInt64 offset)
        {
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            offset = 0;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(handle);
            writer.Write(distance);
            writer.Write(mode);
            CipResponse cr = TransportDriver.SendMessage(0x53, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                offset = read.ReadUInt64();
            }
            else
            {
                return -1;
            }
            return cr.Status;
        }
        /// <summary>
        /// Unlike most methods here, a failure returns the transport's ErrorCode instead of 0xff.
        /// </summary>
        public UInt32 Close(UInt32 handle)
        {
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            UInt32 rs;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(handle);
            CipResponse cr = TransportDriver.SendMessage(0x54, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0)
            {
                rs = 0;
            }
            else
            {
                rs = (uint)cr.ErrorCode;
            }
            return rs;
        }
        /// <summary>
        /// Returns the raw Status from the transport rather than a mapped code.
        /// </summary>
        public int Delete(String path)
        {
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(path);
            return TransportDriver.SendMessage(0x55, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes()).Status;
        }
        public UInt32 DirCreate(String path)
        {
            UInt32 rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }

            // Paths over 140 characters are refused locally with 0xff; a 140-character path takes
            // 2 + 280 + 4 = 286 request bytes.
            if (path.Length > 140)
            {
                return rs;
            }
            UInt32 pattribs = 0;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(path);
            writer.Write(pattribs);
            if (TransportDriver.SendMessage(0x56, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes()).Status == 0)
            {
                rs = 0;
            }
            return rs;
        }
        /// <summary>
        /// Sends the source and then the destination as two String2 strings and returns the raw
        /// Status.
        /// </summary>
        public int Move(String source, String destination)
        {
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(source);
            writer.Write(destination);
            return TransportDriver.SendMessage(0x57, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes()).Status;
        }
        /// <summary>
        /// FindFirst
        /// </summary>
        public UInt32 FindFirst(string search, out UInt32 pot, out UInt32 flags, out UInt64 timestampCreate, out UInt64 timestampLastAccess, out UInt64 timestampLastWrite, out UInt64 fielsize, out UInt64 uniqueID, out UInt32 crc, out string name)
        {
            // rs starts at 0xff, so any failure other than 0x8003 returns 0xff.
            UInt32 rs = 0xff;

            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            pot = 0;
            flags = 0;
            timestampCreate = 0;
            timestampLastAccess = 0;
            timestampLastWrite = 0;
            fielsize = 0;
            uniqueID = 0;
            crc = 0;
            name = null;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(search);
            CipResponse cr = TransportDriver.SendMessage(0x58, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            // The success reply holds the pot, flags, three timestamps, size, unique ID and CRC,
            // followed by the String2 name.
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                pot = read.ReadUInt32();
                flags = read.ReadUInt32();
                timestampCreate = read.ReadUInt64();
                timestampLastAccess = read.ReadUInt64();
                timestampLastWrite = read.ReadUInt64();
                fielsize = read.ReadUInt64();
                uniqueID = read.ReadUInt64();
                crc = read.ReadUInt32();
                name = read.ReadString();
                rs = 0;
            }
            else if (cr.ErrorCode == 31 && cr.AdditionalStatus == 0x8003)
            {
                // For error 31 with additional status 0x8003, the reply still starts with a pot,
                // which FindAll closes before retrying.
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                pot = read.ReadUInt32();
                rs = 0x1F8003;
            }
            return rs;
        }
        /// <summary>
        /// Uses the same reply layout as FindFirst without the leading pot; every failure returns
        /// 0xff.
        /// </summary>
        public UInt32 FindNext(UInt32 pot, out UInt32 flags, out UInt64 timestampCreate, out UInt64 timestampLastAccess, out UInt64 timestampLastWrite, out UInt64 fielsize, out UInt64 uniqueID, out UInt32 crc, out string name)
        {
            UInt32 rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            flags = 0;
            timestampCreate = 0;
            timestampLastAccess = 0;
            timestampLastWrite = 0;
            fielsize = 0;
            uniqueID = 0;
            crc = 0;
            name = null;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(pot);
            CipResponse cr = TransportDriver.SendMessage(0x59, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                flags = read.ReadUInt32();
                timestampCreate = read.ReadUInt64();
                timestampLastAccess = read.ReadUInt64();
                timestampLastWrite = read.ReadUInt64();
                fielsize = read.ReadUInt64();
                uniqueID = read.ReadUInt64();
                crc = read.ReadUInt32();
                name = read.ReadString();
                rs = 0;
            }
            return rs;
        }
        public UInt32 FindClose(UInt32 pot)
        {
            UInt32 rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(pot);
            if (TransportDriver.SendMessage(0x5a, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes()).Status == 0)
            {
                rs = 0;
            }
            return rs;
        }

        /// <summary>
        /// Opens a "*" search only to obtain a pot; the 0x1F8003 reply counts as success because it
        /// also supplies one.
        /// </summary>
        private UInt32 Internal_FindGetPot(out UInt32 pot)
        {
            UInt32 rs = 0;
            UInt32 flags, crc;
            UInt64 timestampCreate, timestampLastAccess, timestampLastWrite, fielsize, uniqueID;
            string name;
            rs = FindFirst("*", out pot, out flags, out timestampCreate, out timestampLastAccess, out timestampLastWrite, out fielsize, out uniqueID, out crc, out name);
            if (rs == 0x1F8003)
            {
                rs = 0;
            }
            return rs;
        }
        /// <summary>
        /// Called by Mount after 0x1F8004; closes whatever pot the "*" search yields and ignores
        /// failures.
        /// </summary>
        private void Internal_FindReset()
        {
            UInt32 pot;
            if (Internal_FindGetPot(out pot) == 0)
            {
                FindClose(pot);
            }
        }
        /// <summary>
        /// Sends the session ID and then the path, and on success reads the String2 path from the
        /// reply into newPath; newPath stays null on failure.
        /// </summary>
        public UInt32 ChangeDirectory(UInt32 sessionID, String path, out String newPath)
        {
            uint rs = 0xff;
            if (TransportDriver == null)
            {
                throw (new NullReferenceException());
            }
            newPath = null;
            CipStreamWriter writer = new CipStreamWriter();
            writer.Write(sessionID);
            writer.Write(path);
            CipResponse cr = TransportDriver.SendMessage(0x5d, 0x31a, 1, RsLinxTransportDriver.CipsvcInvalidAtribute, writer.ToBytes());
            if (cr.Status == 0 && cr.ResponseData != null)
            {
                CipStreamReader read = new CipStreamReader(cr.ResponseData);
                newPath = read.ReadString();
                rs = 0;
            }
            return rs;
        }

        /// <summary>
        /// Concatenates the chunks in list order; for example, lengths 300, 300 and 50 are copied
        /// at offsets 0, 300 and 600 into a 650-byte array. Returns null when the total length is
        /// 0.
        /// </summary>
        private byte[] ChunksToArray(List<byte[]> chunks)
        {
            int totallength = 0;
            foreach (byte[] chunk in chunks)
            {
                totallength += chunk.Length;
            }
            if (totallength > 0)
            {
                byte[] chuncoData = new byte[totallength];
                int offset = 0;
                foreach (byte[] chunk in chunks)
                {
                    Buffer.BlockCopy(chunk, 0, chuncoData, offset, chunk.Length);
                    offset += chunk.Length;
                }
                return chuncoData;
            }
            return null;
        }
    }
}
