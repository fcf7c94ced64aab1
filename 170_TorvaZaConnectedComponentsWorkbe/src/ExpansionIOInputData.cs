/*
 * Parses a read-only file of expansion input data uploaded from the controller into one byte array
 * per module. The buffer starts with a file size word and a module count, followed by one word
 * offset per module. Each offset counts words from the start of the buffer. A module's data runs
 * up to the next offset, and the last module's data runs to the end of the buffer. Only the upload
 * path is supported: GetUploadDownloadInfo answers for uploads, and ToPacket throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class ExpansionIOInputData : CIPFile 
    {
        /// <summary>
        /// Parameterless form for serialization; it passes no device data.
        /// </summary>
        public ExpansionIOInputData()
            : this(null)
        { 
        }

        public ExpansionIOInputData( SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
            :base((UInt16)0x158, 0xFF, data)
        {
            // Starts empty, so Equals can compare the arrays and the list without null checks.
            NumberOfModules = 0;
            AddressOffset = new UInt16[0];
            InputDatas = new List<byte[]>();
        }

        public UInt16 NumberOfModules
        {
            get;
            set;
        }

        public UInt16[] AddressOffset
        {
            get;
            set;
        }

        public List<byte[]> InputDatas
        {
            get;
            set;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equal only if the base file matches and the module count, the offset table and every
        /// data block match byte for byte.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (this == obj)
                return true;

            Boolean equal = false;
            if (base.Equals(obj))
            {
                ExpansionIOInputData other = obj as ExpansionIOInputData;
                if (other != null)
                {
                    equal = this.NumberOfModules == other.NumberOfModules && this.AddressOffset.SequenceEqual(other.AddressOffset);
                    if (equal)
                        equal = this.InputDatas.Count == other.InputDatas.Count;
                    if(equal)
                    {
                        for(int i = 0; i < InputDatas.Count; i++)
                        {
                            equal = this.InputDatas[i].SequenceEqual(other.InputDatas[i]);
                            if (!equal)
                                break;
                        }
                    }
                }
            }

            return equal;
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            //note cmd never used.
            if (data == null)
            {
                throw new ArgumentNullException("IOAutoConfig.FromPacket(byte[] data");
            }

            if (data.Length == 0)
            {
                throw new ArgumentException("IOAutoConfig.FromPacket(byte[] data");
            }
                
            // Reads words in the controller's byte order as reported by SuperTDB.
            OptimusReader reader = new OptimusReader(new MemoryStream(data), SuperTDB.Instance.IsBigEndianController);

            FileSize = reader.ReadUInt16();
            NumberOfModules = reader.ReadUInt16();
            // Rejects a count whose offset table would run past the end of the buffer.
            if ((long)NumberOfModules * 2 > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new ArgumentException("IOAutoConfig.FromPacket(byte[] data");
            }
            AddressOffset = new UInt16[NumberOfModules];
            for(int i = 0; i < NumberOfModules; i++ )
            {
                AddressOffset[i] = reader.ReadUInt16();
            }

            InputDatas = new List<byte[]>();
            for(int i = 0; i < NumberOfModules; i++ )
            {
                int dateLength;
                // Example: a 16-byte buffer with 2 modules has a 4-word header. Offsets 4 and 6
                // then give module 0 words 4 to 5 (bytes 8 to 11), and the last module gets 8 - 6
                // = 2 words (bytes 12 to 15).
                if (i + 1 == NumberOfModules)
                {
                    // The last block runs to the end of the buffer; an odd trailing byte is
                    // dropped by the division.
                    dateLength = (int)((data.Length / 2 - AddressOffset[i]));
                }
                else
                {
                    // A following offset that lies past the end of the buffer is rejected before
                    // it is used as a bound.
                    if (AddressOffset[i + 1] > data.Length / 2)
                    {
                        throw new ArgumentException("IOAutoConfig.FromPacket(byte[] data");
                    }
                    dateLength = (int)(AddressOffset[i + 1] - AddressOffset[i]);
                }
                // Negative lengths, which come from decreasing offsets or a last offset past the
                // end, are rejected.
                if (dateLength < 0)
                {
                    throw new ArgumentException("IOAutoConfig.FromPacket(byte[] data");
                }
                byte[] eachData = new byte[dateLength * 2];
                for (int j = 0; j < dateLength * 2; j++)
                {
                    UInt16 p = AddressOffset[i];
                    // Offsets are in words, so each block starts at byte 2 × offset.
                    eachData[j] = data[p * 2 + j];
                }
                InputDatas.Add(eachData);
            }

        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            //for read only, we don't directly need below func.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Either this or ToPacket will be called by DCS to get upload/download information.
        /// </summary>
        /// <returns></returns>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Uploads are described with the upload identifier; every other direction returns
            // null.
            if (uploadDownloadType == eUploadDownload.Upload)
                return
                    new UploadDownloadInfo(uploadDownloadType, new List<Guid>() { SuperTDBConstants.GUID_Upload }, 0x1C);
            return null;
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_ExpansionIOInputData;
        }
    }
}
