// Stands in for a live connection to a DPI drive (a device, not rebuilt): a CommConnection that
// carries DPI and PCCC messages, answered from the drive state it holds (DpiDriveState). It answers
// the messages that the DPI drive model sends: the PCCC processor type (CMD 0x06), typed reads of
// N42:7 (connected port) and N42:8 (port mask), DPI messages wrapped in PCCC (0x95), the DPI device
// object (class 0x01: identity, language, user and status text), the port masks (class 0x02), the
// parameter object (class 0x03: count, password, storage command, descriptors, full records, values;
// DpiSet of a value within its limits) and the diagnostic items (class 0x21, the drive's status).
// Any other object is answered "attribute not supported" (the DPI error that the model takes as "the
// drive has none"), and listed in Unanswered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace DpiDriveStandIn
{
    public class DpiDriveConnection : CommConnection
    {
        private readonly DpiDriveState drive;
        private string path = "";

        public DpiDriveConnection(DpiDriveState drive)
        {
            this.drive = drive;
            MaximumOutstandingMessages = 1;
            PrimaryConnectionType = typeof(DpiMessage).GUID;
        }

        public DpiDriveState Drive { get { return drive; } }

        /// <summary>Every message received, as text (DPI: service, path, class.instance.attribute).</summary>
        public List<string> Received { get; } = new List<string>();

        /// <summary>The messages answered with "not supported".</summary>
        public List<string> Unanswered { get; } = new List<string>();

        public override IEnumerable<Guid> SupportedConnectionTypes
        {
            get { return new[] { typeof(DpiMessage).GUID }; }
        }

        public override string ConnectionPath { get { return path; } }
        public override string ConnectionPathDisplay { get { return path; } }
        public override string Name { get { return "DPI drive stand-in"; } }
        public override uint MaximumOutstandingMessages { get; set; }

        public override Result Open(string path)
        {
            this.path = path ?? "";
            OnCommStatusChange(StatusConnection.Connected);
            return Result.GetSuccessResult();
        }

        public override Task<StatusConnection> TestConnection()
        {
            return Task.FromResult(Status);
        }

        public override void Cancel(IEnumerable<OnlineMessage> messages) { }
        public override void CancelAllMessages() { }

        public override void SendMessage(OnlineMessage message, object userToken, Action<OnlineResponseMessage> callback)
        {
            var response = new OnlineResponseMessage { OriginalMessage = message, UserToken = userToken, SendTimeStamp = DateTime.UtcNow };
            try
            {
                lock (drive)
                {
                    response.Data = Answer(message);
                }
                response.Result = Result.GetSuccessResult();
                if (message is DpiMessage) response.InterpretDpiHeader();
            }
            catch (Exception e)
            {
                response.Result = new Result(e.Message);
            }
            response.ReceiveTimeStamp = DateTime.UtcNow;
            ThreadPool.QueueUserWorkItem(_ => { OnMessageReceived(); callback(response); });
        }

        private byte[] Answer(OnlineMessage message)
        {
            if (message is DpiMessage dpi)
                return AnswerDpi(dpi);
            if (message is PcccMessage pccc)
            {
                var data = pccc.Data;
                if (pccc.CMD == 0x0F && data.Length > 1 && data[0] == 0x95 && data[1] == data.Length - 2)
                    return AnswerDpi(Unwrap(data));
                Received.Add(string.Format("PCCC CMD 0x{0:X2} {1}", pccc.CMD, data.ToByteString()));
                if (pccc.CMD == 0x06 && data.Length == 1 && data[0] == 0x03)
                    return new byte[] { 0x00, 0xEE, 0x00, drive.ProcessorType };
                if (pccc.CMD == 0x0F && data.Length > 7 && data[0] == 0x68)
                    return TypedRead(pccc, data);
                Unanswered.Add(Received.Last());
                throw new InvalidOperationException("The drive does not answer PCCC command 0x" + pccc.CMD.ToString("X2"));
            }
            throw new InvalidOperationException("The drive does not answer " + message.GetType().Name);
        }

        // A DPI message carried in PCCC: {0x95, length, path (segments up to the one with bit 7 set),
        // service, class, instance, attribute (UInt16 each), service data}.
        private static DpiMessage Unwrap(byte[] data)
        {
            int index = 2;
            while (index < data.Length && (data[index] & 0x80) == 0) index += 1 + (data[index] & 0x1F);
            index += 1 + (data[index] & 0x1F);
            var m = new DpiMessage
            {
                Path = data.Take(index).Skip(2).ToArray(),
                ServiceType = (DpiService)data[index],
                ClassNumber = (byte)BitConverter.ToUInt16(data, index + 1),
                InstanceNumber = BitConverter.ToUInt16(data, index + 3),
                AttributeNumber = (byte)BitConverter.ToUInt16(data, index + 5),
            };
            if (data.Length > index + 7) m.ServiceData = data.Skip(index + 7).ToArray();
            return m;
        }

        // Typed read of an N file: {0x68, 0, 0, n, 0, 0, 0x24, "Nf:e", 0, n, 0}. The reply holds 4 header
        // bytes (command | 0x40, status 0, two zero bytes: chosen), then one UInt16 an element.
        private byte[] TypedRead(PcccMessage pccc, byte[] data)
        {
            int end = Array.IndexOf(data, (byte)0, 7);
            string address = Encoding.ASCII.GetString(data, 7, end - 7);
            int count = data[3];
            var reply = new List<byte> { (byte)(pccc.CMD | 0x40), 0x00, 0x00, 0x00 };
            for (int i = 0; i < count; i++)
            {
                ushort value;
                switch (address)
                {
                    case "N42:7": value = drive.ConnectedPort; break;
                    case "N42:8": value = drive.PortMask; break;
                    default:
                        Unanswered.Add(Received.Last());
                        throw new InvalidOperationException("The drive has no file element " + address);
                }
                reply.AddRange(BitConverter.GetBytes(value));
            }
            return reply.ToArray();
        }

        // A DPI reply: a 3-byte header {0x00, status, 0x00} (status 0: success, data follows; else the
        // DPI error code in byte 3). The header's bytes 0 and 2 are chosen.
        private static byte[] Ok(IEnumerable<byte> data)
        {
            return new byte[] { 0x00, 0x00, 0x00 }.Concat(data).ToArray();
        }

        private static byte[] Error(DpiError error)
        {
            return new byte[] { 0x00, 0x01, 0x00, (byte)error };
        }

        private byte[] AnswerDpi(DpiMessage m)
        {
            string text = string.Format("DPI {0} @ {1} {2}.{3}.{4}{5}", m.ServiceType, m.Path.ToByteString(), m.ClassNumber, m.InstanceNumber,
                m.AttributeNumber, m.ServiceData == null ? "" : " data " + m.ServiceData.ToByteString());
            Received.Add(text);
            byte[] reply = AnswerDpiObject(m);
            if (reply[1] != 0 && reply[3] == (byte)DpiError.AttributeNotSupported)
                Unanswered.Add(text);
            return reply;
        }

        private byte[] AnswerDpiObject(DpiMessage m)
        {
            // Path {0x81, port}: a real port; the stand-in drive has no virtual (0xA1) devices.
            if (m.Path == null || m.Path.Length != 2 || m.Path[0] != 0x81)
                return Error(DpiError.RouterMessageError);
            DpiDrivePort port;
            if (!drive.Ports.TryGetValue(m.Path[1], out port))
                return Error(DpiError.RouterMessageError);
            switch (m.ClassNumber)
            {
                case 0x01: return DeviceObject(port, m);
                case 0x02: return PortObject(m);
                case 0x03:
                    if (m.InstanceNumber == 0 && m.AttributeNumber == 0x02) return Password(port, m);
                    return ParameterObject(port.Parameters, m);
                case 0x21: return DiagnosticObject(port.Diagnostics, m);
                default: return Error(DpiError.AttributeNotSupported); // what the model reads as "the drive has none"
            }
        }

        // The DPI device object, instance 0: the port's identity, language and user text (16 characters);
        // the last two can be set.
        private static byte[] DeviceObject(DpiDrivePort port, DpiMessage m)
        {
            if (m.InstanceNumber != 0) return Error(DpiError.InstanceNotSupported);
            if (m.ServiceType == DpiService.DpiSet && m.AttributeNumber == 0x02)
            {
                if (m.ServiceData == null || m.ServiceData.Length != 1) return Error(DpiError.NotEnoughData);
                if (!port.Languages.Contains(m.ServiceData[0])) return Error(DpiError.DataValueOutOfRange);
                port.Language = m.ServiceData[0];
                return Ok(new byte[0]);
            }
            if (m.ServiceType == DpiService.DpiSet && m.AttributeNumber == 0x05)
            {
                if (m.ServiceData == null || m.ServiceData.Length != 16) return Error(DpiError.NotEnoughData);
                port.UserText = Encoding.GetEncoding(1252).GetString(m.ServiceData).TrimEnd(' ', '\0');
                return Ok(new byte[0]);
            }
            if (m.ServiceType != DpiService.DpiGet) return Error(DpiError.ServiceNotValid);
            switch (m.AttributeNumber)
            {
                case 0x00: return Ok(new[] { port.Family });
                case 0x02: return Ok(new[] { port.Language });
                case 0x05: return Ok(Text(port.UserText, 16));
                case 0x07: return Ok(new[] { port.Config });
                case 0x09: return Ok(BitConverter.GetBytes(port.Brand));
                case 0x0D: return Ok(BitConverter.GetBytes(port.SupportBits));
                // 0x0F is read both as the status text (12 characters) and as the supported languages;
                // the stand-in answers the status text.
                case 0x0F: return Ok(Text(port.StatusText, 12));
                case 0x11: return Ok(new[] { (byte)port.Version.Major, (byte)port.Version.Minor });
                case 0x20: return Ok(BitConverter.GetBytes((ushort)0)); // no active virtual ports
                case 0x22: return Ok(KeyInfo(port));
                default: return Error(DpiError.AttributeNotSupported);
            }
        }

        // The DPI port object, instance 0: the write, logic and port masks of the active ports (UInt16
        // mask and a reserved byte; in these masks port 0 is bit 15). Every port of the stand-in drive
        // is active and may write (chosen).
        private byte[] PortObject(DpiMessage m)
        {
            if (m.ServiceType != DpiService.DpiGet) return Error(DpiError.ServiceNotValid);
            if (m.InstanceNumber != 0) return Error(DpiError.InstanceNotSupported);
            switch (m.AttributeNumber)
            {
                case 0x0F:
                case 0x10:
                case 0x11:
                    ushort mask = (ushort)((drive.PortMask & 0xFFFE) | ((drive.PortMask & 1) << 15));
                    return Ok(BitConverter.GetBytes(mask).Concat(new byte[] { 0 }));
                default: return Error(DpiError.AttributeNotSupported);
            }
        }

        // Key information, 35 bytes: serial/customization code at 8, custom version at 10 (UInt16 each,
        // 0: not customized), brand at 12, family at 14, config at 15, version major/minor at 17/18;
        // the other bytes are 0.
        private static byte[] KeyInfo(DpiDrivePort port)
        {
            var key = new byte[35];
            BitConverter.GetBytes(port.Brand).CopyTo(key, 12);
            key[14] = port.Family;
            key[15] = port.Config;
            key[17] = (byte)port.Version.Major;
            key[18] = (byte)port.Version.Minor;
            return key;
        }

        // The parameter object: instance 0 holds the count, instance n parameter n.
        private static byte[] ParameterObject(SortedDictionary<ushort, DpiDriveParameter> parameters, DpiMessage m)
        {
            if (m.InstanceNumber == 0)
            {
                if (m.ServiceType == DpiService.DpiGet && m.AttributeNumber == 0x00)
                    return Ok(BitConverter.GetBytes((ushort)(parameters.Count == 0 ? 0 : parameters.Keys.Max())));
                if (m.AttributeNumber == 0x03)
                    return NvsCommand(parameters, m);
                return Error(DpiError.AttributeNotSupported);
            }
            DpiDriveParameter p;
            if (!parameters.TryGetValue(m.InstanceNumber, out p))
                return Error(DpiError.InstanceNotSupported);
            if (m.ServiceType == DpiService.DpiSet)
            {
                if (m.AttributeNumber != 0x09) return Error(DpiError.ServiceNotValid);
                return SetValue(p, m);
            }
            if (m.ServiceType != DpiService.DpiGet) return Error(DpiError.ServiceNotValid);
            switch (m.AttributeNumber)
            {
                case 0x07: return Ok(OnlineFull(p, parameters));
                case 0x08: return Ok(BitConverter.GetBytes(p.Descriptor));
                case 0x09: return Ok(Bytes(p.Value, p.Size));
                default: return Error(DpiError.AttributeNotSupported);
            }
        }

        // The parameters' write-protect password (instance 0, attribute 2, UInt16).
        private static byte[] Password(DpiDrivePort port, DpiMessage m)
        {
            if (m.ServiceType == DpiService.DpiGet) return Ok(BitConverter.GetBytes(port.Password));
            if (m.ServiceType != DpiService.DpiSet) return Error(DpiError.ServiceNotValid);
            if (m.ServiceData == null || m.ServiceData.Length != 2) return Error(DpiError.NotEnoughData);
            port.Password = BitConverter.ToUInt16(m.ServiceData, 0);
            return Ok(new byte[0]);
        }

        // The non-volatile storage command (instance 0, attribute 3, one byte): 1 store and 2 recall
        // (the stand-in keeps one set of values), 3 to 5 load the defaults into every parameter.
        private static byte[] NvsCommand(SortedDictionary<ushort, DpiDriveParameter> parameters, DpiMessage m)
        {
            if (m.ServiceType == DpiService.DpiGet) return Ok(new byte[] { 0 });
            if (m.ServiceType != DpiService.DpiSet) return Error(DpiError.ServiceNotValid);
            if (m.ServiceData == null || m.ServiceData.Length != 1) return Error(DpiError.NotEnoughData);
            byte command = m.ServiceData[0];
            if (command < 1 || command > 5) return Error(DpiError.DataValueOutOfRange);
            if (command >= 3)
                foreach (var p in parameters.Values) p.Value = p.Default;
            return Ok(new byte[0]);
        }

        // The diagnostic object: instance n, attribute 1 the value of diagnostic item n.
        private static byte[] DiagnosticObject(SortedDictionary<ushort, DpiDriveParameter> items, DpiMessage m)
        {
            DpiDriveParameter p;
            if (!items.TryGetValue(m.InstanceNumber, out p))
                return Error(DpiError.InstanceNotSupported);
            if (m.ServiceType == DpiService.DpiGet && m.AttributeNumber == 0x00) return Ok(OnlineFull(p, items));
            if (m.AttributeNumber != 0x01) return Error(DpiError.AttributeNotSupported);
            if (m.ServiceType == DpiService.DpiGet) return Ok(Bytes(p.Value, p.Size));
            if (m.ServiceType == DpiService.DpiSet) return SetValue(p, m);
            return Error(DpiError.ServiceNotValid);
        }

        // The "online full" record (single-byte text), 56 bytes: descriptor, value, minimum, maximum,
        // default (UInt32 each), next and previous item number (UInt16), units (4 characters),
        // multiplier, divisor, base (UInt16), offset (Int16), link (UInt16, 0: none), 2 zero bytes,
        // name (16 characters).
        private static byte[] OnlineFull(DpiDriveParameter p, SortedDictionary<ushort, DpiDriveParameter> items)
        {
            var record = new List<byte>();
            record.AddRange(BitConverter.GetBytes(p.Descriptor));
            foreach (var v in new[] { p.Value, p.Minimum, p.Maximum, p.Default }) record.AddRange(BitConverter.GetBytes((uint)v));
            record.AddRange(BitConverter.GetBytes(items.Keys.Where(k => k > p.Number).DefaultIfEmpty().Min()));
            record.AddRange(BitConverter.GetBytes(items.Keys.Where(k => k < p.Number).DefaultIfEmpty().Max()));
            record.AddRange(Text(p.Units, 4));
            record.AddRange(BitConverter.GetBytes(p.Multiplier));
            record.AddRange(BitConverter.GetBytes(p.Divisor));
            record.AddRange(BitConverter.GetBytes(p.Base));
            record.AddRange(BitConverter.GetBytes(p.Offset));
            record.AddRange(new byte[4]);
            record.AddRange(Text(p.Name, 16));
            return record.ToArray();
        }

        private static byte[] Text(string text, int length)
        {
            var bytes = new byte[length];
            Encoding.GetEncoding(1252).GetBytes((text ?? "").PadRight(length).Substring(0, length)).CopyTo(bytes, 0);
            return bytes;
        }

        // A value written: exactly its size, within its limits.
        private static byte[] SetValue(DpiDriveParameter p, DpiMessage m)
        {
            {
                var data = m.ServiceData ?? new byte[0];
                if (data.Length < p.Size) return Error(DpiError.NotEnoughData);
                if (data.Length > p.Size) return Error(DpiError.TooMuchData);
                long value = ToRaw(data, p);
                if (value < Signed(p.Minimum, p) || value > Signed(p.Maximum, p)) return Error(DpiError.DataValueOutOfRange);
                p.Value = value;
                return Ok(new byte[0]);
            }
        }

        private static byte[] Bytes(long value, byte size)
        {
            return BitConverter.GetBytes(value).Take(size).ToArray();
        }

        private static long ToRaw(byte[] data, DpiDriveParameter p)
        {
            var eight = new byte[8];
            Array.Copy(data, eight, p.Size);
            return Signed(BitConverter.ToInt64(eight, 0), p);
        }

        // Descriptor bit 3 (0x08): signed value (sign-extended from its size).
        private static long Signed(long raw, DpiDriveParameter p)
        {
            if ((p.Descriptor & 0x08) == 0 || p.Size >= 8) return raw;
            int shift = 64 - 8 * p.Size;
            return (raw << shift) >> shift;
        }
    }
}
