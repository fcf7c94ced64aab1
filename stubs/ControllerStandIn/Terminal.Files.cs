// The terminal stand-in's application store: the IXL commands that an application download sends
// (prepare the file system, which application runs, whether an application or file exists, clear
// the job status, refresh the application list) and the file services of class 0x31A (mount,
// create or open, write, read, close, move, unmount). Files are kept in memory by their terminal
// path for as long as the process runs; a file created under a relative path lands in \Temp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ControllerStandIn
{
    public partial class Terminal
    {
        public const byte VendorSpecific = 0x1F;
        public const byte ObjectDoesNotExist = 0x16;

        private const uint FileClass = 0x31A;
        private const byte CmdInitVfs = 0x10;
        private const byte CmdGetAppLoaded = 0x11;
        private const byte CmdRefreshAppList = 0x14;
        private const byte CmdCheckExistApp = 0x15;
        private const byte CmdClearJobStatus = 0x16;
        private const byte CmdCheckFileExist = 0x1A;
        private const byte CmdGetRunAppStatus = 0x1C;
        private const ushort VfsReady = 2;

        private const byte FileRead = 0x4F;
        private const byte FileWrite = 0x50;
        private const byte FileCreate = 0x52;
        private const byte FileClose = 0x54;
        private const byte FileMove = 0x57;
        private const byte FileMount = 0x5B;
        private const byte FileUnMount = 0x5E;
        private const uint OpenExisting = 0x03;

        private readonly Dictionary<string, byte[]> files_ = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<uint, OpenFile> openFiles_ = new Dictionary<uint, OpenFile>();
        private uint nextHandle_ = 1;
        private uint session_;

        /// <summary>The additional status of the last answer, sent with a non-zero general status.</summary>
        public ushort? AdditionalStatus { get; private set; }

        /// <summary>The files on the terminal by path, such as \VFS\Applications\Line1.cha.</summary>
        public IDictionary<string, byte[]> Files
        {
            get { return files_; }
        }

        /// <summary>The application running on the terminal, or null.</summary>
        public string LoadedApplication { get; set; }

        private byte AnswerIxlCommand(byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            if (data.Length < 1)
                return NotEnoughData;
            var request = new BinaryReader(new MemoryStream(data, 1, data.Length - 1));
            switch (data[0])
            {
                case CmdInitVfs:
                    // The terminal reports its file system ready through the vendor status.
                    AdditionalStatus = VfsReady;
                    return VendorSpecific;

                case CmdGetAppLoaded:
                    var loaded = new MemoryStream();
                    var writer = new BinaryWriter(loaded);
                    writer.Write(LoadedApplication == null ? 0u : 1u);
                    if (LoadedApplication != null)
                        WriteString(writer, LoadedApplication);
                    reply = loaded.ToArray();
                    return 0;

                case CmdCheckExistApp:
                    reply = new byte[] { 0, (byte)(files_.ContainsKey(@"\VFS\Applications\" + ReadString(request) + ".cha") ? 1 : 0) };
                    return 0;

                case CmdCheckFileExist:
                    reply = new byte[] { 0, (byte)(files_.ContainsKey(TerminalPath(ReadString(request))) ? 1 : 0) };
                    return 0;

                case CmdGetRunAppStatus:
                    reply = new byte[] { 0, 0 };
                    return 0;

                case CmdRefreshAppList:
                case CmdClearJobStatus:
                    return 0;
            }
            return StandInController.ServiceNotSupported;
        }

        private byte AnswerFile(byte service, byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            var request = new BinaryReader(new MemoryStream(data));
            try
            {
                switch (service)
                {
                    case FileMount:
                        reply = BitConverter.GetBytes(++session_);
                        return 0;

                    case FileUnMount:
                        return request.ReadUInt32() == session_ ? (byte)0 : ObjectDoesNotExist;

                    case FileCreate:
                        string path = TerminalPath(ReadString(request));
                        request.ReadBytes(12);
                        uint option = request.ReadUInt32();
                        byte[] content;
                        if (!files_.TryGetValue(path, out content) && option == OpenExisting)
                            return ObjectDoesNotExist;
                        var file = new OpenFile { Path = path, Changed = option != OpenExisting };
                        if (option == OpenExisting)
                            file.Content.Write(content, 0, content.Length);
                        file.Content.Position = 0;
                        openFiles_[nextHandle_] = file;
                        reply = BitConverter.GetBytes(nextHandle_++);
                        return 0;

                    case FileWrite:
                        OpenFile written = Open(request.ReadUInt32());
                        if (written == null)
                            return ObjectDoesNotExist;
                        ushort count = request.ReadUInt16();
                        byte[] chunk = request.ReadBytes(count);
                        written.Content.Write(chunk, 0, chunk.Length);
                        written.Changed = true;
                        reply = BitConverter.GetBytes((ushort)chunk.Length);
                        return 0;

                    case FileRead:
                        OpenFile read = Open(request.ReadUInt32());
                        if (read == null)
                            return ObjectDoesNotExist;
                        var buffer = new byte[request.ReadUInt16()];
                        int got = read.Content.Read(buffer, 0, buffer.Length);
                        var answer = new MemoryStream();
                        answer.Write(BitConverter.GetBytes((ushort)got), 0, 2);
                        answer.Write(buffer, 0, got);
                        reply = answer.ToArray();
                        return 0;

                    case FileClose:
                        uint handle = request.ReadUInt32();
                        OpenFile closed = Open(handle);
                        if (closed == null)
                            return ObjectDoesNotExist;
                        if (closed.Changed)
                            files_[closed.Path] = closed.Content.ToArray();
                        openFiles_.Remove(handle);
                        return 0;

                    case FileMove:
                        string source = TerminalPath(ReadString(request));
                        string destination = TerminalPath(ReadString(request));
                        byte[] moved;
                        if (!files_.TryGetValue(source, out moved))
                            return ObjectDoesNotExist;
                        files_.Remove(source);
                        files_[destination] = moved;
                        return 0;
                }
            }
            catch (EndOfStreamException)
            {
                return NotEnoughData;
            }
            return StandInController.ServiceNotSupported;
        }

        private OpenFile Open(uint handle)
        {
            OpenFile file;
            return openFiles_.TryGetValue(handle, out file) ? file : null;
        }

        /// <summary>
        /// A terminal path with single backslashes; a relative path (".\name") is taken in \Temp.
        /// </summary>
        private static string TerminalPath(string path)
        {
            string[] parts = path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            bool relative = parts.Length > 0 && parts[0] == ".";
            return (relative ? @"\Temp\" : @"\") + string.Join(@"\", parts, relative ? 1 : 0, parts.Length - (relative ? 1 : 0));
        }

        /// <summary>A CIP STRING2: the character count, then the characters in UTF-16.</summary>
        private static string ReadString(BinaryReader request)
        {
            ushort length = request.ReadUInt16();
            return Encoding.Unicode.GetString(request.ReadBytes(2 * length));
        }

        private static void WriteString(BinaryWriter writer, string text)
        {
            writer.Write((ushort)text.Length);
            writer.Write(Encoding.Unicode.GetBytes(text));
        }

        private class OpenFile
        {
            public string Path;
            public bool Changed;
            public readonly MemoryStream Content = new MemoryStream();
        }
    }
}
