// The keyed access that the controller and terminal stand-ins share: the keyed state, the pass key
// (never a password) and a fresh exchange key for each key request. A client proves the pass key with
// a challenge computed from the last exchange key, and a new pass key arrives encrypted under the
// current one. Also the loading of each kind of device from its XML file beside this assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml;
using SELDALOR.Micro800.Security;

namespace ControllerStandIn
{
    public abstract class KeyedAccessDevice
    {
        // CIP general statuses.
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

        protected const byte GetAttributesAll = 0x01;
        protected const byte GetAttributeSingle = 0x0E;
        protected const byte GetExchangeKey = 0x4C;
        protected const byte ChallengeKey = 0x4D;
        protected const byte ChangeKey = 0x4E;
        protected const uint IdentityClass = 0x01;

        private static readonly Dictionary<Type, object> devices_ = new Dictionary<Type, object>();
        protected readonly Micro800Authentication Authentication;
        private byte[] exchangeKey_;

        protected KeyedAccessDevice(Micro800Authentication authentication)
        {
            Authentication = authentication;
            PassKey = authentication.DefaultPassKey;
        }

        public ushort KeyedState { get; set; }

        public byte[] PassKey { get; set; }

        /// <summary>
        /// The devices of an XML file beside this assembly, by their Path attribute (the CIP path);
        /// each other attribute sets the device's property of its name. The state of each device
        /// lasts as long as the process.
        /// </summary>
        protected static Dictionary<string, T> Devices<T>(string fileName, string devices) where T : KeyedAccessDevice, new()
        {
            lock (devices_)
            {
                object loaded;
                if (!devices_.TryGetValue(typeof(T), out loaded))
                    devices_[typeof(T)] = loaded = Load<T>(fileName, devices);
                return (Dictionary<string, T>)loaded;
            }
        }

        private static Dictionary<string, T> Load<T>(string fileName, string devices) where T : KeyedAccessDevice, new()
        {
            var result = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
            var doc = new XmlDocument();
            doc.Load(Path.Combine(Path.GetDirectoryName(new Uri(typeof(KeyedAccessDevice).Assembly.CodeBase).LocalPath), fileName));
            foreach (XmlElement e in doc.SelectNodes(devices))
            {
                var device = new T();
                foreach (XmlAttribute attribute in e.Attributes)
                {
                    PropertyInfo property = typeof(T).GetProperty(attribute.Name);
                    if (property != null && property.CanWrite)
                        property.SetValue(device, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
                }
                result[e.GetAttribute("Path")] = device;
            }
            return result;
        }

        /// <summary>
        /// The request names the client's capabilities (2 bytes); the reply holds the capability
        /// taken, the key size and a fresh exchange key.
        /// </summary>
        protected byte AnswerExchangeKey(byte[] data, out byte[] reply)
        {
            reply = new byte[0];
            if (data.Length < 2)
                return NotEnoughData;
            var capability = (ushort)Authentication.Capability;
            if ((BitConverter.ToUInt16(data, 0) & capability) == 0)
                return InvalidParameter;
            exchangeKey_ = new byte[Authentication.KeySize];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(exchangeKey_);
            reply = BitConverter.GetBytes(capability).Concat(new[] { (byte)exchangeKey_.Length }).Concat(exchangeKey_).ToArray();
            return 0;
        }

        /// <summary>
        /// The request holds a level of service (2 bytes), the key size (1) and the challenge key;
        /// it must answer the last exchange key with the current pass key. An exchange key serves
        /// one request only.
        /// </summary>
        protected bool IsChallengeAnswered(byte[] data)
        {
            byte[] exchangeKey = exchangeKey_;
            exchangeKey_ = null;
            int size = Authentication.KeySize;
            if (exchangeKey == null || data.Length < 3 + size || data[2] != size)
                return false;
            return Authentication.GetChallengeKey(PassKey, exchangeKey).SequenceEqual(data.Skip(3).Take(size));
        }

        /// <summary>
        /// The request holds a challenge, then the new pass key encrypted under the current one; an
        /// unprotected state follows the default pass key, a protected one any other.
        /// </summary>
        protected byte AnswerChangeKey(byte[] data)
        {
            int size = Authentication.KeySize;
            if (data.Length < 3 + 2 * size)
                return NotEnoughData;
            if (!IsChallengeAnswered(data))
                return PrivilegeViolation;
            PassKey = Decrypt(data.Skip(3 + size).Take(size).ToArray(), PassKey);
            KeyedState = PassKey.SequenceEqual(Authentication.DefaultPassKey) ? IdleUnprotected : IdleProtected;
            return 0;
        }

        private static byte[] Decrypt(byte[] data, byte[] key)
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
