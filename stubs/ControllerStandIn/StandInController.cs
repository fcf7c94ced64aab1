// Stand-in for a Micro800 controller behind the driver: it keeps a run mode, a key switch, a
// catalog number and its keyed access (KeyedAccessDevice, with the owner of the session), and
// answers the CIP requests that the pipe server relays (identity status, the catalog attribute, the
// IXL dialog, mode read and mode write packets, and the keyed-access services: state and owner,
// exchange key, challenge key, change key).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SELDALOR.Micro800.Security;

namespace ControllerStandIn
{
    public partial class StandInController : KeyedAccessDevice, IStandInDevice
    {
        // Extended error of a privilege violation: the challenge did not answer the exchange key.
        private const ushort ChallengeKeyMismatch = 0x04;

        private const byte IxlService = 0x4B;
        private const uint IxlClass = 0x350;

        // IXL packet: message type at 2, item segment at 15, written value at 21; replies carry the
        // echoed type with its top bit set at 0 and the value read at 19.
        private const byte IxlRead = 0x01;
        private const byte IxlWrite = 0x02;
        private const byte IxlStartDialog = 0x07;
        private const byte IxlStopDialog = 0x08;
        private const byte ModeSegment = 0x24;
        private const byte RemoteSegment = 0x80;

        public StandInController() : base(new Micro800Authentication())
        {
            OwnerId = string.Empty;
        }

        public static Dictionary<string, StandInController> Controllers { get { return Devices<StandInController>("ControllerStandIn.xml", "/Controllers/Controller"); } }

        public byte Mode { get; set; }

        public byte Remote { get; set; }

        public string Catalog { get; set; }

        /// <summary>
        /// The owner that opened the current session (the text a client sent with its challenge).
        /// </summary>
        public string OwnerId { get; set; }

        /// <summary>
        /// The extended status of the last refused request, sent with its general status.
        /// </summary>
        public ushort? AdditionalStatus { get; private set; }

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
                    return AnswerExchangeKey(data, out reply);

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
                    byte status = AnswerChangeKey(data);
                    if (status == PrivilegeViolation)
                        return Refuse(status, ChallengeKeyMismatch);
                    if (status == 0)
                        OwnerId = string.Empty;
                    return status;
            }
        }

        private byte Refuse(byte status, ushort extended)
        {
            AdditionalStatus = extended;
            return status;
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
