/*
 * Holds the live status of one motion axis, read from a CIP file whose instance number also gives
 * the axis: instance 334 maps to axis 0, 335 to axis 1, and so on. Only upload is supported.
 * FromPacket decodes a 24-byte reply into an axis ID, one 16-bit word packing five flags with the
 * axis state, an error code, and four single-precision position and velocity values. Equals
 * compares every field, and DeepCopy copies them from another status without touching base state.
 */
using System;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace SELDALOR.Micro800.Motion
{
    [TypeVersion("9.0")]
    public class CIPMotionStatus : CIPFile
    {     
        public CIPMotionStatus(UInt16 fileInstance)
            : this(fileInstance, null)
        {
        }

        /// <summary>
        /// AxisID is fileInstance minus 334, so 336 gives 2; FromPacket later overwrites it with
        /// the ID from the reply. AxisHomedStatus is left at its default of false.
        /// </summary>
        public CIPMotionStatus(UInt16 fileInstance, IMicro800Data data)
            : base(fileInstance, 32, data)
        {
            UInt16 mapStartingFileInstance = 334;
            AxisID = (UInt16)(fileInstance - mapStartingFileInstance);
            AxisErrorFlag = false;
            ConstantVelocityFlag = false;
            AcceleratingFlag = false;
            DeceleratingFlag = false;
            AxisState = MotionControl.MC_DISABLED;
            ErrorID = 0;
            TargetPositionValue = 0;
            CommandedPositionValue = 0;
            TargetVelocity = 0;
            CommandedVelocity = 0;
        }

        public UInt16 AxisID { get; set; }

        public Boolean AxisErrorFlag { get; set; }

        public Boolean AxisHomedStatus { get; set; }

        public Boolean ConstantVelocityFlag { get; set; }

        public Boolean AcceleratingFlag { get; set; }

        public Boolean DeceleratingFlag { get; set; }

        public MotionControl AxisState { get; set; }

        public UInt16 ErrorID { get; set; }

        public Single TargetPositionValue { get; set; }

        public Single CommandedPositionValue { get; set; }

        public Single TargetVelocity { get; set; }

        public Single CommandedVelocity { get; set; }

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Upload }, 24);
            }
            return null;
        }

        /// <summary>
        /// There is no null or length check: data needs at least 24 bytes, or BitConverter throws
        /// partway with earlier fields already updated. Bytes 6 and 7 are not read.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, Byte[] data)
        {
            AxisID = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 0));
            // This one word carries the flags in its high bits and the axis state in its low byte.
            UInt16 statusFlagsandCurrentState = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 2));
            AxisErrorFlag = BitMath.BitIsSet(statusFlagsandCurrentState, 15);
            AxisHomedStatus = BitMath.BitIsSet(statusFlagsandCurrentState, 14);
            ConstantVelocityFlag = BitMath.BitIsSet(statusFlagsandCurrentState, 10);
            AcceleratingFlag = BitMath.BitIsSet(statusFlagsandCurrentState, 9);
            DeceleratingFlag = BitMath.BitIsSet(statusFlagsandCurrentState, 8);
            // Only the low byte of the same word is used, so a converted word of 0x8403 gives
            // AxisState (MotionControl)3 whatever the flag bits are. A byte with no named
            // MotionControl value is still stored.
            AxisState = (MotionControl)Convert.ToUInt16((byte)(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 2))));
            ErrorID = Convert.ToUInt16(BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 4)));
            // Each float is read with BitConverter at offsets 8, 12, 16 and 20 and passed through
            // BigEndian.SwapSingle.
            TargetPositionValue = BigEndian.SwapSingle(BitConverter.ToSingle(data, 8));
            CommandedPositionValue = BigEndian.SwapSingle(BitConverter.ToSingle(data, 12));
            TargetVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, 16));
            CommandedVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, 20));
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPMotionStatus;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Floats are compared with ==, so a NaN in any of them makes two distinct objects unequal
        /// even when their bits match, while 0.0 equals -0.0.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            Boolean retVal = false;

            if (this == obj) { retVal = true; }
            else if (base.Equals(obj))
            {
                CIPMotionStatus that = obj as CIPMotionStatus;
                if (that != null)
                {
                    retVal = (
                                (that.AxisID == AxisID) &&
                                (that.AxisErrorFlag == AxisErrorFlag) &&
                                (that.AxisHomedStatus == AxisHomedStatus) &&
                                (that.ConstantVelocityFlag == ConstantVelocityFlag) &&
                                (that.AcceleratingFlag == AcceleratingFlag) &&
                                (that.DeceleratingFlag == DeceleratingFlag) &&
                                (that.AxisState == AxisState) &&
                                (that.ErrorID == ErrorID) &&
                                (that.TargetPositionValue == TargetPositionValue) &&
                                (that.CommandedPositionValue == CommandedPositionValue) &&
                                (that.TargetVelocity == TargetVelocity) &&
                                (that.CommandedVelocity == CommandedVelocity)
                            );
                }
            }
            return retVal;
        }

        /// <summary>
        /// Copies only the status properties declared in this class, not base state, and a null
        /// argument throws NullReferenceException. All the copied properties are value types, so
        /// the copy shares nothing with obj.
        /// </summary>
        public void DeepCopy(CIPMotionStatus obj)
        {
            AxisID = obj.AxisID;
            AxisErrorFlag = obj.AxisErrorFlag;
            AxisHomedStatus = obj.AxisHomedStatus;
            ConstantVelocityFlag = obj.ConstantVelocityFlag;
            AcceleratingFlag = obj.AcceleratingFlag;
            DeceleratingFlag = obj.DeceleratingFlag;
            AxisState = obj.AxisState;
            ErrorID = obj.ErrorID; 
            TargetPositionValue = obj.TargetPositionValue;
            CommandedPositionValue = obj.CommandedPositionValue;
            TargetVelocity = obj.TargetVelocity;
            CommandedVelocity = obj.CommandedVelocity;
        }
    }
}
