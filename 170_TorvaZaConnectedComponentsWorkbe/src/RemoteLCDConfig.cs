using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.RemoteLCD;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.IO;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class RemoteLCDConfig : CIPFile
    {
        /// <summary>
        /// Initialised here so the constructor below sees true and sets the serial-port bit in the
        /// default control word.
        /// </summary>
        private bool serialPortForRemoteLCD = true;

        ///<summary> Serial port on the controller to display content on LCD.</summary>
        private const UInt16 SERIALPORT_FOR_REMOTE_LCD_ENABLE = 1 << 10;
        /// <summary> Use customized boot message.</summary>
        private const UInt16 CUSTOMIZED_BOOT_MSG_ENABLE = 1 << 6;

        //[12, 7]: the background color of the Remote LCD panel
        private const UInt16 BACKLIGHT_COLOR_WHITE = 0;
        /// <summary>
        /// Colour values sit in bits 3 and 4 of the control word, e.g. green 0x18 sets both.
        /// </summary>
        private const UInt16 BACKLIGHT_COLOR_BLUE = 0x8;
        private const UInt16 BACKLIGHT_COLOR_RED = 0x10;
        private const UInt16 BACKLIGHT_COLOR_GREEN = 0x18;

        //[2, 1]: the backlight control setting
        private const UInt16 BACKLIGHT_COLOR_MODE_ALWAYS_OFF = 0;
        /// <summary>
        /// Backlight mode uses the two low bits of the control word.
        /// </summary>
        private const UInt16 BACKLIGHT_COLOR_MODE_ON_FOR_TIME = 0x1;
        private const UInt16 BACKLIGHT_COLOR_MODE_ALWAYS_ON = 0x2;

        public RemoteLCDConfig() : this(null) { }

        /// <summary>
        /// The file is twelve UInt16 words, 24 bytes, and FromPacket requires exactly that size.
        /// </summary>
        public RemoteLCDConfig(IMicro800Data data) : 
            base(345, 12 * sizeof(UInt16), data)
        {
            //default 
            BacklightTime = (UInt16) RemoteLCD_PPICD_Constants.RemoteLCD_BacklightTime_Default;
            LCDContrast = (UInt16) RemoteLCD_PPICD_Constants.RemoteLCD_Contrast_Default;
            P_Button = 1;
            // Default control word is 0x40 | 0x1 | 0x400 = 0x441: custom boot message, white,
            // backlight on for a time, serial port enabled.
            ControlWord = CUSTOMIZED_BOOT_MSG_ENABLE;
            ControlWord |= BACKLIGHT_COLOR_WHITE;
            ControlWord |= BACKLIGHT_COLOR_MODE_ON_FOR_TIME;
            if (serialPortForRemoteLCD)
            {
                ControlWord |= SERIALPORT_FOR_REMOTE_LCD_ENABLE;
            }
        }

        public bool UserConfigured          //0 - Onboard only, 1 - Onboard + Remote
        {
            get { return serialPortForRemoteLCD; }
            // Setting true only adds the serial-port bit; setting false clears only that bit,
            // keeping any colour and backlight-mode bits.
            set
            {
                serialPortForRemoteLCD = value; //keep the device state in sync
                if (serialPortForRemoteLCD)
                {
                    ControlWord = (UInt16) (SERIALPORT_FOR_REMOTE_LCD_ENABLE | ControlWord);
                }
                else
                {
                    ControlWord = (UInt16) (ControlWord & ~SERIALPORT_FOR_REMOTE_LCD_ENABLE);
                }
            }
        }

        public byte LCDTypeConfigured       //1 byte coded for LCD type.
        { get; set; }

        public byte LCDTypeActual { get; set; }

        public byte LCDSeries { get; set; }

        public byte LCDRevision { get; set; }

        public UInt16 LCDFWRevision { get; set; }

        public UInt16 ControlWord { get; set; }

        public UInt16 LCDStatus { get; set; }

        public UInt16 KeyPadInputStatus { get; set; }

        public UInt16 DataInputTimeout { get; set; }

        public UInt16 OperationError { get; set; }

        public UInt16 P_Button { get; set; }

        public UInt16 LCDContrast { get; set; }     //Lower 8 bit is active value. User assigns only 9 - 13. Others are reserved for future.

        public UInt16 BacklightTime { get; set; }   //Light out duration in seconds

        #region CIPFile overrides

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {

            if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, 
                new List<Guid> { SuperTDBConstants.GUID_Download }, ACDDL.RemoteLCD);
            }

            return new UploadDownloadInfo(eUploadDownload.Upload,
                new List<Guid> { SuperTDBConstants.GUID_Upload }, ACDDL.RemoteLCD);

        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RemoteLCDConfig;
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // The size must match exactly, unlike the boot message file, which accepts longer
            // data.
            if ((data == null) || (data.Length == 0) || (data.Length != FileSize))
            {
                throw new ArgumentException();
            }

            using (MemoryStream msstm = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(msstm, SuperTDB.Instance.IsBigEndianController))
                {
                    //Word 1, Declared/Received LCD type
                    UInt16 LCDType = reader.ReadUInt16();
                    // The high byte is the configured LCD type, the low byte the actual one;
                    // ToPacket rebuilds the word the same way.
                    this.LCDTypeConfigured = (byte)((LCDType & 0xff00) >> 8);
                    this.LCDTypeActual = (byte)((LCDType) & 0xff);

                    //Word 2, LCD Series/Revision
                    UInt16 LCDSeriesRevision = reader.ReadUInt16();
                    this.LCDSeries = (byte)((LCDSeriesRevision & 0xff00) >> 8);
                    this.LCDRevision = (byte)((LCDSeriesRevision) & 0xff); 

                    //Word 3, LCD firmware revision
                    this.LCDFWRevision = reader.ReadUInt16();

                    //Word 4, Word 5, Control word and status word
                    this.ControlWord = reader.ReadUInt16();
                    // Keeps the UserConfigured flag consistent with the control word just read,
                    // without rewriting the control word.
                    serialPortForRemoteLCD = Convert.ToBoolean(SERIALPORT_FOR_REMOTE_LCD_ENABLE & ControlWord);
                    this.LCDStatus = reader.ReadUInt16();

                    //Word 6, Key-in status
                    this.KeyPadInputStatus = reader.ReadUInt16();

                    //Word 7, Word 8, Data input operation status
                    this.DataInputTimeout = reader.ReadUInt16();
                    this.OperationError = reader.ReadUInt16();

                    //Word 9, [15, 0] : P Button Enable
                    this.P_Button = reader.ReadUInt16();

                    //Word 10, [7, 0] : LCD Contrast Setting,  [15, 8]: Reserved for factory use 
                    this.LCDContrast = reader.ReadUInt16();

                    //Word 11, Backlight On Time
                    this.BacklightTime = reader.ReadUInt16();

                    //Word 12,Reserved for factory use 
                    UInt16 dummy = reader.ReadUInt16();
                }
            }
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);

            //Word 1, Word 2
            UInt16 LCDType = (UInt16) ((LCDTypeConfigured << 8) | LCDTypeActual);
            writer.Add(LCDType);

            UInt16 LCDSeriesRevision = (UInt16) ((LCDSeries << 8) | LCDRevision);
            writer.Add(LCDSeriesRevision);

            //Word 3
            writer.Add(LCDFWRevision);

            //Word 4
            writer.Add(ControlWord);
            //Word 5
            writer.Add(LCDStatus);
            //Word 6: Key-in status
            writer.Add(KeyPadInputStatus);
            //Word 7
            writer.Add(DataInputTimeout);
            //Word 8:
            writer.Add(OperationError);
            //Word 9:
            writer.Add(P_Button);
            //Word 10
            writer.Add(LCDContrast);
            //Word 11
            writer.Add(BacklightTime);
            //Word 12
            UInt16 dummy = 0;
            // Word 12 is always written as zero regardless of what was read.
            writer.Add(dummy);

            return writer.Data.ToArray();
        }

        #endregion
    }
}
