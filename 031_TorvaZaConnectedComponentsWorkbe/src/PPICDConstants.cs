/*
 * Gathers controller and plug-in module constants for the Micro800 family, with small predicates
 * that classify a module by physical ID, vendor and revision, check slots and channels, and read
 * controller mode enums. Physical IDs fall into fixed numeric bands (RTC and memory, comms, LCD,
 * trim pot, I/O) whose edges reuse ExpansionIONumberLimit, so changing that one constant moves
 * several bands. Module validity is checked against the current controller first and then against
 * the slot, and the plug-in module parser is consulted before the built-in bands. Range limits
 * live in private two-element [min, max] arrays that are handed out only as copies.
 */
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PluginModuleInfoExtension;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public static class PPICDConstants
    {
        /// <summary>
        /// This is the highest value the device firmware supports for binary input channel configurations. Used when reading the device configuration from
        /// the module or validating the device configuration when reading from a file.
        /// </summary>
        public const int ExpansionIONumberLimit = 32;

        /// <summary>
        /// 255 is reused as the upper edge of ASCIICharsMaxValue, the DF1 poll group size bounds
        /// and the trim pot limit and value bounds, so changing it shifts all of them together.
        /// </summary>
        public const int ExpansionModuleMaximumnConfigWords = 255;

        /// <summary>
        /// This registry key is Target Specific and when populated will contain targets names that support MaxDigitalIOConfigurable
        /// </summary>
        public const string MaxDigitalIOConfigurable = "MaxDigitalIOConfigurable";

        /// <summary>
        /// Like the other const members here, its value is copied into callers at compile time, so
        /// a change only reaches assemblies rebuilt against it; the static readonly fields are read
        /// at run time instead.
        /// </summary>
        public const string ExternalControllerFolder = "ControllerToLoad";
        
        #region Static Open Constructor

        /// <summary>
        /// Runs once before the class is first used and is the only place FilterGroups is assigned,
        /// because its setter is private. The ten spans are contiguous and cover indices 0x00 to
        /// 0x1b, 28 in all: eight spans of two, then 0x10 to 0x17 (eight) and 0x18 to 0x1b (four).
        /// Every caller gets the same List instance, so a change to its contents is seen by all.
        /// </summary>
        static PPICDConstants()
        {
            // Initialize FilterGroups
            FilterGroups = new List<ValueSpan<int>>
            {
                new ValueSpan<int>(0x00, 0x01), // Filter Groups 1 and 2
                new ValueSpan<int>(0x02, 0x03), // Filter Groups 3 and 4
                new ValueSpan<int>(0x04, 0x05), // Filter Groups 5 and 6
                new ValueSpan<int>(0x06, 0x07), // Filter Groups 7 and 8
                new ValueSpan<int>(0x08, 0x09), // Filter Groups 9 and 10
                new ValueSpan<int>(0x0a, 0x0b), // Filter Groups 11 and 12
                new ValueSpan<int>(0x0c, 0x0d), // Filter Groups 13 and 14
                new ValueSpan<int>(0x0e, 0x0f), // Filter Groups 15 and 16
                new ValueSpan<int>(0x10, 0x17), // Filter Groups 17,18,19,20,21,22,23,and 24
                new ValueSpan<int>(0x18, 0x1b)  // Filter Groups 25,26,27, and 28
            };
        }

        #endregion Constructor

        #region Static Members Variable(s)

        public static readonly ushort VendorID_RA = 0x0001;
        public static readonly ushort VendorID_Spectrum = 58;
        public static readonly uint CommunicationTimeoutMinRange = 300;
        public static readonly uint CommunicationTimeoutMaxRange = 15000;
        public static readonly string Vender_Name_RA = "MileDex";

        /// <summary>
        /// 0xFFFF marks an empty plug-in slot: IsUPEmptySlot tests for it and IsUPModule excludes
        /// it. Unlike the readonly IDs around it, it is const, so it can also be used as a switch
        /// case label.
        /// </summary>
        public const ushort ModulePhysicalID_EMPTY = 0xFFFF;
        public static readonly ushort ModulePhysicalID_INVALID = 0; //this will never be true since when an expansion module is not present, the ID will be set to 65535 and always
                                                    //result in a non compatible module error.

        public static readonly ushort ModuleVendorID_INVALID = 0x0000;
        public static readonly ushort ModuleProductRevision_INVALID = 0x0000;

        /// <summary>
        /// IsLCDPushButtonKeyReadEnable treats every value other than this zero as enabled.
        /// </summary>
        public static readonly ushort LCDModulePButton_INACTIVE = 0x0000;

        /// <summary>
        /// IDs 2, 3 and 4 all lie in the 1 to 31 band that IsUpmRtc accepts. IsUPRealTimeClock
        /// matches all three plus UPM_2080_SD_CARD, and IsUPMMOrMMRTC excludes only UPM_2080_RTC.
        /// </summary>
        public static readonly ushort UPM_2080_MEMBAK_RTC = 0x0002;
        /// <summary>
        /// this has been replaced by MB0ACD. However, the firmware does not distinguish between this and the new catalog signla board so we need to keep this
        /// </summary>
        public static readonly ushort UPM_2080_RTC = 0x0003;
        /// <summary>
        /// in Micro800, RTC is physical ID = 0x0004 
        /// </summary>
        public static readonly ushort UPM_2080_MEMBAK_RTC2 = 0x004;

        /// <summary>
        /// 0x12 (18) also falls in IsUpmRtc's 1 to 31 band, so when the plug-in parser does not
        /// know the SD card module it gets the same slot 0 and non-Micro820 rules as the RTC
        /// modules.
        /// </summary>
        public const ushort UPM_2080_SD_CARD = 0x12;

        public static readonly ushort InvalidUpModuleId = 0xFFFF;

        /// <summary>
        /// vendor ID = 0x003A (58) 
        /// </summary>
        public static readonly string UPM_2080_DNET20_Catalog = "2080-DNET20";

        /// <summary>
        /// These three go together: ModuleRev 0x0201 carries the major revision 0x02 in its high
        /// byte.
        /// </summary>
        public static readonly ushort UPM_2080_DNET20_PysicalID = 0x0022;
        public static readonly ushort UPM_2080_DNET20_MajorRevision = 0x02;
        public static readonly ushort UPM_2080_DNET20_ModuleRev = 0x0201;

        public static readonly byte ReservedAppendAndTermChars = 0xFF;

        /// <summary>
        /// IsFeedbackAxis accepts logical IDs from 10 up to but not including 10 + 4, that is 10,
        /// 11, 12 and 13.
        /// </summary>
        public static readonly ushort MaxFeedbackAxisSupported = 4;
        public static readonly ushort MinFeedbackAxisLogicalId = 10;
        public static readonly ushort MinFeedbackAxisInstanceId = 349;

        private static readonly ushort MinEmbededPTOAxisLogicalID = 0;
        private static readonly ushort MaxEmbededPTOAxisSupported = 3;

        public static readonly ushort UPPlugIn_SLOT_INVALID = 0xFFFF;

        /// <summary>
        /// Valid slots run from 0 to 4 inclusive. Modules in the RTC band that the plug-in parser
        /// does not recognise may only use slot 0.
        /// </summary>
        public static readonly ushort UPPlugIn_SLOT_MIN = 0;

        public static readonly ushort UPPlugIn_SLOT_MAX = 4;

        public static readonly ushort COMMSChannelID_INVALID = 0;

        public static readonly ushort COMMSChannelID_RESERVED = 1;

        public static readonly ushort COMMSChannelID_EMBD_SERIAL_1 = 2;

        public static readonly ushort COMMSChannelID_EMBD_SERIAL_2 = 10;
        public static readonly ushort COMMSChannelID_EMBD_USB_1 = 3;

        public static readonly ushort COMMSChannelID_EMBD_ENET_1 = 4;

        /// <summary>
        /// Channels 5 to 9 map one-to-one onto slots 0 to 4, by subtracting or adding 5. The
        /// embedded channels 2, 3, 4 and 10 map to no slot.
        /// </summary>
        public static readonly ushort COMMSChannelID_UNIV_SLOT_MIN = 5;

        public static readonly ushort COMMSChannelID_UNIV_SLOT_MAX = 9;

        /// <summary>
        /// RTS Off is 0ms-32767ms
        /// </summary>
        private static readonly ushort[] _RtsOffBounds = { 0, 32767 };
        /// <summary>
        /// RTS Ssend Delay is 0ms-32767ms
        /// </summary>
        private static readonly ushort[] _RtsSendDelayBounds = { 0, 32767 };

        /// <summary>
        /// Number of character fields is between 0 and 2
        /// </summary>
        public static readonly int ASCIICharsNumMinValue = 0x00;
        public static readonly int ASCIICharsNumMaxValue = 0x02;
        /// <summary>
        /// Range of each character field is between 0 and 255
        /// </summary>
        public static readonly int ASCIICharsMinValue = 0x00;
        /// <summary>
        /// Takes its 255 from ExpansionModuleMaximumnConfigWords, so it follows any change to that
        /// constant.
        /// </summary>
        public static readonly int ASCIICharsMaxValue = PPICDConstants.ExpansionModuleMaximumnConfigWords;
  
        /// <summary>
        /// Duplicate Packet Detect is [1, 0]
        /// </summary>
        public static readonly bool DF1DuplPacketDetDefault = true;
        /// <summary>
        /// Device Station Address is between 0 and 254
        /// </summary>
        private static readonly ushort[] _DF1StationAddrBounds = { 0x00, 254 };
        /// <summary>
        /// ACK Timeout is between 0 and 32767 ms
        /// </summary>
        private static readonly uint[] _DF1AckTimeoutBounds = { 0, 32767 };
        public static readonly uint DF1AckTimeoutDefault = 50;

        /// <summary>
        /// NAK Receive Retries (0 or 3)
        /// </summary>
        public static readonly byte DF1NakRetriesDefault = 3;
        /// <summary>
        /// ENQ Retries is between 0 and 127
        /// </summary>
        private static readonly byte[] _DF1EnqRetriesBounds = { 0x00, 127 };
        /// <summary>
        /// The retry defaults of 3 sit inside the 0 to 127 ranges exposed by DF1EnqRetriesBounds
        /// and DF1XmitRetriesBounds.
        /// </summary>
        public static readonly byte DF1EnqRetriesDefault = 3;
        /// <summary>
        /// Xmit Retries is between 0 and 127
        /// </summary>
        private static readonly byte[] _DF1XmitRetriesBounds = { 0x00, 127 };
        public static readonly byte DF1XmitRetriesDefault = 3;
        /// <summary>
        /// Reply Message Wait is between 0 and 65535 ms
        /// </summary>
        private static readonly uint[] _DF1ReplyMsgWaitBounds = { 0, ushort.MaxValue };
        /// <summary>
        /// Default 5 lies inside DF1ReplyMsgWaitBounds, whose upper edge is ushort.MaxValue (65535)
        /// held in a uint array.
        /// </summary>
        public static readonly uint DF1ReplyMsgWaitDefault = 5;

        /// <summary>
        /// Poll group size is between 0 and 32.Now Changed to 255
        /// </summary>
        private static readonly ushort[] _DF1PollGroupSizeBounds = { 0x00, ExpansionModuleMaximumnConfigWords };

        /// <summary>
        /// Slave Poll Timeout is between 0 and 32767
        /// </summary>
        private static readonly uint[] _DF1SlavePollTimeoutBounds = { 0, 32767 };

        /// <summary>
        /// Each is a [min, max] pair. TrimPotID spans the whole ushort range, while the limit and
        /// value pairs stop at 255. They are reachable only through the cloning properties further
        /// down.
        /// </summary>
        private static readonly ushort[] _TrimPotID = { 0x00, ushort.MaxValue };
        private static readonly ushort[] _LowerLimit = { 0x00, ExpansionModuleMaximumnConfigWords };
        private static readonly ushort[] _UpperLimit = { 0x00, ExpansionModuleMaximumnConfigWords };
        private static readonly ushort[] _TrimPotValue = { 0x00, ExpansionModuleMaximumnConfigWords };

        public static readonly uint DF1SlavePollTimeoutDefault = 3000;

        /// <summary>
        /// Two unit-address ranges exist: MBUnitAddressBounds allows 0 to 247, while the channel
        /// config pair below starts at 1. 0xf7 is the same 247 upper edge.
        /// </summary>
        private static readonly byte[] _MBUnitAddressBounds = { 0, 247 };
        public static readonly byte MBChanelConfigUnitAddressMin = 0x01;
        public static readonly byte MBChanelConfigUnitAddressMax = 0xf7;

        public static readonly uint MBResponseTimerDefault = 200;
        public static readonly uint MBBroadcastPauseDefault = 200;

        /// <summary>
        /// The complete UDINT range of 0-0xFFFFFFFF
        /// </summary>
        private static readonly uint[] _MBUDINTBounds = { 0, uint.MaxValue };

        /// <summary>
        /// The UDINT range of 2000-2098
        /// </summary>
        private static readonly ushort[] _RTCYearBounds = { 2000, 2098 };

        public static readonly uint UPMInfoBytesLen = 6;
        public static readonly uint UPMNumBytesLen = 2;

        #region Modbus Mapping

        /// <summary>
        /// The maximum number of Modbus mappings
        /// </summary>
        public static readonly uint MBMappingMaximumCount = 200;

        /// <summary>
        /// The HEX cap for a mapping address in 6 digit format (e.g. xx4001 or xx0001)
        /// Equivalent to 0x10000
        /// </summary>
        public static readonly uint MBMappingMaxAddrSixDig = 0x10000;

        /// <summary>
        /// The HEX cap for a mapping address in 5 digit format (e.g. 1xxxx or 4xxxx)
        /// Equivalent to 0x270F
        /// </summary>
        public static readonly uint MBMappingMaxAddrFiveDig = 9999; 

        /// <summary>
        /// The minimum length of a string required to represent a 6 digit address (e.g. the "0"s in 400001 are required)
        /// </summary>
        public static readonly int MBMappingAddrLengthSixDig = 6;

        /// <summary>
        /// The minimum length of a string required to represent a 5 digit address (e.g. the "1" or "4" in 400001 are required)
        /// </summary>
        public static readonly int MBMappingAddrLengthFiveDig = 5; 

        #endregion Modbus Mapping

        public static readonly ushort MinInactivityTimeout = 60;
        public static readonly ushort MaxInactivityTimeout = 3600;

        /// <summary>
        /// In decimal, the multiplier default is 100 with a range of 50 to 150, and the offset
        /// default is 0 with a range of 0 to 100. The _R7 pair is sbyte so it can go down to -100,
        /// giving -100 to 100.
        /// </summary>
        public static readonly byte ANALOG_INPUT_CALIBRATION_MULTIPLIER_DEFAULT = 0x64;
        public static readonly byte ANALOG_INPUT_CALIBRATION_MULTIPLIER_MIN = 0x32;
        public static readonly byte ANALOG_INPUT_CALIBRATION_MULTIPLIER_MAX = 0x96;
        public static readonly byte ANALOG_INPUT_CALIBRATION_OFFSET_DEFAULT = 0x00;
        public static readonly byte ANALOG_INPUT_CALIBRATION_OFFSET_MIN = 0x00;
        public static readonly byte ANALOG_INPUT_CALIBRATION_OFFSET_MAX = 0x64;
        public static readonly sbyte ANALOG_INPUT_CALIBRATION_OFFSET_R7_MIN = -0x64;
        public static readonly sbyte ANALOG_INPUT_CALIBRATION_OFFSET_R7_MAX = 0x64;

        public static readonly int MICRO810_R7_MAJORVERSION = 0x07;
        public static readonly ushort BacklightTimeLowerLimit = 10;//10s
        public static readonly ushort BacklightTimeUpperLimit = 120;//120s

        public static readonly int MICRO820_INPUT_DEBOUNCE_GROUP_NUMBER = 6;
        public static readonly int MICRO820_ANALOG_CALIBRATION_GROUP_NUMBER = 4;

        /// <summary>
        /// These are the same numbers as the general calibration set above, but every Micro820
        /// offset is sbyte, not only the R7 pair.
        /// </summary>
        public static readonly byte MICRO820_ANALOG_INPUT_CALIBRATION_MULTIPLIER_DEFAULT = 0x64;
        public static readonly byte MICRO820_ANALOG_INPUT_CALIBRATION_MULTIPLIER_MIN = 0x32;
        public static readonly byte MICRO820_ANALOG_INPUT_CALIBRATION_MULTIPLIER_MAX = 0x96;
        public static readonly sbyte MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_DEFAULT = 0x00;
        public static readonly sbyte MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_MIN = 0x00;
        public static readonly sbyte MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_MAX = 0x64;
        public static readonly sbyte MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_R7_MIN = -0x64;
        public static readonly sbyte MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_R7_MAX = 0x64;

        /// <summary>
        /// Values 0 and 1 are set explicitly, so casting a raw 0 or 1 gives NotHalted or Halted;
        /// IsHalted tests for Halted.
        /// </summary>
        public enum MajorErrorHalted
        {
            NotHalted = 0,
            Halted = 1,
        }

        public enum PasswordProtected
        {
            NotProtected = 0,
            Protected = 1
        }

        /// <summary>
        /// No member has an explicit value, so they count from 0: HardProgram is 0 and Download is
        /// 9. A cast from a raw number depends on this exact order, and inserting a member shifts
        /// every later value.
        /// </summary>
        public enum InternalControllerMode
        {
            HardProgram,
            RemoteProgram,
            HardRun,
            RemoteRun,
            Suspend,
            RemoteSuspend,
            RemoteSingleScan,
            RemoteSingleRung,
            Fault,
            Download,
        }

        public enum MICRO820_InputDebounceFilter
        {
            _default,
            _0ms,
            _8ms,
            _16ms,
            _32ms,
            AC_8ms,
            AC_16ms,
            AC_28ms
        }

        public enum MechanicalSwitchPosition
        {
            Program,
            Run,
            Remote,
        }

        public enum SoftModeChange
        {
            NoChange = 0,
            Program = 1,
            Run = 2,
        }
        public static readonly int R7_MAJORVERSION = 7;

        public static readonly int R8_MAJORVERSION = 8;

        public static readonly int R9_MAJORVERSION = 9;

        public static readonly int R10_MAJORVERSION = 10;

        public static readonly int R11_MAJORVERSION = 11;

        public static readonly int R12_MAJORVERSION = 12;

        public static readonly int R13_MAJORVERSION = 13;

        /// <summary>
        /// HSC limits are pulse count 1 to 255, time period 1 to 16777215 (2^24 - 1, the largest
        /// 24-bit value) and pulses per user unit 1 to uint.MaxValue.
        /// </summary>
        public static readonly uint HscNumberOfPulseLowLimit = 1;

        public static readonly uint HscNumberOfPulseUpperLimit = 255;

        public static readonly uint HscTimePeriodLowLimit = 1;

        public static readonly uint HscTimePeriodUpperLimit = 16777215;

        public static readonly uint HscPulsePerUserUnitLowLimit = 1;

        public static readonly uint HscPulsePerUserUnitUpperLimit = uint.MaxValue;

        /// <summary>
        /// 0x1F lies above HscInstructionCounterModeUpperRange (0x0E), so the disabled marker
        /// differs from every mode from 0 to 0x0E. Counter 0 defaults to mode 0x01 and counter 1 to
        /// 0x00.
        /// </summary>
        public static readonly uint HscInstructionDisabledCounterMode = 0x1F;
        public static readonly uint HscInstructionDefaultCounter1Mode = 0x00;
        public static readonly uint HscInstructionDefaultCounter0Mode = 0x01;

        public static readonly int HscInstructionCounterModeUpperRange = 0x0E;

        /// <summary>
        /// For 2080-trx `00 = Counter-Clockwise mode`, `0C = CW/CCW mode`
        /// </summary>
        public static readonly uint HscInstructionCounter1ModeOptionOne = 0x00;
        public static readonly uint HscInstructionCounter1ModeOptionTwo = 0x0C;

        /// <summary>
        /// Default values set by TIS
        /// </summary>
        public static readonly uint HscInstructionCounterDefaultNumberofPulse = 1;
        public static readonly uint HscInstructionCounterDefaultTimePerid = 10000; //10 Seconds read in Miliseconds
        public static readonly uint HscInstructionCounterDefaultPulsePerUserUnit = 1;

        #endregion members

        #region Static Methods

        public static bool IsUPEmptySlot(ushort physicalID)
        {
            return (PPICDConstants.ModulePhysicalID_EMPTY == physicalID);
        }

        /// <summary>
        /// Only ID 0 is rejected here; 0xFFFF passes, which is why IsUPModule also calls
        /// IsUPEmptySlot.
        /// </summary>
        public static bool IsValidUP(ushort physicalID)
        {
            return (PPICDConstants.ModulePhysicalID_INVALID != physicalID);
        }

        /// <summary>
        /// True for IDs 1 to 65534: it drops both the empty marker 0xFFFF and the invalid 0.
        /// </summary>
        public static bool IsUPModule(ushort physicalID)
        {
            return (false == PPICDConstants.IsUPEmptySlot(physicalID)) && PPICDConstants.IsValidUP(physicalID);
        }

        public static bool IsLCDPushButtonKeyReadEnable(ushort pButtonActive)
        {
            return (PPICDConstants.LCDModulePButton_INACTIVE != pButtonActive);
        }

        /// <summary>
        /// a hold of all the filter groups currently supported by CCW.
        /// </summary>
        public static List<ValueSpan<int>> FilterGroups { get; private set; }
        
        /// <summary>
        /// Is uP module an MB HSC module for master/slave use?
        /// </summary>
        /// <param name="physicalID"></param>
        /// <returns></returns>
        public static bool IsUPHSC(ushort physicalID)
        {
            // 48 is the exclusive upper edge of IsUPComms, so an HSC module never also counts as
            // comms.
            return (physicalID == 48);
        }

        /// <summary>
        /// Is uP module an HSC for Counter Instruction or Feedback?
        /// </summary>
        /// <param name="physicalID"></param>
        /// <returns></returns>
        public static bool IsUPIOHSC(ushort physicalID)
        {
            // Needs ID 48 and a SuperTDB.Instance that reports support for HSC instructions or
            // feedback motion. The ID test runs first, so for any other ID the instance is not
            // read. IsUPIO relies on this, so an HSC module counts as I/O only when one of those
            // features is on.
            return (IsUPHSC(physicalID) &&
                    ((SuperTDB.Instance.IsHscInstructionModeSupported) ||
                    (SuperTDB.Instance.IsFeedbackMotionSupported)));
        }

        public static bool IsUpSdCard(ushort vendorId, ushort physicalID)
        {
            // Requires vendor 58 as well as ID 0x12. The one-argument overload below checks only
            // the ID, so it accepts 0x12 from any vendor.
            return (vendorId == VendorID_Spectrum) &&
                   (physicalID == PPICDConstants.UPM_2080_SD_CARD);
        }

        public static bool IsUpSdCard(ushort physicalID)
        {
            return (physicalID == PPICDConstants.UPM_2080_SD_CARD);
        }


        /// <summary>
        /// The UPM that has memory backup and battery for RTC.
        /// </summary>
        /// <param name="physicalID"></param>
        /// <returns></returns>
        public static bool IsUpMembakrtc(ushort physicalID)
        {
            return ((PPICDConstants.UPM_2080_MEMBAK_RTC == physicalID) );
        }

        public static bool IsUpMembakrtc2(ushort physicalID)
        {
            return ((PPICDConstants.UPM_2080_MEMBAK_RTC2 == physicalID) );
        }

        public static bool IsUpmRtc(ushort physicalId)
        {
            // Covers IDs 1 to 31, since ExpansionIONumberLimit (32) is exclusive. This band
            // includes IDs 2, 3, 4 and 0x12, and it decides the slot and controller rules for any
            // module the plug-in parser does not find.
            return ((1 <= physicalId) &&
                    (PPICDConstants.ExpansionIONumberLimit > physicalId));
        }

        public static bool IsUPComms(ushort physicalID)
        {
            // Covers IDs 32 to 47. Its lower edge is IsSERIALISOL's single ID, so that module is
            // also a comms module.
            return ((PPICDConstants.ExpansionIONumberLimit <= physicalID) &&
                    (48 > physicalID));
        }

        public static bool IsSERIALISOL(ushort physicalID)
        {
            return (PPICDConstants.ExpansionIONumberLimit == physicalID);
        }

        public static bool IsUPLCD(ushort physicalID)
        {
            // 2 * 32 = 64, so the LCD band is 64 to 71. The trim pot band follows at 72 to 79, and
            // I/O starts at 80.
            return ((2 * PPICDConstants.ExpansionIONumberLimit <= physicalID) &&
                    (72 > physicalID));
        }

        public static bool IsUPTrimPot(ushort physicalID)
        {
            return ((72 <= physicalID) &&
                    (80 > physicalID));
        }

        public static bool IsUPDigitalIO(ushort productType)
        {
            // Takes a product type, not a physical ID: 7 here means digital, and 10 in the next
            // method means analog.
            return (productType == 7);
        }

        public static bool IsUPAnalogIO(ushort productType)
        {
            return (productType == 10);
        }

        public static bool IsFeedbackAxis(ushort logicalAxisID)
        {
            // With a minimum of 10 and four axes, IDs 10 to 13 pass and 14 fails. The sum is
            // computed as int, so it can't wrap.
            if (logicalAxisID >= MinFeedbackAxisLogicalId &&
                logicalAxisID < MinFeedbackAxisLogicalId + MaxFeedbackAxisSupported)
            {
                return true;
            }
            return false;
        }

        public static bool IsEmbededPTOAxis(ushort logicalAxisID)
        {
            // The minimum is 0, so for an unsigned ID only the upper test matters: 0, 1 and 2
            // pass, and 3 fails.
            if (logicalAxisID >= MinEmbededPTOAxisLogicalID &&
                logicalAxisID < MinEmbededPTOAxisLogicalID + MaxEmbededPTOAxisSupported)
            {
                return true;
            }
            return false;
        }

        public static bool IsUPRealTimeClock(ushort physicalID)
        {
            return (PPICDConstants.UPM_2080_MEMBAK_RTC == physicalID ||
                    PPICDConstants.UPM_2080_RTC == physicalID ||
                    PPICDConstants.UPM_2080_MEMBAK_RTC2 == physicalID ||
                    PPICDConstants.UPM_2080_SD_CARD == physicalID);        
        }

        public static bool IsUPMMOrMMRTC(ushort physicalId)
        {//now check real time clock
            // Accepts every ID in the 1 to 31 band except 3 (UPM_2080_RTC). For example, 2 and 4
            // pass, while 3 and 32 fail.
            return IsUpmRtc(physicalId) &&
                   (PPICDConstants.UPM_2080_RTC != physicalId);
        }

        public static bool IsUPIO(ushort physicalID)
        {
            // There are three ways in: 80 to 159, 192 to 197 (both inclusive), or ID 48 when
            // IsUPIOHSC accepts it. IDs 160 to 191 are never I/O.
            return (((80 <= physicalID) && (physicalID <= 159)) ||
                    ((192 <= physicalID) && (physicalID <= 197)) ||
                    IsUPIOHSC(physicalID));
        }

        public static bool IsValidUPSlot(ushort slot)
        {
            return (PPICDConstants.UPPlugIn_SLOT_MIN <= slot) &&
                   (PPICDConstants.UPPlugIn_SLOT_MAX >= slot);
        }

        public static bool IsValidUPModuleForSlot(ushort slot, ushort vendorId, ushort physicalId, ushort moduleRevision)
        {
            bool status = false;

            // When the plug-in parser knows the module, its per-slot answer is final. Otherwise,
            // modules in the 1 to 31 band are allowed only in slot 0, and any other module is
            // allowed in any slot from 0 to 4. For example, an unknown ID 2 fails in slot 1 and
            // passes in slot 0.
            if (PluginModuleInfoParser.IsPluginModuleFound(vendorId, physicalId, moduleRevision))
            {
                status = PluginModuleInfoParser.IsPluginModuleSupportedBySlot(vendorId, physicalId, moduleRevision, slot);
            }
            else if (IsUpmRtc(physicalId))
            {
                status = (PPICDConstants.UPPlugIn_SLOT_MIN == slot);
            }
            else
            {
                status = IsValidUPSlot(slot);
            }
            return status;
        }

        public static bool IsValidUPModuleForController(ushort vendorId, ushort physicalId, ushort moduleRevision)
        {
            bool status = false;

            // The order matches the slot check: the parser's answer for the controller's catalog
            // ID wins when it knows the module. Otherwise, the 1 to 31 band is refused on a
            // Micro820 and everything else is accepted.
            if (PluginModuleInfoParser.IsPluginModuleFound(vendorId, physicalId, moduleRevision))
            {
                status = PluginModuleInfoParser.IsPluginModuleSupportedByControllerCatalogId(vendorId, physicalId, moduleRevision,  SuperTDB.Instance.CatalogID);
            }
            else if (IsUpmRtc(physicalId))
            {
                status = !SuperTDB.Instance.IsMicro820;
            }
            else
            {
                status = true;
            }
            return status;
        }

        public static bool CheckValidUPModule(ushort slot, ushort vendorId, ushort physicalId, ushort moduleRevision)
        {
            // With &&, the slot check and its parser lookups run only after the controller has
            // accepted the module.
            bool status = IsValidUPModuleForController(vendorId, physicalId, moduleRevision) &&
                          IsValidUPModuleForSlot(slot, vendorId, physicalId, moduleRevision);
            return status;
        }

        public static bool IsValidUPCommsChannel(ushort channel)
        {
            return (PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN <= channel) &&
                   (PPICDConstants.COMMSChannelID_UNIV_SLOT_MAX >= channel);
        }

        public static ushort COMMSChannel2UPSlot(ushort channel)
        {
            // Channel 7 gives slot 2, and any channel outside 5 to 9 gives 0xFFFF. The subtraction
            // only runs for a valid channel, so the result never goes negative before the cast.
            return (ushort)(IsValidUPCommsChannel(channel) ?
                            (channel - PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN) :
                            PPICDConstants.UPPlugIn_SLOT_INVALID);
        }

        public static ushort UPSlot2COMMSChannel(ushort slot)
        {
            // This is the inverse of COMMSChannel2UPSlot: slot 2 gives channel 7. A slot outside 0
            // to 4 gives 0, which IsValidUPCommsChannel rejects.
            return (ushort)(IsValidUPSlot(slot) ?
                            (slot + PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN) :
                            PPICDConstants.COMMSChannelID_INVALID);
        }

        public static ushort[] RtsOffBounds
        {
            // Each bounds property returns a fresh copy of its private array, so a caller that
            // edits the result can't change the limits others see. Index 0 holds the minimum and
            // index 1 the maximum.
            get { return (ushort[])_RtsOffBounds.Clone(); }
        }
        
        public static ushort[] RtsSendDelayBounds
        {
            get { return (ushort[])_RtsSendDelayBounds.Clone(); }
        }

        public static ushort[] DF1StationAddrBounds
        {
            get { return (ushort[])_DF1StationAddrBounds.Clone(); }
        }

        public static uint[] DF1AckTimeoutBounds
        {
            get { return (uint[])_DF1AckTimeoutBounds.Clone(); }
        }

        public static byte[] DF1NakRetriesBounds
        {
            get { return (byte[])_DF1EnqRetriesBounds.Clone(); }
        }

        public static byte[] DF1EnqRetriesBounds
        {
            get { return (byte[])_DF1EnqRetriesBounds.Clone(); }
        }

        public static byte[] DF1XmitRetriesBounds
        {
            get { return (byte[])_DF1XmitRetriesBounds.Clone(); }
        }

        public static uint[] DF1ReplyMsgWaitBounds
        {
            get { return (uint[])_DF1ReplyMsgWaitBounds.Clone(); }
        }
        

        public static ushort[] DF1PollGroupSizeBounds
        {
            get { return (ushort[])_DF1PollGroupSizeBounds.Clone(); }
        }

        public static uint[] DF1SlavePollTimeoutBounds
        {
            get { return (uint[])_DF1SlavePollTimeoutBounds.Clone(); }
        }

        public static ushort[] TrimPotID
        {
            get { return (ushort[])_TrimPotID.Clone(); }
        }

        public static ushort[] LowerLimit
        {
            get { return (ushort[])_LowerLimit.Clone(); }
        }

        public static ushort[] UpperLimit
        {
            get { return (ushort[])_UpperLimit.Clone(); }
        }

        public static ushort[] TrimPotValue
        {
            get { return (ushort[])_TrimPotValue.Clone(); }
        }

        public static byte[] MBUnitAddressBounds
        {
            get { return (byte[])_MBUnitAddressBounds.Clone(); }
        }

        public static uint[] MBUDINTBounds
        {
            get { return (uint[])_MBUDINTBounds.Clone(); }
        }

        public static ushort[] RTCYearBounds
        {
            get { return (ushort[])_RTCYearBounds.Clone(); }
        }

        #endregion methods

        #region Controller Constants' utility class methods

        public static bool IsRun(this PPICDConstants.InternalControllerMode internalCM)
        {
            // Run covers both run modes, both suspend modes, and remote single scan and single
            // rung. Fault and Download count as neither run nor program.
            switch (internalCM)
            {
                case PPICDConstants.InternalControllerMode.HardRun:
                case PPICDConstants.InternalControllerMode.RemoteRun:
                case PPICDConstants.InternalControllerMode.Suspend:
                case PPICDConstants.InternalControllerMode.RemoteSuspend:
                case PPICDConstants.InternalControllerMode.RemoteSingleScan:
                case PPICDConstants.InternalControllerMode.RemoteSingleRung:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsProgram(this PPICDConstants.InternalControllerMode internalCM)
        {
            switch (internalCM)
            {
                case PPICDConstants.InternalControllerMode.HardProgram:
                case PPICDConstants.InternalControllerMode.RemoteProgram:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsDownload(this PPICDConstants.InternalControllerMode internalCM)
        {
            return PPICDConstants.InternalControllerMode.Download == internalCM;
        }


        public static bool IsFaulted(this PPICDConstants.InternalControllerMode internalCM)
        {
            return PPICDConstants.InternalControllerMode.Fault == internalCM;
        }

        public static bool IsSuspend(this PPICDConstants.InternalControllerMode internalCM)
        {
            return (PPICDConstants.InternalControllerMode.Suspend == internalCM) ||
                   (PPICDConstants.InternalControllerMode.RemoteSuspend == internalCM);
        }

        public static bool IsRemoteSingleRung(this PPICDConstants.InternalControllerMode internalCM)
        {
            return PPICDConstants.InternalControllerMode.RemoteSingleRung == internalCM;
        }

        public static bool IsRemoteSingleScan(this PPICDConstants.InternalControllerMode internalCM)
        {
            return PPICDConstants.InternalControllerMode.RemoteSingleScan == internalCM;
        }

        public static bool IsRemote(this PPICDConstants.MechanicalSwitchPosition switchPosition)
        {
            return PPICDConstants.MechanicalSwitchPosition.Remote == switchPosition;
        }

        public static bool IsHardRun(this PPICDConstants.MechanicalSwitchPosition switchPosition)
        {
            return PPICDConstants.MechanicalSwitchPosition.Run == switchPosition;
        }

        public static bool IsHardProgram(this PPICDConstants.MechanicalSwitchPosition switchPosition)
        {
            return PPICDConstants.MechanicalSwitchPosition.Program == switchPosition;
        }

        public static bool IsProtected(this PPICDConstants.PasswordProtected attribute)
        {
            return PPICDConstants.PasswordProtected.Protected == attribute;
        }

        public static bool IsHalted(this PPICDConstants.MajorErrorHalted attribute)
        {
            return PPICDConstants.MajorErrorHalted.Halted == attribute;
        }

        #endregion Controller Constants' utility class methods
    }
}
