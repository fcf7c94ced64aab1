/*
 * Sends client requests to a device-side object, class 0x352 instance 1, over the ICIPTransport
 * held in TransportDriver. Each request is built with a CIPStreamWriter, which is little-endian
 * and writes strings as a 16-bit character count plus UTF-16 bytes. It is sent with SendMessage,
 * and a reply with zero Status is parsed with a CIPStreamReader. Application commands go through
 * the execute service as one command byte followed by any arguments. Most password operations
 * first fetch an exchange key with GetExchangeKey, derive keys through one static authentication
 * helper, then send a challenge or a key change. TransportDriver must be set before any request.
 */
using System;
using System.Security;
using SELDALOR.Micro800.Security;
using SELDALOR.PV800.Security;

namespace TELVEVIO.Protocol.CIP
{
    public class IXL : BaseCIPObject, IIxlService
    {
        /// <summary>
        /// Object class code sent with every request here; together with IXL_INSTANCE_CODE it
        /// addresses instance 1 of this class.
        /// </summary>
        public const UInt16 IXL_CLASS_CODE = 0x352;

        public const byte IXL_INSTANCE_CODE = 0x01;
        /// <summary>
        /// Service used for the nexus commands below, with the same value as
        /// IXLStandard.IXL_EXECUTE2; each command byte below becomes the first payload byte of an
        /// execute request.
        /// </summary>
        public const byte IXL_SERVICE_EXECUTE = 0x50;

        public const byte IXL_NEXUS_CMD_INITVFS = 0x10;
        public const byte IXL_NEXUS_CMD_GETAPPLOADED = 0x11;
        public const byte IXL_NEXUS_CMD_UNLOADAPP = 0x12;
        public const byte IXL_NEXUS_CMD_COPYAPP = 0x13;
        public const byte IXL_NEXUS_CMD_REFRESHAPPLIST = 0x14;
        public const byte IXL_NEXUS_CMD_CHECK_EXISTAPP = 0x15;
        public const byte IXL_NEXUS_CMD_CLEARJOB_STATUS = 0x16;
        public const byte IXL_NEXUS_CMD_LOADAPP = 0x17;
        public const byte IXL_NEXUS_CMD_GETAPPCOUNT = 0x18;
        public const byte IXL_NEXUS_CMD_GETAPPINFO = 0x19;
        public const byte IXL_NEXUS_CMD_CHECK_FILEEXIST = 0x1A;
        public const byte IXL_NEXUS_CMD_GETSCREENSAVERCOUNT = 0x1B;
        public const byte IXL_NEXUS_CMD_GETRUNAPPSTATUS = 0x1C;
        /// <summary>
        /// Minimum device major revision at which IsAuthenticated sends a challenge; devices with
        /// an older major revision are reported as authenticated without any request.
        /// </summary>
        public readonly int IXL_AUTHENTICATION_VERSION = 4;
        /// <summary>
        /// Passed as the attribute argument of every SendMessage call in this class.
        /// </summary>
        private const uint ATTRIBUTE_INDEX = 0xFFFF;
        /// <summary>
        /// Static, so every IXL instance shares this one helper for key derivation and encryption.
        /// </summary>
        private static PV800Authentication m_authentication = new PV800Authentication();

        public IXL() { }

        public IXL(ICIPTransport transport)
        {
            TransportDriver = transport;
        }

        #region - Execute Command
        /// <summary>
        /// Sends the execute service with a one-byte payload holding only cmd, and returns the raw
        /// reply for the caller to check Status and parse.
        /// </summary>
        public virtual CIPResponse ExecuteCommand(byte cmd)
        {
            // Fails before any payload is built when no transport has been attached.
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            CIPStreamWriter writer = new CIPStreamWriter();
            writer.Write(cmd);

            return TransportDriver.SendMessage(IXL_SERVICE_EXECUTE, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
        }

        /// <summary>
        /// Payload is five bytes, cmd then data in little-endian order, because the default writer
        /// is not big-endian; e.g. cmd 0x19 with data 2 gives 19 02 00 00 00.
        /// </summary>
        public CIPResponse ExecuteCommand(byte cmd, uint data)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            CIPStreamWriter writer = new CIPStreamWriter();
            writer.Write(cmd);
            writer.Write(data);

            return TransportDriver.SendMessage(IXL_SERVICE_EXECUTE, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
        }
        #endregion

        #region Services for Originating Device
        /// <summary>
        /// Returns -1 when the device reports a non-zero status; otherwise it returns the first
        /// four reply bytes read as a little-endian UInt32, so 03 00 00 00 gives 3.
        /// </summary>
        public int GetApplicationCount()
        {
            const int ERROR = -1;
            int iCnt = ERROR;
            CIPResponse resp = ExecuteCommand(IXL_NEXUS_CMD_GETAPPCOUNT);
            if (resp.Status == 0)
            {
                CIPStreamReader reader = new CIPStreamReader(resp.ResponseData);
                iCnt = (int)reader.ReadUInt32();
            }

            return iCnt;
        }

        /// <summary>
        /// Same request and decoding as GetApplicationCount but with the screen-saver count
        /// command; -1 means the request failed.
        /// </summary>
        public int GetScreenSaverCount()
        {
            const int iERROR = -1;
            int iCnt = iERROR;

            CIPResponse resp = ExecuteCommand(IXL_NEXUS_CMD_GETSCREENSAVERCOUNT);
            if (resp.Status == 0)
            {
                CIPStreamReader reader = new CIPStreamReader(resp.ResponseData);
                iCnt = (int)reader.ReadUInt32();
            }

            return iCnt;
        }

        public IXLStandard.KeyedState GetKeyedState()
        {
            // Idle_Protected is also returned when the request fails, so a failure still asks for
            // the password.
            IXLStandard.KeyedState state = IXLStandard.KeyedState.Idle_Protected;

            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            // Attribute-all read with no payload; the reply starts with a UInt16 that is skipped,
            // and the state follows it.
            CIPResponse resp = TransportDriver.SendMessage(CIPStandard.GET_ATTRIBUTE_ALL, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, null);
            if (resp.Status == 0)
            {
                CIPStreamReader streamReader = new CIPStreamReader(resp.ResponseData);
                streamReader.ReadUInt16(); // Get Attribute All
                // The second UInt16 is cast straight to KeyedState, so bytes 02 00 give
                // Idle_Protected; a value outside 0 to 3 stays as an undefined enum value.
                state = (IXLStandard.KeyedState)streamReader.ReadUInt16();
            }

            return state;
        }

        /// <summary>
        /// Derives a pass key for each password with the same fixed one-character key id and
        /// compares the keys byte by byte; both keys must be at least as long as k1.
        /// </summary>
        public static bool IsSamePassword(SecureString p1, SecureString p2)
        {
            SecureString sstring = new System.Security.SecureString();
            sstring.AppendChar('c');
            byte[] k1 = m_authentication.GetPassKey(p1, sstring);
            byte[] k2 = m_authentication.GetPassKey(p2, sstring);

            for (int i = 0; i < k1.Length; i++)
            {
                if (k1[i] != k2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets a password by proving the default pass key: the challenge is built from
        /// DefaultPassKey, and the new key, derived from password and devicekey, is sent encrypted
        /// under DefaultPassKey.
        /// </summary>
        public int SetPassword(SecureString password, string devicekey, out byte[] passkeysent)
        {
            // passkeysent stays null unless the device answers with Status 0; it then holds the
            // derived pass key, which DirectChallengePassword can take later.
            passkeysent = null;
            byte[] exchangeKey = null;
            // When no valid exchange key arrives, the 1 from this step is returned unchanged and
            // nothing else is sent.
            int status = GetExchangeKey(out exchangeKey, IXLStandard.CRYPTO_MASK_SHA2);
            if (status == 0)
            {
                // Pass keys come from the password together with a key id derived from devicekey,
                // which GetDeviceKey builds from the device identity.
                SecureString keyid = m_authentication.GetTargetID(devicekey);
                byte[] passKey = m_authentication.GetPassKey(password, keyid);
                byte[] challengeKey = m_authentication.GetChallengeKey(m_authentication.DefaultPassKey, exchangeKey);
                byte[] safekeycode = m_authentication.EncryptSafeToTransmitKey(passKey, m_authentication.DefaultPassKey);

                // Layout shared by key-change and challenge requests: UInt16 1, one key-size byte,
                // the challenge bytes, then either an encrypted key or a name string.
                ushort iSec = 1;
                byte selected_Key_size = (byte)m_authentication.KeySize;
                CIPStreamWriter writer = new CIPStreamWriter();
                writer.Write(iSec);
                writer.Write(selected_Key_size);
                writer.Write(challengeKey);
                writer.Write(safekeycode);
                var resp = TransportDriver.SendMessage(IXLStandard.IXL_CHANGE_KEY, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
                if (resp.Status == 0)
                {
                    passkeysent = passKey;
                }
                return resp.Status;
            }

            return status;
        }

        /// <summary>
        /// The challenge proves the old key and the new key is sent encrypted under the old key; on
        /// success passkeysent holds the new key.
        /// </summary>
        public int ChangePassword(SecureString old_password, SecureString new_password, string devicekey, out byte[] passkeysent)
        {
            passkeysent = null;
            byte[] exchangeKey = null;
            int status = GetExchangeKey(out exchangeKey, IXLStandard.CRYPTO_MASK_SHA2);
            if (status == 0)
            {
                SecureString keyid = m_authentication.GetTargetID(devicekey);

                byte[] oldKey = m_authentication.GetPassKey(old_password, keyid);
                byte[] newKey = m_authentication.GetPassKey(new_password, keyid);

                byte[] challengeKey = m_authentication.GetChallengeKey(oldKey, exchangeKey);
                byte[] safekeycode = m_authentication.EncryptSafeToTransmitKey(newKey, oldKey);

                ushort iSec = 1;
                byte selected_key_size = (byte)m_authentication.KeySize;

                CIPStreamWriter writer = new CIPStreamWriter();
                writer.Write(iSec);
                writer.Write(selected_key_size);
                writer.Write(challengeKey);
                writer.Write(safekeycode);
                var resp = TransportDriver.SendMessage(IXLStandard.IXL_CHANGE_KEY, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
                if (resp.Status == 0)
                {
                    passkeysent = newKey;
                }
                return resp.Status;
            }

            return status;
        }

        /// <summary>
        /// The challenge is built from the pass key derived from password; the trailing name is
        /// written as STRING2, a UInt16 character count followed by UTF-16LE bytes.
        /// </summary>
        public int ChallengePassword(SecureString password, string devicekey, out byte[] passkeysent)
        {
            passkeysent = null;
            byte[] exchangeKey = null;
            int status = GetExchangeKey(out exchangeKey, IXLStandard.CRYPTO_MASK_SHA2);
            if (status == 0)
            {
                SecureString keyid = m_authentication.GetTargetID(devicekey);
                byte[] passKey = m_authentication.GetPassKey(password, keyid);
                byte[] challengeKey = m_authentication.GetChallengeKey(passKey, exchangeKey);

                ushort iSec = 1;
                byte selected_key_size = (byte)m_authentication.KeySize;
                CIPStreamWriter writer = new CIPStreamWriter();
                writer.Write(iSec);
                writer.Write(selected_key_size);
                writer.Write(challengeKey);
                // The whole request, including this string's two-byte count and two bytes per
                // character, must fit the writer's default 512-byte buffer, because Write does not
                // grow it.
                writer.Write("DesignStation");
                var resp = TransportDriver.SendMessage(IXLStandard.IXL_CHALLENGE_KEY, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
                if (resp.Status == 0)
                {
                    passkeysent = passKey;
                }
                return resp.Status;
            }

            return status;
        }

        /// <summary>
        /// Same challenge as ChallengePassword but with an already derived pass key, such as one
        /// returned through passkeysent, so no password or device key is needed.
        /// </summary>
        public int DirectChallengePassword(byte[] passkey)
        {
            byte[] exchangeKey = null;
            int status = GetExchangeKey(out exchangeKey, IXLStandard.CRYPTO_MASK_SHA2);
            if (status == 0)
            {
                byte[] challengeKey = m_authentication.GetChallengeKey(passkey, exchangeKey);

                ushort iSec = 1;
                byte selected_Key_size = (byte)m_authentication.KeySize;
                CIPStreamWriter writer = new CIPStreamWriter();
                writer.Write(iSec);
                writer.Write(selected_Key_size);
                writer.Write(challengeKey);
                writer.Write("DesignStation");
                var resp = TransportDriver.SendMessage(IXLStandard.IXL_CHALLENGE_KEY, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());

                return resp.Status;
            }

            return status;
        }

        /// <summary>
        /// The caller supplies the exchange key, for example one fetched earlier with
        /// GetExchangeKey, so only one message is sent; a null key returns 1 without contacting the
        /// device.
        /// </summary>
        public int SendChallengeKey(byte[] exchangekey, SecureString password, string devicekey)
        {
            if (exchangekey == null)
            {
                return 1;
            }

            SecureString keyid = m_authentication.GetTargetID(devicekey);
            byte[] passKey = m_authentication.GetPassKey(password, keyid);
            byte[] challengeKey = m_authentication.GetChallengeKey(passKey, exchangekey);

            ushort iSec = 1;
            byte selected_key_size = (byte)m_authentication.KeySize;
            CIPStreamWriter writer = new CIPStreamWriter();
            writer.Write(iSec);
            writer.Write(selected_key_size);
            writer.Write(challengeKey);
            writer.Write("DesignStation");
            var resp = TransportDriver.SendMessage(IXLStandard.IXL_CHALLENGE_KEY, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());

            return resp.Status;
        }

        /// <summary>
        /// Mirrors SetPassword's encryption: the challenge proves the current pass key, and
        /// DefaultPassKey is sent encrypted under that key.
        /// </summary>
        public int ClearPassword(SecureString password, string devicekey)
        {
            byte[] exchangeKey = null;
            int status = GetExchangeKey(out exchangeKey, IXLStandard.CRYPTO_MASK_SHA2);
            if (status == 0)
            {
                SecureString keyid = m_authentication.GetTargetID(devicekey);
                byte[] passKey = m_authentication.GetPassKey(password, keyid);
                byte[] challengeKey = m_authentication.GetChallengeKey(passKey, exchangeKey);
                byte[] safekeycode = m_authentication.EncryptSafeToTransmitKey(m_authentication.DefaultPassKey, passKey);

                ushort iSec = 1;
                byte selected_key_size = (byte)m_authentication.KeySize;
                CIPStreamWriter writer = new CIPStreamWriter();
                writer.Write(iSec);
                writer.Write(selected_key_size);
                writer.Write(challengeKey);
                writer.Write(safekeycode);
                var resp = TransportDriver.SendMessage(IXLStandard.IXL_CHANGE_KEY, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());

                return resp.Status;
            }

            return status;
        }

        /// <summary>
        /// Checks in order: a device below IXL_AUTHENTICATION_VERSION passes, and any keyed state
        /// other than Idle_Protected passes; otherwise the password is challenged and the result is
        /// true only on Status 0.
        /// </summary>
        public virtual bool IsAuthenticated(string password)
        {
            var ident = TransportDriver.GetIdentity();
            if (ident.MajorRevision < IXL_AUTHENTICATION_VERSION)
            {
                return true;
            }

            if (GetKeyedState() != IXLStandard.KeyedState.Idle_Protected)
            {
                return true;
            }

            // Copies the plain password into a SecureString because ChallengePassword takes one; a
            // null password throws in this loop.
            System.Security.SecureString secureString = new System.Security.SecureString();
            foreach (char c in password)
            {
                secureString.AppendChar(c);
            }
            byte[] passKey = null;
            return ChallengePassword(secureString, GetDeviceKey(ident), out passKey) == 0;
        }

        /// <summary>
        /// Returns null for a null identity; otherwise it returns the hex key from
        /// GenerateDeviceKey built from the identity's fields.
        /// </summary>
        public string GetDeviceKey(Identity id)
        {
            string strKeyid = null;
            if (id != null)
            {
                strKeyid = GenerateDeviceKey(id.VendorID, id.DeviceType, id.ProductCode, id.MajorRevision);
            }

            return strKeyid;
        }

        /// <summary>
        /// Sends the end-access service with no payload and returns the device status unchanged.
        /// </summary>
        public int End_KeyAccess()
        {
            CIPResponse resp = TransportDriver.SendMessage(IXLStandard.IXL_END_ACCESS, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, null);
            return resp.Status;
        }

        /// <summary>
        /// The payload is the check command byte followed by the name as STRING2. The first reply
        /// byte is skipped, only a second byte of 1 counts as existing, and a failed request
        /// returns false.
        /// </summary>
        public bool IsAppNameExisting(string name)
        {
            byte is_existing = 0x00;

            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            CIPStreamWriter writer = new CIPStreamWriter();
            writer.Write(IXL_NEXUS_CMD_CHECK_EXISTAPP);
            writer.Write(name);

            CIPResponse resp = TransportDriver.SendMessage(IXL_SERVICE_EXECUTE, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
            if (resp.Status == 0)
            {
                CIPStreamReader reader = new CIPStreamReader(resp.ResponseData);
                reader.ReadByte();
                is_existing = reader.ReadByte();
            }

            if (is_existing != 1)
            {
                return false;
            } return true;
        }

        public bool IsFileExisting(string fullpath)
        {
            byte is_existing = 0x00;

            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }

            CIPStreamWriter writer = new CIPStreamWriter();
            writer.Write(IXL_NEXUS_CMD_CHECK_FILEEXIST);
            writer.Write(fullpath);

            CIPResponse resp = TransportDriver.SendMessage(IXL_SERVICE_EXECUTE, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());

            // Unlike IsAppNameExisting, this also treats a null reply or a null payload as not
            // existing.
            if (resp != null && resp.ResponseData != null && resp.Status == 0)
            {
                CIPStreamReader reader = new CIPStreamReader(resp.ResponseData);
                reader.ReadByte();
                is_existing = reader.ReadByte();
            }

            return (is_existing == 0x01) ? true : false;
        }

        /* Plug-In Method */

        public virtual CIPResponse StartApp(string name)
        {
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            // Sends the load command followed by the name as STRING2 and returns the raw reply;
            // the caller must check Status.
            CIPStreamWriter writer = new CIPStreamWriter();
            writer.Write(IXL_NEXUS_CMD_LOADAPP);
            writer.Write(name);

            return TransportDriver.SendMessage(IXL_SERVICE_EXECUTE, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
        }

        /// <summary>
        /// Writes mask as a little-endian UInt16, so CRYPTO_MASK_SHA2 gives 02 00. Returns 0 and
        /// sets key only for a well-formed reply; every other outcome, including a non-zero device
        /// status, returns 1 and leaves key null.
        /// </summary>
        public int GetExchangeKey(out byte[] key, ushort mask)
        {
            key = null;
            if (TransportDriver == null)
            {
                throw new NullReferenceException();
            }
            int status = 1; // Error

            CIPStreamWriter writer = new CIPStreamWriter();
            writer.Write(mask);
            CIPResponse resp = TransportDriver.SendMessage(IXLStandard.IXL_GET_EXCHANGE_KEY, IXL_CLASS_CODE, IXL_INSTANCE_CODE, ATTRIBUTE_INDEX, writer.ToBytes());
            if (resp.Status == 0)
            {
                // Reply layout is two skipped bytes, a one-byte key length, then the key; at least
                // four bytes are needed, so the key holds at least one byte.
                if (resp.ResponseData.Length > 3)
                {
                    CIPStreamReader reader = new CIPStreamReader(resp.ResponseData);
                    reader.ReadUInt16();
                    ushort length = reader.ReadByte();

                    // The length byte must account for every remaining byte, so a 35-byte reply
                    // needs length 32; any mismatch leaves key null.
                    if (length == (resp.ResponseData.Length) - 3)
                    {
                        key = reader.ReadBytes(length);
                        status = 0;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Upper-case, zero-padded hex with four digits for each of the first three values and two
        /// for majorRev; 0x0001, 0x000E, 0x0080 and 0x0A give "0001000E00800A".
        /// </summary>
        public string GenerateDeviceKey(UInt16 vendorID, UInt16 prodType, UInt16 prodCode, UInt16 majorRev)
        {
            return string.Format("{0:X4}{1:X4}{2:X4}{3:X2}", vendorID, prodType, prodCode, majorRev);
        }

        /// <summary>
        /// Returns false for a failed request or a reply shorter than two bytes; otherwise it skips
        /// the first byte and returns true only when the second byte is 1.
        /// </summary>
        public bool IsLoadingAppWaitingForConfirm()
        {
            CIPResponse resp = ExecuteCommand(IXL_NEXUS_CMD_GETRUNAPPSTATUS);

            if (resp == null || resp.Status != 0)
            {
                return false;
            }

            CIPStreamReader reader = new CIPStreamReader(resp.ResponseData);

            if (reader.RawData.Length < 2)
            {
                return false;
            }
            reader.ReadByte();
            byte waitingForConfirm = reader.ReadByte();

            return (waitingForConfirm == 1);
        }

        #endregion
    } // IXL
}
