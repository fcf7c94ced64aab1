using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using System.Runtime.Serialization;

namespace TORLELIX.DeviceConfiguration
{
    /// <summary>
    /// Class CIPSafetyConfigFile
    /// </summary>
    [Serializable]
    public class CIPSafetyConfigFile : CIPFile, ICIPSafetyConfigFile
    {
        #region Data member
        public static readonly string ProcessorTypeFieldName = "ProcessorType";

        public static readonly string FileKindFieldName = "FileKind";

        private static readonly int byteSize_ = 1;

        /// <summary>
        /// One byte each for processor type and file kind, written before the field data.
        /// </summary>
        private static readonly UInt32 HeaderLen = 2;//Length of Processor and FileKind, which are both 1 byte

        /// <summary>
        /// The two-byte CRC written after the field data in big-endian order.
        /// </summary>
        private static readonly UInt32 FooterLen = 2;//Length of CRC.
        #endregion Data member

        #region construction
        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="processor"></param>
        /// <param name="fileKind"></param>
        public CIPSafetyConfigFile(eProcessorType processor, byte fileKind)
        {
            IsSafetyConfigFile = true;
            Processor = processor;
            FileKind = (SafetyFileKind)fileKind;
        }
        #endregion construction

        #region properties
        /// <summary>
        /// Get or Set ProcessorType
        /// </summary>
        public eProcessorType Processor
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set FileKind
        /// </summary>
        public SafetyFileKind FileKind
        {
            get;
            set;
        }

        /// <summary>
        /// Get FileCRC
        /// </summary>
        public UInt16 FileCRC
        {
            get
            {
                return GenerateCRC();            
            }
        }

        /// <summary>
        /// Get FileSize
        /// </summary>
        public override uint FileSize
        {
            get
            {
                // Always computed from ConfigDataSize; e.g. 20 bytes of config data give 24.
                return ConfigDataSize + HeaderLen + FooterLen;
            }
        }

        #endregion properties

        #region Override methods
        /// <summary>
        /// Deserialize from buffer
        /// </summary>
        /// <param name="data"></param>
        public override void FromPacket(byte[] data)
        {
            if (data.Length != FileSize)
            {
                throw new Exception("The data size is not right");
            }

            // A first byte whose complement is 0x0A or 0x0B marks a bit-inverted packet, which is
            // inverted in place before it is read, so the caller's array is changed.
            byte firstByte = (byte)~data[0];
            if ((0x0A == firstByte) || (0x0B == firstByte))
            {
                RevertConfigData(data);
            }     

            byte[] configData = null;
            // The trailing CRC is not checked here; only the header and the next ConfigDataSize
            // bytes are read.
            ReadSafetyInfo(data, out configData);       
            
            base.FromPacket(configData);  
        }

        /// <summary>
        /// Deserialize from buffer
        /// Used only in Simulation
        /// </summary>
        /// <param name="data"></param>
        public void FromRevertedPacket(byte[] data)
        {
            if (data.Length != FileSize)
            {
                throw new Exception("The data size is not right");
            }

            // Always inverts every byte, in place, without checking the first byte.
            RevertConfigData(data);

            byte[] configData = null;
            ReadSafetyInfo(data, out configData);

            base.FromPacket(configData);
        }

        private void ReadSafetyInfo(byte[] data, out byte[] configData)
        {
            Int32 offset = 0;
            byte[] bufTmp = new byte[byteSize_];
            Buffer.BlockCopy(data, offset, bufTmp, 0, byteSize_);
            offset += byteSize_;
            Processor = (eProcessorType)ConvertUtil.ToType(bufTmp, typeof(byte));

            bufTmp = new byte[byteSize_];
            Buffer.BlockCopy(data, offset, bufTmp, 0, byteSize_);
            offset += byteSize_;
            FileKind = (SafetyFileKind)ConvertUtil.ToType(bufTmp, typeof(byte));

            configData = new byte[ConfigDataSize];
            Buffer.BlockCopy(data, offset, configData, 0, (int)ConfigDataSize);   
        }

        /// <summary>
        /// Serialize to buffer
        /// Recalculate CRC for the whole file
        /// </summary>
        /// <returns></returns>
        public override byte[] ToPacket()
        {
             List<byte> buf = new List<byte>();
             buf.AddRange(ConvertUtil.ToBytes((byte)Processor, byteSize_));
             buf.AddRange(ConvertUtil.ToBytes((byte)FileKind, byteSize_));
             buf.AddRange(base.ToPacket());
             
             // The CRC covers header and field data and is appended big-endian.
             buf.AddRange(ConvertUtil.ToBigEndianBytes(Utility.CRCCalculator.CalculateCRC(buf.ToArray())));
            return buf.ToArray();
        }

        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="info"></param>
        public override void Serialize(SerializationInfo info)
        {
            info.AddValue(ProcessorTypeFieldName, Processor);
            info.AddValue(FileKindFieldName, FileKind);
            base.Serialize(info);
        }

        /// <summary>
        /// Deserialization
        /// </summary>
        /// <param name="info"></param>
        public override void Deserialize(SerializationInfo info)
        {
            // Processor is read as Int32 and FileKind as byte, so these must match the types
            // stored by Serialize.
            Processor = (eProcessorType)info.GetInt32(ProcessorTypeFieldName);
            FileKind = (SafetyFileKind)info.GetByte(FileKindFieldName);
            base.Deserialize(info);
        }

        /// <summary>
        /// Compare two configuration object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Compare(IConfigObject obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!base.Compare(obj))
            {
                return false;
            }

            CIPSafetyConfigFile file = obj as CIPSafetyConfigFile;

            if (file != null)
            {
                // Besides key and fields, the processor type and file kind must match.
                return FileKind == file.FileKind && Processor == file.Processor;
            }
            else
            {
                return false;
            }
        }
        #endregion Override methods

        /// <summary>
        /// Gets or sets the configuration data which is the sent to the device.
        /// </summary>
        /// <value>
        /// The configuration data.
        /// </value>
        public byte[] ConfigUserData
        {
            // Only the field data, without the header and CRC that ToPacket adds.
            get
            {
                return base.ToPacket();
            }
            set
            {
                base.FromPacket(value);
            }
        }

        /// <summary>
        /// Generate the CRC order by Processor FileKind and the config data
        /// </summary>
        /// <returns></returns>
        private UInt16 GenerateCRC()
        {
            List<byte> buff = new List<byte>();
            buff.AddRange(ConvertUtil.ToBytes((byte)Processor, byteSize_));
            buff.AddRange(ConvertUtil.ToBytes((byte)FileKind, byteSize_));
            buff.AddRange(base.ToPacket());

            return Utility.CRCCalculator.CalculateCRC(buff.ToArray());
        }

        /// <summary>
        /// Revert ConfigData by Revert every bit.
        /// </summary>
        /// <param name="buffer"></param>
        private void RevertConfigData(byte[] buffer)
        {
            if (buffer == null)
            {
                return;
            }

            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = (byte)~buffer[i];
            }
        }
    }
}
