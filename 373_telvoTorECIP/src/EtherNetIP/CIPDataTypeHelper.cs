/*
 * Serializes three EtherNet/IP framing pieces to and from byte arrays: a common-packet-format
 * item, the 24-byte encapsulation header with its payload, and the SendRRData body. Each class
 * keeps its fields and a RawData buffer. Encode builds RawData from the fields; Decode fills the
 * fields from RawData and returns false when the buffer is too short. ENIPSendRRData ties them
 * together: Encode puts an interface handle, a timeout and the encoded common packet format into
 * the Data of a new ENIPEncap and encodes it, and Decode reverses that from an Encap that was
 * already decoded. Multi-byte values go through BitConverter, so they follow the host's byte
 * order.
 */
using System;

namespace telvoTor.ECIP.EtherNetIP
{
    public class ENIPDataAddressItem
    {
        /// <summary>
        /// Encoded item: a 2-byte type id, a 2-byte data length, then the data bytes.
        /// </summary>
        byte[] rawData;
        ENIPCommonPacketFormatItem typeID;
        byte[] data;

        public byte[] RawData { get => rawData; set => rawData = value; }
        public ENIPCommonPacketFormatItem TypeID { get => typeID; set => typeID = value; }
        public byte[] Data { get => data; set => data = value; }

        public enum ENIPCommonPacketFormatItem:ushort
        {
            NullAddressItem = 0,
            ConnectedAddressItem = 0x00a1,
            SequencedAddressItem = 0x8002,
            UnconnectedDataItem = 0x00b2,
            ConnectedDataItem = 0x00b1,
            SocketAddressItemOT = 0x8000,
            SocketAddressItemTO = 0x8001,

        }

        public ENIPDataAddressItem()
        {
            typeID = ENIPCommonPacketFormatItem.NullAddressItem;
            // With an empty array, Encode can run with no payload and gives a 4-byte item with
            // length 0.
            data = new byte[0];
        }

        public void Encode()
        {
            int index = 0;
            // Example: TypeID UnconnectedDataItem (0x00b2) with 3 data bytes gives a 7-byte buffer
            // made of the type, the length 3, and the three data bytes.
            int length = 2 + 2 + data.Length;
            byte[] buf = new byte[length];
            //type id
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)TypeID), 0, buf, index, 2);
            // GetBytes on the int data length returns 4 bytes, and only the first 2 are copied
            // into the length field; on a little-endian host these are the low 16 bits.
            index += 2;
            //length
            Buffer.BlockCopy(BitConverter.GetBytes(data.Length), 0, buf, index, 2);
            index += 2;
            //data
            Buffer.BlockCopy(data, 0, buf, index, data.Length);
            index += 2;

            rawData = buf;
        }

        public bool Decode()
        {
            // Four bytes are needed for the type id and the length; a shorter buffer returns false
            // and leaves every field unchanged.
            if (rawData.Length < 2 + 2)
            {
                return false;
            }
            int index = 0;
            //type id
            typeID = (ENIPCommonPacketFormatItem)BitConverter.ToUInt16(rawData, index);
            index += 2;
            //data length
            int len = BitConverter.ToUInt16(rawData, index);
            index += 2;
            // The declared length must fit after the header. For a 7-byte buffer, a length of 3
            // passes, while a length of 4 returns false after typeID has already been overwritten.
            // Bytes after 4 + len are ignored.
            if (rawData.Length < 2 + 2 + len)
            {
                return false;
            }
            //data
            data = new byte[len];
            Buffer.BlockCopy(rawData, 2 + 2, data, 0, len);
            return true;
        }
    }

    public class ENIPEncap
    {
        /// <summary>
        /// Encoded frame: command, length, session handle, status, sender context and options
        /// (2+2+4+4+8+4 = 24 header bytes), then the data.
        /// </summary>
        byte[] rawData;
        ENIPCommand command;
        UInt16 length;
        uint sessionHandle;
        ENIPStatus status;
        ulong senderContext;
        uint options;
        /// <summary>
        /// Data has no default value, so it must be set before Encode, which reads its Length.
        /// </summary>
        byte[] data;

        public byte[] RawData { get => rawData; set => rawData = value; }
        public ENIPCommand Command { get => command; set => command = value; }
        public ushort Length { get => length; set => length = value; }
        public uint SessionHandle { get => sessionHandle; set => sessionHandle = value; }
        public ENIPStatus Status { get => status; set => status = value; }
        public ulong SenderContext { get => senderContext; set => senderContext = value; }
        public uint Options { get => options; set => options = value; }
        public byte[] Data { get => data; set => data = value; }

        public enum ENIPCommand : ushort
        {
            ListServices = 0x04,
            ListIdentity = 0x63,
            ListInterfaces = 0x64,
            RegisterSession = 0x65,
            UnRegisterSession = 0x66,
            SendRRData = 0x6f,
            SendUnitData = 0x70,
        }

        public enum ENIPStatus:uint
        {
            Success = 0x0,
            InvalidCommand = 0x01,
            InsufficientMemory = 0x02,
            InvalidData = 0x03,
            InvalidSessionHandle = 0x64,
            InvalidMessagelength = 0x65,
            UnsupportedProtocolVersion = 0x69,
        }

        public ENIPEncap()
        {
            command = 0;
            length = 0;
            sessionHandle = 0;
            status = ENIPStatus.Success;
            senderContext = 0;
            options = 0;
        }
        public void Encode()
        {
            int index = 0;
            // Example: 10 bytes of data give a 34-byte frame with 10 in the length field.
            int length = 2 + 2 + 4 + 4 + 8 + 4 + data.Length;
            // The length field is always recomputed from data, so any Length set by the caller is
            // overwritten. The ushort cast keeps only the low 16 bits, so 70000 bytes would record
            // 4464.
            this.length = (ushort)data.Length;
            byte[] buf = new byte[length];
            //commmand
            Buffer.BlockCopy(BitConverter.GetBytes((UInt16)command), 0, buf, index, 2);
            index += 2;
            //length
            this.length = (ushort)data.Length;
            Buffer.BlockCopy(BitConverter.GetBytes(this.length), 0, buf, index, 2);
            index += 2;
            //sessionHandle
            Buffer.BlockCopy(BitConverter.GetBytes(sessionHandle), 0, buf, index, 4);
            index += 4;
            //status
            Buffer.BlockCopy(BitConverter.GetBytes((UInt32)status), 0, buf, index, 4);
            index += 4;
            //senderContext
            Buffer.BlockCopy(BitConverter.GetBytes(senderContext), 0, buf, index, 8);
            index += 8;
            //options
            Buffer.BlockCopy(BitConverter.GetBytes(options), 0, buf, index, 4);
            index += 4;
            //data
            Buffer.BlockCopy(data, 0, buf, index, data.Length);
            index++;

            rawData = buf;
        }

        public bool Decode()
        {
            // The full 24-byte header must be present; shorter input returns false before any
            // field is touched.
            if (rawData.Length < 2 + 2 + 4 + 4 + 8 + 4)
            {
                return false;
            }
            int index = 0;
            //command
            command = (ENIPCommand)BitConverter.ToUInt16(rawData, index);
            index += 2;
            //length
            length = BitConverter.ToUInt16(rawData, index);
            index += 2;
            //sessionHandle
            sessionHandle = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //status
            status = (ENIPStatus)BitConverter.ToUInt32(rawData, index);
            index += 4;
            //senderContext
            senderContext = BitConverter.ToUInt64(rawData, index);
            index += 8;
            //options
            options = BitConverter.ToUInt32(rawData, index);
            index += 4;
            // The header's own length field decides how much payload is taken. With length 10 the
            // buffer needs 34 bytes, and trailing bytes after that are not copied. A shorter
            // buffer sets data to null and returns false, with the header fields already updated.
            if (rawData.Length < 2 + 2 + 4 + 4 + 8 + 4 + length)
            {
                data = null;
                return false;
            }
            //data
            data = new byte[length];
            Buffer.BlockCopy(rawData, index, data, 0, length);
            return true;
        }
    }

    public class ENIPSendRRData
    {
        /// <summary>
        /// Encode replaces this with a new encapsulation. Decode reads it, so it must be assigned
        /// and decoded before Decode is called.
        /// </summary>
        ENIPEncap encap;
        uint interfaceHandle;
        ushort timeout;
        ENIPCommonPacketFormat commonPacketFormat;

        public ENIPEncap Encap { get => encap; set => encap = value; }
        public uint InterfaceHandle { get => interfaceHandle; set => interfaceHandle = value; }
        public ushort Timeout { get => timeout; set => timeout = value; }
        public ENIPCommonPacketFormat CommonPacketFormat { get => commonPacketFormat; set => commonPacketFormat = value; }

        public ENIPSendRRData()
        {
            interfaceHandle = 0;
            timeout = 10;
            commonPacketFormat = new ENIPCommonPacketFormat();
        }
        public void Encode()
        {
            int index = 0;
            // The common packet format is encoded first, so that its RawData exists and its length
            // can size the body buffer.
            commonPacketFormat.Encode();

            int length = 4 + 2 + commonPacketFormat.RawData.Length;
            byte[] buf = new byte[length];
            //Interface Handle
            Buffer.BlockCopy(BitConverter.GetBytes(interfaceHandle), 0, buf, index, 4);
            index += 4;
            //Timeout
            Buffer.BlockCopy(BitConverter.GetBytes(timeout), 0, buf, index, 2);
            index += 2;
            //Raw Buf
            Buffer.BlockCopy(commonPacketFormat.RawData, 0, buf, index, commonPacketFormat.RawData.Length);

            ENIPEncap encap = new ENIPEncap();
            encap.Data = buf;
            encap.Command = ENIPEncap.ENIPCommand.SendRRData;
            encap.Status = ENIPEncap.ENIPStatus.Success;
            encap.SenderContext = 0;
            // The session handle is written as 0 here, and the new encapsulation replaces any
            // Encap assigned earlier.
            encap.SessionHandle = 0;
            encap.Encode();

            this.encap = encap;
        }

        public bool Decode()
        {
            // Only a SendRRData encapsulation is accepted; any other command returns false before
            // the body is read.
            if (encap.Command != ENIPEncap.ENIPCommand.SendRRData)
            {
                return false;
            }

            byte[] buf = encap.Data;
            // Six bytes hold the interface handle and the timeout. A body of exactly 6 bytes
            // passes an empty array to the common packet format.
            if (buf.Length < 6)
            {
                return false;
            }
            int index = 0;
            //Interface Handle
            interfaceHandle = BitConverter.ToUInt32(buf, index);
            index += 4;
            //Timeout
            timeout = BitConverter.ToUInt16(buf, index);
            index += 2;
            //data
            byte[] data = new byte[buf.Length - 4 - 2];
            Buffer.BlockCopy(buf, 4 + 2, data, 0, buf.Length - 4 - 2);

            // A new common packet format is created on every call, and its own Decode gives the
            // result of this method.
            commonPacketFormat = new ENIPCommonPacketFormat();
            commonPacketFormat.RawData = data;
            return commonPacketFormat.Decode();
        }
    }
}
