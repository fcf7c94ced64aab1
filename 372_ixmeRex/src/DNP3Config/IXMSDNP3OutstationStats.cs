/*
 * Holds 28 unsigned 32-bit counters and converts them to and from a fixed 112-byte block. Encode
 * builds the block from the counters and keeps it in RawData; Decode reads the same layout back
 * from whatever array RawData holds. The two methods share only RawData, so an incoming block is
 * read by assigning RawData and then calling Decode, and an outgoing one by calling Encode and
 * then reading RawData. Both directions use the byte order BitConverter gives on the running
 * platform.
 */
using System;
using System.Text;

namespace ixmeRex.DNP3Config
{
    /// <summary>
    /// Property setters store values without checks and do not touch RawData, so RawData reflects
    /// the counters only as of the last Encode or the last block assigned.
    /// </summary>
    public class IXMSDNP3OutstationStats
    {
        /// <summary>
        /// Wire form of the counters: replaced by Encode, read by Decode.
        /// </summary>
        private byte[] rawData;

        /// <summary>
        /// Encode and Decode fix the layout; their order currently matches this declaration order,
        /// 4 bytes per counter, so this group sits at offsets 0, 4, 8, 12, 16 and 20.
        /// </summary>
        private UInt32 appMsgSent;
        private UInt32 appMsgReceived;
        private UInt32 criticalMsgReceived;
        private UInt32 criticalMsgSent;
        private UInt32 discardedMsg;
        private UInt32 errorMsgSent;

        /// <summary>
        /// Offsets 24 to 44: errorMsgReceived 24, checksumError 28, timeout 32,
        /// successAuthentication 36, sessionKeyChanges 40, failedSessionKeyChanges 44.
        /// </summary>
        private UInt32 errorMsgReceived;
        private UInt32 checksumError;
        private UInt32 timeout;
        private UInt32 successAuthentication;
        private UInt32 sessionKeyChanges;
        private UInt32 failedSessionKeyChanges;

        /// <summary>
        /// Offsets 48 to 68, from updateKeychanges at 48 to aggressiveNotSupp at 68.
        /// </summary>
        private UInt32 updateKeychanges;
        private UInt32 authenticationFailure;
        private UInt32 authorizationFailure;
        private UInt32 unexpectedResponse;
        private UInt32 noResponse;
        private UInt32 aggressiveNotSupp;

        /// <summary>
        /// Offsets 72 to 92, from macAlgorithmNotSupp at 72 to dNP3RequestOutOfRangeHigh at 92.
        /// </summary>
        private UInt32 macAlgorithmNotSupp;
        private UInt32 keywrapAlgorithmNotSupp;
        private UInt32 updateKeyNotPermitted;
        private UInt32 unknownUser;
        private UInt32 dNP3RequestOutOfRangeLow;
        private UInt32 dNP3RequestOutOfRangeHigh;

        /// <summary>
        /// Last four slots at 96, 100, 104 and 108; invalidTagAddress ends the block at byte 112.
        /// </summary>
        private UInt32 nodeNumberMismatch;
        private UInt32 selectSizeTooBig;
        private UInt32 selectOperateDataMismatch;
        private UInt32 invalidTagAddress;

        //////////////////////////////////////////
        //Access Fields
        public byte[] RawData
        {
            // Hands out and stores the array reference itself, so changing its bytes afterwards
            // changes what Decode will read.
            get { return rawData; }
            set
            {
                rawData = value;
            }
        }

        public UInt32 AppMsgSent
        {
            // As with every counter property here, setting a value does not refresh RawData; call
            // Encode afterwards for the block to carry it.
            get { return appMsgSent; }
            set
            {
                appMsgSent = value;
            }
        }

        public UInt32 AppMsgReceived
        {
            get { return appMsgReceived; }
            set
            {
                appMsgReceived = value;
            }
        }

        public UInt32 CriticalMsgReceived
        {
            get { return criticalMsgReceived; }
            set
            {
                criticalMsgReceived = value;
            }
        }

        public UInt32 CriticalMsgSent
        {
            get { return criticalMsgSent; }
            set
            {
                criticalMsgSent = value;
            }
        }

        public UInt32 DiscardedMsg
        {
            get { return discardedMsg; }
            set
            {
                discardedMsg = value;
            }
        }

        public UInt32 ErrorMsgSent
        {
            get { return errorMsgSent; }
            set
            {
                errorMsgSent = value;
            }
        }

        public UInt32 ErrorMsgReceived
        {
            get { return errorMsgReceived; }
            set
            {
                errorMsgReceived = value;
            }
        }

        public UInt32 ChecksumError
        {
            get { return checksumError; }
            set
            {
                checksumError = value;
            }
        }

        public UInt32 Timeout
        {
            // Stored at offset 32 of the encoded block.
            get { return timeout; }
            set
            {
                timeout = value;
            }
        }

        public UInt32 SuccessAuthentication
        {
            get { return successAuthentication; }
            set
            {
                successAuthentication = value;
            }
        }

        public UInt32 SessionKeyChanges
        {
            get { return sessionKeyChanges; }
            set
            {
                sessionKeyChanges = value;
            }
        }

        public UInt32 FailedSessionKeyChanges
        {
            get { return failedSessionKeyChanges; }
            set
            {
                failedSessionKeyChanges = value;
            }
        }

        public UInt32 UpdateKeychanges
        {
            get { return updateKeychanges; }
            set
            {
                updateKeychanges = value;
            }
        }

        public UInt32 AuthenticationFailure
        {
            get { return authenticationFailure; }
            set
            {
                authenticationFailure = value;
            }
        }

        public UInt32 AuthorizationFailure
        {
            get { return authorizationFailure; }
            set
            {
                authorizationFailure = value;
            }
        }

        public UInt32 UnexpectedResponse
        {
            get { return unexpectedResponse; }
            set
            {
                unexpectedResponse = value;
            }
        }

        public UInt32 NoResponse
        {
            get { return noResponse; }
            set
            {
                noResponse = value;
            }
        }

        public UInt32 AggressiveNotSupp
        {
            get { return aggressiveNotSupp; }
            set
            {
                aggressiveNotSupp = value;
            }
        }

        public UInt32 MacAlgorithmNotSupp
        {
            get { return macAlgorithmNotSupp; }
            set
            {
                macAlgorithmNotSupp = value;
            }
        }

        public UInt32 KeywrapAlgorithmNotSupp
        {
            get { return keywrapAlgorithmNotSupp; }
            set
            {
                keywrapAlgorithmNotSupp = value;
            }
        }

        public UInt32 UpdateKeyNotPermitted
        {
            get { return updateKeyNotPermitted; }
            set
            {
                updateKeyNotPermitted = value;
            }
        }

        public UInt32 UnknownUser
        {
            get { return unknownUser; }
            set
            {
                unknownUser = value;
            }
        }

        public UInt32 DNP3RequestOutOfRangeLow
        {
            // The Low and High counters occupy adjacent slots, 88 and 92.
            get { return dNP3RequestOutOfRangeLow; }
            set
            {
                dNP3RequestOutOfRangeLow = value;
            }
        }

        public UInt32 DNP3RequestOutOfRangeHigh
        {
            get { return dNP3RequestOutOfRangeHigh; }
            set
            {
                dNP3RequestOutOfRangeHigh = value;
            }
        }

        public UInt32 NodeNumberMismatch
        {
            get { return nodeNumberMismatch; }
            set
            {
                nodeNumberMismatch = value;
            }
        }

        public UInt32 SelectSizeTooBig
        {
            get { return selectSizeTooBig; }
            set
            {
                selectSizeTooBig = value;
            }
        }

        public UInt32 SelectOperateDataMismatch
        {
            get { return selectOperateDataMismatch; }
            set
            {
                selectOperateDataMismatch = value;
            }
        }

        public UInt32 InvalidTagAddress
        {
            get { return invalidTagAddress; }
            set
            {
                invalidTagAddress = value;
            }
        }

        ///////////////////////////////////////
        public IXMSDNP3OutstationStats()
        {
            //Initialize all member variables to 0
            appMsgSent = 0;
            // rawData is not assigned here and stays null until Encode runs or RawData is set, so
            // Decode needs one of those first.
            appMsgReceived = 0;
            criticalMsgReceived = 0;
            criticalMsgSent = 0;
            discardedMsg = 0;
            errorMsgSent = 0;

            errorMsgReceived = 0;
            checksumError = 0;
            timeout = 0;
            successAuthentication = 0;
            sessionKeyChanges = 0;
            failedSessionKeyChanges = 0;

            updateKeychanges = 0;
            authenticationFailure = 0;
            authorizationFailure = 0;
            unexpectedResponse = 0;
            noResponse = 0;
            aggressiveNotSupp = 0;

            macAlgorithmNotSupp = 0;
            keywrapAlgorithmNotSupp = 0;
            updateKeyNotPermitted = 0;
            unknownUser = 0;
            dNP3RequestOutOfRangeLow = 0;
            dNP3RequestOutOfRangeHigh = 0;

            nodeNumberMismatch = 0;
            selectSizeTooBig = 0;
            selectOperateDataMismatch = 0;
            invalidTagAddress = 0;
        }

        /// <summary>
        /// Writes the counters into a new 112-byte array, 4 bytes each, in declaration order, and
        /// stores it as RawData. 112 / 4 = 28 slots.
        /// </summary>
        public void Encode()
        {
            //112 bytes
            int offset = 0;
            // The buffer size and the offset steps must stay in step. Each BlockCopy advances
            // offset by 4, so the last write ends at byte 112.
            int length = 112;
            // A fresh array is allocated on every call, so an array handed out earlier through
            // RawData keeps its old contents.
            byte[] outbyte = new byte[length];
            // BitConverter.GetBytes yields 4 bytes in the platform's byte order: on a
            // little-endian machine appMsgSent = 258 writes 02 01 00 00 at offsets 0..3.
            Buffer.BlockCopy(BitConverter.GetBytes(appMsgSent), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(appMsgReceived), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(criticalMsgReceived), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(criticalMsgSent), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(discardedMsg), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(errorMsgSent), 0, outbyte, offset, 4); offset += 4;

            // Offsets 24 to 44; Decode must read these six in the same order.
            Buffer.BlockCopy(BitConverter.GetBytes(errorMsgReceived), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(checksumError), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(timeout), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(successAuthentication), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(sessionKeyChanges), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(failedSessionKeyChanges), 0, outbyte, offset, 4); offset += 4;

            // Offsets 48 to 68, same order as in Decode.
            Buffer.BlockCopy(BitConverter.GetBytes(updateKeychanges), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(authenticationFailure), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(authorizationFailure), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(unexpectedResponse), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(noResponse), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(aggressiveNotSupp), 0, outbyte, offset, 4); offset += 4;

            // Offsets 72 to 92.
            Buffer.BlockCopy(BitConverter.GetBytes(macAlgorithmNotSupp), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(keywrapAlgorithmNotSupp), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(updateKeyNotPermitted), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(unknownUser), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(dNP3RequestOutOfRangeLow), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(dNP3RequestOutOfRangeHigh), 0, outbyte, offset, 4); offset += 4;

            // Offsets 96 to 108; after the last write offset equals length.
            Buffer.BlockCopy(BitConverter.GetBytes(nodeNumberMismatch), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(selectSizeTooBig), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(selectOperateDataMismatch), 0, outbyte, offset, 4); offset += 4;
            Buffer.BlockCopy(BitConverter.GetBytes(invalidTagAddress), 0, outbyte, offset, 4); offset += 4;

            // rawData is replaced only after the whole array is filled, so this method never
            // exposes a partly written block.
            rawData = outbyte;
        }

        public bool Decode()
        {
            // Rejects a block shorter than 112 bytes before touching any field, so on false every
            // counter keeps its previous value; a longer block is accepted and bytes past 112 are
            // ignored.
            if (rawData.Length < 112) return false;
            int offset = 0;

            //112 bytes
            this.appMsgSent = BitConverter.ToUInt32(rawData, offset); offset += 4;
            // Reads in Encode's order and byte order: bytes 02 01 00 00 at offset 4 give
            // appMsgReceived = 258 on a little-endian machine.
            this.appMsgReceived = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.criticalMsgReceived = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.criticalMsgSent = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.discardedMsg = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.errorMsgSent = BitConverter.ToUInt32(rawData, offset); offset += 4;

            // Offsets 24 to 44.
            this.errorMsgReceived = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.checksumError = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.timeout = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.successAuthentication = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.sessionKeyChanges = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.failedSessionKeyChanges = BitConverter.ToUInt32(rawData, offset); offset += 4;

            // Offsets 48 to 68.
            this.updateKeychanges = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.authenticationFailure = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.authorizationFailure = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.unexpectedResponse = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.noResponse = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.aggressiveNotSupp = BitConverter.ToUInt32(rawData, offset); offset += 4;

            // Offsets 72 to 92.
            this.macAlgorithmNotSupp = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.keywrapAlgorithmNotSupp = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.updateKeyNotPermitted = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.unknownUser = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.dNP3RequestOutOfRangeLow = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.dNP3RequestOutOfRangeHigh = BitConverter.ToUInt32(rawData, offset); offset += 4;

            // Offsets 96 to 108, the final 16 bytes.
            this.nodeNumberMismatch = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.selectSizeTooBig = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.selectOperateDataMismatch = BitConverter.ToUInt32(rawData, offset); offset += 4;
            this.invalidTagAddress = BitConverter.ToUInt32(rawData, offset); offset += 4;

            // True means all 28 counters were overwritten from the block; the values themselves
            // get no checksum or range check.
            return true;
        }
    }
}
