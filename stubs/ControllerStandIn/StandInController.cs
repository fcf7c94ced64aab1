// Stand-in for a Micro800 controller behind the driver: it keeps a run mode, a key switch and a
// catalog number, and answers the CIP requests that the pipe server relays (identity status, the
// catalog attribute and the IXL dialog, mode read and mode write packets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace ControllerStandIn
{
    public class StandInController : IStandInDevice
    {
        public const byte PathSegmentError = 0x04;
        public const byte PathDestinationUnknown = 0x05;
        public const byte ServiceNotSupported = 0x08;
        public const byte AttributeNotSupported = 0x14;

        private const byte GetAttributeSingle = 0x0E;
        private const byte IxlService = 0x4B;
        private const uint IdentityClass = 0x01;
        private const uint IxlClass = 0x350;

        // IXL packet: message type at 2, item segment at 15, written value at 21; replies carry the
        // echoed type with its top bit set at 0 and the value read at 19.
        private const byte IxlRead = 0x01;
        private const byte IxlWrite = 0x02;
        private const byte IxlStartDialog = 0x07;
        private const byte IxlStopDialog = 0x08;
        private const byte ModeSegment = 0x24;
        private const byte RemoteSegment = 0x80;

        private static Dictionary<string, StandInController> controllers_;

        /// <summary>
        /// The controllers of ControllerStandIn.xml beside this assembly, by CIP path; the state of
        /// each lasts as long as the process.
        /// </summary>
        public static Dictionary<string, StandInController> Controllers
        {
            get
            {
                lock (typeof(StandInController))
                {
                    if (controllers_ == null)
                        controllers_ = Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandInController).Assembly.CodeBase).LocalPath), "ControllerStandIn.xml"));
                    return controllers_;
                }
            }
        }

        public byte Mode { get; set; }

        public byte Remote { get; set; }

        public string Catalog { get; set; }

        private static Dictionary<string, StandInController> Load(string file)
        {
            var result = new Dictionary<string, StandInController>(StringComparer.OrdinalIgnoreCase);
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement e in doc.SelectNodes("/Controllers/Controller"))
            {
                result[e.GetAttribute("Path")] = new StandInController
                {
                    Mode = Convert.ToByte(e.GetAttribute("Mode")),
                    Remote = Convert.ToByte(e.GetAttribute("Remote")),
                    Catalog = e.GetAttribute("Catalog"),
                };
            }
            return result;
        }

        /// <summary>
        /// Returns the CIP general status of the answer, 0 when the reply holds data.
        /// </summary>
        public byte Answer(byte service, uint classNumber, uint? instance, uint? attribute, byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            if (instance != 1)
                return PathDestinationUnknown;

            lock (this)
            {
                if (classNumber == IdentityClass)
                {
                    if (service != GetAttributeSingle)
                        return ServiceNotSupported;
                    if (attribute != 5)
                        return AttributeNotSupported;
                    // Identity status word: owned (bit 0) and configured (bit 2).
                    reply = BitConverter.GetBytes((ushort)0x0005);
                    return 0;
                }
                if (classNumber == IxlClass && service == GetAttributeSingle)
                {
                    if (attribute != 3)
                        return AttributeNotSupported;
                    byte[] text = Encoding.ASCII.GetBytes(Catalog);
                    reply = new byte[text.Length + 1];
                    reply[0] = (byte)text.Length;
                    text.CopyTo(reply, 1);
                    return 0;
                }
                if (classNumber == IxlClass && service == IxlService && data.Length > 2)
                    return AnswerIxl(data, out reply);
                if (classNumber == IdentityClass || classNumber == IxlClass)
                    return ServiceNotSupported;
                return PathDestinationUnknown;
            }
        }

        private byte AnswerIxl(byte[] data, out byte[] reply)
        {
            reply = new byte[20];
            byte type = data[2];
            reply[0] = (byte)(type | 0x80);
            byte segment = data.Length > 15 ? data[15] : (byte)0;
            switch (type)
            {
                case IxlStartDialog:
                case IxlStopDialog:
                    return 0;
                case IxlRead:
                    if (segment == ModeSegment)
                        reply[19] = Mode;
                    else if (segment == RemoteSegment)
                        reply[19] = Remote;
                    else
                        break;
                    return 0;
                case IxlWrite:
                    if (segment != ModeSegment || data.Length <= 21)
                        break;
                    Mode = data[21];
                    return 0;
            }
            reply = new byte[0];
            return ServiceNotSupported;
        }
    }
}
