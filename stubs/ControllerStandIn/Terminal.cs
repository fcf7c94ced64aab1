// Stand-in for an operator-panel terminal behind the driver connection. It reports its identity
// (class 1) and keeps the password service of its IXL object (class 0x352): the keyed state, a
// fresh exchange key for each key request, and the pass key, which a client changes or proves with
// a challenge computed from the current key. It stores the pass key only, never a password; a new
// key arrives encrypted under the current one. The IXL commands of an application download and the
// file services (class 0x31A) are in Terminal.Files.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using SELDALOR.PV800.Security;

namespace ControllerStandIn
{
    public partial class Terminal : IStandInDevice
    {
        public const byte PrivilegeViolation = 0x0F;
        public const byte NotEnoughData = 0x13;
        public const byte InvalidParameter = 0x20;

        private const byte GetAttributesAll = 0x01;
        private const byte GetAttributeSingle = 0x0E;
        private const byte GetExchangeKey = 0x4C;
        private const byte ChallengeKey = 0x4D;
        private const byte ChangeKey = 0x4E;
        private const byte EndAccess = 0x4F;
        private const uint IdentityClass = 0x01;
        private const uint IxlClass = 0x352;
        private const byte IxlExecute = 0x50;
        private const ushort HashSha2 = 0x0002;

        // Keyed states: without password idle or in a session, with password idle or proven.
        public const ushort IdleUnprotected = 0;
        public const ushort IdleProtected = 2;
        public const ushort ActiveVerified = 3;

        private static readonly PV800Authentication Authentication = new PV800Authentication();
        private static Dictionary<string, Terminal> terminals_;
        private byte[] exchangeKey_;

        public Terminal()
        {
            PassKey = Authentication.DefaultPassKey;
        }

        /// <summary>
        /// The terminals of Terminals.xml beside this assembly, by CIP path; the state of
        /// each lasts as long as the process.
        /// </summary>
        public static Dictionary<string, Terminal> Terminals
        {
            get
            {
                lock (typeof(Terminal))
                {
                    if (terminals_ == null)
                        terminals_ = Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Terminal).Assembly.CodeBase).LocalPath), "Terminals.xml"));
                    return terminals_;
                }
            }
        }

        public ushort VendorId { get; set; }
        public ushort DeviceType { get; set; }
        public ushort ProductCode { get; set; }
        public byte MajorRevision { get; set; }
        public byte MinorRevision { get; set; }
        public uint SerialNumber { get; set; }
        public string Name { get; set; }

        public ushort KeyedState { get; set; }

        public byte[] PassKey { get; set; }

        private static Dictionary<string, Terminal> Load(string file)
        {
            var result = new Dictionary<string, Terminal>(StringComparer.OrdinalIgnoreCase);
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement e in doc.SelectNodes("/Terminals/Terminal"))
            {
                result[e.GetAttribute("Path")] = new Terminal
                {
                    VendorId = Convert.ToUInt16(e.GetAttribute("VendorId")),
                    DeviceType = Convert.ToUInt16(e.GetAttribute("DeviceType")),
                    ProductCode = Convert.ToUInt16(e.GetAttribute("ProductCode")),
                    MajorRevision = Convert.ToByte(e.GetAttribute("MajorRevision")),
                    MinorRevision = Convert.ToByte(e.GetAttribute("MinorRevision")),
                    SerialNumber = Convert.ToUInt32(e.GetAttribute("SerialNumber")),
                    Name = e.GetAttribute("Name"),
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
                return StandInController.PathDestinationUnknown;

            lock (this)
            {
                AdditionalStatus = null;
                if (classNumber == IdentityClass)
                {
                    if (service == GetAttributesAll && attribute == null)
                    {
                        reply = IdentityReply();
                        return 0;
                    }
                    if (service != GetAttributeSingle)
                        return StandInController.ServiceNotSupported;
                    if (attribute != 5)
                        return StandInController.AttributeNotSupported;
                    reply = new byte[2];
                    return 0;
                }
                if (classNumber == IxlClass && service == IxlExecute)
                    return AnswerIxlCommand(data, out reply);
                if (classNumber == IxlClass)
                    return AnswerIxl(service, data, out reply);
                if (classNumber == FileClass)
                    return AnswerFile(service, data, out reply);
                return StandInController.PathDestinationUnknown;
            }
        }

        /// <summary>
        /// Vendor, device type, product code, revision, status, serial number, then the name as a
        /// short string.
        /// </summary>
        private byte[] IdentityReply()
        {
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes(VendorId));
            bytes.AddRange(BitConverter.GetBytes(DeviceType));
            bytes.AddRange(BitConverter.GetBytes(ProductCode));
            bytes.Add(MajorRevision);
            bytes.Add(MinorRevision);
            bytes.AddRange(new byte[2]);
            bytes.AddRange(BitConverter.GetBytes(SerialNumber));
            byte[] name = Encoding.ASCII.GetBytes(Name ?? string.Empty);
            bytes.Add((byte)name.Length);
            bytes.AddRange(name);
            return bytes.ToArray();
        }

        private byte AnswerIxl(byte service, byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            switch (service)
            {
                case GetAttributesAll:
                    reply = new byte[] { 0, 0, (byte)KeyedState, (byte)(KeyedState >> 8) };
                    return 0;

                case GetExchangeKey:
                    if (data.Length < 2)
                        return NotEnoughData;
                    if ((BitConverter.ToUInt16(data, 0) & HashSha2) == 0)
                        return InvalidParameter;
                    exchangeKey_ = new byte[Authentication.KeySize];
                    using (var random = RandomNumberGenerator.Create())
                        random.GetBytes(exchangeKey_);
                    reply = BitConverter.GetBytes(HashSha2).Concat(new[] { (byte)exchangeKey_.Length }).Concat(exchangeKey_).ToArray();
                    return 0;

                case ChallengeKey:
                    if (!IsChallengeAnswered(data))
                        return PrivilegeViolation;
                    if (KeyedState == IdleProtected)
                        KeyedState = ActiveVerified;
                    return 0;

                case ChangeKey:
                    int size = Authentication.KeySize;
                    if (data.Length < 3 + 2 * size)
                        return NotEnoughData;
                    if (!IsChallengeAnswered(data))
                        return PrivilegeViolation;
                    PassKey = Decrypt(data.Skip(3 + size).Take(size).ToArray(), PassKey);
                    KeyedState = PassKey.SequenceEqual(Authentication.DefaultPassKey) ? IdleUnprotected : IdleProtected;
                    return 0;

                case EndAccess:
                    if (KeyedState == ActiveVerified)
                        KeyedState = IdleProtected;
                    return 0;
            }
            return StandInController.ServiceNotSupported;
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
            if (exchangeKey == null || data.Length < 3 + size || data[2] != size)
                return false;
            byte[] expected = Authentication.GetChallengeKey(PassKey, exchangeKey);
            return expected.SequenceEqual(data.Skip(3).Take(size));
        }

        internal static byte[] Decrypt(byte[] data, byte[] key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = key;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
