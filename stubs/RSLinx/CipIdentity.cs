// Stand-in for the CIP identity object of a device reached through the RSLinx stand-in. Not a
// device: it answers Get_Attribute_Single (0x0E) and Get_Attributes_All (0x01) for class 1,
// instance 1 from the RSLinxDevice's fields, the objects registered on the device (CipObjects.cs),
// and every other request with its CIP error status.
using System;
using System.Collections.Generic;
using System.Text;

namespace RSLinx
{
    internal static class CipIdentity
    {
        private const byte PathSegmentError = 0x04;
        private const byte PathDestinationUnknown = 0x05;
        private const byte ServiceNotSupported = 0x08;
        private const byte AttributeNotSupported = 0x14;

        /// <summary>
        /// Answers a request whose path (word count, then class/instance/attribute segments) starts
        /// at <paramref name="pathOffset"/>. Returns the CIP general status; the reply data is set
        /// on success.
        /// </summary>
        public static byte Answer(RSLinxDevice device, byte service, byte[] request, int pathOffset, byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            if (request.Length <= pathOffset) return PathSegmentError;

            int end = Math.Min(request.Length, pathOffset + 1 + request[pathOffset] * 2);
            uint? classId = null, instance = null, attribute = null;
            for (int i = pathOffset + 1; i < end;)
            {
                byte segment = request[i];
                uint value;
                if ((segment & 0x03) == 0 && i + 1 < end) { value = request[i + 1]; i += 2; }
                else if ((segment & 0x03) == 1 && i + 3 < end) { value = (uint)(request[i + 2] | request[i + 3] << 8); i += 4; }
                else return PathSegmentError;

                switch (segment & 0xFC)
                {
                    case 0x20: classId = value; break;
                    case 0x24: instance = value; break;
                    case 0x30: attribute = value; break;
                    default: return PathSegmentError;
                }
            }

            byte status;
            if (classId.HasValue && instance.HasValue && device.TryAnswer(service, classId.Value, instance.Value, attribute, data, out status, out reply)) return status;
            if (classId != 1 || instance != 1) return PathDestinationUnknown;

            if (service == 0x01 && attribute == null)
            {
                var all = new List<byte>();
                for (uint id = 1; id <= 7; id++) all.AddRange(Attribute(device, id));
                reply = all.ToArray();
                return 0;
            }

            if (service != 0x0E) return ServiceNotSupported;
            byte[] value1 = attribute.HasValue ? Attribute(device, attribute.Value) : null;
            if (value1 == null) return AttributeNotSupported;
            reply = value1;
            return 0;
        }

        private static byte[] Attribute(RSLinxDevice device, uint id)
        {
            switch (id)
            {
                case 1: return BitConverter.GetBytes(device.VendorId);
                case 2: return BitConverter.GetBytes(device.DeviceType);
                case 3: return BitConverter.GetBytes(device.ProductCode);
                case 4: return new[] { device.MajorRevision, device.MinorRevision };
                case 5: return new byte[2];
                case 6: return BitConverter.GetBytes(device.SerialNumber);
                case 7:
                    byte[] name = Encoding.ASCII.GetBytes(device.Name ?? string.Empty);
                    var text = new List<byte> { (byte)Math.Min(name.Length, 255) };
                    text.AddRange(name);
                    return text.GetRange(0, Math.Min(text.Count, 256)).ToArray();
                default: return null;
            }
        }
    }
}
