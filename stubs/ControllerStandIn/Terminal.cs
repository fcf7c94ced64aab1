// Stand-in for an operator-panel terminal behind the driver connection. It reports its identity
// (class 1) and keeps the password service of its IXL object (class 0x352) with its keyed access
// (KeyedAccessDevice). The IXL commands of an application download and the file services (class
// 0x31A) are in Terminal.Files.cs.
using System;
using System.Collections.Generic;
using System.Text;
using SELDALOR.PV800.Security;

namespace ControllerStandIn
{
    public partial class Terminal : KeyedAccessDevice, IStandInDevice
    {
        public Terminal() : base(new PV800Authentication())
        {
        }

        private const byte EndAccess = 0x4F;
        private const uint IxlClass = 0x352;
        private const byte IxlExecute = 0x50;

        public static Dictionary<string, Terminal> Terminals { get { return Devices<Terminal>("Terminals.xml", "/Terminals/Terminal"); } }

        public ushort VendorId { get; set; }
        public ushort DeviceType { get; set; }
        public ushort ProductCode { get; set; }
        public byte MajorRevision { get; set; }
        public byte MinorRevision { get; set; }
        public uint SerialNumber { get; set; }
        public string Name { get; set; }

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
                    return AnswerExchangeKey(data, out reply);

                case ChallengeKey:
                    if (!IsChallengeAnswered(data))
                        return PrivilegeViolation;
                    if (KeyedState == IdleProtected)
                        KeyedState = ActiveVerified;
                    return 0;

                case ChangeKey:
                    return AnswerChangeKey(data);

                case EndAccess:
                    if (KeyedState == ActiveVerified)
                        KeyedState = IdleProtected;
                    return 0;
            }
            return StandInController.ServiceNotSupported;
        }
    }
}
