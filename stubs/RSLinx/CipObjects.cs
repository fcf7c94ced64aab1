// Stand-in for the CIP objects of a device reached through the RSLinx stand-in besides its
// identity: attribute values and files that a caller registers on the RSLinxDevice. Not a device:
// Get_Attributes_All (0x01) answers the registered attributes of an object in id order,
// Get_Attribute_Single (0x0E) one of them, and a file of the file object (class 0x37) is read with
// Initiate_Upload (0x4B) and Upload_Transfer (0x4F): packets of the requested size, each with its
// transfer number and packet type, the last one followed by the 16-bit two's-complement checksum
// of the whole file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSLinx
{
    public sealed partial class RSLinxDevice
    {
        private const uint FileClass = 0x37;
        private const byte GetAttributesAll = 0x01;
        private const byte GetAttributeSingle = 0x0E;
        private const byte InitiateUpload = 0x4B;
        private const byte UploadTransfer = 0x4F;
        private const byte ServiceNotSupported = 0x08;
        private const byte AttributeNotSupported = 0x14;
        private const byte InvalidParameter = 0x20;

        private readonly Dictionary<Tuple<uint, uint>, SortedDictionary<uint, byte[]>> m_objects = new Dictionary<Tuple<uint, uint>, SortedDictionary<uint, byte[]>>();
        private readonly Dictionary<uint, byte[]> m_files = new Dictionary<uint, byte[]>();
        private readonly Dictionary<uint, int> m_packetSizes = new Dictionary<uint, int>();

        /// <summary>Registers (or replaces) the value of an attribute of an object instance.</summary>
        public void SetAttribute(uint classId, uint instance, uint attributeId, byte[] value)
        {
            lock (RSLinxServer.SyncRoot)
            {
                var key = Tuple.Create(classId, instance);
                SortedDictionary<uint, byte[]> attributes;
                if (!m_objects.TryGetValue(key, out attributes)) m_objects[key] = attributes = new SortedDictionary<uint, byte[]>();
                attributes[attributeId] = (byte[])value.Clone();
            }
        }

        /// <summary>Registers (or replaces) the content of a file instance of the file object.</summary>
        public void SetFile(uint instance, byte[] content)
        {
            lock (RSLinxServer.SyncRoot) m_files[instance] = (byte[])content.Clone();
        }

        /// <summary>Answers a request to a registered object or file; false when none is registered there.</summary>
        internal bool TryAnswer(byte service, uint classId, uint instance, uint? attribute, byte[] data, out byte status, out byte[] reply)
        {
            reply = new byte[0];
            lock (RSLinxServer.SyncRoot)
            {
                byte[] file;
                if (classId == FileClass && m_files.TryGetValue(instance, out file))
                {
                    status = AnswerFile(service, instance, file, data, out reply);
                    return true;
                }

                SortedDictionary<uint, byte[]> attributes;
                if (!m_objects.TryGetValue(Tuple.Create(classId, instance), out attributes))
                {
                    status = 0;
                    return false;
                }

                if (service == GetAttributesAll && attribute == null && classId != 1)
                {
                    reply = attributes.Values.SelectMany(v => v).ToArray();
                    status = 0;
                    return true;
                }

                byte[] value;
                if (service == GetAttributeSingle && attribute.HasValue && attributes.TryGetValue(attribute.Value, out value))
                {
                    reply = value;
                    status = 0;
                    return true;
                }

                // The identity's own attributes answer what is not registered.
                status = classId == 1 ? (byte)0 : (service == GetAttributeSingle ? AttributeNotSupported : ServiceNotSupported);
                return classId != 1;
            }
        }

        private byte AnswerFile(byte service, uint instance, byte[] file, byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            if (data.Length < 1) return InvalidParameter;
            if (service == InitiateUpload)
            {
                int packetSize = Math.Max(1, (int)data[0]);
                m_packetSizes[instance] = packetSize;
                reply = BitConverter.GetBytes((uint)file.Length).Concat(new[] { (byte)packetSize }).ToArray();
                return 0;
            }

            int size;
            if (service != UploadTransfer) return ServiceNotSupported;
            if (!m_packetSizes.TryGetValue(instance, out size)) return InvalidParameter;

            int number = data[0];
            int offset = number * size;
            if (offset > file.Length) return InvalidParameter;
            bool last = offset + size >= file.Length;
            byte type = last ? (number == 0 ? (byte)4 : (byte)2) : (number == 0 ? (byte)0 : (byte)1);
            var packet = new List<byte> { (byte)number, type };
            packet.AddRange(file.Skip(offset).Take(size));
            if (last)
            {
                uint sum = 0;
                foreach (byte b in file) sum += b;
                packet.AddRange(BitConverter.GetBytes((ushort)(0x10000 - (sum & 0xFFFF))));
            }
            reply = packet.ToArray();
            return 0;
        }
    }
}
