/*
 * Holds a controller's motion configuration: a list of default pulse-output channel settings built
 * from the motion type database (TDB), plus the axes configured on top of them, and converts that
 * configuration to and from the byte packet exchanged with the controller. The constructor fills
 * DefaultPtos from each TDB PTO entry through Init and then NormalizePto. AddAxis clones a free
 * default into a new Axis, and Axis.ChangePTOChannel moves an axis to another channel by copying
 * that channel's read-only port numbers from DefaultPtos. ToPacket lays out a header, a table of
 * id and offset word pairs, and one block per axis, placing each field at the word and bit offsets
 * the MotionTDB supplies; FromPacket reads the same layout back into fresh PTO and Axis objects.
 * Each Axis keeps a back-reference to its owning CIPMotion, which PostXmlDeserialization restores
 * after loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Xml.Serialization;

namespace SELDALOR.Micro800.Motion
{
    /// <summary>
    /// Instances come from two paths: the TDB-driven constructor, which fills DefaultPtos and the
    /// header fields, and the parameterless constructor, which leaves those fields for whatever
    /// restores the object to set.
    /// </summary>
    [Serializable]
    [TypeVersionAttribute("9.0")]
    public class CIPMotion : CIPFile
    {
        [NonSerialized]
        private const int BytePerWord = 2;
        [NonSerialized]
        private const int BitPerByte = 8;
        [NonSerialized]
        private const ushort FirstAxisOffsetAddress = 4;
        [NonSerialized]
        private const int HeaderItemSize = 2;

        #region ~Seriablized Members~
        // The method to generate the MotionTDB instance is because the
        // deserialize process that QueryDeviceObjectsCommand runs doesn't
        // call the ctor for this class. This means we must have something
        // in the class that deals with the lazy instantiation of a value
        // needed, but doesn't get created via deserialization nor through 
        // the use of the OnDeserialized attribute, as there is no state 
        // node to do this work. So. instead of fighting it the method below
        // does the work, but the member is not in the way when being 
        // deserialized or serialized.

        [NonSerialized]
        private MotionTDB _motionTDB = null;
        /// <summary>
        /// Falls back to SuperTDB.Instance.Motion and caches it, so ToPacket and FromPacket, which
        /// take every word offset, bit offset and length from this object, also work on an instance
        /// built by the parameterless constructor where _motionTDB starts null. Once set it is not
        /// replaced, so an instance keeps the TDB it first saw.
        /// </summary>
        public MotionTDB MotionTDB
        {
            get
            {
                if (_motionTDB == null)
                {
                    _motionTDB = SuperTDB.Instance.Motion;
                }
                return _motionTDB;
            }
        }

        /// <summary>
        /// Names of the PTO properties carrying ReadOnlyAttribute, filled by
        /// CreatePTOReadnlyPropertyList during construction. Axis.GetPTOChangeInfo and
        /// Axis.UpdatePTOReadonlyProperty walk this list through their owner, so these are exactly
        /// the port values that switching channel copies from DefaultPtos.
        /// </summary>
        private List<string> readonlyPTOProperties = new List<string>();

        public string Target { get; set; }
        public string SWVersion { get; set; }
        public string McTDBVersion { get; set; }
        public string InstanceID { get; set; }
        public string FWVersion { get; set; }
        /// <summary>
        /// Count of axes in the packet header. ToPacket and PreXmlSerialization overwrite it with
        /// configuredAxis.Count, and FromPacket reads it to decide how many axis entries to parse;
        /// right after the TDB constructor it holds the number of TDB PTO entries instead.
        /// </summary>
        public ushort AxisNum { get; set; }
        /// <summary>
        /// Expected as two dot-separated numbers such as "1.2", each from 0 to 255; ToPacket splits
        /// on the dot and throws if the second part is missing or a part does not fit a byte.
        /// </summary>
        public string McCfgVersion { get; set; }
        /// <summary>
        /// Travels as the third header word of the packet, bytes 4 and 5, in both ToPacket and
        /// FromPacket.
        /// </summary>
        public ushort McEngInterval { get; set; }

        /// <summary>
        /// One normalized PTO per TDB PTO entry, in TDB order. AddAxis, ChangePTOChannel and
        /// GetPTOChangeInfo index it by channel id, which only lines up while the TDB ids run 0, 1,
        /// 2 in list order. It stays null after the parameterless constructor until something
        /// assigns it.
        /// </summary>
        public List<PTO> DefaultPtos { get; set; }
        /// <summary>
        /// Every axis created or loaded, assigned or not. AddAxis(name, id) caps its length at
        /// DefaultPtos.Count, but AddAxis(Axis) and FromPacket add without that check.
        /// </summary>
        private List<Axis> configuredAxis = new List<Axis>();

        #endregion ~Seriablized Members~

        #region properties
        
        /// <summary>
        /// Get the total number of axes supported in Motion interface
        /// </summary>
        public int NumAxisSupported
        {
            // Zero when DefaultPtos is null, as after the parameterless constructor; otherwise one
            // axis per default PTO channel.
            get
            {
                int numAxes = 0;

                if (DefaultPtos != null)
                    numAxes = DefaultPtos.Count;

                return numAxes;
            }
        }

        /// <summary>
        /// Get all the configured axes, even they might be unassigned
        /// </summary>
        public List<Axis> ConfiguredAxis
        {
            get { return configuredAxis; }
        }

        /// <summary>
        /// Get all the assigned axes
        /// </summary>
        public List<Axis> AssignedAxis
        {
            get
            {
                // Returns a new list on each call, so adding to or removing from the result leaves
                // configuredAxis unchanged. An axis counts as assigned when its PTO's
                // AxisActivationFlag is set, so an axis whose Pto is null makes this throw.
                return configuredAxis.FindAll(axis =>
                    {
                        return !axis.IsAxisUnAssigned;
                    });
            }
        }

        #endregion properties

        #region public methods

        /// <summary>
        /// Add the given axis to the configured axes.
        /// </summary>
        public void AddAxis(Axis axis)
        {
            // Appends with no check for a duplicate name, logical id or channel and no limit on
            // count, unlike the overload that builds the axis itself.
            configuredAxis.Add(axis);
        }

        public void RemoveAxis(Axis axis)
        {
            // List.Remove drops only the first entry equal by Equals; Axis shows no Equals
            // override, so that means the same object reference, and a different Axis with
            // identical settings stays in the list.
            configuredAxis.Remove(axis);
        }

        /// <summary>
        /// Add new axis(as a clone from the default PTO content). Used to create new CIPMotion property member.
        /// </summary>
        /// <param name="name">The name for the axis</param>
        /// <param name="logicalID">The ID of the new axis</param>
        /// <returns>The new Axis object, null if couldn't find available PTO.</returns>
        public Axis AddAxis(string name, ushort logicalID)
        {
            // If no more PTO available, return null
            if (configuredAxis.Count >= DefaultPtos.Count)
                return null;

            // If the parameter is not valid, return
            if (GetConfiguredAxis(name) != null || GetConfiguredAxis(logicalID) != null)
                return null;

            // By here the axis count is below the channel count and neither the name, compared
            // ignoring case, nor the logical id is taken. GetFirstAvailablePTOId returns the id of
            // the first default PTO that no configured axis uses, assigned or not: with default
            // ids 0, 1, 2 and axes on 0 and 2 it returns 1. A result of -1 means no free channel,
            // and the method returns null.
            int freePTOId = GetFirstAvailablePTOId();
            if (freePTOId >= 0)
            {
                // Clone one
                var pto = DefaultPtos[freePTOId].Clone() as PTO;
                // The channel id has just been used as the DefaultPtos index for the clone. The
                // three-argument Axis constructor marks the axis assigned, which sets
                // AxisActivationFlag on the clone only; the default in DefaultPtos keeps false.
                var axis = new Axis(this, pto, logicalID);
                axis.Name = name;
                configuredAxis.Add(axis);

                return axis;
            }

            return null;
        }

        public bool RemoveAxis(UInt16 axisId)
        {
            // Removes every axis with this logical id, not just the first, and reports true if at
            // least one was removed; DefaultPtos and AxisNum are left as they are.
            return (configuredAxis.RemoveAll((axis) => axis.LogicalAxisId == axisId) > 0);
        }


        /// <summary>
        /// Get the existing Axis object
        /// </summary>
        /// <param name="axisId"></param>
        /// <returns></returns>
        public Axis GetConfiguredAxis(UInt16 axisId)
        {
            // AddAxis(Axis) and FromPacket do not force logical ids to be unique, so when ids
            // repeat this returns the earliest-added axis; an empty list or no match gives null.
            if (configuredAxis == null || !configuredAxis.Any())
                return null;

            return configuredAxis.FirstOrDefault(axis => { return (axis.LogicalAxisId == axisId); });
        }

        public Axis GetConfiguredAxis(string name)
        {
            if (configuredAxis == null || !configuredAxis.Any())
                return null;

            // Matching ignores case through string.Compare with ignoreCase set, so "Axis1" finds
            // an axis named "AXIS1"; AddAxis uses this to refuse names that differ only in case.
            return configuredAxis.FirstOrDefault(axis => { return (string.Compare(axis.Name, name, true) == 0) ; });
        }

        /// <summary>
        /// Get the available pulse channels. Sometimes some PTO channels are reserved by system, and can never be used unless system doesn't use them.
        /// </summary>
        /// <returns></returns>
        public string[] GetAvailablePTOs()
        {
            // A channel is offered when no assigned axis holds it; an unassigned axis still
            // pointing at the channel does not block it. That differs from GetFirstAvailablePTOId,
            // which treats any configured axis as holding its channel. Ids come back as decimal
            // strings in DefaultPtos order, the form Axis.ChangePTOChannel and GetPTOChangeInfo
            // parse.
            List<string> availablePTOs = new List<string>();

            foreach (PTO pto in DefaultPtos)
            {
                if (!configuredAxis.Exists(axis => { return ((axis.Pto.MotionPtoId == pto.MotionPtoId) && (!axis.IsAxisUnAssigned)); }))
                {
                    availablePTOs.Add(pto.MotionPtoId.ToString());
                }
            }

            return availablePTOs.ToArray();
        }

        /// <summary>
        /// Copy CIP motion settings from TDB
        /// </summary>
        /// <param name="cipPto"></param>
        /// <param name="motionTDB_PTO"></param>
        public void Init(PTO cipPto, MotionTDB motionTDB, MotionTDB.PTO motionTDB_PTO)
        {
            // Copies the TDB defaults into cipPto in two groups: settings shared by all channels
            // come from motionTDB, while port numbers and their enable flags come from the
            // channel's own motionTDB_PTO entry. MotionPtoId and AxisActivationFlag are left to
            // the caller. Convert.ToUInt16 and Convert.ToSingle throw if a default does not
            // convert, so a malformed TDB fails here.
            cipPto.CfgDataSize = motionTDB._CfgDataSize.Value;

            cipPto.ActivationLevelServoOn = motionTDB._ActivationLevel._ServoOn.Def;
            cipPto.ActivationLevelLowerLimit = motionTDB._ActivationLevel._LowerLimit.Def;
            cipPto.ActivationLevelUpperLimit = motionTDB._ActivationLevel._UpperLimit.Def;
            cipPto.ActivationLevelHomeSen = motionTDB._ActivationLevel._HomeSen.Def;
            cipPto.ActivationLevelHomeMark = motionTDB._ActivationLevel._HomeMark.Def;
            cipPto.ActivationLevelTouchProb = motionTDB._ActivationLevel._TouchProb.Def;
            cipPto.ActivationLevelServoReady = motionTDB._ActivationLevel._ServoReady.Def;
            cipPto.ActivationLevelInPosition = motionTDB._ActivationLevel._InPosition.Def;

            cipPto.UserPositionUnit = (string)motionTDB._UserPositionUnit.Def;
            cipPto.DirectionPolarity = (DirectionPolarity)motionTDB._Direction._Polarity.Def;
            cipPto.DirectionMode = (DirectionMode)motionTDB._Direction._Mode.Def;
            cipPto.DirectionChangeDelay = Convert.ToUInt16(motionTDB._Direction._ChangeDelay.Def);
            // StepsPerRev and TravelPerRev are copied unscaled; NormalizePto later divides the
            // limit, velocity, acceleration, jerk and home values by their ratio.
            cipPto.StepsPerRev = Convert.ToSingle(motionTDB._StepsPerRev.Def);
            cipPto.TravelPerRev = Convert.ToSingle(motionTDB._TravelPerRev.Def);

            cipPto.HardStopOnLimitSen = (HardStop)motionTDB._HardStopOnLimitSen.Def;
            cipPto.UpperSWLimOn = (SoftwareLimitUse)motionTDB._UpperSWLimOn.Def;
            cipPto.UpperSWLimValue = Convert.ToSingle(motionTDB._UpperSWLimValue.Def);
            cipPto.LowerSWLimOn = (SoftwareLimitUse)motionTDB._LowerSWLimOn.Def;
            cipPto.LowerSWLimValue = Convert.ToSingle(motionTDB._LowerSWLimValue.Def);

            cipPto.OffsetVelocity = Convert.ToSingle(motionTDB._OffsetVelocity.Def);
            cipPto.MaximumVelocity = Convert.ToSingle(motionTDB._MaximumVelocity.Def);
            cipPto.MaximumAcceleration = Convert.ToSingle(motionTDB._MaximumAcceleration.Def);
            cipPto.MaximumDecelaration = Convert.ToSingle(motionTDB._MaximumDecelaration.Def);
            cipPto.MaximumJerk = Convert.ToSingle(motionTDB._MaximumJerk.Def);

            cipPto.EmergencyStopStopType = (EmergencyStopType)motionTDB._EmergencyStop._StopType.Def;
            cipPto.EmergencyStopEOffsetVelocity = Convert.ToSingle(motionTDB._EmergencyStop._EOffsetVelocity.Def);
            cipPto.EmergencyStopDecelaration = Convert.ToSingle(motionTDB._EmergencyStop._Decelaration.Def);
            cipPto.EmergencyStopJerk = Convert.ToSingle(motionTDB._EmergencyStop._Jerk.Def);
            cipPto.HomeDirection = (HomeDirectionMode)motionTDB._HomeDirection.Def;
            cipPto.HomeVelocity = Convert.ToSingle(motionTDB._HomeVelocity.Def);
            cipPto.HomeCreepVelocity = Convert.ToSingle(motionTDB._HomeCreepVelocity.Def);
            cipPto.HomeAcceleration = Convert.ToSingle(motionTDB._HomeAcceleration.Def);
            cipPto.HomeDecelaration = Convert.ToSingle(motionTDB._HomeDecelaration.Def);
            cipPto.HomeJerk = Convert.ToSingle(motionTDB._HomeJerk.Def);
            cipPto.HomeOffset = Convert.ToSingle(motionTDB._HomeOffset.Def);

            // From here the values come from the per-channel entry. PTOPort, PTODirPort,
            // LowerLimPort, UpperLimPort, HomeSenPort and TouchProPort are the ReadOnly ones that
            // later follow the channel through UpdatePTOReadonlyProperty.
            cipPto.PTOPort = Convert.ToUInt16(motionTDB_PTO._PTOPort.Def);
            cipPto.PTODirPort = Convert.ToUInt16(motionTDB_PTO._PTODirPort.Def);
            cipPto.ServoOnEn = (UseSelection)motionTDB_PTO._ServoOnEn.Def;
            cipPto.ServoOnPort = Convert.ToUInt16(motionTDB_PTO._ServoOnPort.Def);
            cipPto.LowerLimEn = (UseSelection)motionTDB_PTO._LowerLimEn.Def;
            cipPto.LowerLimPort = Convert.ToUInt16(motionTDB_PTO._LowerLimPort.Def);
            cipPto.UpperLimEn = (UseSelection)motionTDB_PTO._UpperLimEn.Def;
            cipPto.UpperLimPort = Convert.ToUInt16(motionTDB_PTO._UpperLimPort.Def);
            cipPto.HomeSenEn = (UseSelection)motionTDB_PTO._HomeSenEn.Def;
            cipPto.HomeSenPort = Convert.ToUInt16(motionTDB_PTO._HomeSenPort.Def);
            cipPto.HomeMarkEn = (UseSelection)motionTDB_PTO._HomeMarkEn.Def;
            cipPto.HomeMarkPort = Convert.ToUInt16(motionTDB_PTO._HomeMarkPort.Def);
            cipPto.TouchProEn = (UseSelection)motionTDB_PTO._TouchProEn.Def;
            cipPto.TouchProPort = Convert.ToUInt16(motionTDB_PTO._TouchProPort.Def);
            cipPto.ServoReadyEn = (UseSelection)motionTDB_PTO._ServoReadyEn.Def;
            cipPto.ServoReadyPort = Convert.ToUInt16(motionTDB_PTO._ServoReadyPort.Def);
            cipPto.InPosEn = (UseSelection)motionTDB_PTO._InPosEn.Def;
            cipPto.InPosPort = Convert.ToUInt16(motionTDB_PTO._InPosPort.Def);
        }

        #endregion public methods

        #region ~Constructors and Destructors~

        /// <summary>
        /// Both shorter constructors pass a null TDB, which takes the early-return path of the main
        /// constructor and leaves DefaultPtos and the header fields unset.
        /// </summary>
        public CIPMotion() : this(null, null) { ; }
        public CIPMotion(MotionTDB motion) : this(motion, null) { ; }

        /// <summary>
        /// With a TDB, sets FileSize and the header fields from it, then fills DefaultPtos with one
        /// normalized PTO per TDB PTO entry; configuredAxis starts empty on either path.
        /// </summary>
        public CIPMotion(MotionTDB motion, IMicro800Data controllerData) :
            base(329, 60U, controllerData)
        {
            #region Set Properties from Parameters or from the default TDB
            // We might get a null arguement here when we're trying to deserialize
            // the object. In this case we should not do anything, and just
            // wait for inflation to complete.
            if (motion == null)
            {
                // The read-only name list is built on both paths because ChangePTOChannel and
                // GetPTOChangeInfo read it on instances from either one.
                CreatePTOReadnlyPropertyList();
                return;     // Just return, Deserialization will complete the work.
            }

            // First calculate the file size by its internal structure
            this.FileSize = 4 + Convert.ToUInt32(motion.PTOS.Count + motion.PTOS.Count * Convert.ToInt32(motion._CfgDataSize.Value));

            // FileSize, computed just above, is 4 plus the channel count plus the channel count
            // times CfgDataSize: for 2 channels and CfgDataSize 50 that is 4 + 2 + 100 = 106.
            // Storing motion here also stops the MotionTDB property from falling back to the
            // shared SuperTDB instance.
            _motionTDB = motion;

            this.Target = _motionTDB.Target;
            this.SWVersion = _motionTDB.SWVersion;
            this.McTDBVersion = _motionTDB.McTDBVersion;
            this.InstanceID = _motionTDB.InstanceID;
            this.FWVersion = _motionTDB.FWOSVersion;
            // Starts as the TDB channel count; ToPacket and PreXmlSerialization later replace it
            // with the number of configured axes.
            this.AxisNum = Convert.ToUInt16(_motionTDB.PTOS.Count);
            this.McCfgVersion = _motionTDB._McCfgVersion.Value;
            this.McEngInterval = Convert.ToUInt16(_motionTDB._McEngInterval.Def);

            CreatePTOReadnlyPropertyList();
            this.DefaultPtos = new List<PTO>();
            ushort PtoId = 0;
            foreach (MotionTDB.PTO motionPto in _motionTDB.PTOS)
            {
                PTO pto = new PTO();
                // UInt16.Parse throws if a TDB PTO ID is not a number from 0 to 65535. ToPacket
                // later matches this id back against the TDB ID strings, and other methods use it
                // as a DefaultPtos index.
                pto.MotionPtoId = UInt16.Parse(motionPto.ID);
                // Defaults start unassigned; only the clones handed to axes get the flag set.
                pto.AxisActivationFlag = false;

                // Init must run before NormalizePto, because normalizing divides the raw TDB
                // values Init has just copied in; normalizing the same PTO twice would divide them
                // twice.
                Init(pto, _motionTDB, motionPto);
                NormalizePto(pto);
                DefaultPtos.Add(pto);

                PtoId++;
            }
            #endregion Set Properties from Parameters or from the default TDB
        }

        /// <summary>
        /// Collects, by reflection over PTO's public properties, the names of those marked
        /// ReadOnlyAttribute, which in PTO are the six pairing ports PTOPort, PTODirPort,
        /// LowerLimPort, UpperLimPort, HomeSenPort and TouchProPort. It appends without clearing,
        /// so it relies on being called once per instance, as each constructor path does.
        /// </summary>
        private void CreatePTOReadnlyPropertyList()
        {
            PropertyInfo[] properties = typeof(PTO).GetProperties();

            foreach (var property in properties)
            {
                if (Attribute.IsDefined(property, typeof(ReadOnlyAttribute)))
                {
                    readonlyPTOProperties.Add(property.Name);
                }
            }
        }

        /// <summary>
        /// Divides each limit, velocity, acceleration, jerk and home value by StepsPerRev /
        /// TravelPerRev. With StepsPerRev 1000 and TravelPerRev 10 the factor is 100, so a
        /// MaximumVelocity default of 50000 becomes 500. DirectionChangeDelay, the two ratio values
        /// themselves and all port and flag fields are left as read; a null PTO is ignored.
        /// </summary>
        private void NormalizePto(PTO pto)
        {
            if (pto == null)
                return;

            // Check if SePerRev is ZERO to avoid devide by ZERO.
            if (pto.TravelPerRev == 0)
                return;

            float factor = pto.StepsPerRev / pto.TravelPerRev;

            pto.UpperSWLimValue /= factor;
            pto.LowerSWLimValue /= factor;
            pto.OffsetVelocity /= factor;
            pto.MaximumVelocity /= factor;
            pto.MaximumAcceleration /= factor;
            pto.MaximumDecelaration /= factor;
            pto.MaximumJerk /= factor;
            pto.EmergencyStopEOffsetVelocity /= factor;
            pto.EmergencyStopDecelaration /= factor;
            pto.EmergencyStopJerk /= factor;
            pto.HomeVelocity /= factor;
            pto.HomeCreepVelocity /= factor;
            pto.HomeAcceleration /= factor;
            pto.HomeDecelaration /= factor;
            pto.HomeJerk /= factor;
            pto.HomeOffset /= factor;
        }
        #endregion ~Constructors and Destructors~

        #region ~Methods from base class~

        /// <summary>
        /// Download and upload differ only in direction and in which SuperTDB GUID they carry; the
        /// third argument is the same for both.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, 0x17);

            return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 0x17);
        }

        /// <summary>
        /// Fixed text, not taken from the localized resource strings used elsewhere in this class.
        /// </summary>
        public override string GetDescription()
        {
            return "Motion Configuration";
        }

        /// <summary>
        /// Serializes every configured axis into one new buffer of 16-bit words: words 0 to 2 hold
        /// AxisNum, the version and McEngInterval, word 3 stays zero, each axis then gets an id and
        /// offset pair from word 4, and the per-axis blocks follow that table. Every value is OR-ed
        /// into place, so the buffer must start zeroed, which a new array guarantees.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            // code to get updated size
            List<Axis> allAssignedAxis = new List<Axis>();
            // Despite its name, this list copies configuredAxis whole, so unassigned axes are sent
            // too, with their activation bit clear.
            allAssignedAxis.AddRange(configuredAxis);

            // Size in words is 4 header words, 2 table words per axis and CfgDataSize words per
            // axis, doubled to bytes; with 2 axes and CfgDataSize 50 that is (4 + 4 + 100) * 2 =
            // 216 bytes. The TDB's CfgDataSize sizes the buffer, while each axis's own
            // Pto.CfgDataSize sets its block offset below.
            byte[] totalData = new byte[(4 + allAssignedAxis.Count() * 2 +
                Convert.ToUInt16(this.MotionTDB._CfgDataSize.Value) * allAssignedAxis.Count()) * 2];

            //update the no of axes to properly reflect the updated size
            this.AxisNum = Convert.ToUInt16(allAssignedAxis.Count());

            // The swap before BitConverter.GetBytes puts the bytes in the order FromPacket undoes
            // with the same swap after BitConverter.ToUInt16; every whole 16-bit and 32-bit field
            // below follows this pattern.
            WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapUInt16(this.AxisNum)), 0, 2);

            // Motion configuration version
            string[] fwMCCFG = this.McCfgVersion.Split('.');
            // The first part of the version goes to byte 3 and the second to byte 2, so "1.2"
            // writes 2 into byte 2 and 1 into byte 3. A version with no dot throws
            // IndexOutOfRangeException, and a part above 255 makes Convert.ToByte throw.
            byte byteL = Convert.ToByte(fwMCCFG[0]);
            byte byteH = Convert.ToByte(fwMCCFG[1]);

            WriteToBit(totalData, new byte[] { byteH, byteL }, 2, 2);

            // Motion engine interval
            WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapUInt16(this.McEngInterval)), 4, 2);

            for (int i = 0; i < allAssignedAxis.Count(); i++)
            {
                // Finds the TDB channel entry whose ID string equals this axis's MotionPtoId;
                // without one, the axis's table pair and block stay zero even though AxisNum
                // counts it.
                var pto = this.MotionTDB.PTOS.FirstOrDefault(tdbPto => { return tdbPto.ID == allAssignedAxis[i].Pto.MotionPtoId.ToString(); });
                if (pto != null)
                {
                    var cfgDataSize = Convert.ToUInt16(allAssignedAxis[i].Pto.CfgDataSize);
                    // startOffset is the block's first word: 4 + i * cfgDataSize + AxisNum * 2.
                    // With 2 axes and cfgDataSize 50, axis 0 starts at word 8 and axis 1 at word
                    // 58, right after table words 4 to 7. Blocks only line up end to end when each
                    // axis's CfgDataSize equals the TDB value used to size the buffer.
                    var startOffset = Convert.ToUInt16(4 + (cfgDataSize * i) + this.AxisNum * 2);

                    // Word indexes become byte offsets by doubling, so axis 1's table pair sits in
                    // words 6 and 7, bytes 12 to 15.
                    var byteOffset = (i * 2 + 4) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapUInt16(allAssignedAxis[i].LogicalAxisId)), byteOffset, 2);
                    byteOffset = (i * 2 + 4 + 1) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapUInt16(startOffset)), byteOffset, 2);

                    // Inside each block every field sits at startOffset plus the WordOffset the
                    // TDB gives for it; block words 1 and 2 are fixed here as the channel id and
                    // the activation word.
                    byteOffset = (this.MotionTDB._CfgDataSize.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapUInt16(cfgDataSize)), byteOffset, this.MotionTDB._CfgDataSize.WordLength * 2);

                    byteOffset = (1 + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapUInt16(allAssignedAxis[i].Pto.MotionPtoId)), byteOffset, 2);

                    byteOffset = (2 + startOffset) * 2;
                    // Only bit 0 of block word 2 carries the activation flag; the five-argument
                    // WriteToBit places the value's low bits at the given bit index within the
                    // 16-bit word.
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.AxisActivationFlag))), byteOffset, 0, 1);

                    // Enable flags, activation levels, small enums and ports go through the
                    // bit-level WriteToBit with the TDB's BitOffset and BitLength, so several of
                    // them can share one word: each write ORs its bits into zeros without
                    // disturbing its neighbours.
                    byteOffset = (pto._ServoOnEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ServoOnEn))), 
                        byteOffset, 
                        pto._ServoOnEn.BitOffset, 
                        pto._ServoOnEn.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._ServoOn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelServoOn))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._ServoOn.BitOffset, 
                        this.MotionTDB._ActivationLevel._ServoOn.BitLength);

                    byteOffset = (pto._ServoOnPort.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ServoOnPort))), 
                        byteOffset, 
                        pto._ServoOnPort.BitOffset, 
                        pto._ServoOnPort.BitLength);

                    byteOffset = (pto._ServoReadyEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ServoReadyEn))), 
                        byteOffset, 
                        pto._ServoReadyEn.BitOffset, 
                        pto._ServoReadyEn.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._ServoReady.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelServoReady))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._ServoReady.BitOffset, 
                        this.MotionTDB._ActivationLevel._ServoReady.BitLength);

                    byteOffset = (pto._ServoReadyPort.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ServoReadyPort))), 
                        byteOffset, 
                        pto._ServoReadyPort.BitOffset, 
                        pto._ServoReadyPort.BitLength);

                    byteOffset = (pto._InPosEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.InPosEn))), 
                        byteOffset, 
                        pto._InPosEn.BitOffset, 
                        pto._InPosEn.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._InPosition.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelInPosition))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._InPosition.BitOffset, 
                        this.MotionTDB._ActivationLevel._InPosition.BitLength);

                    byteOffset = (pto._InPosPort.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(allAssignedAxis[i].Pto.InPosPort)), 
                        byteOffset, 
                        pto._InPosPort.BitOffset, 
                        pto._InPosPort.BitLength);

                    byteOffset = (pto._TouchProEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.TouchProEn))), 
                        byteOffset, 
                        pto._TouchProEn.BitOffset, 
                        pto._TouchProEn.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._TouchProb.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelTouchProb))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._TouchProb.BitOffset, 
                        this.MotionTDB._ActivationLevel._TouchProb.BitLength);

                    // The unit string is written as ASCII and cut to WordLength * 2 bytes; a
                    // shorter string leaves the remaining bytes zero, which FromPacket trims off
                    // again. Characters outside ASCII become '?' under Encoding.ASCII.
                    byteOffset = (this.MotionTDB._UserPositionUnit.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        System.Text.Encoding.ASCII.GetBytes(allAssignedAxis[i].Pto.UserPositionUnit.ToCharArray()), 
                        byteOffset, 
                        this.MotionTDB._UserPositionUnit.WordLength * 2);

                    byteOffset = (this.MotionTDB._Direction._Polarity.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.DirectionPolarity))), 
                        byteOffset, 
                        this.MotionTDB._Direction._Polarity.BitOffset, 
                        this.MotionTDB._Direction._Polarity.BitLength);

                    byteOffset = (this.MotionTDB._Direction._Mode.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.DirectionMode))), 
                        byteOffset, 
                        this.MotionTDB._Direction._Mode.BitOffset, 
                        this.MotionTDB._Direction._Mode.BitLength);

                    byteOffset = (this.MotionTDB._Direction._ChangeDelay.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(allAssignedAxis[i].Pto.DirectionChangeDelay)), 
                        byteOffset, 
                        this.MotionTDB._Direction._ChangeDelay.BitOffset, 
                        this.MotionTDB._Direction._ChangeDelay.BitLength);

                    // Single-precision values take four bytes, two words, each and are written
                    // whole through the byte-count WriteToBit rather than the bit-level one.
                    byteOffset = (this.MotionTDB._StepsPerRev.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.StepsPerRev)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._TravelPerRev.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.TravelPerRev)), byteOffset, 4);

                    // The read-only ports PTOPort, PTODirPort, LowerLimPort, UpperLimPort,
                    // HomeSenPort and TouchProPort are never written, only their enable flags;
                    // FromPacket restores those ports from DefaultPtos instead of the packet.
                    byteOffset = (pto._UpperLimEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.UpperLimEn))), 
                        byteOffset, 
                        pto._UpperLimEn.BitOffset, 
                        pto._UpperLimEn.BitLength);

                    byteOffset = (pto._LowerLimEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.LowerLimEn))), 
                        byteOffset, 
                        pto._LowerLimEn.BitOffset, 
                        pto._LowerLimEn.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._UpperLimit.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelUpperLimit))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._UpperLimit.BitOffset, 
                        this.MotionTDB._ActivationLevel._UpperLimit.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._LowerLimit.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelLowerLimit))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._LowerLimit.BitOffset, 
                        this.MotionTDB._ActivationLevel._LowerLimit.BitLength);

                    byteOffset = (this.MotionTDB._HardStopOnLimitSen.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.HardStopOnLimitSen))), 
                        byteOffset, 
                        this.MotionTDB._HardStopOnLimitSen.BitOffset, 
                        this.MotionTDB._HardStopOnLimitSen.BitLength);

                    byteOffset = (this.MotionTDB._UpperSWLimOn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.UpperSWLimOn))), 
                        byteOffset, 
                        this.MotionTDB._UpperSWLimOn.BitOffset, 
                        this.MotionTDB._UpperSWLimOn.BitLength);

                    byteOffset = (this.MotionTDB._LowerSWLimOn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.LowerSWLimOn))), 
                        byteOffset, 
                        this.MotionTDB._LowerSWLimOn.BitOffset, 
                        this.MotionTDB._LowerSWLimOn.BitLength);

                    byteOffset = (this.MotionTDB._UpperSWLimValue.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.UpperSWLimValue)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._LowerSWLimValue.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(Convert.ToSingle(allAssignedAxis[i].Pto.LowerSWLimValue))), byteOffset, 4);

                    byteOffset = (this.MotionTDB._OffsetVelocity.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.OffsetVelocity)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._MaximumVelocity.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.MaximumVelocity)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._MaximumAcceleration.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.MaximumAcceleration)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._MaximumDecelaration.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.MaximumDecelaration)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._MaximumJerk.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.MaximumJerk)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._EmergencyStop._StopType.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.EmergencyStopStopType))), 
                        byteOffset, 
                        this.MotionTDB._EmergencyStop._StopType.BitOffset, 
                        this.MotionTDB._EmergencyStop._StopType.BitLength);

                    byteOffset = (this.MotionTDB.PTOS[i]._HomeSenEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.HomeSenEn))), 
                        byteOffset, 
                        this.MotionTDB.PTOS[i]._HomeSenEn.BitOffset, 
                        this.MotionTDB.PTOS[i]._HomeSenEn.BitLength);

                    byteOffset = (this.MotionTDB.PTOS[i]._HomeMarkEn.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.HomeMarkEn))), 
                        byteOffset, 
                        this.MotionTDB.PTOS[i]._HomeMarkEn.BitOffset, 
                        this.MotionTDB.PTOS[i]._HomeMarkEn.BitLength);

                    byteOffset = (this.MotionTDB._HomeDirection.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.HomeDirection))), 
                        byteOffset, 
                        this.MotionTDB._HomeDirection.BitOffset, 
                        this.MotionTDB._HomeDirection.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._HomeSen.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelHomeSen))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._HomeSen.BitOffset, 
                        this.MotionTDB._ActivationLevel._HomeSen.BitLength);

                    byteOffset = (this.MotionTDB._ActivationLevel._HomeMark.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.ActivationLevelHomeMark))), 
                        byteOffset, 
                        this.MotionTDB._ActivationLevel._HomeMark.BitOffset, 
                        this.MotionTDB._ActivationLevel._HomeMark.BitLength);

                    byteOffset = (this.MotionTDB.PTOS[0]._HomeMarkPort.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(allAssignedAxis[i].Pto.HomeMarkPort))), 
                        byteOffset, 
                        this.MotionTDB.PTOS[0]._HomeMarkPort.BitOffset, 
                        this.MotionTDB.PTOS[0]._HomeMarkPort.BitLength);

                    byteOffset = (this.MotionTDB._EmergencyStop._EOffsetVelocity.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.EmergencyStopEOffsetVelocity)), 
                        byteOffset, 4);

                    byteOffset = (this.MotionTDB._EmergencyStop._Decelaration.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, 
                        BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.EmergencyStopDecelaration)), 
                        byteOffset, 
                        4);

                    byteOffset = (this.MotionTDB._EmergencyStop._Jerk.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.EmergencyStopJerk)), byteOffset, 4);

                    // The homing values are written in this order, but each lands at its own TDB
                    // word offset, so the order of these writes does not change the result.
                    byteOffset = (this.MotionTDB._HomeVelocity.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.HomeVelocity)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._HomeAcceleration.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.HomeAcceleration)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._HomeDecelaration.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.HomeDecelaration)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._HomeJerk.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.HomeJerk)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._HomeCreepVelocity.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.HomeCreepVelocity)), byteOffset, 4);

                    byteOffset = (this.MotionTDB._HomeOffset.WordOffset + startOffset) * 2;
                    WriteToBit(totalData, BitConverter.GetBytes(BigEndian.SwapSingle(allAssignedAxis[i].Pto.HomeOffset)), byteOffset, 4);
                }
            }

            return totalData;
        }

        /// <summary>
        /// Rebuilds configuredAxis from a packet in ToPacket's layout: reads the three header
        /// words, then for each of AxisNum table pairs reads the logical id and block start and
        /// decodes that block into a new PTO. Port and enable layouts come from TDB channel entry
        /// i, so PTOS needs at least AxisNum entries, and a packet shorter than the offsets makes
        /// BitConverter throw. Existing axes are dropped first, so a failure part way leaves only
        /// the axes decoded so far.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            this.AxisNum = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 0));
            // Header byte 3 holds the first part and byte 2 the second, as ToPacket writes them.
            this.McCfgVersion = string.Format("{0}.{1}", data[3], data[2]);
            this.McEngInterval = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 4));

            // Build the configured Axis
            if (configuredAxis == null)
            {
                configuredAxis = new List<Axis>();
            }
            else
            {
                // Clearing in place keeps the same list object, so any list previously returned by
                // ConfiguredAxis sees the new axes.
                configuredAxis.Clear();
            }

            for (Int32 i = 0; i < this.AxisNum; i++)
            {
                PTO pto = new PTO();// create a new pto instance for each axis.
                
                //do not assign a topmost reference else it will act like a shllow copy, sth we are attempting to avoid here
                Axis newAxis = new Axis(this, pto);

                // The two-argument Axis constructor sets logical id 0 and marks the PTO active;
                // both are overwritten from the packet just below. The table pair for axis i sits
                // at words 4 + 2i and 5 + 2i, so for i = 1 the id is at byte 12 and the block
                // start at byte 14.
                Int32 startbit = (4 + i * 2) * 2;
                newAxis.LogicalAxisId = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, startbit));

                startbit = (4 + i * 2 + 1) * 2;
                UInt16 axisoffset = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, startbit));

                startbit = (this.MotionTDB._CfgDataSize.WordOffset + axisoffset) * 2;
                // Stored as its decimal string, the same string form the TDB supplies and ToPacket
                // converts back with Convert.ToUInt16.
                pto.CfgDataSize = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, startbit)).ToString();

                startbit = (1 + axisoffset) * 2;
                pto.MotionPtoId = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, startbit));

                startbit = (2 + axisoffset) * 2;
                // ReadFromBit applies the swap itself, so bit-level reads pass the raw
                // BitConverter.ToUInt16 result, unlike the whole-word reads above.
                pto.AxisActivationFlag = Convert.ToBoolean(ReadFromBit(BitConverter.ToUInt16(data, startbit), 0, 1));

                // For an active axis ChangePTOChannel copies the six read-only port numbers from
                // DefaultPtos at this channel id and reassigns the same MotionPtoId. Those ports
                // are not in the packet and nothing later in this loop overwrites them, while an
                // inactive axis keeps zero in them. DefaultPtos must hold an entry at that index,
                // or this throws.
                if (pto.AxisActivationFlag)
                    newAxis.ChangePTOChannel(pto.MotionPtoId.ToString());

                startbit = (this.MotionTDB.PTOS[i]._ServoOnEn.WordOffset + axisoffset) * 2;
                pto.ServoOnEn = (UseSelection)ReadFromBit(BitConverter.ToUInt16(data, startbit), this.MotionTDB.PTOS[i]._ServoOnEn.BitOffset, this.MotionTDB.PTOS[i]._ServoOnEn.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._ServoOn.WordOffset + axisoffset) * 2;
                pto.ActivationLevelServoOn = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit), 
                    this.MotionTDB._ActivationLevel._ServoOn.BitOffset, 
                    this.MotionTDB._ActivationLevel._ServoOn.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._ServoOnPort.WordOffset + axisoffset) * 2;
                // Ports decode through ReadFromBit, which returns a byte, so port values come back
                // in the range 0 to 255.
                pto.ServoOnPort = ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._ServoOnPort.BitOffset,
                    this.MotionTDB.PTOS[i]._ServoOnPort.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._ServoReadyEn.WordOffset + axisoffset) * 2;
                pto.ServoReadyEn = (UseSelection)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._ServoReadyEn.BitOffset,
                    this.MotionTDB.PTOS[i]._ServoReadyEn.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._ServoReady.WordOffset + axisoffset) * 2;
                pto.ActivationLevelServoReady = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._ActivationLevel._ServoReady.BitOffset,
                    this.MotionTDB._ActivationLevel._ServoReady.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._ServoReadyPort.WordOffset + axisoffset) * 2;
                pto.ServoReadyPort = ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._ServoReadyPort.BitOffset,
                    this.MotionTDB.PTOS[i]._ServoReadyPort.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._InPosEn.WordOffset + axisoffset) * 2;
                pto.InPosEn = (UseSelection)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._InPosEn.BitOffset,
                    this.MotionTDB.PTOS[i]._InPosEn.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._InPosition.WordOffset + axisoffset) * 2;
                pto.ActivationLevelInPosition = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._ActivationLevel._InPosition.BitOffset,
                    this.MotionTDB._ActivationLevel._InPosition.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._InPosPort.WordOffset + axisoffset) * 2;
                pto.InPosPort = ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._InPosPort.BitOffset,
                    this.MotionTDB.PTOS[i]._InPosPort.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._TouchProEn.WordOffset + axisoffset) * 2;
                pto.TouchProEn = (UseSelection)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._TouchProEn.BitOffset,
                    this.MotionTDB.PTOS[i]._TouchProEn.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._TouchProb.WordOffset + axisoffset) * 2;
                pto.ActivationLevelTouchProb = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._ActivationLevel._TouchProb.BitOffset,
                    this.MotionTDB._ActivationLevel._TouchProb.BitLength);

                startbit = (this.MotionTDB._UserPositionUnit.WordOffset + axisoffset) * 2;
                pto.UserPositionUnit = Encoding.ASCII.GetString(data, startbit, this.MotionTDB._UserPositionUnit.WordLength * 2);


                // new char[1] holds the single character '\0', so TrimEnd strips the zero padding
                // ToPacket left after a short unit string.
                char[] trimZerosMethodArg = new char[1];
                pto.UserPositionUnit = pto.UserPositionUnit.TrimEnd(trimZerosMethodArg);

                startbit = (this.MotionTDB._Direction._Polarity.WordOffset + axisoffset) * 2;
                pto.DirectionPolarity = (DirectionPolarity)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._Direction._Polarity.BitOffset,
                    this.MotionTDB._Direction._Polarity.BitLength);

                startbit = (this.MotionTDB._Direction._Mode.WordOffset + axisoffset) * 2;
                pto.DirectionMode = (DirectionMode)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._Direction._Mode.BitOffset,
                    this.MotionTDB._Direction._Mode.BitLength);

                startbit = (this.MotionTDB._Direction._ChangeDelay.WordOffset + axisoffset) * 2;
                pto.DirectionChangeDelay = ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._Direction._ChangeDelay.BitOffset,
                    this.MotionTDB._Direction._ChangeDelay.BitLength);

                startbit = (this.MotionTDB._StepsPerRev.WordOffset + axisoffset) * 2;
                // Floats are read as four bytes and swapped back, the reverse of ToPacket's
                // SwapSingle then GetBytes.
                pto.StepsPerRev = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._TravelPerRev.WordOffset + axisoffset) * 2;
                pto.TravelPerRev = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB.PTOS[i]._UpperLimEn.WordOffset + axisoffset) * 2;
                pto.UpperLimEn = (UseSelection)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._UpperLimEn.BitOffset,
                    this.MotionTDB.PTOS[i]._UpperLimEn.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._LowerLimEn.WordOffset + axisoffset) * 2;
                pto.LowerLimEn = (UseSelection)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._LowerLimEn.BitOffset,
                    this.MotionTDB.PTOS[i]._LowerLimEn.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._UpperLimit.WordOffset + axisoffset) * 2;
                pto.ActivationLevelUpperLimit = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._ActivationLevel._UpperLimit.BitOffset,
                    this.MotionTDB._ActivationLevel._UpperLimit.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._LowerLimit.WordOffset + axisoffset) * 2;
                pto.ActivationLevelLowerLimit = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._ActivationLevel._LowerLimit.BitOffset,
                    this.MotionTDB._ActivationLevel._LowerLimit.BitLength);

                startbit = (this.MotionTDB._HardStopOnLimitSen.WordOffset + axisoffset) * 2;
                pto.HardStopOnLimitSen = (HardStop)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._HardStopOnLimitSen.BitOffset,
                    this.MotionTDB._HardStopOnLimitSen.BitLength);

                startbit = (this.MotionTDB._UpperSWLimOn.WordOffset + axisoffset) * 2;
                pto.UpperSWLimOn = (SoftwareLimitUse)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._UpperSWLimOn.BitOffset,
                    this.MotionTDB._UpperSWLimOn.BitLength);

                startbit = (this.MotionTDB._LowerSWLimOn.WordOffset + axisoffset) * 2;
                pto.LowerSWLimOn = (SoftwareLimitUse)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._LowerSWLimOn.BitOffset,
                    this.MotionTDB._LowerSWLimOn.BitLength);

                startbit = (this.MotionTDB._UpperSWLimValue.WordOffset + axisoffset) * 2;
                pto.UpperSWLimValue = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._LowerSWLimValue.WordOffset + axisoffset) * 2;
                pto.LowerSWLimValue = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._OffsetVelocity.WordOffset + axisoffset) * 2;
                pto.OffsetVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._MaximumVelocity.WordOffset + axisoffset) * 2;
                pto.MaximumVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._MaximumAcceleration.WordOffset + axisoffset) * 2;
                pto.MaximumAcceleration = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._MaximumDecelaration.WordOffset + axisoffset) * 2;
                pto.MaximumDecelaration = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._MaximumJerk.WordOffset + axisoffset) * 2;
                pto.MaximumJerk = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._EmergencyStop._StopType.WordOffset + axisoffset) * 2;
                pto.EmergencyStopStopType = (EmergencyStopType)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._EmergencyStop._StopType.BitOffset,
                    this.MotionTDB._EmergencyStop._StopType.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._HomeSenEn.WordOffset + axisoffset) * 2;
                pto.HomeSenEn = (UseSelection)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._HomeSenEn.BitOffset,
                    this.MotionTDB.PTOS[i]._HomeSenEn.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._HomeMarkEn.WordOffset + axisoffset) * 2;
                pto.HomeMarkEn = (UseSelection)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._HomeMarkEn.BitOffset,
                    this.MotionTDB.PTOS[i]._HomeMarkEn.BitLength);

                startbit = (this.MotionTDB._HomeDirection.WordOffset + axisoffset) * 2;
                pto.HomeDirection = (HomeDirectionMode)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._HomeDirection.BitOffset,
                    this.MotionTDB._HomeDirection.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._HomeSen.WordOffset + axisoffset) * 2;
                pto.ActivationLevelHomeSen = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._ActivationLevel._HomeSen.BitOffset,
                    this.MotionTDB._ActivationLevel._HomeSen.BitLength);

                startbit = (this.MotionTDB._ActivationLevel._HomeMark.WordOffset + axisoffset) * 2;
                pto.ActivationLevelHomeMark = (ActiveLevel)ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB._ActivationLevel._HomeMark.BitOffset,
                    this.MotionTDB._ActivationLevel._HomeMark.BitLength);

                startbit = (this.MotionTDB.PTOS[i]._HomeMarkPort.WordOffset + axisoffset) * 2;
                pto.HomeMarkPort = ReadFromBit(
                    BitConverter.ToUInt16(data, startbit),
                    this.MotionTDB.PTOS[i]._HomeMarkPort.BitOffset,
                    this.MotionTDB.PTOS[i]._HomeMarkPort.BitLength);

                startbit = (this.MotionTDB._EmergencyStop._EOffsetVelocity.WordOffset + axisoffset) * 2;
                pto.EmergencyStopEOffsetVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._EmergencyStop._Decelaration.WordOffset + axisoffset) * 2;
                pto.EmergencyStopDecelaration = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._EmergencyStop._Jerk.WordOffset + axisoffset) * 2;
                pto.EmergencyStopJerk = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._HomeVelocity.WordOffset + axisoffset) * 2;
                pto.HomeVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._HomeAcceleration.WordOffset + axisoffset) * 2;
                pto.HomeAcceleration = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._HomeDecelaration.WordOffset + axisoffset) * 2;
                pto.HomeDecelaration = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._HomeJerk.WordOffset + axisoffset) * 2;
                pto.HomeJerk = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._HomeCreepVelocity.WordOffset + axisoffset) * 2;
                pto.HomeCreepVelocity = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                startbit = (this.MotionTDB._HomeOffset.WordOffset + axisoffset) * 2;
                pto.HomeOffset = BigEndian.SwapSingle(BitConverter.ToSingle(data, startbit));

                // The axis is added only after every field is decoded, so an exception inside this
                // iteration never leaves a half-filled axis in the list.
                configuredAxis.Add(newAxis);
            }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPMotion;
        }

        /// <summary>
        /// ORs up to byteCount bytes of source into destination from byteIndex, so it can only set
        /// bits and relies on the target being zero; when source is shorter than byteCount the
        /// remaining bytes stay as they are, as with a short unit string. A byteIndex greater than
        /// the array length returns without writing, but any byte that would land outside the array
        /// throws.
        /// </summary>
        private void WriteToBit(byte[] destination, byte[] source, Int32 byteIndex, Int32 byteCount)
        {
            if (byteIndex > destination.Length)
                return;

            // Or all the updated byte
            for (Int32 j = 0; j < byteCount; j++)
            {
                if (j < source.Length)
                    destination[byteIndex + j] |= source[j];
            }
        }

        /// <summary>
        /// Write the source into the destination.
        /// </summary>
        /// <param name="destination">The destination byte array</param>
        /// <param name="source">The source byte</param>
        /// <param name="byteIndex">The byte index of the destination byte array</param>
        /// <param name="bitIndex">The bit index of the destination byte array</param>
        /// <param name="bitCount">The number of bits need to be set</param>
        private void WriteToBit(byte[] destination, byte[] source, Int32 byteIndex, Int32 bitIndex, Int32 bitCount)
        {
            if (bitIndex < 0 || bitIndex > 15)
            {
                throw new IndexOutOfRangeException();
            }

            // No need to set
            if (source.Length <= 0 || bitIndex >= source.Length * 8)
                return;

            // source is expected as the two bytes of a 16-bit value, and source[1] is the byte
            // taken as its bits 0 to 7, so only eight bits of the value can be written and a
            // one-byte source throws here.
            var realSource = source[1];

            // Bits 0 to 7 of the word live in its second byte and bits 8 to 15 in its first,
            // matching how ReadFromBit numbers bits after its swap. If source[1] is 3, bitIndex 2
            // with bitCount 2 ORs 0x0C into byte byteIndex + 1, while bitIndex 10 would OR 0x0C
            // into byte byteIndex.
            if (bitIndex < 8)
            {
                // bit0 ~ bit7 are in the second byte
                byteIndex += 1;
            }
            else
            {
                // bit8 ~ bit15 are in the first byte, so need to adjust the bit index
                bitIndex -= 8;
            }

            byte bits = (byte)0;

            // Every bit goes into one destination byte, so the adjusted bitIndex plus bitCount
            // must not exceed 8.
            for (Int32 j = 0; j < bitCount; j++)
            {
                bits = BitMath.SetBit(bits, bitIndex + j, BitMath.BitIsSet(realSource, j));
            }

            destination[byteIndex] |= bits;
        }

        /// <summary>
        /// Takes a word as BitConverter.ToUInt16 read it, swaps it back to the packet's value, and
        /// returns bitCount bits starting at bitIndex, shifted down to bit 0. If the swapped word
        /// is 0x000C, bitIndex 2 with bitCount 2 gives 3. The result is a byte, so at most eight
        /// bits survive.
        /// </summary>
        private byte ReadFromBit(UInt16 source, Int32 bitIndex, Int32 bitCount)
        {
            if (bitIndex < 0 || bitIndex > 15)
            {
                throw new IndexOutOfRangeException();
            }

            var returnBit = (byte)0;
            source = BigEndian.SwapUInt16(source);

            for (Int32 j = 0; j < bitCount; j++)
            {
                returnBit = BitMath.SetBit(returnBit, j, BitMath.BitIsSet(source, bitIndex));
                bitIndex += 1;
            }

            return returnBit;
        }

        #endregion ~Methods from base class~

        /// <summary>
        /// Returns the MotionPtoId of the first default PTO that no configured axis uses, counting
        /// unassigned axes, or -1 when all are taken. Any exception in the scan, such as from a
        /// null DefaultPtos or an axis with a null Pto, is caught and also gives -1, which AddAxis
        /// treats as no free channel.
        /// </summary>
        private int GetFirstAvailablePTOId()
        {
            int freePTO = -1;

            try
            {
                foreach (PTO pto in DefaultPtos)
                {
                    if (!configuredAxis.Exists(axis => { return axis.Pto.MotionPtoId == pto.MotionPtoId; }))
                    {
                        freePTO = pto.MotionPtoId;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                freePTO = -1;
            }

            return freePTO;
        }

        #region ~Serialize/De-serialize helpers~

        /// <summary>
        /// Brings AxisNum in line with configuredAxis.Count before saving, as ToPacket does before
        /// sending, so saved data does not carry the TDB channel count the constructor set.
        /// </summary>
        public override void PreXmlSerialization()
        {
            base.PreXmlSerialization();
            this.AxisNum = (UInt16)this.configuredAxis.Count;
        }

        /// <summary>
        /// Axis.CipMotion is marked XmlIgnore, so loaded axes come back without an owner; this
        /// reattaches each one, which ChangePTOChannel, IsAxisNameAssigned and GetPTOChangeInfo
        /// need before they can be used.
        /// </summary>
        public override void PostXmlDeserialization()
        {
            base.PostXmlDeserialization();

            foreach (var axis in this.configuredAxis)
                axis.CipMotion = this;
        }
        #endregion ~Serialize/De-serialize helpers~

        /// <summary>
        /// Class to wrap all the motion configuration of the PTO.
        /// </summary>
        [Serializable]
        public class PTO : System.ICloneable
        {
            #region propertychanged event
            /// <summary>
            /// Raised only by Copy; the individual setters raise nothing. NonSerialized keeps
            /// subscribers out of serialized data, but Clone copies the delegate field, so a clone
            /// starts with the same subscribers.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            public PTO() { }

            /// <summary>
            /// MemberwiseClone copies every field; apart from the event, PTO holds only value types
            /// and strings, so the clone's settings can change without affecting the source.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }

            /// <summary>
            /// Copies the configurable settings from src, the same set of fields Equals compares,
            /// so CopyMotorLimitsInfoFrom's equality test and this copy stay in step. MotionPtoId,
            /// AxisActivationFlag, CfgDataSize and the read-only ports are not copied, so the
            /// target keeps its own channel. A port from src is taken only when below the limit for
            /// its kind; if NumEmIn is 8, an InPosPort of 9 in src leaves this PTO's InPosPort as
            /// it was.
            /// </summary>
            public void Copy(PTO src)
            {
                // Both limits come from the shared SuperTDB instance at copy time, not from any
                // owning CIPMotion; ServoOnPort is checked against the output count and the other
                // copied ports against the input count.
                int maxEmInValue = SuperTDB.Instance.NumEmIn;
                int maxEmOutValue = SuperTDB.Instance.NumEmOut;

                this.ServoOnEn = src.ServoOnEn;
                if(src.ServoOnPort < maxEmOutValue)
                    this.ServoOnPort = src.ServoOnPort;
                this.ActivationLevelServoOn = src.ActivationLevelServoOn;

                this.ServoReadyEn = src.ServoReadyEn;
                if(src.ServoReadyPort < maxEmInValue)
                    this.ServoReadyPort = src.ServoReadyPort;
                this.ActivationLevelServoReady = src.ActivationLevelServoReady;

                this.InPosEn = src.InPosEn;
                if(src.InPosPort < maxEmInValue)
                    this.InPosPort = src.InPosPort;
                this.ActivationLevelInPosition = src.ActivationLevelInPosition;

                this.TouchProEn = src.TouchProEn;
                this.ActivationLevelTouchProb = src.ActivationLevelTouchProb;

                this.UserPositionUnit = src.UserPositionUnit;
                this.StepsPerRev = src.StepsPerRev;
                this.TravelPerRev = src.TravelPerRev;
                this.DirectionPolarity = src.DirectionPolarity;
                this.DirectionMode = src.DirectionMode;
                this.DirectionChangeDelay = src.DirectionChangeDelay;

                this.UpperLimEn = src.UpperLimEn;
                this.LowerLimEn = src.LowerLimEn;
                this.ActivationLevelUpperLimit = src.ActivationLevelUpperLimit;
                this.ActivationLevelLowerLimit = src.ActivationLevelLowerLimit;
                this.HardStopOnLimitSen = src.HardStopOnLimitSen;
                this.UpperSWLimOn = src.UpperSWLimOn;
                this.UpperSWLimValue = src.UpperSWLimValue;
                this.LowerSWLimOn = src.LowerSWLimOn;
                this.LowerSWLimValue = src.LowerSWLimValue;

                this.OffsetVelocity = src.OffsetVelocity;
                this.MaximumVelocity = src.MaximumVelocity;
                this.MaximumAcceleration = src.MaximumAcceleration;
                this.MaximumDecelaration = src.MaximumDecelaration;
                this.MaximumJerk = src.MaximumJerk;
                this.EmergencyStopStopType = src.EmergencyStopStopType;
                this.EmergencyStopEOffsetVelocity = src.EmergencyStopEOffsetVelocity;
                this.EmergencyStopDecelaration = src.EmergencyStopDecelaration;
                this.EmergencyStopJerk = src.EmergencyStopJerk;

                this.HomeDirection = src.HomeDirection;
                this.HomeVelocity = src.HomeVelocity;
                this.HomeAcceleration = src.HomeAcceleration;
                this.HomeDecelaration = src.HomeDecelaration;
                this.HomeJerk = src.HomeJerk;
                this.HomeCreepVelocity = src.HomeCreepVelocity;
                this.HomeOffset = src.HomeOffset;
                this.ActivationLevelHomeSen = src.ActivationLevelHomeSen;

                this.HomeSenEn = src.HomeSenEn;
                this.HomeMarkEn = src.HomeMarkEn;
                if(src.HomeMarkPort < maxEmInValue)
                    this.HomeMarkPort = src.HomeMarkPort;
                this.ActivationLevelHomeMark = src.ActivationLevelHomeMark;

                // An empty property name is the PropertyChangedEventArgs convention for all
                // properties having changed, which fits a copy that rewrites nearly every field.
                this.OnPropertyChanged(string.Empty);
            }

            private void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #endregion

            /// <summary>
            /// The channel id parsed from the TDB ID. It doubles as an index into DefaultPtos and
            /// is written into word 1 of the axis's packet block.
            /// </summary>
            public UInt16 MotionPtoId { get; set; }
            /// <summary>
            /// Exposed inverted as Axis.IsAxisUnAssigned; in the packet it is bit 0 of block word
            /// 2.
            /// </summary>
            public Boolean AxisActivationFlag { get; set; }
            /// <summary>
            /// Kept as a string because it comes from the TDB's Value text; ToPacket converts it
            /// with Convert.ToUInt16, which throws on anything that is not a number from 0 to
            /// 65535.
            /// </summary>
            public string CfgDataSize { get; set; }

            #region general
            /// <summary>
            /// Servo On Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelServoOn { get; set; }            

            // limit activation
            /// <summary>
            /// LowerLimit Switch Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelLowerLimit { get; set; }
            /// <summary>
            /// Upper Limit Switch Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelUpperLimit { get; set; }

            /// <summary>
            /// Home Switch Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelHomeSen { get; set; }
           
            /// <summary>
            /// Marker Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelHomeMark { get; set; }           

            /// <summary>
            /// Touch Probe Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelTouchProb { get; set; }
            
            /// <summary>
            /// Servo Ready Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelServoReady { get; set; }
            
            /// <summary>
            /// In Position Input Activation Level
            /// </summary>
            public ActiveLevel ActivationLevelInPosition { get; set; }
            #endregion general

            #region motor&load

            public string UserPositionUnit { get; set; }
            public DirectionPolarity DirectionPolarity { get; set; }
            public DirectionMode DirectionMode { get; set; }
            public UInt16 DirectionChangeDelay { get; set; }
            public Single StepsPerRev { get; set; }
            public Single TravelPerRev { get; set; }

            #endregion motor&load

            #region limits
            // limit use
            public HardStop HardStopOnLimitSen { get; set; }
            /// <summary>
            /// Each On flag pairs with the Value after it, and ToPacket sends both regardless of
            /// the flag's setting.
            /// </summary>
            public SoftwareLimitUse UpperSWLimOn { get; set; }
            public Single UpperSWLimValue { get; set; }
            public SoftwareLimitUse LowerSWLimOn { get; set; }
            public Single LowerSWLimValue { get; set; }

            #endregion limits

            #region dynamics

            /// <summary>
            /// In DefaultPtos these values have been divided by StepsPerRev / TravelPerRev in
            /// NormalizePto; values decoded by FromPacket are stored exactly as received.
            /// </summary>
            public Single OffsetVelocity { get; set; }
            public Single MaximumVelocity { get; set; }
            public Single MaximumAcceleration { get; set; }
            public Single MaximumDecelaration { get; set; }
            public Single MaximumJerk { get; set; }

            //emergency stop
            public EmergencyStopType EmergencyStopStopType { get; set; }
            public Single EmergencyStopEOffsetVelocity { get; set; }
            public Single EmergencyStopDecelaration { get; set; }
            public Single EmergencyStopJerk { get; set; }
            #endregion dynamics

            #region homing / simple waveforms

            // home
            public HomeDirectionMode HomeDirection { get; set; }

            #region Seek
            public Single HomeVelocity { get; set; }
            public Single HomeCreepVelocity { get; set; }
            public Single HomeAcceleration { get; set; }
            public Single HomeDecelaration { get; set; }
            public Single HomeJerk { get; set; }
            public Single HomeOffset { get; set; }
            #endregion Seek

            #endregion homing / simple waveforms

            #region Pairing
            /// <summary>
            /// The ReadOnly(true) ports here and below (PTOPort, PTODirPort, LowerLimPort,
            /// UpperLimPort, HomeSenPort, TouchProPort) form the channel-bound set:
            /// CreatePTOReadnlyPropertyList finds them by this attribute, ChangePTOChannel copies
            /// them from DefaultPtos, and the packet, Copy and Equals all leave them out. Marking
            /// another property ReadOnly also needs a matching case in GetPTOChangeInfo and a value
            /// whose text int.Parse accepts.
            /// </summary>
            [ReadOnly(true)]
            public UInt16 PTOPort { get; set; }
            [ReadOnly(true)]
            public UInt16 PTODirPort { get; set; }
            /// <summary>
            /// The unmarked ports are user-selectable and go through the packet; Copy keeps
            /// ServoOnPort below NumEmOut and the copied input ports below NumEmIn.
            /// </summary>
            public UseSelection ServoOnEn { get; set; }
            public UInt16 ServoOnPort { get; set; }
            public UseSelection LowerLimEn { get; set; }
            [ReadOnly(true)]
            public UInt16 LowerLimPort { get; set; }
            public UseSelection UpperLimEn { get; set; }
            [ReadOnly(true)]
            public UInt16 UpperLimPort { get; set; }

            public UseSelection HomeSenEn { get; set; }
            [ReadOnly(true)]
            public UInt16 HomeSenPort { get; set; }
            public UseSelection HomeMarkEn { get; set; }
            public UInt16 HomeMarkPort { get; set; }

            public UseSelection TouchProEn { get; set; }
            [ReadOnly(true)]
            public UInt16 TouchProPort { get; set; }

            public UseSelection ServoReadyEn { get; set; }
            public UInt16 ServoReadyPort { get; set; }
            public UseSelection InPosEn { get; set; }
            public UInt16 InPosPort { get; set; }
            #endregion Pairing

            #region Overrided functions
            /// <summary>
            /// Compares the five settings groups field by field with exact float equality.
            /// MotionPtoId, AxisActivationFlag, CfgDataSize and the read-only ports are ignored, so
            /// two PTOs on different channels can be equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (Object.ReferenceEquals(this, obj))
                    return true;

                var other = obj as PTO;
                if (other == null)
                    return false;

                return (this.IsGeneralPageEquals(other)
                    && this.IsMotorAndLoadPageEquals(other)
                    && this.IsLimitPageEquals(other)
                    && this.IsDynamicPageEquals(other)
                    && this.IsHomePageEquals(other));
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// One group per configuration page; a field added to Copy also belongs in one of these
            /// groups, or CopyMotorLimitsInfoFrom will skip a copy that differs only in that field.
            /// </summary>
            private bool IsGeneralPageEquals(PTO ptoObj)
            {
                return (this.ServoOnEn == ptoObj.ServoOnEn
                    && this.ServoReadyPort == ptoObj.ServoReadyPort     // we should compare the port first as ServoReadyEn changed according ot it
                    && this.ServoOnPort == ptoObj.ServoOnPort
                    && this.ActivationLevelServoOn == ptoObj.ActivationLevelServoOn
                    && this.ServoReadyEn == ptoObj.ServoReadyEn
                    && this.ActivationLevelServoReady == ptoObj.ActivationLevelServoReady
                    && this.InPosEn == ptoObj.InPosEn
                    && this.InPosPort == ptoObj.InPosPort               // we should compare the port first as InPosEn changed according ot it
                    && this.ActivationLevelInPosition == ptoObj.ActivationLevelInPosition
                    && this.TouchProEn == ptoObj.TouchProEn
                    && this.ActivationLevelTouchProb == ptoObj.ActivationLevelTouchProb
                    );
            }

            private bool IsMotorAndLoadPageEquals(PTO ptoObj)
            {
                return (this.UserPositionUnit == ptoObj.UserPositionUnit
                    && this.StepsPerRev == ptoObj.StepsPerRev
                    && this.TravelPerRev == ptoObj.TravelPerRev
                    && this.DirectionPolarity == ptoObj.DirectionPolarity
                    && this.DirectionMode == ptoObj.DirectionMode
                    && this.DirectionChangeDelay == ptoObj.DirectionChangeDelay
                    );
            }

            private bool IsLimitPageEquals(PTO ptoObj)
            {
                return (this.UpperLimEn == ptoObj.UpperLimEn
                    && this.LowerLimEn == ptoObj.LowerLimEn
                    && this.HardStopOnLimitSen == ptoObj.HardStopOnLimitSen
                    && this.UpperSWLimOn == ptoObj.UpperSWLimOn
                    && this.UpperSWLimValue == ptoObj.UpperSWLimValue
                    && this.LowerSWLimOn == ptoObj.LowerSWLimOn
                    && this.LowerSWLimValue == ptoObj.LowerSWLimValue
                    && this.ActivationLevelUpperLimit == ptoObj.ActivationLevelUpperLimit
                    && this.ActivationLevelLowerLimit == ptoObj.ActivationLevelLowerLimit
                    );
            }

            private bool IsDynamicPageEquals(PTO ptoObj)
            {
                return (this.OffsetVelocity == ptoObj.OffsetVelocity
                    && this.MaximumVelocity == ptoObj.MaximumVelocity
                    && this.MaximumAcceleration == ptoObj.MaximumAcceleration
                    && this.MaximumDecelaration == ptoObj.MaximumDecelaration
                    && this.MaximumJerk == ptoObj.MaximumJerk
                    && this.EmergencyStopStopType == ptoObj.EmergencyStopStopType
                    && this.EmergencyStopEOffsetVelocity == ptoObj.EmergencyStopEOffsetVelocity
                    && this.EmergencyStopDecelaration == ptoObj.EmergencyStopDecelaration
                    && this.EmergencyStopJerk == ptoObj.EmergencyStopJerk
                    );
            }

            /// <summary>
            /// HomeSenEn and HomeMarkEn are compared here with the homing settings; HomeSenPort is
            /// not compared because it is one of the read-only ports.
            /// </summary>
            private bool IsHomePageEquals(PTO ptoObj)
            {
                return (this.HomeDirection == ptoObj.HomeDirection
                    && this.HomeVelocity == ptoObj.HomeVelocity
                    && this.HomeAcceleration == ptoObj.HomeAcceleration
                    && this.HomeDecelaration == ptoObj.HomeDecelaration
                    && this.HomeJerk == ptoObj.HomeJerk
                    && this.HomeCreepVelocity == ptoObj.HomeCreepVelocity
                    && this.HomeOffset == ptoObj.HomeOffset
                    && this.HomeSenEn == ptoObj.HomeSenEn
                    && this.HomeMarkEn == ptoObj.HomeMarkEn
                    && this.HomeMarkPort == ptoObj.HomeMarkPort     // we should compare the port first as HomeMarkEn changed according ot it
                    && this.ActivationLevelHomeMark == ptoObj.ActivationLevelHomeMark
                    && this.ActivationLevelHomeSen == ptoObj.ActivationLevelHomeSen
                    );
            }
            #endregion
        }

        /// <summary>
        /// Binds a logical axis id and a name to one PTO settings object and to its owning
        /// CIPMotion, whose DefaultPtos and read-only name list it uses when switching channel.
        /// Whether the axis is assigned is not stored here but in the PTO's AxisActivationFlag.
        /// </summary>
        [Serializable]
        public class Axis : IAxisBase
        {
            /// <summary>
            /// Null for axes made by the parameterless or PTO-only constructors until CipMotion is
            /// set; the channel and name methods dereference it.
            /// </summary>
            private CIPMotion cipMotion;

            /// <summary>
            /// Raised by OnPairingInfoChanged, which CopyMotorLimitsInfoFrom calls only after it
            /// has actually copied settings; subscribers are not serialized.
            /// </summary>
            [field: NonSerialized]
            public event EventHandler PairingInfoChanged;

            public PTO Pto
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            public UInt16 LogicalAxisId
            {
                get;
                set;
            }

            /// <summary>
            /// Reads and writes through Pto with no backing field of its own, so it throws on an
            /// axis whose Pto is null, and axes sharing one PTO object share this state.
            /// </summary>
            public Boolean IsAxisUnAssigned
            {
                get
                {
                    return !Pto.AxisActivationFlag;
                }
                set
                {
                    Pto.AxisActivationFlag = !value;
                }
            }

            [XmlIgnore]
            public CIPMotion CipMotion
            {
                get
                {
                    return this.cipMotion;
                }
                set
                {
                    this.cipMotion = value;
                }
            }

            /// <summary>
            /// Leaves Pto, owner and activation unset; with no PTO, the four-argument constructor
            /// skips the activation write that would otherwise throw.
            /// </summary>
            public Axis() : this(null, null)
            {
            }

            /// <summary>
            /// Gives logical id 0 and marks the PTO active; FromPacket overwrites both right after
            /// building the axis.
            /// </summary>
            public Axis(CIPMotion cipMotion, PTO pto)
                : this(cipMotion, pto, 0, false)
            {
            }

            public Axis(CIPMotion cipMotion, PTO pto, UInt16 logicalID)
                : this(cipMotion, pto, logicalID, false)
            {
            }

            /// <summary>
            /// The null check matters because IsAxisUnAssigned writes into Pto. With a PTO, its
            /// activation flag is overwritten from isAxisUnAssigned, which every holder of that
            /// same PTO object then sees.
            /// </summary>
            public Axis(CIPMotion cipMotion, PTO pto, UInt16 logicalID, Boolean isAxisUnAssigned)
            {
                this.Pto = pto;
                if (pto != null)
                    this.IsAxisUnAssigned = isAxisUnAssigned;
                this.cipMotion = cipMotion;
                this.LogicalAxisId = logicalID;
            }

            /// <summary>
            /// Unlike the four-argument constructor this one has no null check, leaves the owner
            /// null and the logical id 0, and marks the PTO active.
            /// </summary>
            public Axis(PTO pto)
            {
                this.Pto = pto;
                this.IsAxisUnAssigned = false;
            }

            /// <summary>
            /// Takes a channel id as text, the form GetAvailablePTOs returns. "-1" unassigns the
            /// axis and keeps its old MotionPtoId and ports. Any other text marks the axis assigned
            /// first, and if it is not an integer the method then returns with the channel
            /// unchanged. A valid number copies that DefaultPtos entry's read-only ports into Pto
            /// and sets MotionPtoId, so "2" gives the axis DefaultPtos[2]'s pairing ports; an index
            /// outside DefaultPtos throws.
            /// </summary>
            public void ChangePTOChannel(string newPtoID)
            {
                if (newPtoID == "-1")
                {
                    this.IsAxisUnAssigned = true;
                    return;
                }

                this.IsAxisUnAssigned = false;

                int nPtoChannel = -1;
                try
                {
                    nPtoChannel = int.Parse(newPtoID);
                }
                catch (Exception)
                {
                    return;
                }

                if (nPtoChannel != -1)
                {
                    UpdatePTOReadonlyProperty(nPtoChannel);
                    this.Pto.MotionPtoId = UInt16.Parse(newPtoID);
                }
            }

            /// <summary>
            /// Checks every configured axis, this one included, so passing this axis's current name
            /// returns true; the comparison ignores case as in GetConfiguredAxis.
            /// </summary>
            public Boolean IsAxisNameAssigned(string name)
            {
                return cipMotion.ConfiguredAxis.Exists(axis =>
                    {
                        return (string.Compare(axis.Name, name, true) == 0);
                    });
            }

            /// <summary>
            /// Builds one row per read-only port, in the order of the owner's name list, pairing
            /// this axis's current value with the value on DefaultPtos at the new channel. PTOPort
            /// and PTODirPort use the localized output format and the others the input format.
            /// Returns null when newPto is not an integer.
            /// </summary>
            public List<PTOChangeInfo> GetPTOChangeInfo(string newPto)
            {
                int newPTO = 0;
                try
                {
                    newPTO = int.Parse(newPto);
                }
                catch (Exception)
                {
                    return null;
                }

                List<PTOChangeInfo> ptoChangeInfoList = new List<PTOChangeInfo>();

                foreach (string readonlyPropertyName in cipMotion.readonlyPTOProperties)
                {
                    PTOChangeInfo ptoChangeInfo = new PTOChangeInfo();
                    PropertyInfo propInfo = typeof(PTO).GetProperty(readonlyPropertyName);

                    // Values pass through ToString and int.Parse, so each read-only port must
                    // print as an integer; DefaultPtos[newPTO] throws for "-1", which
                    // ChangePTOChannel accepts, or for any index outside the list.
                    int curPTOReadonlyValue = int.Parse(propInfo.GetValue(Pto, null).ToString());
                    int newPTOReadonlyValue = int.Parse(propInfo.GetValue(cipMotion.DefaultPtos[newPTO], null).ToString());

                    switch (readonlyPropertyName)
                    {
                        case "PTOPort":
                            ptoChangeInfo.PropertyName = PresentationAndUIRes.MotionAxisGeneralPulseOutputCaption;
                            ptoChangeInfo.CurrentValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceOutputStringFormat, curPTOReadonlyValue);
                            ptoChangeInfo.NewValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceOutputStringFormat, newPTOReadonlyValue);
                            break;
                        case "PTODirPort":
                            ptoChangeInfo.PropertyName = PresentationAndUIRes.MotionAxisGeneralDirectionOutputCaption;
                            ptoChangeInfo.CurrentValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceOutputStringFormat, curPTOReadonlyValue);
                            ptoChangeInfo.NewValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceOutputStringFormat, newPTOReadonlyValue);
                            break;
                        case "TouchProPort":
                            ptoChangeInfo.PropertyName = PresentationAndUIRes.MotionAxisGeneralTouchProbeInputCaption;
                            ptoChangeInfo.CurrentValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, curPTOReadonlyValue);
                            ptoChangeInfo.NewValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, newPTOReadonlyValue);
                            break;
                        case "LowerLimPort":
                            ptoChangeInfo.PropertyName = PresentationAndUIRes.MotionAxisLimitsLowerHardLimitCaption + " " +
                                PresentationAndUIRes.MotionAxisLimitsSwitchInputCaption;
                            ptoChangeInfo.CurrentValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, curPTOReadonlyValue);
                            ptoChangeInfo.NewValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, newPTOReadonlyValue);
                            break;
                        case "UpperLimPort":
                            ptoChangeInfo.PropertyName = PresentationAndUIRes.MotionAxisLimitsUpperHardLimitCaption + " " +
                                PresentationAndUIRes.MotionAxisLimitsSwitchInputCaption;
                            ptoChangeInfo.CurrentValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, curPTOReadonlyValue);
                            ptoChangeInfo.NewValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, newPTOReadonlyValue);
                            break;
                        case "HomeSenPort":
                            ptoChangeInfo.PropertyName = PresentationAndUIRes.MotionAxisHomingHomeSwitchInputCaption;
                            ptoChangeInfo.CurrentValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, curPTOReadonlyValue);
                            ptoChangeInfo.NewValue = string.Format(PresentationAndUIRes.MotionAxisGeneralDeviceInputStringFormat, newPTOReadonlyValue);
                            break;
                    }

                    // A row is added even when no case matched its name, with all three texts left
                    // null.
                    ptoChangeInfoList.Add(ptoChangeInfo);
                }

                return ptoChangeInfoList;
            }

            /// <summary>
            /// One display row for the channel-change summary: a caption, then the current and new
            /// port values already formatted as text.
            /// </summary>
            public class PTOChangeInfo
            {
                public string PropertyName
                {
                    get;
                    set;
                }

                public string CurrentValue
                {
                    get;
                    set;
                }

                public string NewValue
                {
                    get;
                    set;
                }
            }

            public void OnPairingInfoChanged()
            {
                if (PairingInfoChanged != null)
                    PairingInfoChanged(this, new EventArgs());
            }

            /// <summary>
            /// Copies each read-only port value from DefaultPtos[nChannel] into this axis's own Pto
            /// by reflection; the default PTO is only read. The owner's name list must already be
            /// built, which both CIPMotion constructor paths do.
            /// </summary>
            private void UpdatePTOReadonlyProperty(int nChannel)
            {
                foreach (string readonlyPropertyName in cipMotion.readonlyPTOProperties)
                {
                    PropertyInfo propInfo = typeof(PTO).GetProperty(readonlyPropertyName);
                    object objPTOReadonlyPropertyValue = propInfo.GetValue(cipMotion.DefaultPtos[nChannel], null);
                    propInfo.SetValue(Pto, objPTOReadonlyPropertyValue, null);
                }
            }

            /// <summary>
            /// Sets configChange to false first, so each early return reports no change: for a null
            /// argument, an IAxisBase that is not an Axis, or a PTO equal to this one. Otherwise it
            /// copies settings through PTO.Copy, reports true and raises PairingInfoChanged. This
            /// axis keeps its own channel, activation and read-only ports, since Copy leaves them
            /// alone.
            /// </summary>
            public void CopyMotorLimitsInfoFrom(IAxisBase axis, ref Boolean configChange)
            {
                configChange = false;

                if (axis == null)
                    return;

                var other = axis as Axis;
                if (other == null)
                    return;

                if (Pto.Equals(other.Pto))
                    return;

                Pto.Copy(other.Pto);

                configChange = true;
                OnPairingInfoChanged();
            }

            /// <summary>
            /// Returns a new Axis that shares this axis's PTO object instead of cloning it, so
            /// setting changes through either one show in both. Only the name, logical id, owner
            /// and activation carry over, and passing IsAxisUnAssigned rewrites that same PTO's
            /// flag with its current value.
            /// </summary>
            public Axis DeepCopy()
            {
                return new Axis(cipMotion, Pto, LogicalAxisId, IsAxisUnAssigned) { Name = Name };
            }
        }
    }
}
