/*
 * Holds the attributes of an Ethernet link as typed fields and converts between those fields and
 * one flat byte image in RawData. Encode lays out speed, flags, MAC, two counter blocks, a control
 * word, three single-byte states and the label, one after another. The flag object is told to
 * encode itself first, while the counter and control blocks are copied from whatever RawData they
 * already hold, so those must already contain images of 44, 48 and 4 bytes. Decode walks the same
 * layout from the start, building fresh sub-objects and decoding each. After the MAC, each section
 * is read only if enough bytes remain, so a short image still returns true and the unread fields
 * keep their earlier values.
 */
using System;
using System.Text;

using telvoTor.Utility;

namespace telvoTor.ECIP.EtherNetIP
{
    public class EthernetLinkObject
    {
        /// <summary>
        /// Image produced by Encode or handed in for Decode; the constructor leaves it null, so
        /// Decode needs it assigned first.
        /// </summary>
        private byte[] rawData;
        private uint interfaceSpeed;
        private EthernetLinkInterfaceFlagObject interfaceFlags;
        private MACAddress mACAddress;
        private EthernetLinkInterfaceCountersObject interfaceCounters;
        private EthernetLinkMediaCountersObject mediaCounters;
        private EthernetLinkInterfaceControlObject interfaceControl;
        private EthernetLinkInterfaceType interfaceType;
        private EthernetLinkInterfaceState interfaceState;
        private EthernetLinkAdminState adminState;
        private string interfaceLabel;

        public byte[] RawData
        {
            set { rawData = value; }
            get { return rawData; }
        }

        public uint InterfaceSpeed
        {
            set { interfaceSpeed = value; }
            get { return interfaceSpeed; }
        }

        public EthernetLinkInterfaceFlagObject InterfaceFlags
        {
            set { interfaceFlags = value; }
            get { return interfaceFlags; }
        }

        public MACAddress MACAddress
        {
            set { mACAddress = value; }
            get { return mACAddress; }
        }

        public EthernetLinkInterfaceCountersObject InterfaceCounters
        {
            set { interfaceCounters = value; }
            get { return interfaceCounters; }
        }

        public EthernetLinkMediaCountersObject MediaCounters
        {
            set { mediaCounters = value; }
            get { return mediaCounters; }
        }

        public EthernetLinkInterfaceControlObject InterfaceControl
        {
            set { interfaceControl = value; }
            get { return interfaceControl; }
        }

        public EthernetLinkInterfaceType InterfaceType
        {
            set { interfaceType = value; }
            get { return interfaceType; }
        }

        public EthernetLinkInterfaceState InterfaceState
        {
            set { interfaceState = value; }
            get { return interfaceState; }
        }

        public EthernetLinkAdminState AdminState
        {
            set { adminState = value; }
            get { return adminState; }
        }

        public string InterfaceLabel
        {
            set { interfaceLabel = value; }
            get { return interfaceLabel; }
        }

        /// <summary>
        /// Fills every reference field so none is null, and starts the enums at Unknown or Reserved
        /// and the label at the text Unknown.
        /// </summary>
        public EthernetLinkObject()
        {
            this.interfaceSpeed = 0;
            this.interfaceFlags = new EthernetLinkInterfaceFlagObject();
            this.mACAddress = new MACAddress();
            this.interfaceCounters = new EthernetLinkInterfaceCountersObject();
            this.mediaCounters = new EthernetLinkMediaCountersObject();
            this.interfaceControl = new EthernetLinkInterfaceControlObject();
            this.interfaceType = EthernetLinkInterfaceType.Unknown;
            this.interfaceState = EthernetLinkInterfaceState.Unknown;
            this.adminState = EthernetLinkAdminState.Reserved;
            this.interfaceLabel = "Unknown";
        }

        public void Encode()
        {
            int offset = 0;
            // Fixed part is 4+4+6+44+48+4+1+1+1 = 113 bytes, so 113 plus the length of the label
            // bytes produced by ShortStringToArray gives the exact image size.
            int bufferSize = 113 + ArrayHelper.ShortStringToArray(interfaceLabel).Length;
            byte[] tempBuffer = new byte[bufferSize];

            // Offsets in the image: speed 0-3, flags 4-7, MAC 8-13, interface counters 14-57,
            // media counters 58-105, control 106-109, type 110, state 111, admin state 112, and
            // the label from 113 to the end.
            Buffer.BlockCopy(BitConverter.GetBytes(interfaceSpeed), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            // Only the flag object is re-encoded before its 32-bit RawData is copied; the blocks
            // below are taken as they currently stand.
            interfaceFlags.Encode();
            Buffer.BlockCopy(BitConverter.GetBytes(interfaceFlags.RawData), 0, tempBuffer, offset, 4);
            offset = offset + 4;
            // MAC bytes go out in their stored order, with no byte swapping.
            Buffer.BlockCopy(mACAddress.Data, 0, tempBuffer, offset, 6);
            offset = offset + 6;
            Buffer.BlockCopy(interfaceCounters.RawData, 0, tempBuffer, offset, 44);
            offset = offset + 44;
            Buffer.BlockCopy(mediaCounters.RawData, 0, tempBuffer, offset, 48);
            offset = offset + 48;
            Buffer.BlockCopy(interfaceControl.RawData, 0, tempBuffer, offset, 4);
            offset = offset + 4;
            // Each enum is cast to a single byte, so only values 0-255 survive the round trip.
            tempBuffer[offset] = (byte)interfaceType;
            offset++;
            tempBuffer[offset] = (byte)interfaceState;
            offset++;
            tempBuffer[offset] = (byte)adminState;
            offset++;
            // The label fills the buffer exactly from offset 113 to its end, because bufferSize
            // was sized with the same conversion.
            byte[] tempArray = ArrayHelper.ShortStringToArray(interfaceLabel);
            Buffer.BlockCopy(tempArray, 0, tempBuffer, offset, tempArray.Length);
            offset++;

            rawData = tempBuffer;
        }

        public bool Decode()
        {
            // Fourteen bytes is the minimum for speed, flags and MAC; a shorter image is rejected
            // before any field changes.
            if (rawData.Length < 14) return false;

            int offset = 0;

            interfaceSpeed = BitConverter.ToUInt32(rawData, offset);
            offset += 4;
            // A new flag object replaces the old one, so references taken to the previous one do
            // not see the decoded values.
            interfaceFlags = new EthernetLinkInterfaceFlagObject();
            interfaceFlags.RawData = BitConverter.ToUInt32(rawData, offset);
            interfaceFlags.Decode();
            offset += 4;
            // The existing MAC object is overwritten in place; its bool result is not checked,
            // since the 14-byte test above already ensures six bytes exist at offset 8.
            mACAddress.SetMACAddress(rawData, offset);
            offset += 6;
            // From here each section is optional: if the image ends before it, Decode returns true
            // and that section and every later one keep their prior values. For example, a 60-byte
            // image fills speed, flags, MAC and the interface counters (ending at 58), then stops
            // because 60 < 58 + 48.
            if (rawData.Length < offset + 44) return true;
            interfaceCounters = new EthernetLinkInterfaceCountersObject();
            interfaceCounters.RawData = ArrayHelper.ArraySubset(rawData, offset, 44);
            interfaceCounters.Decode();
            offset += 44;
            if (rawData.Length < offset + 48) return true;
            mediaCounters = new EthernetLinkMediaCountersObject();
            mediaCounters.RawData = ArrayHelper.ArraySubset(rawData, offset, 48);
            mediaCounters.Decode();
            offset += 48;
            if (rawData.Length < offset + 4) return true;
            interfaceControl = new EthernetLinkInterfaceControlObject();
            interfaceControl.RawData = ArrayHelper.ArraySubset(rawData, offset, 4);
            interfaceControl.Decode();
            offset += 4;
            if (rawData.Length < offset + 1) return true;
            interfaceType = (EthernetLinkInterfaceType)rawData[offset];
            offset += 1;
            if (rawData.Length < offset + 1) return true;
            interfaceState = (EthernetLinkInterfaceState)rawData[offset];
            offset += 1;
            if (rawData.Length < offset + 1) return true;
            adminState = (EthernetLinkAdminState)rawData[offset];
            offset += 1;
            if (rawData.Length < offset + 1) return true;
            // The label is parsed from all bytes remaining after the admin state byte.
            byte[] tempArray = ArrayHelper.ArraySubset(rawData, offset);
            interfaceLabel = ArrayHelper.ShortStringFromArray(tempArray);
            offset += 1;

            return true;
        }
    }
}
