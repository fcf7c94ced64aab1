/*
 * Holds socket counters fetched from the controller: seven byte-sized socket counts and eight
 * 32-bit packet counters. FromPacket fills them from fixed offsets in a raw buffer and derives the
 * non-configured TCP count from the other TCP counts. The file works only in the upload direction:
 * GetUploadDownloadInfo returns null for anything but Upload, and ToPacket always throws. Equals
 * compares the counters one by one through CompareSocketCouter. The constructors start
 * TotalAvailableSocket at eight and every other counter at zero.
 */
using System;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class SocketCounterFile : CIPFile
    {
        [NonSerialized]
        private const byte SocketCounterDefaultValue = 0x0;
        /// <summary>
        /// Starting value for TotalAvailableSocket only; every other counter starts from the zero
        /// constant above.
        /// </summary>
        [NonSerialized]
        private const byte TotalAvailableDefaultValue = 0x8;
        [NonSerialized]
        private const uint SocketCounterFileSize = 0x15;

        /// <summary>
        /// Chains to the data constructor with null, so InitializeObject runs either way.
        /// </summary>
        public SocketCounterFile()
            : this(null)
        {
        }

        public SocketCounterFile(IMicro800Data controllerData)
            : base(0x16C, 0x15, controllerData)
        {
            // Sets the defaults; FromPacket later overwrites every property.
            this.InitializeObject();
        }

        #region Properties

        public Byte TotalAvailableSocket
        { get; set; }

        public Byte CreatedSocketInstances
        { get; set; }

        public Byte TCPConnections
        { get; set; }

        public Byte TCPClientConnections
        { get; set; }

        public Byte TCPServersConnections
        { get; set; }

        public Byte UDPDatagrams
        { get; set; }

        /// <summary>
        /// Never read from the packet: FromPacket computes it as total TCP connections minus server
        /// and client connections.
        /// </summary>
        public Byte TCPNonconfigured
        { get; set; }

        /// <summary>
        /// FromPacket fills the 32-bit counters in a different order from their declaration here;
        /// the offsets are noted beside each read there.
        /// </summary>
        public UInt32 ReadUDPPacketSuccess
        { get; set; }

        public UInt32 ReadTCPPacketDropped
        { get; set; }

        public UInt32 ReadTCPPacketsSuccess
        { get; set; }

        public UInt32 WriteTCPPacketDropped
        { get; set; }

        public UInt32 WriteTCPPacketsSuccess
        { get; set; }

        public UInt32 ReadUDPPacketDropped
        { get; set; }

        public UInt32 WriteUDPPacketSuccess
        { get; set; }

        public UInt32 WriteUDPPacketsDropped
        { get; set; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Both constructors reach this, so a new instance never carries leftover values.
        /// </summary>
        private void InitializeObject()
        {
            TotalAvailableSocket = TotalAvailableDefaultValue;
            CreatedSocketInstances = SocketCounterDefaultValue;
            TCPConnections = SocketCounterDefaultValue;
            TCPClientConnections = SocketCounterDefaultValue;
            TCPServersConnections = SocketCounterDefaultValue;
            UDPDatagrams = SocketCounterDefaultValue;
            TCPNonconfigured = SocketCounterDefaultValue;
            ReadTCPPacketDropped = 0x0;
            ReadTCPPacketsSuccess = 0x0;
            ReadUDPPacketSuccess = 0x0;
            WriteTCPPacketsSuccess = 0x0;
            WriteTCPPacketDropped = 0x0;
            ReadUDPPacketDropped = 0x0;
            WriteUDPPacketSuccess = 0x0;
            WriteUDPPacketsDropped = 0x0;
        }

        /// <summary>
        /// Checks all fifteen byte and UInt32 properties and returns false at the first difference.
        /// State held by the base class is not compared. Both arguments are dereferenced, so Equals
        /// supplies a non-null other instance.
        /// </summary>
        private bool CompareSocketCouter(SocketCounterFile currentSocketCounter, SocketCounterFile otherSocketCounter)
        {
            if (currentSocketCounter.ReadTCPPacketDropped != otherSocketCounter.ReadTCPPacketDropped)
            {
                return false;
            }

            if (currentSocketCounter.ReadTCPPacketsSuccess != otherSocketCounter.ReadTCPPacketsSuccess)
            {
                return false;
            }
            if (currentSocketCounter.TotalAvailableSocket != otherSocketCounter.TotalAvailableSocket)
            {
                return false;
            }
            if (currentSocketCounter.CreatedSocketInstances != otherSocketCounter.CreatedSocketInstances)
            {
                return false;
            }
            if (currentSocketCounter.TCPConnections != otherSocketCounter.TCPConnections)
            {
                return false;
            }
            if (currentSocketCounter.TCPClientConnections != otherSocketCounter.TCPClientConnections)
            {
                return false;
            }
            if (currentSocketCounter.TCPServersConnections != otherSocketCounter.TCPServersConnections)
            {
                return false;
            }
            if (currentSocketCounter.UDPDatagrams != otherSocketCounter.UDPDatagrams)
            {
                return false;
            }
            if (currentSocketCounter.TCPNonconfigured != otherSocketCounter.TCPNonconfigured)
            {
                return false;
            }
            if (currentSocketCounter.ReadUDPPacketSuccess != otherSocketCounter.ReadUDPPacketSuccess)
            {
                return false;
            }
            if (currentSocketCounter.WriteTCPPacketsSuccess != otherSocketCounter.WriteTCPPacketsSuccess)
            {
                return false;
            }
            if (currentSocketCounter.WriteTCPPacketDropped != otherSocketCounter.WriteTCPPacketDropped)
            {
                return false;
            }
            if (currentSocketCounter.ReadUDPPacketDropped != otherSocketCounter.ReadUDPPacketDropped)
            {
                return false;
            }
            if (currentSocketCounter.WriteUDPPacketSuccess != otherSocketCounter.WriteUDPPacketSuccess)
            {
                return false;
            }
            if (currentSocketCounter.WriteUDPPacketsDropped != otherSocketCounter.WriteUDPPacketsDropped)
            {
                return false;
            }

            return true;
        }

        #endregion // Methods

        #region CIPFile Overriden Methods

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Only Upload produces info; every other request returns null, so callers must handle
            // null.
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, 
                    new List<Guid> { SuperTDBConstants.GUID_Upload }, TorvaZa.ConnectedComponentsWorkbench.Utilities.ACDDL.SocketCounter);
            }

            return null;
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPSocketCounterFile;
        }

        /// <summary>
        /// Null and non-SocketCounterFile objects are rejected first. After that, equality depends
        /// only on the counter values, and an instance of a derived type also passes the type test.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is SocketCounterFile))
            {
                return false;
            }

            SocketCounterFile objSocketCouterFile = obj as SocketCounterFile;
            return CompareSocketCouter(this, objSocketCouterFile);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override String GetDescription()
        {
            return "Socket Counter File";
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // No null or length check is made. Bytes 0 to 5 are the socket counts, and eight
            // 32-bit counters follow at offsets 6 to 34 in steps of four. A buffer shorter than 38
            // bytes throws from the indexer or BitConverter, and null throws
            // NullReferenceException.
            TotalAvailableSocket = data[0];
            CreatedSocketInstances = data[1];
            TCPConnections = data[2];
            TCPClientConnections = data[3];
            TCPServersConnections = data[4];
            UDPDatagrams = data[5];
            // The sum is computed as int and cast back to byte, which wraps in the default
            // unchecked context. For example, 5 connections with 2 server and 1 client gives 2,
            // but 1 connection with 1 server and 1 client gives -1, which becomes 255.
            TCPNonconfigured = (byte)(TCPConnections - (TCPServersConnections + TCPClientConnections));
            // The raw value is read with BitConverter in machine order and then passed through
            // BigEndian.SwapUInt32. The offsets run: 6 TCP read success, 10 TCP write success, 14
            // TCP read dropped, 18 TCP write dropped.
            ReadTCPPacketsSuccess = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 6));
            WriteTCPPacketsSuccess = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 10)); 
            ReadTCPPacketDropped = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 14));
            WriteTCPPacketDropped = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 18));
            // The UDP counters follow in the same order: 22 read success, 26 write success, 30
            // read dropped, 34 write dropped.
            ReadUDPPacketSuccess = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 22));
            WriteUDPPacketSuccess = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 26));
            ReadUDPPacketDropped = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 30));
            WriteUDPPacketsDropped = BigEndian.SwapUInt32(BitConverter.ToUInt32(data, 34));
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            // The counters are only ever uploaded, so turning this file into a packet always
            // throws.
            throw new System.NotSupportedException();
        }
        #endregion // CIPFile Overriden Methods
    }
}
