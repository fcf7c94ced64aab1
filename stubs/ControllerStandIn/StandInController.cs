// Stand-in for a Micro800 controller behind the driver: it keeps a run mode, a key switch, a
// catalog number and its keyed access (keyed state, owner, pass key), and answers the CIP requests
// that the pipe server relays (identity status, the catalog attribute, the IXL dialog, mode read
// and mode write packets, and the keyed-access services: state and owner, exchange key, challenge
// key, change key). It stores the pass key only, never a password: a client proves the key with a
// challenge computed from a fresh exchange key, and a new key arrives encrypted under the current one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using SELDALOR.Micro800.Security;

namespace ControllerStandIn
{
    public partial class StandInController : IStandInDevice
    {
        public const byte PathSegmentError = 0x04;
        public const byte PathDestinationUnknown = 0x05;
        public const byte ServiceNotSupported = 0x08;
        public const byte AttributeNotSupported = 0x14;
        public const byte PrivilegeViolation = 0x0F;
        public const byte NotEnoughData = 0x13;
        public const byte InvalidParameter = 0x20;

        // Keyed states: without a password idle or in a session, with a password idle or proven.
        public const ushort IdleUnprotected = 0;
        public const ushort ActiveUnprotected = 1;
        public const ushort IdleProtected = 2;
        public const ushort ActiveVerified = 3;

        // Extended error of a privilege violation: the challenge did not answer the exchange key.
        private const ushort ChallengeKeyMismatch = 0x04;

        private const byte GetAttributesAll = 0x01;
        private const byte GetAttributeSingle = 0x0E;
        private const byte GetExchangeKey = 0x4C;
        private const byte ChallengeKey = 0x4D;
        private const byte ChangeKey = 0x4E;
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

        private static readonly Micro800Authentication Authentication = new Micro800Authentication();
        private static Dictionary<string, StandInController> controllers_;
        private byte[] exchangeKey_;

        public StandInController()
        {
            PassKey = Authentication.DefaultPassKey;
            OwnerId = string.Empty;
        }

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

        public ushort KeyedState { get; set; }

        /// <summary>
        /// The owner that opened the current session (the text a client sent with its challenge).
        /// </summary>
        public string OwnerId { get; set; }

        public byte[] PassKey { get; set; }

        /// <summary>
        /// The extended status of the last refused request, sent with its general status.
        /// </summary>
        public ushort? AdditionalStatus { get; private set; }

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
            byte status;
            if (AnswerObjects(service, classNumber, instance, attribute, data, out reply, out status))
                return status;
            if (instance != 1)
                return PathDestinationUnknown;

            lock (this)
            {
                AdditionalStatus = null;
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
                if (classNumber == IxlClass && (service == GetAttributesAll || (service >= GetExchangeKey && service <= ChangeKey)))
                    return AnswerKeyedAccess(service, data, out reply);
                if (classNumber == IdentityClass || classNumber == IxlClass)
                    return ServiceNotSupported;
                return PathDestinationUnknown;
            }
        }

        private byte AnswerKeyedAccess(byte service, byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            int size = Authentication.KeySize;
            switch (service)
            {
                case GetAttributesAll:
                    // Format version 1, the keyed state, then the owner as a counted UTF-16 string.
                    string owner = KeyedState == ActiveUnprotected || KeyedState == ActiveVerified ? OwnerId : string.Empty;
                    reply = BitConverter.GetBytes((ushort)1).Concat(BitConverter.GetBytes(KeyedState))
                        .Concat(BitConverter.GetBytes((ushort)owner.Length)).Concat(Encoding.Unicode.GetBytes(owner)).ToArray();
                    return 0;

                case GetExchangeKey:
                    if (data.Length < 2)
                        return NotEnoughData;
                    var capability = (ushort)Authentication.Capability;
                    if ((BitConverter.ToUInt16(data, 0) & capability) == 0)
                        return InvalidParameter;
                    exchangeKey_ = new byte[size];
                    using (var random = RandomNumberGenerator.Create())
                        random.GetBytes(exchangeKey_);
                    reply = BitConverter.GetBytes(capability).Concat(new[] { (byte)size }).Concat(exchangeKey_).ToArray();
                    return 0;

                case ChallengeKey:
                    if (data.Length < 5 + size)
                        return NotEnoughData;
                    if (!IsChallengeAnswered(data))
                        return Refuse(PrivilegeViolation, ChallengeKeyMismatch);
                    int length = BitConverter.ToUInt16(data, 3 + size);
                    if (data.Length < 5 + size + length * 2)
                        return NotEnoughData;
                    OwnerId = Encoding.Unicode.GetString(data, 5 + size, length * 2);
                    KeyedState = KeyedState == IdleProtected || KeyedState == ActiveVerified ? ActiveVerified : ActiveUnprotected;
                    return 0;

                default:
                    if (data.Length < 3 + 2 * size)
                        return NotEnoughData;
                    if (!IsChallengeAnswered(data))
                        return Refuse(PrivilegeViolation, ChallengeKeyMismatch);
                    PassKey = Terminal.Decrypt(data.Skip(3 + size).Take(size).ToArray(), PassKey);
                    KeyedState = PassKey.SequenceEqual(Authentication.DefaultPassKey) ? IdleUnprotected : IdleProtected;
                    OwnerId = string.Empty;
                    return 0;
            }
        }

        private byte Refuse(byte status, ushort extended)
        {
            AdditionalStatus = extended;
            return status;
        }

        /// <summary>
        /// The request holds a level of service (2 bytes), the key size (1) and the challenge key;
        /// it must answer the last exchange key with the current pass key. An exchange key serves
        /// one request only.
        /// </summary>
        private bool IsChallengeAnswered(byte[] data)
        {
            byte[] exchangeKey = exchangeKey_;
            exchangeKey_ = null;
            int size = Authentication.KeySize;
            if (exchangeKey == null || data[2] != size)
                return false;
            return Authentication.GetChallengeKey(PassKey, exchangeKey).SequenceEqual(data.Skip(3).Take(size));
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
            return AnswerRuntime(data, out reply);
        }
    }
}
