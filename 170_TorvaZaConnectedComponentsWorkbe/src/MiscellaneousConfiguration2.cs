/*
 * Holds three on/off controller options packed into the low three bits of one 16-bit word,
 * transferred as a 20-byte CIP file on instance 376 under CIPFile's class code. FromPacket reads
 * the word in the controller's byte order and decodes each bit. ToPacket packs the bits back, pads
 * with 18 zero bytes and sets FileSize from the bytes written. Both upload and download are
 * offered, each tagged 0x62.
 */
using System;
using System.IO;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class MiscellaneousConfiguration2 : CIPFile
    {
        private const int EnableDisModbusBitPosition = 0;
        private const int EnableDisEnipBitPosition = 1;
        private const int HardFaultAutoRestartPosition = 2;

        public bool IsEnabledDisModbus { get; set; }
        public bool IsEnableDisEnip { get; set; }
        public bool HardFaultAutoRestart { get; set; }

        public MiscellaneousConfiguration2() : this(null) { }

        public MiscellaneousConfiguration2(IMicro800Data controllerData) : base(376, 20, controllerData) {
            // The Enip flag starts on unless SuperTDB reports a Micro830 controller; the other two
            // flags start off.
            IsEnableDisEnip = !SuperTDB.Instance.IsMicro830;
            IsEnabledDisModbus = false;
            HardFaultAutoRestart = false;
        }

        /// <summary>
        /// Download returns download info; every other value falls through to upload info.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType) {
            if (uploadDownloadType == eUploadDownload.Download) {
                return new UploadDownloadInfo(eUploadDownload.Download,
                    new System.Collections.Generic.List<Guid>() { SuperTDBConstants.GUID_Download }, 0x62);
            }
            return new UploadDownloadInfo(eUploadDownload.Upload,
                        new System.Collections.Generic.List<Guid>() { SuperTDBConstants.GUID_Upload }, 0x62);
        }

        public override Guid GetGuid() {
            return SuperTDBConstants.GUID_MiscellaneousConfig2;
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data) {
            using (var stream = new MemoryStream(data)) {
                using (var reader = new OptimusReader(stream, SuperTDB.Instance.IsBigEndianController)) {
                    // Only the first word is read and the rest of the file is ignored. For
                    // example, a word of 0x0005 sets Modbus and HardFaultAutoRestart and clears
                    // Enip.
                    ushort config = reader.ReadUInt16();
                    IsEnabledDisModbus = BitMath.BitIsSet(config, EnableDisModbusBitPosition);
                    IsEnableDisEnip = BitMath.BitIsSet(config, EnableDisEnipBitPosition);
                    HardFaultAutoRestart = BitMath.BitIsSet(config, HardFaultAutoRestartPosition);
                }
            }
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd) {
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
            ushort config = 0;

            // Starting from 0 means every bit above position 2 is sent clear.
            config = BitMath.SetBit(config, EnableDisModbusBitPosition, IsEnabledDisModbus);
            config = BitMath.SetBit(config, EnableDisEnipBitPosition, IsEnableDisEnip);
            config = BitMath.SetBit(config, HardFaultAutoRestartPosition, HardFaultAutoRestart);
            writer.Add(config);
            writer.AddRange(new byte[18]);

            // Taken from the writer, so FileSize matches the bytes actually serialized.
            FileSize = (byte)writer.Count;
            return writer.Data.ToArray();
        }
    }
}
