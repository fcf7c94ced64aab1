// The controller stand-in's objects that the controller connection (074) reads and writes through
// the communication server: the identity (Get_Attributes_All), the keyed-access class revision
// (class 0x350, instance 0), the port object (class 0xF4: one EtherNet/IP port, number 2, the
// port the stand-in is reached through, linked to the TCP/IP object 0xF5 instance 1), the
// processor hardware information file (file object 0x37, instance 0x134) that it uploads, and the
// system status file (instance 0x141) that it uploads and downloads. The identity and hardware
// information come from the controller's entry in ControllerStandIn.xml (ProductCode, Revision
// "major.minor", SerialNumber; ProcessorCatalog, BaseCatalog, Series); the status file is built
// from the stand-in's state (mode, key switch, keyed state) and a downloaded one asks for a mode
// change, which the controller makes only with its key switch in remote. Another file reads back
// as it was last downloaded. Files move as the CIP file object moves
// them: Initiate_Upload/Upload_Transfer and Initiate_Download/Download_Transfer packets, the last
// one followed by the 16-bit two's-complement checksum of the whole file. The IXL password of the
// controller's resources (message-processing requests 121 check and 122 change, the password bytes
// after the command) starts empty: a check passes when the bytes sent are the stored ones, and a
// change stores the new bytes when the old ones match. The stop-resource request (25), which
// puts the controller in download mode, stops its resources: the controller stays in download
// mode, in program, until a mode change asks for program or run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ControllerStandIn
{
    public partial class StandInController
    {
        private const uint FileClass = 0x37;
        private const uint SystemStatusFile = 0x141;
        private const uint HardwareInformationFile = 0x134;
        private const byte InitiateUpload = 0x4B;
        private const byte InitiateDownload = 0x4C;
        private const byte UploadTransfer = 0x4F;
        private const byte DownloadTransfer = 0x50;
        private const byte LastPacket = 2;
        private const byte FirstAndLastPacket = 4;
        private const byte PacketSize = 128;
        private const ushort IxlClassRevision = 2;
        private const uint PortClass = 0xF4;
        private const ushort EthernetPort = 2;
        private const byte PasswordCheck = 121;
        private const byte PasswordChange = 122;
        private const byte StopResource = 25;
        private byte[] resourcePassword_ = new byte[0];
        private bool downloadMode_;
        private const byte SetAttributeSingle = 0x10;
        private const byte ApplyAttributes = 0x0D;
        private readonly Dictionary<uint, byte[]> files_ = new Dictionary<uint, byte[]>();
        private readonly Dictionary<Tuple<uint, uint, uint>, byte[]> attributes_ = new Dictionary<Tuple<uint, uint, uint>, byte[]>();

        // The IXL mode values the stand-in keeps (8 program, 3 run) and the system status codes:
        // internal mode 0 hard program, 1 remote program, 2 hard run, 3 remote run, 9 download; key switch
        // 0 program, 1 run, 2 remote; soft mode change 1 to program, 2 to run.
        private const byte ProgramMode = 8;
        private const byte RunMode = 3;

        private XmlElement entry_;
        private readonly Dictionary<uint, byte[]> uploads_ = new Dictionary<uint, byte[]>();
        private readonly Dictionary<uint, MemoryStream> downloads_ = new Dictionary<uint, MemoryStream>();

        /// <summary>This controller's element in ControllerStandIn.xml.</summary>
        private XmlElement Entry
        {
            get
            {
                if (entry_ == null)
                {
                    string path = Controllers.Where(c => c.Value == this).Select(c => c.Key).FirstOrDefault();
                    var doc = new XmlDocument();
                    doc.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandInController).Assembly.CodeBase).LocalPath), "ControllerStandIn.xml"));
                    entry_ = doc.SelectNodes("/Controllers/Controller").Cast<XmlElement>()
                        .First(e => string.Equals(e.GetAttribute("Path"), path, StringComparison.OrdinalIgnoreCase));
                }
                return entry_;
            }
        }

        private Version Revision
        {
            get { return new Version(Entry.GetAttribute("Revision")); }
        }

        /// <summary>
        /// Answers the requests for these objects; false leaves the request to the other answers.
        /// </summary>
        private bool AnswerObjects(byte service, uint classNumber, uint? instance, uint? attribute, byte[] data, out byte[] reply, out byte status)
        {
            reply = new byte[0];
            status = 0;
            lock (this)
            {
                if (classNumber == IdentityClass && instance == 1 && service == GetAttributesAll)
                {
                    reply = IdentityAttributes();
                    return true;
                }
                if (classNumber == IxlClass && instance == 0 && service == GetAttributeSingle)
                {
                    if (attribute == 1)
                        reply = BitConverter.GetBytes(IxlClassRevision);
                    else
                        status = AttributeNotSupported;
                    return true;
                }
                if ((service == SetAttributeSingle || service == GetAttributeSingle) && instance != null && attribute != null && classNumber != IxlClass)
                {
                    var key = Tuple.Create(classNumber, instance.Value, attribute.Value);
                    if (service == SetAttributeSingle)
                    {
                        attributes_[key] = data;
                        return true;
                    }
                    if (attributes_.TryGetValue(key, out reply))
                        return true;
                }
                if (classNumber == PortClass && service == GetAttributeSingle)
                {
                    status = AnswerPort(instance, attribute, out reply);
                    return true;
                }
                if (classNumber == IxlClass && service == IxlService && data.Length > 11 && data[2] == 0x06 &&
                    (data[10] == PasswordCheck || data[10] == PasswordChange || data[10] == StopResource))
                {
                    if (data[10] == StopResource)
                    {
                        Mode = ProgramMode;
                        downloadMode_ = true;
                    }
                    reply = data[10] == StopResource ? Answer(true, data) : AnswerPassword(data);
                    return true;
                }
                if (service == ApplyAttributes && instance != null && classNumber != IxlClass)
                    return true;
                if (classNumber != FileClass || instance == null)
                    return false;
                status = AnswerFile(service, instance.Value, data, out reply);
                return true;
            }
        }

        /// <summary>
        /// Vendor, device type 14 (controller), product code, revision, status, serial number, the
        /// catalog as product name, then the state (operational) and its three following bytes.
        /// </summary>
        private byte[] IdentityAttributes()
        {
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes((ushort)1));
            bytes.AddRange(BitConverter.GetBytes((ushort)14));
            bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(Entry.GetAttribute("ProductCode"))));
            bytes.Add((byte)Revision.Major);
            bytes.Add((byte)Revision.Minor);
            bytes.AddRange(BitConverter.GetBytes((ushort)0x0005));
            bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt32(Entry.GetAttribute("SerialNumber"), 16)));
            byte[] name = Encoding.ASCII.GetBytes(Catalog);
            bytes.Add((byte)name.Length);
            bytes.AddRange(name);
            bytes.AddRange(new byte[] { 3, 0, 0, 0 });
            return bytes.ToArray();
        }

        /// <summary>
        /// Class attributes: revision (minor, major), highest instance, number of ports, entry
        /// port, then (type, number) for instances 0 to the highest; instance attribute 3 is the
        /// port's link path (length in words, then the path).
        /// </summary>
        private byte AnswerPort(uint? instance, uint? attribute, out byte[] reply)
        {
            reply = new byte[0];
            if (instance == 0)
            {
                switch (attribute)
                {
                    case 1: reply = new byte[] { 1, 1 }; return 0;
                    case 2: reply = BitConverter.GetBytes(EthernetPort); return 0;
                    case 3: reply = BitConverter.GetBytes((ushort)1); return 0;
                    case 8: reply = BitConverter.GetBytes(EthernetPort); return 0;
                    case 9: reply = new ushort[] { 0, 0, 0, 0, 4, EthernetPort }.SelectMany(BitConverter.GetBytes).ToArray(); return 0;
                }
                return AttributeNotSupported;
            }
            if (instance != EthernetPort)
                return PathDestinationUnknown;
            if (attribute != 3)
                return AttributeNotSupported;
            reply = new byte[] { 2, 0, 0x20, 0xF5, 0x24, 0x01 };
            return 0;
        }

        private bool IsRemote
        {
            get { return Remote == 1; }
        }

        /// <summary>The 32-byte system status file (little-endian) as the controller stands.</summary>
        private byte[] SystemStatus()
        {
            var file = new byte[32];
            BitConverter.GetBytes((ushort)Revision.Major).CopyTo(file, 6);
            BitConverter.GetBytes((ushort)Revision.Minor).CopyTo(file, 8);
            bool running = Mode == RunMode;
            file[28] = (byte)(downloadMode_ ? 9 : running ? (IsRemote ? 3 : 2) : (IsRemote ? 1 : 0));
            file[29] = (byte)(IsRemote ? 2 : running ? 1 : 0);
            file[30] = (byte)(KeyedState == IdleProtected || KeyedState == ActiveVerified ? 1 : 0);
            return file;
        }

        /// <summary>
        /// The 24-byte processor hardware information file: the processor's catalog (10 characters),
        /// its series, the catalog of the base it sits on (8 characters), the base's series and
        /// revision; from the controller's entry (ProcessorCatalog, BaseCatalog, Series).
        /// </summary>
        private byte[] HardwareInformation()
        {
            ushort series = Convert.ToUInt16(Entry.GetAttribute("Series"));
            var file = new List<byte>();
            file.AddRange(Encoding.ASCII.GetBytes(Entry.GetAttribute("ProcessorCatalog").PadRight(10, '\0')));
            file.AddRange(BitConverter.GetBytes(series));
            file.AddRange(Encoding.ASCII.GetBytes(Entry.GetAttribute("BaseCatalog").PadRight(8, '\0')));
            file.AddRange(BitConverter.GetBytes(series));
            file.AddRange(BitConverter.GetBytes((ushort)Revision.Major));
            return file.ToArray();
        }

        /// <summary>
        /// A downloaded status file asks for a mode change in its last byte; the key switch must be
        /// in remote for it.
        /// </summary>
        private void ApplySystemStatus(byte[] file)
        {
            byte change = file.Length >= 32 ? file[31] : (byte)0;
            if (IsRemote && (change == 1 || change == 2))
            {
                Mode = change == 1 ? ProgramMode : RunMode;
                downloadMode_ = false;
            }
        }

        private byte AnswerFile(byte service, uint instance, byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            switch (service)
            {
                case InitiateUpload:
                    if (instance == SystemStatusFile)
                        uploads_[instance] = SystemStatus();
                    else if (instance == HardwareInformationFile)
                        uploads_[instance] = HardwareInformation();
                    else if (files_.ContainsKey(instance))
                        uploads_[instance] = files_[instance];
                    else
                        return PathDestinationUnknown;
                    reply = BitConverter.GetBytes((uint)uploads_[instance].Length).Concat(new[] { PacketSize }).ToArray();
                    return 0;

                case UploadTransfer:
                    byte[] file;
                    if (data.Length < 1 || !uploads_.TryGetValue(instance, out file))
                        return InvalidParameter;
                    int number = data[0], offset = number * PacketSize;
                    if (offset >= file.Length && file.Length > 0)
                        return InvalidParameter;
                    bool last = offset + PacketSize >= file.Length;
                    byte type = last ? (number == 0 ? FirstAndLastPacket : LastPacket) : (byte)(number == 0 ? 0 : 1);
                    var packet = new List<byte> { (byte)number, type };
                    packet.AddRange(file.Skip(offset).Take(PacketSize));
                    if (last)
                        packet.AddRange(BitConverter.GetBytes(Checksum(file)));
                    reply = packet.ToArray();
                    return 0;

                case InitiateDownload:
                    if (data.Length < 4)
                        return NotEnoughData;
                    downloads_[instance] = new MemoryStream();
                    reply = BitConverter.GetBytes(BitConverter.ToUInt32(data, 0)).Concat(new byte[] { 0, 0, PacketSize }).ToArray();
                    return 0;

                case DownloadTransfer:
                    MemoryStream received;
                    if (data.Length < 2 || !downloads_.TryGetValue(instance, out received))
                        return InvalidParameter;
                    bool final = data[1] == LastPacket || data[1] == FirstAndLastPacket;
                    received.Write(data, 2, data.Length - 2 - (final ? 2 : 0));
                    if (final)
                    {
                        downloads_.Remove(instance);
                        byte[] whole = received.ToArray();
                        if (BitConverter.ToUInt16(data, data.Length - 2) != Checksum(whole))
                            return InvalidParameter;
                        if (instance == SystemStatusFile)
                            ApplySystemStatus(whole);
                        else
                            files_[instance] = whole;
                    }
                    reply = new[] { data[0] };
                    return 0;
            }
            return ServiceNotSupported;
        }

        /// <summary>
        /// The password bytes lie between the command (10) and the closing 0xAA; a change sends the
        /// old bytes, then as many new ones.
        /// </summary>
        private byte[] AnswerPassword(byte[] data)
        {
            byte[] sent = data.Skip(11).Take(data.Length - 12).ToArray();
            bool accepted;
            if (data[10] == PasswordCheck)
            {
                accepted = sent.SequenceEqual(resourcePassword_);
            }
            else
            {
                int old = resourcePassword_.Length;
                accepted = sent.Length >= old && sent.Take(old).SequenceEqual(resourcePassword_);
                if (accepted)
                    resourcePassword_ = sent.Skip(old).ToArray();
            }
            return Answer(accepted, data);
        }

        /// <summary>The answer to a message-processing request: accepted (0x86) or refused (0xC6).</summary>
        private static byte[] Answer(bool accepted, byte[] data)
        {
            return new byte[] { (byte)(accepted ? 0x86 : 0xC6), 0, 0, 0, 10, data[7], data[8], 0xAA, data[10], 0xAA };
        }

        private static ushort Checksum(byte[] file)
        {
            uint sum = 0;
            foreach (byte b in file)
                sum += b;
            return (ushort)(0x10000 - (sum & 0xFFFF));
        }
    }
}
