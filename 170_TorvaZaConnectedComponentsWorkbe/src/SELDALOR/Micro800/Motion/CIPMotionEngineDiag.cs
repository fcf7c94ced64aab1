/*
 * Holds a read-only snapshot of motion-engine diagnostics for a CIP file built with the fixed
 * values 330 and 16, with every field starting at zero. Only upload is supported:
 * GetUploadDownloadInfo returns the Upload action, and FromPacket decodes the first 12 bytes of
 * the reply into 16-bit words. One of those words is split into two revision bytes. Equals checks
 * the base state first and then each field.
 */
using System;
using System.Collections.Generic;

using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;


using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace SELDALOR.Micro800.Motion
{
    [TypeVersion("9.0")]
    public class CIPMotionEngineDiag : CIPFile
    {     
        public CIPMotionEngineDiag()
            : this(null)
        {
        }

        public CIPMotionEngineDiag(IMicro800Data data)
            : base(330, 16, data)
        {
            AxisNum = 0;
            MajorRev = 0;
            MinorRev = 0;
            LastEngExeTime = 0;
            MaxEngExeTime = 0;
            LastEngExeInterval = 0;
            MaxEngExeInterval = 0;
        }

        public UInt16 AxisNum { get; set; }

        public UInt16 MajorRev { get; set; }

        public UInt16 MinorRev { get; set; }

        public UInt16 LastEngExeTime { get; set; }

        public UInt16 MaxEngExeTime { get; set; }

        public UInt16 LastEngExeInterval { get; set; }

        public UInt16 MaxEngExeInterval { get; set; }

        /// <summary>
        /// Download gives null, so nothing in this file is written to the device.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Upload)
            {  
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Upload }, 22);
            }
            return null;
        }

        /// <summary>
        /// Each word is read with BitConverter and passed through BigEndian.SwapUInt16. There is no
        /// null or length check: data needs at least 12 bytes, or BitConverter throws with the
        /// fields read so far already updated.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, Byte[] data)
        {
            AxisNum = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 0));
            // The word at offset 2 holds both revisions, with its low byte as MajorRev and its
            // high byte as MinorRev. A converted word of 0x0203 gives MajorRev 3 and MinorRev 2.
            MajorRev = Convert.ToUInt16((byte)(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 2))));
            MinorRev = Convert.ToUInt16((byte)(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 2)) >> 8));
            LastEngExeTime = Convert.ToUInt16(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 4)));
            MaxEngExeTime = Convert.ToUInt16(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 6)));
            LastEngExeInterval = Convert.ToUInt16(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 8)));
            MaxEngExeInterval = Convert.ToUInt16(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 10)));
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPMotionEngineDiag;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The field comparison runs only after base.Equals agrees and obj is this type;
        /// GetHashCode uses only the base hash.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            Boolean retVal = false;

            if (this == obj) { retVal = true; }
            else if (base.Equals(obj))
            {
                CIPMotionEngineDiag that = obj as CIPMotionEngineDiag;
                if (that != null)
                {
                    retVal = (
                                (that.AxisNum == AxisNum) &&
                                (that.MajorRev == MajorRev) &&
                                (that.MinorRev == MinorRev) &&
                                (that.LastEngExeTime == LastEngExeTime) &&
                                (that.MaxEngExeTime == MaxEngExeTime) &&
                                (that.LastEngExeInterval == LastEngExeInterval) &&
                                (that.MaxEngExeInterval == MaxEngExeInterval)
                            );
                }
            }
            return retVal;
        }
}
}
