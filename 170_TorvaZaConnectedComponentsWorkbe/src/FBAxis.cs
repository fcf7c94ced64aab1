/*
 * Holds the data model for a Micro800 controller's feedback (encoder) motion axes, motion HSC
 * application modes and expansion I/O slots. FBAxis takes its defaults from the owning
 * CIPFBMotion's FBMotionTDB and claims the first free logical id among that owner's configured
 * axes. FeedbackMotionStatus and MotionHSCApplicationCIP are CIP files that read and write
 * big-endian byte packets at fixed word offsets. MotionAxisPhysicalID and MotionHSCInfo pack slot
 * and axis information into 16-bit ids. ExpansionIOUtility converts between physical and logical
 * expansion slot indexes by skipping power-supply modules. ExpansionObjectFactory builds expansion
 * module objects from configuration dictionaries.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Motion;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using SELDALOR.RunModeDownload.VariableMarker;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;



namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// FBAxis
    /// </summary>
    [Serializable]
    public class FBAxis : SELDALOR.Micro800.Motion.FBAxisBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Owning motion object that holds the list of configured feedback axes and the default
        /// table. IsAxisNameAssigned, InitProperties and GetAxisLogicalId all dereference or read
        /// it, so it must be set before any of them runs.
        /// </summary>
        private CIPFBMotion cipFBMotion;
        public string CfgDataSize { get; set; }
        public bool AxisActivationFlag { get; set; }
        public bool PairingFlag { get; set; }
        public ushort PairedPtoID { get; set; }
        public CountingMode CountingMode { get; set; }
        public ActiveLevel ActivationLevelTouchProb { get; set; }
        public string UserPositionUnit { get; set; }
        public SoftwareLimitUse UpperSoftLimitFlag { get; set; }
        public SoftwareLimitUse LowerSoftLimitFlag { get; set; }
        public float StepsPerRev { get; set; }
        public float TravelPerRev { get; set; }
        public float UpperSWLimitValue { get; set; }
        public float LowerSWLimitValue { get; set; }
        public UseSelection TouchProEn { get; set; }
        public RotaryMode RotaryMode { get; set; }
        public float UpperRotarySetting { get; set; }
        public float LowerRotarySetting { get; set; }
        public UInt16 NumberOfPLSConfiguration { get; set; }

        /// <summary>
        /// Leaves cipFBMotion null and every property at its type default; PostXmlDeserialization
        /// must supply the owner afterwards.
        /// </summary>
        public FBAxis() { }

        /// <summary>
        /// be called when serialize device
        /// Assign reference to Parent object
        /// </summary>
        /// <param name="cipFBMotion">Parent object</param>
        public void PostXmlDeserialization(CIPFBMotion cipFBMotion)
        {
            // Only stores the reference; it does not re-read defaults or reassign LogicalAxisId,
            // so values that were deserialized are kept.
            this.cipFBMotion = cipFBMotion;
        }

        
        public FBAxis(CIPFBMotion cipFBMotion)
        {
            // Unlike the parameterless constructor, this fills every property from the owner's
            // defaults and assigns a logical id.
            Initialize( cipFBMotion);
        }

        
        private void Initialize(CIPFBMotion cipFBMotion)
        {
            // Stored first because GetAxisLogicalId and InitProperties both read this field.
            this.cipFBMotion = cipFBMotion;
            // Picks the first id not used by an axis already in ConfiguredFBAxis; this axis is not
            // in that list yet, so its own id plays no part.
            LogicalAxisId = GetAxisLogicalId();
            ResetPairingFlag();
            InitProperties();
        }

        public bool IsAxisNameAssigned(string name)
        {
            // The name match ignores case, and only axes whose AxisActivationFlag is true count,
            // so an inactive axis with the same name does not block the name. If this axis is
            // itself in the list and active, its own name is reported as assigned.
            var result = this.cipFBMotion.ConfiguredFBAxis.Exists(fbAxis => String.Compare(fbAxis.Name, name, true) == 0 && fbAxis.AxisActivationFlag == true);
            return result;
        }

        /// <summary>
        /// Reads the slot from the PhysicalId set up by the base class, so it needs that id to be
        /// present.
        /// </summary>
        public UInt16 SlotID { get { return this.PhysicalId.SlotNumber; } }

        /// <summary>
        /// This method clones motor/limit info of given axis to "this" axis (Sets all "motor/limit" properties of "this" axis with passed axis(argument axis) information) 
        /// </summary>
        /// <param name="axis">Copy motor/limit and sensors info from here</param>
        /// <param name="configChange">Set to true if info contained in axis argument is different from info in "this" axis</param>
        public void CopyMotorLimitsInfoFrom(IAxisBase axis, ref bool configChange)
        {
            // configChange is only ever set to true, never reset, so the caller must start it at
            // false; several calls can then share one flag.
            if (axis == null)
                return;
            
            // Two source shapes are accepted: another FBAxis, or a CIPMotion.Axis whose Pto
            // settings are copied. Any other axis type returns without changing anything.
            FBAxis fbAxis = axis as FBAxis;
            if (fbAxis != null)
            {
                // Only the FBAxis branch copies the counting mode; a PTO source has no
                // counterpart, so that branch leaves CountingMode unchanged.
                if (this.CountingMode != fbAxis.CountingMode)
                {
                    this.CountingMode = fbAxis.CountingMode;
                    configChange = true;
                    // Only this change raises PropertyChanged, under the name "EncoderType"; the
                    // unit and limit copies below raise no notification.
                    OnPropertyChanged("EncoderType");
                }

                // "IUnit" part belongs to "Configure Unit" tab
                if (this.UserPositionUnit != fbAxis.UserPositionUnit)
                {
                    this.UserPositionUnit = fbAxis.UserPositionUnit;
                    configChange = true;
                }
                if (this.StepsPerRev != fbAxis.StepsPerRev)
                {
                    this.StepsPerRev = fbAxis.StepsPerRev;
                    configChange = true;
                }
                if (this.TravelPerRev != fbAxis.TravelPerRev)
                {
                    this.TravelPerRev = fbAxis.TravelPerRev;
                    configChange = true;
                }

                // "ILimit" part belongs to "Configure Limit" tab
                if (this.UpperSoftLimitFlag != fbAxis.UpperSoftLimitFlag)
                {
                    this.UpperSoftLimitFlag = fbAxis.UpperSoftLimitFlag;
                    configChange = true;
                }
                if (this.UpperSWLimitValue != fbAxis.UpperSWLimitValue)
                {
                    this.UpperSWLimitValue = fbAxis.UpperSWLimitValue;
                    configChange = true;
                }
                if (this.LowerSoftLimitFlag != fbAxis.LowerSoftLimitFlag)
                {
                    this.LowerSoftLimitFlag = fbAxis.LowerSoftLimitFlag;
                    configChange = true;
                }
                if (this.LowerSWLimitValue != fbAxis.LowerSWLimitValue)
                {
                    this.LowerSWLimitValue = fbAxis.LowerSWLimitValue;
                    configChange = true;
                }
            }
            else
            {
                // The PTO source supplies the same unit and limit values under different names,
                // such as UpperSWLimOn for UpperSoftLimitFlag; each field is compared and copied
                // one by one, so configChange turns true only when a value really differs.
                SELDALOR.Micro800.Motion.CIPMotion.Axis pto = axis as SELDALOR.Micro800.Motion.CIPMotion.Axis;
                if (pto == null)
                    return;

                // "IUnit" part belongs to "Configure Unit" tab
                if (this.UserPositionUnit != pto.Pto.UserPositionUnit)
                {
                    this.UserPositionUnit = pto.Pto.UserPositionUnit;
                    configChange = true;
                }
                if (this.StepsPerRev != pto.Pto.StepsPerRev)
                {
                    this.StepsPerRev = pto.Pto.StepsPerRev;
                    configChange = true;
                }
                if (this.TravelPerRev != pto.Pto.TravelPerRev)
                {
                    this.TravelPerRev = pto.Pto.TravelPerRev;
                    configChange = true;
                }

                // "ILimit" part belongs to "Configure Limit" tab
                if (this.UpperSoftLimitFlag != pto.Pto.UpperSWLimOn)
                {
                    this.UpperSoftLimitFlag = pto.Pto.UpperSWLimOn;
                    configChange = true;
                }
                if (this.UpperSWLimitValue != pto.Pto.UpperSWLimValue)
                {
                    this.UpperSWLimitValue = pto.Pto.UpperSWLimValue;
                    configChange = true;
                }
                if (this.LowerSoftLimitFlag != pto.Pto.LowerSWLimOn)
                {
                    this.LowerSoftLimitFlag = pto.Pto.LowerSWLimOn;
                    configChange = true;
                }
                if (this.LowerSWLimitValue != pto.Pto.LowerSWLimValue)
                {
                    this.LowerSWLimitValue = pto.Pto.LowerSWLimValue;
                    configChange = true;
                }
            }
        }

        /// <summary>
        /// Marks the axis as not paired with any PTO axis, using PairedPtoID 0 for no partner.
        /// </summary>
        public void ResetPairingFlag()
        {
            PairingFlag = false;
            PairedPtoID = 0;
        }

        /// <summary>
        /// Every property is loaded from its .Def entry in the owner's FBMotionTDB, except
        /// CfgDataSize, which takes .Value. Because this runs after ResetPairingFlag in Initialize,
        /// the pairing flag and PTO id end up at the table defaults.
        /// </summary>
        public void InitProperties()
        {
            CfgDataSize = cipFBMotion.FBMotionTDB._CfgDataSize.Value;
            // The activation flag, pairing flag, PTO id and steps/travel values go through
            // Convert, so the table entries only need to be convertible to bool, UInt16 and float.
            AxisActivationFlag = Convert.ToBoolean(cipFBMotion.FBMotionTDB._ActivationFlag.Def);
            PairingFlag = Convert.ToBoolean(cipFBMotion.FBMotionTDB._AxisPair._Flag.Def);
            PairedPtoID = Convert.ToUInt16(cipFBMotion.FBMotionTDB._AxisPair._PTOAxisID.Def);
            CountingMode = cipFBMotion.FBMotionTDB._DefaultCountingMode.Def;
            TouchProEn = cipFBMotion.FBMotionTDB._ZSignal._TouchProbeInUse.Def;
            ActivationLevelTouchProb = cipFBMotion.FBMotionTDB._ZSignal._TouchProbeActiveLevel.Def;
            UserPositionUnit = cipFBMotion.FBMotionTDB._UserPositionUnit.Def;
            UpperSoftLimitFlag = cipFBMotion.FBMotionTDB._SWLimit._UpperFlag.Def;
            LowerSoftLimitFlag = cipFBMotion.FBMotionTDB._SWLimit._LowerFlag.Def;
            StepsPerRev = Convert.ToSingle(cipFBMotion.FBMotionTDB._StepsPerRev.Def);
            TravelPerRev = Convert.ToSingle(cipFBMotion.FBMotionTDB._TravelPerRev.Def);
            UpperSWLimitValue = cipFBMotion.FBMotionTDB._UpperSWLimValue.Def;
            LowerSWLimitValue = cipFBMotion.FBMotionTDB._LowerSWLimValue.Def;
            RotaryMode = cipFBMotion.FBMotionTDB._LinearMode._Mode.Def;
            UpperRotarySetting = cipFBMotion.FBMotionTDB._UpperRotarySetting.Def;
            LowerRotarySetting = cipFBMotion.FBMotionTDB._LowerRotarySetting.Def;
            NumberOfPLSConfiguration = cipFBMotion.FBMotionTDB._NumberOfPLSConfiguration.Def;
        }

        private UInt16 GetAxisLogicalId()
        {
            // UInt16.MaxValue is returned when there is no owner or when every id in the range is
            // already taken.
            var axisId = UInt16.MaxValue;
            if (this.cipFBMotion != null)
            {
                // Scans MaxFeedbackAxisSupported ids starting at MinFeedbackAxisLogicalId. For
                // example, if the ids are 1 to 4 and 1 and 2 are in use, it returns 3; a gap left
                // by a removed axis is reused before higher ids.
                for (ushort i = PPICDConstants.MinFeedbackAxisLogicalId; i < (PPICDConstants.MinFeedbackAxisLogicalId + PPICDConstants.MaxFeedbackAxisSupported); i++)
                {
                    var existed = this.cipFBMotion.ConfiguredFBAxis.Exists(axis => axis.LogicalAxisId == i);
                    if (!existed)
                    {
                        axisId = i;
                        break;
                    }
                }
            }

            return axisId;
        }

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field, so
        /// subscribers are not serialized along with the Serializable axis.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, and the check avoids invoking it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }



    /// <summary>
    /// Motion Status
    /// </summary>
    [TypeVersion("9.0")]
    public class FeedbackMotionStatus : CIPFile, IEquatable<FeedbackMotionStatus>
    {
        /// <summary>
        /// Byte offsets into the status packet and bit positions in the 16-bit flag word read at
        /// FlagByteOffset. AxisStateInnerByteOffset indexes the bytes of that word, not the packet.
        /// </summary>
        private const int AxisIdByteOffset = 0;
        private const int FlagByteOffset = 2;
        private const int AxisErrorFlagBitOffset = 15;
        private const int ConstantVelocityFlagBitOffset = 10;
        private const int AcceleratingFlagBitOffset = 9;
        private const int DeceleratingFlagBitOffset = 8;
        private const int AxisStateInnerByteOffset = 0;
        private const int ErrorIdByteOffset = 4;
        private const int ActualPositionByteOffset = 8;
        private const int ActualVelocityByteOffset = 12;

        /// <summary>
        /// Chains to the two-argument constructor with no device data.
        /// </summary>
        public FeedbackMotionStatus(ushort fileInstance)
            : this(fileInstance, null)
        { }

        /// <summary>
        /// The file instance, the size argument 24 and data are passed to CIPFile; the body then
        /// zeroes every status value so an unread status compares equal to another unread one.
        /// </summary>
        public FeedbackMotionStatus(ushort fileInstance, SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
            : base(fileInstance, 24, data)
        {
            AxisId = 0;
            AxisErrorFlag = false;
            ConstantVelocityFlag = false;
            AcceleratingFlag = false;
            DeceleratingFlag = false;
            AxisState = default(MotionControl);
            ErrorId = 0;
            ActualPosition = 0;
            ActualVelocity = 0;
        }
        public ushort AxisId { get; set; }
        public bool AxisErrorFlag { set; get; }
        public bool ConstantVelocityFlag { set; get; }
        public bool AcceleratingFlag { set; get; }
        public bool DeceleratingFlag { set; get; }
        public MotionControl AxisState { set; get; }
        public ushort ErrorId { set; get; }
        public float ActualPosition { set; get; }
        public float ActualVelocity { set; get; }

        /// <summary>
        /// Only upload is supported for this status file; any other transfer type gets null, so
        /// callers must handle a missing info object.
        /// </summary>
        public override TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.IUploadDownloadInfo GetUploadDownloadInfo(TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.eUploadDownload.Upload)
            {
                return new UploadDownloadInfo(TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 25);
            }
            return null;
        }

        /// <summary>
        /// Reads fields from fixed offsets. Each value arrives big-endian and is read with
        /// BitConverter in host order, then swapped. If data is too short for the 16 bytes ending
        /// at the velocity, BitConverter throws.
        /// </summary>
        public override void FromPacket(TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.ICIPServiceCommand cmd, byte[] data)
        {
            AxisId = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, AxisIdByteOffset));
            var flag = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, FlagByteOffset));
            // The four motion flags come from bits 15, 10, 9 and 8 of the swapped flag word, which
            // are all in its high byte.
            AxisErrorFlag = BitMath.BitIsSet(flag, AxisErrorFlagBitOffset);
            ConstantVelocityFlag = BitMath.BitIsSet(flag, ConstantVelocityFlagBitOffset);
            AcceleratingFlag = BitMath.BitIsSet(flag, AcceleratingFlagBitOffset);
            DeceleratingFlag = BitMath.BitIsSet(flag, DeceleratingFlagBitOffset);
            // The flag word is turned back into bytes in host order; on a little-endian host index
            // 0 is its low byte. For example, flag 0x8403 gives AxisState 3, with bit 15 and bit
            // 10 set.
            AxisState = (MotionControl)Convert.ToUInt16(BitConverter.GetBytes(flag)[AxisStateInnerByteOffset]);

            ErrorId = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, ErrorIdByteOffset)); 
            // Floats get the same treatment: four bytes are read in host order and then
            // byte-swapped.
            ActualPosition = BigEndian.SwapSingle(BitConverter.ToSingle(data, ActualPositionByteOffset));
            ActualVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, ActualVelocityByteOffset));
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPFBMotionStatus;
        }

        public override int GetHashCode()
        {
            // Hashing comes from CIPFile and does not use the status fields that Equals compares.
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares every decoded field. The two floats must differ by less than float.Epsilon, the
        /// smallest positive float, so in practice they must be equal.
        /// </summary>
        public bool Equals(FeedbackMotionStatus other)
        {
            if (other == null)
                return false;

            return this.AxisId == other.AxisId &&
                   this.AxisErrorFlag == other.AxisErrorFlag &&
                   this.ConstantVelocityFlag == other.ConstantVelocityFlag &&
                   this.AcceleratingFlag == other.AcceleratingFlag &&
                   this.DeceleratingFlag == other.DeceleratingFlag &&
                   this.AxisState == other.AxisState &&
                   this.ErrorId == other.ErrorId &&
                   Math.Abs(ActualPosition-other.ActualPosition)<float.Epsilon &&
                   Math.Abs(ActualVelocity-other.ActualVelocity)<float.Epsilon;
        }

        /// <summary>
        /// Requires the exact same runtime type, so a derived status object never equals a base
        /// one. This keeps the comparison symmetric.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (this.GetType() != obj.GetType())
                return false;

            return Equals(obj as FeedbackMotionStatus);
        }
    }


    /// <summary>
    /// Encapsulates a ushort value to a structure containing the moudule type, slot number, axis type, and channel number.
    /// __________________________
    /// 15 14 13 12 11 10 09 08 07 06 05 04 03 02 01 00
    ///  0 <Module Type > <Slot N> <axis type> <ch Num >
    ///                         <------ Slot Number -->
    ///                                    <- Axis Type-->
    /// </summary>
    [Serializable]
    public class MotionAxisPhysicalID
    {
        /// <summary>
        /// Shift amounts for the four fields in the 16-bit layout drawn above.
        /// </summary>
        private const int ModuleTypeBitOffset = 13;
        private const int SlotNumberBitOffset = 8;
        private const int AxisTypeBitOffset = 4;
        private const int ChannelNumberBitOffset = 0;
        /// <summary>
        /// Module Type is the bits 15 to 13 in the format of the Physical ID field
        /// </summary>
        public ushort ModuleType { get; set; }
        /// <summary>
        /// Slot Number is the bits 12 to 8 in the format of the Physical ID field
        /// </summary>
        public ushort SlotNumber { get; set; }
        /// <summary>
        /// Axis Type uses 4 bits, the bits 7 to 4 in the format of the Physical ID field
        /// </summary>
        public ushort AxisType { get; set; }
        /// <summary>
        /// Channel Number uses 4 bits, the bits 3 to 0 in the format of the Physical ID field
        /// </summary>
        public ushort ChannelNumber { get; set; }

        public MotionAxisPhysicalID() { }
        
        /// <summary>
        /// Initialize an instance of MotionAxisPhysicalID class according to the given physicalID value
        /// </summary>
        /// <param name="physicalID"></param>
        public MotionAxisPhysicalID(ushort physicalID)
        {
            ID = physicalID;
        }
        
        /// <summary>
        /// A short value represended Module Type, Slot Number, Axis Type and Channel Number.
        /// </summary>
        public ushort ID
        {
            get
            {
                // The fields are shifted and ORed without masking, so each must stay within its
                // width (slot 0–31, axis type and channel 0–15). A larger value would spill into
                // the next field's bits.
                return (ushort)((ModuleType << ModuleTypeBitOffset) |
                                (SlotNumber << SlotNumberBitOffset) |
                                (AxisType << AxisTypeBitOffset) |
                                (ChannelNumber << ChannelNumberBitOffset));
            }
            set
            {
                    // Decoding is skipped when the value already matches the composed id. Worked
                    // example: 0x4123 gives ModuleType 2, SlotNumber 1, AxisType 2, ChannelNumber
                    // 3, and these recompose to 0x4123.
                    if (value != ID)
                    {
                    // A ushort shifted right by 13 leaves at most 3 bits, so ModuleType ends up
                    // between 0 and 7.
                    ModuleType = (ushort)((value >> ModuleTypeBitOffset) & 0x000F);
                    SlotNumber = (ushort)((value >> SlotNumberBitOffset) & 0x001F);
                    AxisType = (ushort)((value >> AxisTypeBitOffset) & 0x000F);
                    ChannelNumber = (ushort)((value >> ChannelNumberBitOffset) & 0x000F);
                }
            }
        }
    }


    /// <summary>
    /// CIP file that holds the list of motion HSC axes and their application modes, with its own
    /// word-based packet layout.
    /// </summary>
    [Serializable]
    [TypeVersion("9.0")]
    public class MotionHSCApplicationCIP : CIPFile
    {
        /// <summary>
        /// The packet layout is a one-word count followed by three words per entry: the axis id,
        /// the mode, and a third word that stays zero when written and is not read.
        /// </summary>
        [NonSerialized()]
        private const int BytePerWord = 2;
        [NonSerialized()]
        private const ushort FirstMOTHSCOffset = 1; // 1 word (16-bit)
        [NonSerialized()]
        private const ushort WordsPerMotionHSC = 3; // Each motion axis requires 3 words (axis id[1] + mode)

        /// <summary>
        /// The list is exposed without a copy through ConfiguredMotionHSC, and AddHscAxis and
        /// RemoveHscAxis are the only methods here that change it.
        /// </summary>
        List<MotionHSCInfo> configuredMotionHSC = new List<MotionHSCInfo>();
        public UInt16 MotionHSCNum { get; set; }

        public List<MotionHSCInfo> ConfiguredMotionHSC { get { return this.configuredMotionHSC; } }

        public bool CanAddFBAxis
        {
            get
            {
                // A Micro820 controller never allows adding an axis, whatever is configured.
                if (SuperTDB.Instance.IsMicro820)
                    return false;

                // Get number of Feedback Motor axis
                var cipFBMotion = DeviceInfo.Instance.FindObject<CIPFBMotion>(SuperTDBConstants.GUID_CIPFBMotion);
                if (cipFBMotion == null)
                    return false;

                // Adding is allowed only while the owner holds fewer axes than
                // MaxFeedbackAxisSupported. If no CIPFBMotion object is found in DeviceInfo,
                // adding is refused.
                return cipFBMotion.ConfiguredFBAxis.Count < PPICDConstants.MaxFeedbackAxisSupported;
            }
        }

        public MotionHSCApplicationCIP() : this( null) { }

        public MotionHSCApplicationCIP(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
            : base(361, 22, data)
        {
            // The list is still empty here, so MotionHSCNum is 0 and FileSize works out to (1 +
            // 0*3)*2 = 2 bytes, only the header word.
            MotionHSCNum = Convert.ToUInt16(configuredMotionHSC.Count);
            /*
             * 1 word header
             * + (All configured moitons)                 : 3 words each
             */
            FileSize = (FirstMOTHSCOffset + Convert.ToUInt32(MotionHSCNum*WordsPerMotionHSC))*BytePerWord;
        }

        /// <summary>
        /// Both transfer directions are supported. Download returns the download GUID, and every
        /// other type, not only Upload, gets the upload info. Both use the same number 29.
        /// </summary>
        public override TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.IUploadDownloadInfo GetUploadDownloadInfo( 
            TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.eUploadDownload.Download)
            {
                return new UploadDownloadInfo(TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.eUploadDownload.Download,
                      new List<Guid> { SuperTDBConstants.GUID_Download }, 29);
            }
            else
            {
                return new UploadDownloadInfo(TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.eUploadDownload.Upload,
                     new List<Guid> { SuperTDBConstants.GUID_Upload }, 29);
            }

        }

        public override string GetDescription()
        {
            return "Motion HSC Application Mode Configuration";
        }

        public override byte[] ToPacket(TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.ICIPServiceCommand cmd)
        {
            var index = 0;
            // The buffer is sized from the current list. With two entries it is (1 + 3*2)*2 = 14
            // bytes, and entry 1 takes bytes 8–13.
            var result = new byte[(FirstMOTHSCOffset + WordsPerMotionHSC * (configuredMotionHSC.Count())) * BytePerWord];
            // The header goes first and also refreshes MotionHSCNum from the list, so the count in
            // the packet always matches the entries written.
            ToPacketFileHeader(result);

            // Entries are written in list order, so each entry's packet position follows its index
            // in the list.
            for (index = 0; index < configuredMotionHSC.Count(); ++index)
            {
                ToPacketMOTHSCData(result, index);
            }
            return result;
        }

        public override void FromPacket(TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface.ICIPServiceCommand cmd, byte[] data)
        {
            // The count is read from word 0 and trusted as given. If data is shorter than the
            // entries it announces, BitConverter throws partway through, leaving the list partly
            // filled.
            MotionHSCNum = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 0));
            // The list is emptied rather than appended to, so the packet's entries replace any
            // earlier configuration.
            if (configuredMotionHSC == null)
            {
                configuredMotionHSC = new List<MotionHSCInfo>();
            }
            else
            {
                configuredMotionHSC.Clear();
            }
            for (var index = 0; index < MotionHSCNum; ++index)
            {
                var motHscInfo = new MotionHSCInfo();
                FromPacketMOTHSCData(data, motHscInfo, index);
                configuredMotionHSC.Add(motHscInfo);
            }
        }


        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_MotionHSCApplicationCIP;
        }


        private void FromPacketMOTHSCData(byte[] data, MotionHSCInfo motHSCInfo, int motionHSCindex)
        {
            // Entry n starts at word 1 + 3n; for n = 2 that is word 7, so its axis id is at bytes
            // 14–15 and its mode at bytes 16–17.
            var wordOffset = FirstMOTHSCOffset + (motionHSCindex * WordsPerMotionHSC);

            // Read 'Motion HSC Axis ID' item
            var byteIndex = wordOffset * BytePerWord;
            motHSCInfo.MotionHSCAxisID = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, byteIndex));

            // Read 'Motion HSC Application Mode' item
            byteIndex = (wordOffset + 1) * BytePerWord;
            // The mode is cast straight from the raw word, so a value the enum does not define is
            // kept as it is.
            motHSCInfo.MotionHSCApplicationMode = (eMotionHscMode)BigEndian.SwapUInt16(BitConverter.ToUInt16(data, byteIndex));
        }

        private void ToPacketFileHeader(byte[] data)
        {
            MotionHSCNum = Convert.ToUInt16(configuredMotionHSC.Count());
            // On a little-endian host, swapping before GetBytes puts the count in big-endian byte
            // order at bytes 0–1.
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(MotionHSCNum)), 0, BytePerWord);
        }

        /// <summary>
        /// Uses the same offsets as FromPacketMOTHSCData, so a packet written here reads back to
        /// the same list.
        /// </summary>
        private void ToPacketMOTHSCData(byte[] data, int motHSCIndex)
        {
            // Write 'Motion HSC Axis ID' item
            var axisID = Convert.ToUInt16(configuredMotionHSC[motHSCIndex].MotionHSCAxisID);
            var wordOffset = FirstMOTHSCOffset + (motHSCIndex * WordsPerMotionHSC);
            var byteIndex = wordOffset * BytePerWord;
            // WriteToBit ORs its bytes in, which only gives the right value because the buffer
            // from ToPacket starts zeroed and each byte is written once.
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(axisID)), byteIndex, BytePerWord);

            // Write 'Motion HSC Application Mode' item
            var appMode = Convert.ToUInt16(configuredMotionHSC[motHSCIndex].MotionHSCApplicationMode);
            byteIndex = (wordOffset + 1) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(appMode)), byteIndex, BytePerWord);
        }

        /// <summary>
        /// Write hexdecimal value to bit-aligned bytes (OR operation)
        /// </summary>
        /// <param name="destination">Destination byte array</param>
        /// <param name="source">Source byte array</param>
        /// <param name="byteIndex">Byte index in destination byte array</param>
        /// <param name="byteCount">Byte count that need be written</param>
        private void WriteToBit(byte[] destination, byte[] source, int byteIndex, int byteCount)
        {
            // Writing is skipped only when byteIndex is past the end. A start inside the array
            // that runs past the end still throws when the index goes out of range.
            if (byteIndex > destination.Length)
                return;

            // If source has fewer bytes than byteCount, the missing bytes are skipped and the
            // destination keeps whatever was there.
            for (int i = 0; i < byteCount; i++)
            {
                if (i < source.Length)
                    destination[byteIndex + i] |= source[i];
            }
        }

        /// <summary>
        /// Sets bit 14 and puts slotId + 1 into bits 8 and up. For slotId 0 this gives 0x4000 |
        /// 0x0100 = 0x4100.
        /// </summary>
        private UInt16 GetAxisIdBySlotId(int slotId)
        {
            return Convert.ToUInt16((0x4000 | ((slotId + 1) << 8)));
        }

        public void AddHscAxis(int slotId, eMotionHscMode hscMode)
        {
            // One entry per slot. If an entry with this axis id already exists, nothing changes,
            // not even its mode.
            var axisId = GetAxisIdBySlotId(slotId);
            var existedMischAxis = ConfiguredMotionHSC.FirstOrDefault(hscAxis => hscAxis.MotionHSCAxisID == axisId);
            if (existedMischAxis == null)
            {
                existedMischAxis = new MotionHSCInfo(axisId, hscMode);
                configuredMotionHSC.Add(existedMischAxis);
            }
        }

        public void RemoveHscAxis(int slotId)
        {
            // Removing a slot that has no entry does nothing.
            var axisId = GetAxisIdBySlotId(slotId);
            var existedMischAxis = ConfiguredMotionHSC.FirstOrDefault(hscAxis => hscAxis.MotionHSCAxisID == axisId);
            if (existedMischAxis != null)
            {
                configuredMotionHSC.Remove(existedMischAxis);
            }
        }
    }

    /// <summary>
    /// One motion HSC axis id paired with its application mode; the Category attributes group both
    /// properties under one heading in a property grid.
    /// </summary>
    [Serializable]
    public class MotionHSCInfo
    {
        [Category("Motion HSC Information")]
        public UInt16 MotionHSCAxisID { get; set; }
        [Category("Motion HSC Information")]
        public eMotionHscMode MotionHSCApplicationMode { get; set; }
       
        /// <summary>
        /// Initializes a new instance of the MotionHSCInfo
        /// </summary>
        public MotionHSCInfo()
        {
            // The mode is not set here, so it keeps the enum's default value.
            this.MotionHSCAxisID = 0;
        }

        /// <summary>
        /// Initializes a new instance of the MotionHSCInfo.
        /// </summary>
        /// <param name="motionHSCAxisID"></param>
        /// <param name="motionHSCApplicationMode"></param>
        public MotionHSCInfo(UInt16 motionHSCAxisID, eMotionHscMode motionHSCApplicationMode)
        {
            this.MotionHSCAxisID = motionHSCAxisID;
            this.MotionHSCApplicationMode = motionHSCApplicationMode;
        }

        /// <summary>
        /// Reads bits 8–11 of the axis id. For 0x4100 this gives 1, which is the slotId + 1 that
        /// GetAxisIdBySlotId stored.
        /// </summary>
        public ushort SlotID { get { return (ushort)((MotionHSCAxisID >> 8) & 0x0F); } }
    }

    /// <summary>
    /// Expansion slot helpers. The physical index counts every module starting at 0; the logical
    /// index leaves power-supply modules out of the count.
    /// </summary>
    public class ExpansionIOUtility
    {
        public const int InvalidSlotIndex = -1;
        public const UInt16 PowerSupplyProductType = 0x00A1;

        /// <summary>
        /// Determines the module if is Expansion I/O power supply module.
        /// </summary>
        /// <param name="productType">The product Type.</param>
        /// <returns>True: If the module is expansion power supply module. Otherwise false.</returns>
        public static bool IsExpansionPowerSupply(UInt16 productType)
        {
            // Only the product type is compared; the module's category is not checked here.
            return productType == PowerSupplyProductType;
        }

        /// <summary>
        /// get expansion IO logical slotid
        /// If the mudule is power module, the logical id set -1.
        /// </summary>
        /// <param name="expansionConfig"></param>
        /// <param name="physicalSlotIndex">from 0, 0 is slot 1</param>
        /// <returns>from 0, -1 is invalid number</returns>
        public static int GetExpansionIOLogicalSlotIndex(ExpansionIOConfig expansionConfig, int physicalSlotIndex)
        {
            // A null config or null module list is rejected with ArgumentException rather than
            // treated as empty.
            if (expansionConfig == null || expansionConfig.ExpansionIOConfigs == null)
            {
                throw new ArgumentException("expansionConfig parameter is not correct.");
            }

            // FindModule takes a 1-based slot id, so 1 is added to the 0-based physical index.
            var module = expansionConfig.FindModule((uint)(physicalSlotIndex+1));
            if (module is PowerSupplyObjectExpansion)
            {
                return InvalidSlotIndex;
            }
            // The power supplies before this slot are subtracted. Example: with a power supply in
            // slot 2, physical index 2 (slot 3) has one before it and maps to logical 1, while
            // physical index 1 is the supply itself and gets -1.
            var powerSupplyCount = GetPowerSupplyCountBeforeTargetSlotId(expansionConfig, physicalSlotIndex);
            return physicalSlotIndex - powerSupplyCount;
        }

        /// <summary>
        /// Reverses the logical mapping by trying every module until one's logical index matches.
        /// Each try counts power supplies again, so the cost grows with the square of the module
        /// count.
        /// </summary>
        public static int GetExpansionIOPhysicalSlotIndex(ExpansionIOConfig expansionConfig, int logicalSlotIndex)
        {
            if (expansionConfig == null || expansionConfig.ExpansionIOConfigs == null)
            {
                throw new ArgumentException("expansionConfig parameter is not correct.");
            }

            IOObject module = expansionConfig.ExpansionIOConfigs.Find(obj =>
                   {
                       // Slot ids are 1-based, so 1 is subtracted to get the physical index the
                       // logical lookup expects.
                       int phyical = obj.GetSlotID() - 1;
                       if (ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(expansionConfig, phyical) == logicalSlotIndex)
                       {
                           return true;
                       }
                       return false;
                   });

            if (module != null)
            {
                return module.GetSlotID() - 1;
            }
            // If no module matches, the logical index is returned unchanged as a physical index; a
            // power supply's -1 also comes back as -1.
            return logicalSlotIndex;
        }

        /// <summary>
        /// Find power supply module count in target slot id (include targetSlotId)
        /// </summary>
        /// <param name="expansionConfig">expansion config data</param>
        /// <param name="physicalSlotIndex">physical slot index, from 0, 0 is slot1, 1 is slot2...... </param>
        /// <returns>all slot id less than targetSlotId, the power supply count</returns>
        public static int GetPowerSupplyCountBeforeTargetSlotId(ExpansionIOConfig expansionConfig, int physicalSlotIndex)
        {
            if (expansionConfig == null || expansionConfig.ExpansionIOConfigs == null)
            {
                throw new ArgumentException("expansionConfig parameter is not correct.");
            }

            // Counts power supplies whose 1-based slot id is below physicalSlotIndex + 1, so only
            // slots strictly before the target count and a supply at the target itself is left
            // out.
            return expansionConfig.ExpansionIOConfigs.Count( config =>
                {
                    if (config.GetSlotID() < physicalSlotIndex + 1 && config is PowerSupplyObjectExpansion)
                    {
                        return true;
                    }
                    return false;
                });
        }

        public static bool IsDigitalModule(SELDALOR.IOFramework.IIOModule module)
        {
            if (module == null)
            {
                return false;
            }
            // The category is a flag set, so a module can be both digital and some other kind. All
            // the digital bits must be set for this to return true.
            return (module.Category & SELDALOR.IOFramework.Categories.digital) == SELDALOR.IOFramework.Categories.digital;
        }

        public static bool IsAnalogModule(SELDALOR.IOFramework.IIOModule module)
        {
            if (module == null)
            {
                return false;
            }
            return (module.Category & SELDALOR.IOFramework.Categories.analog) == SELDALOR.IOFramework.Categories.analog;
        }
    }

    /// <summary>
    /// Creates expansion module objects from configuration data, using the I/O module manager to
    /// decide which object type to build.
    /// </summary>
    public class ExpansionObjectFactory
    {
        private SELDALOR.IOFramework.IIOModuleManager ioModuleManager;

        public SELDALOR.IOFramework.IIOModuleManager IOModuleManager
        {
            get
            {
                // The manager is looked up only on first use and then cached. If the keeper
                // service is missing, the property stays null and the lookup is repeated on the
                // next read.
                if (ioModuleManager == null)
                {
                    var keeper = CCWSingletons.CCWSingleton.Instance.GetServiceProvider(CCWSingletons.CCWSingleton.Provider_IOModuleKeeper) as SELDALOR.IOFramework.IModuleKeeper;
                    ioModuleManager = keeper == null ? null : keeper.IOModuleMgr;
                }
                return ioModuleManager;
            }
            set
            {
                // Setting a manager replaces the cached one, and the service lookup is then
                // skipped.
                ioModuleManager = value;
            }
        }

        public IOObjectExpansion CreateObject(IDictionary<string, Object> configData)
        {
            // A null or empty dictionary gives null instead of an object.
            if (configData == null || configData.Count == 0)
            {
                return null;
            }
            // The four keys must be present and their values must parse as UInt16; otherwise
            // indexing or Parse throws.
            var vendorId = UInt16.Parse(configData["VendorID"].ToString());
            var productType = UInt16.Parse(configData["ProductType"].ToString());
            var productCode = UInt16.Parse(configData["ProductCode"].ToString());
            var seriesRev = UInt16.Parse(configData["SeriesRev"].ToString());
            var module = IOModuleManager.GetIOModule(null, vendorId, productType, productCode, seriesRev);
            if (module != null && ((module.Category & SELDALOR.IOFramework.Categories.expansion) == SELDALOR.IOFramework.Categories.expansion))
            {
                // A power-supply object needs both the power-supply category flag and the product
                // type 0x00A1; a module with only one of the two is built as a regular expansion
                // object.
                if ((module.Category & SELDALOR.IOFramework.Categories.powerSupply) == SELDALOR.IOFramework.Categories.powerSupply &&
                  ExpansionIOUtility.IsExpansionPowerSupply(productType))
                {
                    return new PowerSupplyObjectExpansion(configData);
                }
                else
                {
                    return new IOObjectExpansion(configData);
                }
            }
            // A module that is not found, or is found but not in the expansion category, still
            // gets a plain IOObjectExpansion.
            return new IOObjectExpansion(configData);
        }
    }
}
