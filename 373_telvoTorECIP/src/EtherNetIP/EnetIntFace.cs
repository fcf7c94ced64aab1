/*
 * Converts Ethernet link attributes between object fields and their encoded form. Three classes
 * use fixed-size byte arrays: the interface control word plus a forced speed (4 bytes), eleven
 * interface counters (44 bytes) and twelve media counters (48 bytes). Each is written as
 * consecutive 16-bit or 32-bit values through BitConverter in host byte order. The interface flag
 * class instead packs its booleans and a 3-bit negotiation status into a single uint. In each
 * class, Encode rebuilds the raw value from the fields and Decode reverses it, returning false
 * only when a byte array is too short.
 */
using System;
using telvoTor.Utility;

namespace telvoTor.ECIP.EtherNetIP
{
    //3.4.3.1.2  Instance Attribute 5 - Link Interface Control Object
    public class EthernetLinkInterfaceControlObject
    {
        /// <summary>
        /// Four bytes once encoded: a 16-bit control word at offset 0 and the 16-bit forced speed
        /// at offset 2.
        /// </summary>
        byte[] rawData;
        bool autoNegotiateEnable;
        bool forcedFullDuplexMode;
        UInt16 forcedInterfaceSpeed;

        public byte[] RawData { get => rawData; set => rawData = value; }
        public bool AutoNegotiateEnable { get => autoNegotiateEnable; set => autoNegotiateEnable = value; }
        public bool ForcedFullDuplexMode { get => forcedFullDuplexMode; set => forcedFullDuplexMode = value; }
        public ushort ForcedInterfaceSpeed { get => forcedInterfaceSpeed; set => forcedInterfaceSpeed = value; }

        public EthernetLinkInterfaceControlObject()
        {
            autoNegotiateEnable = false;
            forcedFullDuplexMode = false;
            forcedInterfaceSpeed = 0;
        }

        public void Encode()
        {
            int index = 0;
            int length = 2 + 2;
            byte[] buf = new byte[length];

            //Attribute 1: Interface Control
            UInt16 tmp = 0;
            // The control word starts at 0, and only positions 0 and 1 are written from the two
            // flags; no other position is ever written.
            NumberHelper.SetBitValue(ref tmp, 0, autoNegotiateEnable);
            NumberHelper.SetBitValue(ref tmp, 1, forcedFullDuplexMode);
            Buffer.BlockCopy(BitConverter.GetBytes(tmp), 0, buf, index, 2);
            index += 2;
            //Attribute 2: Forced Interface Speed
            Buffer.BlockCopy(BitConverter.GetBytes(forcedInterfaceSpeed), 0, buf, index, 2);
            index += 2;

            // RawData is replaced by a new 4-byte array, so an array assigned earlier is never
            // written into.
            rawData = buf;
        }

        public bool Decode()
        {
            // Fewer than 4 bytes returns false and leaves the fields unchanged; bytes after the
            // first four are ignored.
            if (rawData.Length < 2 + 2)
            {
                return false;
            }
            int index = 0;
            //Attribute 1: Interface Control
            UInt16 tmp = BitConverter.ToUInt16(rawData, index);
            index += 2;
            // Only positions 0 and 1 of the control word are read back, so any other bits in
            // received data are dropped.
            autoNegotiateEnable = NumberHelper.CheckBitValue(tmp, 0);
            forcedFullDuplexMode = NumberHelper.CheckBitValue(tmp, 1);
            //Attribute 2: Forced Interface Speed
            forcedInterfaceSpeed = BitConverter.ToUInt16(rawData, index);
            index += 2;
            return true;
        }
    }

    //3.4.3.1.3 Instance Attribute 7 - Interface Counters
    public class EthernetLinkInterfaceCountersObject
    {
        /// <summary>
        /// Eleven 32-bit counters stored back to back, 44 bytes in all, in the same order in Encode
        /// and Decode.
        /// </summary>
        byte[] rawData;
        uint inOctets;
        uint inUCastPackets;
        uint inNUCastPackets;
        uint inDiscards;
        uint inErrors;
        uint inUnknownProtocols;
        uint outOctets;
        uint outUCastPackets;
        uint outNUCastPackets;
        uint outDiscards;
        uint outErrors;

        public byte[] RawData { get => rawData; set => rawData = value; }
        public uint InOctets { get => inOctets; set => inOctets = value; }
        public uint InUCastPackets { get => inUCastPackets; set => inUCastPackets = value; }
        public uint InNUCastPackets { get => inNUCastPackets; set => inNUCastPackets = value; }
        public uint InDiscards { get => inDiscards; set => inDiscards = value; }
        public uint InErrors { get => inErrors; set => inErrors = value; }
        public uint InUnknownProtocols { get => inUnknownProtocols; set => inUnknownProtocols = value; }
        public uint OutOctets { get => outOctets; set => outOctets = value; }
        public uint OutUCastPackets { get => outUCastPackets; set => outUCastPackets = value; }
        public uint OutNUCastPackets { get => outNUCastPackets; set => outNUCastPackets = value; }
        public uint OutDiscards { get => outDiscards; set => outDiscards = value; }
        public uint OutErrors { get => outErrors; set => outErrors = value; }

        public EthernetLinkInterfaceCountersObject()
        {
            // All counters start at zero, so a new object encodes to 44 zero bytes.
            inOctets = 0;
            inUCastPackets = 0;
            inNUCastPackets = 0;
            inDiscards = 0;
            inErrors = 0;
            inUnknownProtocols = 0;
            outOctets = 0;
            outUCastPackets = 0;
            outNUCastPackets = 0;
            outDiscards = 0;
            outErrors = 0;
        }

        public void Encode()
        {
            int index = 0;
            // 11 × 4 = 44 bytes. Each counter sits at offset 4 × (attribute number − 1); for
            // example, OutOctets, attribute 7, is at offset 24.
            int length = 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4;
            byte[] buf = new byte[length];
            //Attribute 1: InOctets
            Buffer.BlockCopy(BitConverter.GetBytes(inOctets), 0, buf, index, 4);
            index += 4;
            //Attribute 2: InUCastPackets
            Buffer.BlockCopy(BitConverter.GetBytes(inUCastPackets), 0, buf, index, 4);
            index += 4;
            //Attribute 3: InNUCastPackets
            Buffer.BlockCopy(BitConverter.GetBytes(inNUCastPackets), 0, buf, index, 4);
            index += 4;
            //Attribute 4: InDiscards
            Buffer.BlockCopy(BitConverter.GetBytes(inDiscards), 0, buf, index, 4);
            index += 4;
            //Attribute 5: InErrors
            Buffer.BlockCopy(BitConverter.GetBytes(inErrors), 0, buf, index, 4);
            index += 4;
            //Attribute 6: InUnknownProtocols
            Buffer.BlockCopy(BitConverter.GetBytes(inUnknownProtocols), 0, buf, index, 4);
            index += 4;
            //Attribute 7: OutOctets
            Buffer.BlockCopy(BitConverter.GetBytes(outOctets), 0, buf, index, 4);
            index += 4;
            //Attribute 8: OutUCastPackets
            Buffer.BlockCopy(BitConverter.GetBytes(outUCastPackets), 0, buf, index, 4);
            index += 4;
            //Attribute 9: OutNUCastPackets
            Buffer.BlockCopy(BitConverter.GetBytes(outNUCastPackets), 0, buf, index, 4);
            index += 4;
            //Attribute 10: OutDiscards
            Buffer.BlockCopy(BitConverter.GetBytes(outDiscards), 0, buf, index, 4);
            index += 4;
            //Attribute 11: OutErrors
            Buffer.BlockCopy(BitConverter.GetBytes(outErrors), 0, buf, index, 4);
            index += 4;

            // Each Encode allocates a new array, so a caller holding the previous RawData keeps
            // the old values.
            rawData = buf;
        }

        public bool Decode()
        {
            // A buffer under 44 bytes returns false and keeps the previous counter values; a
            // longer buffer is read only up to byte 44.
            if (rawData.Length < 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4)
            {
                return false;
            }
            int index = 0;
            //Attribute 1: InOctets
            inOctets = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 2: InUCastPackets
            inUCastPackets = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 3: InNUCastPackets
            inNUCastPackets = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 4: InDiscards
            inDiscards = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 5: InErrors
            inErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 6: InUnknownProtocols
            inUnknownProtocols = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 7: OutOctets
            outOctets = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 8: OutUCastPackets
            outUCastPackets = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 9: OutNUCastPackets
            outNUCastPackets = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 10: OutDiscards
            outDiscards = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 11: OutErrors
            outErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            return true;
        }
    }

    //3.4.3.1.4 Instance Attribute 6 - Interface Flag
    public class EthernetLinkInterfaceFlagObject
    {
        /// <summary>
        /// The whole attribute is one uint rather than a byte array, so Decode has no length to
        /// check and returns true on every call.
        /// </summary>
        uint rawData;
        bool linkStatusActive;
        bool fullDuplex;
        /// <summary>
        /// Negotiation status takes bits 2 to 4, so a round trip keeps only enum values 0 to 7.
        /// </summary>
        EthernetLinkInterfaceFlag negotiationStatus;
        bool manualSettingsRequireReset;
        bool localHardwareFault;

        /// <summary>
        /// Set this before Decode and read it after Encode; no byte array is involved for this
        /// attribute.
        /// </summary>
        public uint RawData { get => rawData; set => rawData = value; }
        public bool LinkStatusActive { get => linkStatusActive; set => linkStatusActive = value; }
        public bool FullDuplex { get => fullDuplex; set => fullDuplex = value; }
        public EthernetLinkInterfaceFlag NegotiationStatus { get => negotiationStatus; set => negotiationStatus = value; }
        public bool ManualSettingsRequireReset { get => manualSettingsRequireReset; set => manualSettingsRequireReset = value; }
        public bool LocalHardwareFault { get => localHardwareFault; set => localHardwareFault = value; }

        public EthernetLinkInterfaceFlagObject()
        {
            linkStatusActive = false;
            fullDuplex = false;
            negotiationStatus = EthernetLinkInterfaceFlag.ForcedNotAuto;
            manualSettingsRequireReset = false;
            localHardwareFault = false;
        }

        public void Encode()
        {
            // Starting from 0, positions 0 and 1 take the link and duplex flags, and positions 5
            // and 6 take the reset and fault flags.
            uint tmp = 0;
            NumberHelper.SetBitValue(ref tmp, 0, linkStatusActive);
            NumberHelper.SetBitValue(ref tmp, 1, fullDuplex);
            // The status is shifted into bits 2 to 4 and OR'd into the word; for example, status 3
            // becomes 3 << 2 = 12 (0x0C).
            uint val = (uint)((byte)negotiationStatus << 2);
            tmp |= val;
            NumberHelper.SetBitValue(ref tmp, 5, manualSettingsRequireReset);
            NumberHelper.SetBitValue(ref tmp, 6, localHardwareFault);
            // The packed word replaces RawData in full, so no bits from an earlier value carry
            // over.
            rawData = tmp;
        }

        public bool Decode()
        {
            // Each flag is read from the same position Encode wrote it to, so Encode followed by
            // Decode restores every field when the status is 0 to 7.
            linkStatusActive = NumberHelper.CheckBitValue(rawData, 0);
            fullDuplex = NumberHelper.CheckBitValue(rawData, 1);
            // Shifting right by 2 and masking with 0x07 isolates bits 2 to 4. For a raw value of
            // 0x0D (binary 1101) this gives 3, whatever the flag bits 0, 1, 5 and 6 hold.
            uint val = (rawData >> 2) & 0x07;
            // Casting the 3-bit value to the enum does not check that a member with that value
            // exists.
            negotiationStatus = (EthernetLinkInterfaceFlag)((byte)val);
            manualSettingsRequireReset = NumberHelper.CheckBitValue(rawData, 5);
            localHardwareFault = NumberHelper.CheckBitValue(rawData, 6);
            return true;
        }
    }

    //3.4.3.1.5 Instance Attribute 8 - Media Counters
    public class EthernetLinkMediaCountersObject
    {
        /// <summary>
        /// Twelve 32-bit counters, 48 bytes in all, in a fixed order shared by Encode and Decode.
        /// </summary>
        byte[] rawData;
        uint alignmentErrors;
        uint fCSErrors;
        uint singleCollisions;
        uint multipleCollisions;
        uint sQETestErrors;
        uint deferredTransmissions;
        uint lateCollisions;
        uint excessiveCollisions;
        uint mACTransmitErrors;
        uint carrierSenseErrors;
        uint frameTooLong;
        uint mACReceiveErrors;

        public byte[] RawData { get => rawData; set => rawData = value; }
        public uint AlignmentErrors { get => alignmentErrors; set => alignmentErrors = value; }
        public uint FCSErrors { get => fCSErrors; set => fCSErrors = value; }
        public uint SingleCollisions { get => singleCollisions; set => singleCollisions = value; }
        public uint MultipleCollisions { get => multipleCollisions; set => multipleCollisions = value; }
        public uint SQETestErrors { get => sQETestErrors; set => sQETestErrors = value; }
        public uint DeferredTransmissions { get => deferredTransmissions; set => deferredTransmissions = value; }
        public uint LateCollisions { get => lateCollisions; set => lateCollisions = value; }
        public uint ExcessiveCollisions { get => excessiveCollisions; set => excessiveCollisions = value; }
        public uint MACTransmitErrors { get => mACTransmitErrors; set => mACTransmitErrors = value; }
        public uint CarrierSenseErrors { get => carrierSenseErrors; set => carrierSenseErrors = value; }
        public uint FrameTooLong { get => frameTooLong; set => frameTooLong = value; }
        public uint MACReceiveErrors { get => mACReceiveErrors; set => mACReceiveErrors = value; }

        public EthernetLinkMediaCountersObject()
        {
            // All counters start at zero, so a new object encodes to 48 zero bytes until values
            // are set.
            alignmentErrors = 0;
            fCSErrors = 0;
            singleCollisions = 0;
            multipleCollisions = 0;
            sQETestErrors = 0;
            deferredTransmissions = 0;
            lateCollisions = 0;
            excessiveCollisions = 0;
            mACTransmitErrors = 0;
            carrierSenseErrors = 0;
            frameTooLong = 0;
            mACReceiveErrors = 0;
        }

        public void Encode()
        {
            int index = 0;
            // 12 × 4 = 48 bytes. MACReceiveErrors, attribute 12, lands at offset 44 and fills the
            // last four bytes.
            int length = 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4;
            byte[] buf = new byte[length];
            //Attribute 1: AlignmentErrors
            Buffer.BlockCopy(BitConverter.GetBytes(alignmentErrors), 0, buf, index, 4);
            index += 4;
            //Attribute 2: FCSErrors
            Buffer.BlockCopy(BitConverter.GetBytes(fCSErrors), 0, buf, index, 4);
            index += 4;
            //Attribute 3: SingleCollisions
            Buffer.BlockCopy(BitConverter.GetBytes(singleCollisions), 0, buf, index, 4);
            index += 4;
            //Attribute 4: MultipleCollisions
            Buffer.BlockCopy(BitConverter.GetBytes(multipleCollisions), 0, buf, index, 4);
            index += 4;
            //Attribute 5: SQETestErrors
            Buffer.BlockCopy(BitConverter.GetBytes(sQETestErrors), 0, buf, index, 4);
            index += 4;
            //Attribute 6: DeferredTransmissions
            Buffer.BlockCopy(BitConverter.GetBytes(deferredTransmissions), 0, buf, index, 4);
            index += 4;
            //Attribute 7: LateCollisions
            Buffer.BlockCopy(BitConverter.GetBytes(lateCollisions), 0, buf, index, 4);
            index += 4;
            //Attribute 8: ExcessiveCollisions
            Buffer.BlockCopy(BitConverter.GetBytes(excessiveCollisions), 0, buf, index, 4);
            index += 4;
            //Attribute 9: MACTransmitErrors
            Buffer.BlockCopy(BitConverter.GetBytes(mACTransmitErrors), 0, buf, index, 4);
            index += 4;
            //Attribute 10: CarrierSenseErrors
            Buffer.BlockCopy(BitConverter.GetBytes(carrierSenseErrors), 0, buf, index, 4);
            index += 4;
            //Attribute 11: FrameTooLong
            Buffer.BlockCopy(BitConverter.GetBytes(frameTooLong), 0, buf, index, 4);
            index += 4;
            //Attribute 12: MACReceiveErrors
            Buffer.BlockCopy(BitConverter.GetBytes(mACReceiveErrors), 0, buf, index, 4);
            index += 4;

            // RawData is replaced by the new 48-byte array, never filled in place.
            rawData = buf;
        }

        public bool Decode()
        {
            // Fewer than 48 bytes returns false and keeps the old counter values; anything after
            // byte 48 is ignored.
            if (rawData.Length < 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4 + 4)
            {
                return false;
            }
            // Offsets advance by 4 per counter, as in Encode. Moving or inserting a counter
            // therefore has to be done in both methods to keep them aligned.
            int index = 0;
            //Attribute 1: AlignmentErrors
            alignmentErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 2: FCSErrors
            fCSErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 3: SingleCollisions
            singleCollisions = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 4: MultipleCollisions
            multipleCollisions = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 5: SQETestErrors
            sQETestErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 6: DeferredTransmissions
            deferredTransmissions = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 7: LateCollisions
            lateCollisions = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 8: ExcessiveCollisions
            excessiveCollisions = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 9: MACTransmitErrors
            mACTransmitErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 10: CarrierSenseErrors
            carrierSenseErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 11: FrameTooLong
            frameTooLong = BitConverter.ToUInt32(rawData, index);
            index += 4;
            //Attribute 12: MACReceiveErrors
            mACReceiveErrors = BitConverter.ToUInt32(rawData, index);
            index += 4;
            return true;
        }
    }
}
