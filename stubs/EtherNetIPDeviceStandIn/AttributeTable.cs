// Stand-in for a device on EtherNet/IP (no device is rebuilt): the attribute table that the
// stand-in answers from. Values are kept as the bytes that go on the wire (little-endian).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace EtherNetIPDeviceStandIn
{
    public class DeviceAttribute
    {
        public ushort ClassID;
        public uint InstanceID;
        public ushort AttributeID;
        public byte[] Value;
        public bool Settable;
    }

    public class AttributeTable
    {
        private readonly List<DeviceAttribute> attributes = new List<DeviceAttribute>();

        public IEnumerable<DeviceAttribute> Attributes { get { return attributes; } }

        public static AttributeTable Load(string path)
        {
            AttributeTable table = new AttributeTable();
            foreach (XElement e in XDocument.Load(path).Root.Elements("Attribute"))
            {
                table.attributes.Add(new DeviceAttribute
                {
                    ClassID = (ushort)Number((string)e.Attribute("class")),
                    InstanceID = (uint)Number((string)e.Attribute("instance")),
                    AttributeID = (ushort)Number((string)e.Attribute("id")),
                    Value = Encode((string)e.Attribute("type"), (string)e.Attribute("value")),
                    Settable = (bool?)e.Attribute("settable") ?? false
                });
            }
            return table;
        }

        public DeviceAttribute Find(ushort classID, uint instanceID, ushort attributeID)
        {
            return attributes.FirstOrDefault(a => a.ClassID == classID && a.InstanceID == instanceID && a.AttributeID == attributeID);
        }

        public List<DeviceAttribute> Instance(ushort classID, uint instanceID)
        {
            return attributes.Where(a => a.ClassID == classID && a.InstanceID == instanceID).OrderBy(a => a.AttributeID).ToList();
        }

        public bool HasClass(ushort classID)
        {
            return attributes.Any(a => a.ClassID == classID);
        }

        private static ulong Number(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : ulong.Parse(text, CultureInfo.InvariantCulture);
        }

        private static byte[] Encode(string type, string value)
        {
            switch (type)
            {
                case "USINT": return new[] { (byte)Number(value) };
                case "UINT":
                case "WORD": return BitConverter.GetBytes((ushort)Number(value));
                case "UDINT": return BitConverter.GetBytes((uint)Number(value));
                case "SHORT_STRING":
                    return new[] { (byte)value.Length }.Concat(Encoding.ASCII.GetBytes(value)).ToArray();
                case "STRING":
                    byte[] s = BitConverter.GetBytes((ushort)value.Length).Concat(Encoding.ASCII.GetBytes(value)).ToArray();
                    return s.Length % 2 == 0 ? s : s.Concat(new byte[1]).ToArray();
                case "BYTES":
                    return value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray();
                default: throw new FormatException("Unknown attribute type " + type);
            }
        }
    }
}
