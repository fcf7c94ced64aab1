// The controller stand-in's runtime dialog (the IXL messages of the controller's resources, as the
// OPC DA server sends them through the pipe server): the frames carry a command code, a length,
// a notification id and an integrity byte (0xAA), multi-byte fields most significant first.
// Variable reads (0x01) and writes (0x02) work on the controller's variable memory, kept by VA
// (bit 31, the lock flag, left out) for as long as the process runs and zero until written; the
// message-processing requests (0x06) answer the resource capabilities, RDCC, buffer sizes, state
// and information of the resources listed under the controller in ControllerStandIn.xml (number,
// name, CRC of the code the resource runs). The resources run while the controller is in a run
// mode. Other message-processing requests are refused as before (CIP status: service not
// supported).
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
        private const byte IxlMessageProc = 0x06;
        private const byte ReadAnswer = 0x81;
        private const byte WriteAnswer = 0x82;
        private const byte MessageProcAnswer = 0x86;
        private const byte MessageProcError = 0xC6;
        private const byte Integrity = 0xAA;

        private const byte GetState = 0x1E;
        private const byte GetInfo = 0x70;
        private const byte GetRdcc = 0x77;
        private const byte GetCapabilities = 0x78;
        private const byte GetBufferSize = 0x7B;

        private const uint Rdcc = 8;
        private const uint BufferSize = 1024;
        private const byte StateStarted = 5;
        private const byte StateLoaded = 4;
        private const byte ResultBadResourceNumber = 0x08;
        private const uint LockFlag = 0x80000000;

        private readonly Dictionary<uint, byte[]> memory_ = new Dictionary<uint, byte[]>();
        private Dictionary<ushort, RuntimeResource> resources_;

        /// <summary>A resource the controller runs.</summary>
        public class RuntimeResource
        {
            public string Name { get; set; }

            public uint Crc { get; set; }
        }

        /// <summary>The resources listed under this controller in ControllerStandIn.xml, by number.</summary>
        public Dictionary<ushort, RuntimeResource> Resources
        {
            get
            {
                lock (memory_)
                {
                    if (resources_ == null)
                        resources_ = LoadResources();
                    return resources_;
                }
            }
        }

        /// <summary>The bytes held at a VA (most significant first); null where nothing was written.</summary>
        public byte[] ReadMemory(uint va)
        {
            lock (memory_)
            {
                byte[] value;
                return memory_.TryGetValue(va & ~LockFlag, out value) ? (byte[])value.Clone() : null;
            }
        }

        private bool IsRunning
        {
            get { return Mode == 3 || Mode == 4 || Mode == 5 || Mode == 7 || Mode == 9; }
        }

        private Dictionary<ushort, RuntimeResource> LoadResources()
        {
            var result = new Dictionary<ushort, RuntimeResource>();
            string path = Controllers.Where(c => c.Value == this).Select(c => c.Key).FirstOrDefault();
            if (path == null)
                return result;
            var doc = new XmlDocument();
            doc.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandInController).Assembly.CodeBase).LocalPath), "ControllerStandIn.xml"));
            foreach (XmlElement controller in doc.SelectNodes("/Controllers/Controller"))
            {
                if (!string.Equals(controller.GetAttribute("Path"), path, StringComparison.OrdinalIgnoreCase))
                    continue;
                foreach (XmlElement resource in controller.SelectNodes("Resource"))
                {
                    result[Convert.ToUInt16(resource.GetAttribute("Number"))] = new RuntimeResource
                    {
                        Name = resource.GetAttribute("Name"),
                        Crc = Convert.ToUInt32(resource.GetAttribute("Crc"), 16),
                    };
                }
            }
            return result;
        }

        private byte AnswerRuntime(byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            if (data.Length < 11)
                return ServiceNotSupported;
            ushort resource = (ushort)(data[0] << 8 | data[1]);
            ushort notification = (ushort)(data[7] << 8 | data[8]);
            try
            {
                switch (data[2])
                {
                    case IxlRead:
                        reply = AnswerRead(data, notification);
                        return 0;
                    case IxlWrite:
                        reply = AnswerWrite(data, notification);
                        return 0;
                    case IxlMessageProc:
                        return AnswerMessageProc(resource, notification, data, out reply);
                }
            }
            catch (EndOfStreamException)
            {
                reply = new byte[0];
                return NotEnoughData;
            }
            return ServiceNotSupported;
        }

        private byte[] AnswerRead(byte[] data, ushort notification)
        {
            var request = new BigEndianReader(data, 10);
            ushort count = request.UInt16();
            var body = new List<byte>();
            Put(body, count, 2);
            for (int i = 0; i < count; i++)
            {
                uint va = request.UInt32();
                byte type = request.Byte();
                request.UInt32();
                uint arraySize = request.Remaining >= 4 ? request.UInt32() : 1;
                Put(body, va, 4);
                body.Add(type);
                Put(body, arraySize, 4);
                body.AddRange(Encode(type, ReadMemory(va)));
            }
            return Frame(ReadAnswer, notification, body);
        }

        private byte[] AnswerWrite(byte[] data, ushort notification)
        {
            var request = new BigEndianReader(data, 10);
            ushort count = request.UInt16();
            for (int i = 0; i < count; i++)
            {
                uint va = request.UInt32();
                byte type = request.Byte();
                request.UInt32();
                byte[] value;
                if (type == StringType)
                {
                    request.Byte();
                    value = request.Bytes(request.Byte());
                    request.Byte();
                }
                else
                {
                    value = request.Bytes(ValueSize(type));
                }
                lock (memory_)
                    memory_[va & ~LockFlag] = value;
            }
            return Frame(WriteAnswer, notification, GenericBody(0));
        }

        private byte AnswerMessageProc(ushort resource, ushort notification, byte[] data, out byte[] reply)
        {
            byte code = data[10];
            var body = new List<byte>();
            RuntimeResource runtime;
            switch (code)
            {
                case GetCapabilities:
                    body.Add(1);
                    body.Add(0);
                    Put(body, 0, 4);
                    Put(body, 0, 12);
                    break;
                case GetRdcc:
                    Put(body, Rdcc, 4);
                    break;
                case GetBufferSize:
                    Put(body, BufferSize, 4);
                    Put(body, BufferSize, 4);
                    break;
                case GetState:
                    body.Add(Resources.ContainsKey(resource) && IsRunning ? StateStarted : StateLoaded);
                    break;
                case GetInfo:
                    ushort number = data.Length > 13 ? (ushort)(data[12] << 8 | data[13]) : resource;
                    if (!Resources.TryGetValue(number, out runtime))
                    {
                        reply = Frame(MessageProcError, notification, GenericBody(ResultBadResourceNumber));
                        return 0;
                    }
                    Put(body, number, 2);
                    Put(body, 0, 4);
                    Put(body, Rdcc, 4);
                    Put(body, runtime.Crc, 4);
                    Put(body, runtime.Crc, 4);
                    Put(body, 0, 4);
                    Put(body, 0, 4);
                    Put(body, 0, 4);
                    Put(body, 0, 4);
                    body.Add(0);
                    body.Add(1);
                    body.Add((byte)(IsRunning ? 3 : 2));
                    byte[] name = Encoding.ASCII.GetBytes(runtime.Name);
                    body.Add((byte)name.Length);
                    body.AddRange(name);
                    body.Add(0);
                    break;
                default:
                    reply = new byte[0];
                    return ServiceNotSupported;
            }
            body.InsertRange(0, new byte[] { code, 0 });
            reply = Frame(MessageProcAnswer, notification, body);
            return 0;
        }

        private const byte StringType = 6;

        /// <summary>Size of a value of the type on the wire (strings excepted); 4 for a type it does not know.</summary>
        private static int ValueSize(byte type)
        {
            switch (type)
            {
                case 1: case 2: case 8:
                    return 1;
                case 9: case 10:
                    return 2;
                case 12: case 13: case 15: case 16:
                    return 8;
                default:
                    return 4;
            }
        }

        private static IEnumerable<byte> Encode(byte type, byte[] value)
        {
            value = value ?? new byte[0];
            if (type == StringType)
                return new[] { (byte)255, (byte)value.Length }.Concat(value).Concat(new byte[] { 0 });
            int size = ValueSize(type);
            var result = new byte[size];
            Array.Copy(value, 0, result, 0, Math.Min(size, value.Length));
            return result;
        }

        private static List<byte> GenericBody(byte result)
        {
            var body = new List<byte>();
            Put(body, 0, 4);
            body.Add(result);
            return body;
        }

        /// <summary>Command, length (the whole frame), notification id, 0xAA, the body and a closing 0xAA.</summary>
        private static byte[] Frame(byte command, ushort notification, List<byte> body)
        {
            var frame = new List<byte> { command };
            Put(frame, (uint)(body.Count + 9), 4);
            Put(frame, notification, 2);
            frame.Add(Integrity);
            frame.AddRange(body);
            frame.Add(Integrity);
            return frame.ToArray();
        }

        private static void Put(List<byte> bytes, uint value, int size)
        {
            for (int shift = (size - 1) * 8; shift >= 0; shift -= 8)
                bytes.Add(shift >= 32 ? (byte)0 : (byte)(value >> shift));
        }

        private class BigEndianReader
        {
            private readonly byte[] data_;
            private int index_;

            public BigEndianReader(byte[] data, int index)
            {
                data_ = data;
                index_ = index;
            }

            public int Remaining
            {
                get { return data_.Length - index_; }
            }

            public byte[] Bytes(int count)
            {
                if (count > Remaining)
                    throw new EndOfStreamException();
                byte[] result = new byte[count];
                Array.Copy(data_, index_, result, 0, count);
                index_ += count;
                return result;
            }

            public byte Byte()
            {
                return Bytes(1)[0];
            }

            public ushort UInt16()
            {
                byte[] b = Bytes(2);
                return (ushort)(b[0] << 8 | b[1]);
            }

            public uint UInt32()
            {
                byte[] b = Bytes(4);
                return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
            }
        }
    }
}
