/*
 * Holds the remote LCD boot message settings and converts them to and from the controller's packet
 * layout. The settings are a font word, a time word, two reserved words and a text message.
 * ToPacket writes the four words through an OptimusWriter in the controller's byte order, then a
 * fixed-size block of big-endian UTF-16 text. FromPacket reads the same layout back in the same
 * order. The upload and download info both name ACDDL.Serial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.RemoteLCD ;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.IO;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class RemoteLCDBootMessageConfig : CIPFile
    {
        public UInt16 CBMFont;                  //CBM_Font
        public UInt16 CBM_Time;                 //CBM_Time
        private UInt16 Reserved02;             //  Reserved
        private UInt16 Reserved03;             //  Reserved
        public string BootMessage;             //  Boot Message.

        /// <summary>
        /// Chains to the data constructor with null, so both constructors set the same defaults.
        /// </summary>
        public RemoteLCDBootMessageConfig() : this(null) { }

        public RemoteLCDBootMessageConfig(IMicro800Data data)
            : base(346, 520, data) {

            //default value
            CBMFont = 2;
            CBM_Time = (UInt16)RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageTimeDefault;
            Reserved02 = 0;
            Reserved03 = 0;
            BootMessage = PresentationAndUIRes.RemoteLCDDefaultBootMessage;
        }

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Any value other than Download, Upload included, gets the upload info.
            if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, ACDDL.Serial);
            }
            else
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload}, ACDDL.Serial);
            }              
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RemoteLCDBootConfig;
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Null input or input shorter than FileSize throws. Longer input is accepted, and only
            // the leading fields are read.
            if (data == null || (data.Length < FileSize))
            {
                throw new ArgumentException();
            }

            using (MemoryStream msstm = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(msstm, SuperTDB.Instance.IsBigEndianController))
                {
                    // The field order matches ToPacket exactly, and the reader applies the
                    // controller's byte order to these four words.
                    CBMFont = reader.ReadUInt16();
                    CBM_Time = reader.ReadUInt16();
                    Reserved02 = reader.ReadUInt16();
                    Reserved03 = reader.ReadUInt16();
                    // The message is a fixed block of RemoteLCD_BootMessageSizeInWords 16-bit
                    // words, two bytes per character.
                    byte[] bootMessageBytes = reader.ReadBytes(RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageSizeInWords * sizeof(UInt16));
                    BootMessage = DecodeUnicode(bootMessageBytes);
                }
            }
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
         
            writer.Add(CBMFont);
            writer.Add(CBM_Time);
            writer.Add(Reserved02);
            writer.Add(Reserved03);
            // EncodeUnicode always returns the full fixed-size block, so the packet length does
            // not depend on the message length.
            writer.AddRange(EncodeUnicode(BootMessage));
       
            return writer.Data.ToArray();
        }

        private string DecodeUnicode(byte[] data)
        {
            // An empty buffer returns an empty string without going through the decoder.
            if (data == null || data.Length == 0)
            {
                return "";
            }
            // The buffer holds one char per word. Slots the decoder does not fill stay '\0' and
            // are trimmed below.
            Char[] prog = new Char[RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageSizeInWords];
            // The text is always decoded as big-endian UTF-16, whatever byte order the header
            // words used.
            UnicodeEncoding.BigEndianUnicode.GetDecoder().GetChars(data, 0, data.Length, prog, 0);
            string str = new string(prog);
            // Trimming '\0' at both ends removes the zero padding from EncodeUnicode. For example,
            // "Hi" in a four-word block decodes to "Hi\0\0" and comes back as "Hi".
            return str.Trim('\0');
        }

        private byte[] EncodeUnicode(string text) 
        {
            // The array starts zero-filled, so null or empty text yields an all-zero block of full
            // size.
            byte[] result = new byte[RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageSizeInWords * sizeof(UInt16)];

            if (String.IsNullOrEmpty(text))
            {
                return result;
            }

            // Truncating to the word count keeps the copy below inside the result. Each char
            // becomes two bytes, so a string one char too long loses its last char.
            if (text.Length > RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageSizeInWords)
            {
                text = text.Substring(0, RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageSizeInWords);
            }

            byte[] tempByteArray = UnicodeEncoding.BigEndianUnicode.GetBytes(text);
            // Bytes after the encoded text stay zero and act as the padding that DecodeUnicode
            // trims.
            Buffer.BlockCopy(tempByteArray, 0, result, 0, tempByteArray.Length);
            return result;
        }
    }
}
