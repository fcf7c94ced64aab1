namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the variables or methods used for entire project;
    /// </summary>
    public static class ConstDefines
    {
        #region Common for updated version
        /// <summary>
        /// Maximize count of output terminals that scs850 supports.
        /// </summary>
        public const int OutputTerminalsMaxCount = 10;

        /// <summary>
        /// Define embedded start index;
        /// </summary>
        public const byte EmbeddedOutputTerminalStartIndex = 12;

        #endregion End Common for updated version

        /// <summary>
        /// Define the SMF function block targets count;
        /// </summary>
        public const int SMFTargetsCount = 24;

        /// <summary>
        /// Define the LLA function block targets count.
        /// </summary>
        public const int LLATargetsCount = 16;

        /// <summary>
        /// Define the LLB funciton block targets count.
        /// </summary>
        public const int LLBTargetsCount = 16;

        /// <summary>
        /// Define the count of SOF function blocks. They belong to configuration data group 8.
        /// </summary>
        public const int SOFTargetsCount = 16;

        #region Common defines shared by all function blocks
        /// <summary>
        /// Define the min target count of one function block of SMF.
        /// </summary>
        public const int MinFunctionTargetCountForOneFunctionBlock = 1;
        #endregion

        #region LLA defines
        /// <summary>
        /// Define the minmize input count of LLA.
        /// </summary>
        public const int LLAMinInputCount = 2;

        /// <summary>
        /// Define the maximize input count of LLA.
        /// </summary>
        public const int LLAMaxInputCount = 24;

        /// <summary>
        /// Define the minmize input count of AND with restrt.
        /// </summary>
        public const int LLAAndWithRestartMinInputCount = 1;
        #endregion

        #region LLB defines
        /// <summary>
        /// Define the minmize input count of LLB.
        /// </summary>
        public const int LLBMinInputCount = 2;

        /// <summary>
        /// Define the maximize input count of LLB.
        /// </summary>
        public const int LLBMaxInputCount = 40;

        /// <summary>
        /// Define the minmize input count of AND with restrt.
        /// </summary>
        public const int LLBAndWithRestartMinInputCount = 1;

        /// <summary>
        /// Define the unique ID of LLB Passthrough
        /// </summary>
        public const int LLBPassthroughUniqueId = 4;
        #endregion

        #region Logic Function defines
        /// <summary>
        /// Define the std type input count of NOT.
        /// </summary>
        public const int NOTInputCount = 1;

        /// <summary>
        /// Define the std type input count of Pass Through.
        /// </summary>
        public const int PassThroughInputCount = 1;
        #endregion

        #region Mute SMF defines
        /// <summary>
        /// Define the std type input count of OR.
        /// </summary>
        public const int ORWithMuteInputCount = 1;

        /// <summary>
        /// Define the OR with mute's unique ID.
        /// </summary>
        public const byte ORWithMuteUniqueId = 19;

        /// <summary>
        /// Define type ID of light curtain function block, Type 0: Light Curtain XYZ;
        /// Type 2: Light Curtain ABZ, Type 4:FS DevicesXY, Type 5:FS DevicesAB and FS DevicesY ,
        /// Type 211:Muting Light Curtain XYZ ,Type 213:MutingLightCurtain ABZ .
        /// </summary>
        /// 
        /// <example>
        /// Cmd 5 Grp 3 Instance 1 Data SLE-> SCS850 [DS], <ins><b>Start of Datasheet</b></ins>
        /// 05 03 01 02 03 FF FF FF DS <ins><b>End of Datasheet</b></ins>;
        /// 0x02 is one of the type ID of light curtain function block.
        /// </example>
        public const byte LightCurtainTypeId = 0x02;
        /// <summary>
        /// Shares the byte value 0x06 with no other light curtain constant here, so it cannot be
        /// mistaken for LightCurtainTypeId (0x02) when both are compared against the same type
        /// byte.
        /// </summary>
        public const byte LcForMuteForFw9 = 0x06;

        /// <summary>
        /// Define unique ID of light curtain function block, Unique ID 9:Light Curtain XYZ;
        /// Unique ID 11: Light Curtain ABZ. 
        /// </summary>
        /// 
        /// <example>
        /// Cmd 5 Grp 3 Instance 1 Data SLE-> SCS850 [DS], Start of Datasheet 05 03 01 0B 03 FF FF FF DS End of Datasheet;
        /// 0x0B is one of the unique ID of light curtain function block.
        /// </example>
        public const byte LightCurtainUniqueId = 0x0B;

        /// <summary>
        /// Define Two Hand 2NO unique ID. 
        /// </summary>
        public const byte TwoHand2NOUniqueId = 17;

        /// <summary>
        /// Define alternative function block's min unique ID. 
        /// </summary>
        public const byte AlternativeMinUniqueId = 18;

        /// <summary>
        /// Define alternative function block's max unique ID. 
        /// </summary>
        public const byte AlternativeMaxUniqueId = 24;

        /// <summary>
        /// Define standard edge funciton block unique ID. 
        /// </summary>
        public const byte StandardSignalUniqueId = 35;

        /// <summary>
        /// Define type ID of Two Hand Control function block.
        /// Type 4:Basic Two-Hand Control XY, TwoHand CircuitAB,
        /// Type 216:Two-Hand Clamp with Jogging A, With Auto Select,
        /// Type 217: Auto-Start Two-Hand Clamp A, With Auto Select,
        /// Type 218:Two-Hand Clamp with Jogging B, Without Auto Select,
        /// Type 219:Auto-Start Two-Hand Clamp B, Without Auto Select
        /// </summary>
        public const byte TwoHandTypeId = 0x04;

        /// <summary>
        /// Define Safety Mats As Input Type ID, 
        /// </summary>
        public const byte SafetyMatsTypeId = 0x05;

        /// <summary>
        /// Define type ID of Feed back Input related function block.
        /// </summary>
        public const byte FeedbackTypeId = 16;

        /// <summary>
        /// Define type ID of reuse Feed back Input related function block.
        /// </summary>
        public const byte FeedbackReuseTypeId = 15;

        /// <summary>
        /// Define the min input count of Feedback.
        /// </summary>
        public const int FeedbackMinInputNumber = 0x01;
        /// <summary>
        ///Define the max input count of Feedback.
        /// </summary>
        public const int FeedbackStandardMaxInputNumber = 0x04;
        /// <summary>
        ///Define the max input count of Feedback Reuse.
        /// </summary>
        public const int FeedbackReuseMaxInputNumber = 0x03;

        /// <summary>
        /// Define type ID of Reset function block.
        /// </summary>
        public const byte ResetTypeId = 0x11;

        /// <summary>
        /// Define type ID of Restart function block.
        /// </summary>
        public const byte RestartTypeId = 0x15;

        /// <summary>
        /// Define type ID of RS Flip Flop function block. 
        /// </summary>
        public const byte RSFlipFlopTypeId = 48;

        /// <summary>
        /// Define type ID of Output loop function block.
        /// </summary>
        public const byte OutputLoopTypeId = 0x16;

        /// <summary>
        /// Define type ID of SMF/SOF Faults Preset Status In function block.
        /// </summary>
        public const byte SmfSofFaultsPresetStatusInTypeId = 0x1A;

        /// <summary>
        /// Define unique ID of SMF/SOF Faults Preset Status In function block.
        /// </summary>
        public const byte SmfSofFaultsPresetStatusInUniqueId = 0x2A;

        /// <summary>
        /// Define type ID of SOF Reset Required Status In function block.
        /// </summary>
        public const byte SofResetRequiredStatusInTypeId = 0x1B;

        /// <summary>
        /// Define unique ID of SOF Reset Required Status In function block.
        /// </summary>
        public const byte SofResetRequiredStatusInUniqueId = 0x2B;

        /// <summary>
        /// Define type ID of Lock Control without latch function block.
        /// </summary>
        public const byte LockControlWithoutLatchTypeId = 80;

        /// <summary>
        /// Define type ID of Lock Control with latch function block.
        /// </summary>
        public const byte LockControlWithLatchTypeId = 81;

        /// <summary>
        /// Set SMF parameters into not used value 0
        /// </summary>
        public const byte SMFParamNotUsedValue = 0;

        /// <summary>
        /// Set SOF parameters into not used value 0;
        /// </summary>
        public const byte SOFParamNotUsedValue = 0x00;

        /// <summary>
        /// The status output is pulsed when it is flashing.
        /// </summary>
        public const byte StatusOutPulsedFlashing = 0x01;

        /// <summary>
        /// The status output soliis flashing d when it is flashing.
        /// </summary>
        public const byte StatusOutSolidFlashing = 0x00;

        /// <summary>
        /// To avoid interference with the existing 0,1,2(With/Without
        /// an independent pulse output, Pulse Delayed ON/OFF), 
        /// we decide to set this value to 10.
        /// </summary>
        public const byte RestartParam3UsedForLLA = 10;

        /// <summary>
        /// To avoid interference with the existing 0,1,2(With/Without
        /// an independent pulse output, Pulse Delayed ON/OFF), 
        /// we decide to set this value to 11.
        /// </summary>
        public const byte RestartParam3UsedForLLB = 11;

        /// <summary>
        /// Define invalid value for SOF parameter 0.
        /// </summary>
        public const byte SOFParam0InvalidValue = 0xFF;

        /// <summary>
        /// Define invalid value for mute Lamp function blcok's parameter 0.
        /// </summary>
        public const byte MuteLampParamInvalidValue = 0xFF;

        /// <summary>
        /// Define invalid value for override function block's parameter 2
        /// </summary>
        public const byte OverrideParam2InvalidValue = 0xFF;


        /// <summary>
        /// Define invalid value for muting feedback function block's Mute enable terminal.
        /// </summary>
        public const byte MutingFbMuteEnableInvalidValue = 0xFF;


        /// <summary>
        /// Define invalid value for muting feedback function block's Mute Fault reset terminal.
        /// </summary>
        public const byte MutingFbMuteFaultResetInvalidValue = 0xFF;

        /// <summary>
        /// Define pin inverted state. 
        /// </summary>
        public const byte PinInvertedState = 1;


        /// <summary>
        /// Define pin uninverted state
        /// </summary>
        public const byte PinUnInvertedState = 0;

        /// <summary>
        /// Define default reset's parameter1.
        /// </summary>
        public const byte ResetParam1DefaultValue = 0;

        /// <summary>
        /// Define default restart's parameter2.
        /// </summary>
        public const byte ResetParam2DefaultValue = 0;

        /// <summary>
        /// Define default restart's parameter3.
        /// </summary>
        public const byte RestartParam3DefaultValue = 0;

        /// <summary>
        /// Define default restart's parameter1.
        /// </summary>
        public const byte RestartParam1DefaultValue = 0xFF;

        /// <summary>
        /// Define default discepency time.
        /// </summary>
        public const byte DiscepencyTimeDefaultValue = 2;

        #endregion

        #region new FW type ids for mute , override,  mode select , lock control
        /// <summary>
        /// Define type ID of Pass through function block.
        /// </summary>
        public const byte PassThroughTypeId = 0x04;

        /// <summary>
        /// Define type ID of 2 Channel Muting Start function block.
        /// </summary>
        public const byte TwoMutingStartTypeId = 33;

        /// <summary>
        /// Define type ID of 2 Channel Muting End function block.
        /// </summary>
        public const byte TwoMutingEndTypeId = 42;

        /// <summary>
        /// Define type ID of 4 Channel Muting Start function block.
        /// </summary>
        public const byte FourMutingStartTypeId = 49;

        /// <summary>
        /// Define type ID of 4 Channel Muting End function block.
        /// </summary>
        public const byte FourMutingEndTypeId = 58;

        /// <summary>
        /// Define type ID of L type muting function block.
        /// </summary>
        public const byte LTypeMutingTypeId = 65;

        /// <summary>
        /// Define type id of OR function block
        /// </summary>
        public const byte ORTypeId = 0x02;

        /// <summary>
        /// Define type id of NOT function block
        /// </summary>
        public const byte NotTypeId = 0x07;

        /// <summary>
        /// Define type ID of One Channel Override function block.
        /// </summary>
        public const byte OneChannelOverrideTypeId = 18;

        /// <summary>
        /// Define type ID of Two Channel Override function block.
        /// </summary>
        public const byte TwoChannelOverrideTypeId = 19;

        /// <summary>
        /// Define type ID of AND with Restart function block. 
        /// </summary>
        public const byte ANDWithRestartTypeId = 17;

        /// <summary>
        /// Define type ID of OR with Restart function block.
        /// </summary>
        public const byte ORWithRestartTypeId = 18;

        /// <summary>
        /// Define type ID of NAND with Restart function block. 
        /// </summary>
        public const byte NANDWithRestartTypeId = 15;

        /// <summary>
        /// Define type ID of NOR with Restart function block. 
        /// </summary>
        public const byte NORWithRestartTypeId = 16;

        /// <summary>
        /// Define type ID of immediatly manual Mode Selection Master function block.
        /// </summary>
        public const byte ImmediatelyManualTypeId = 1;

        /// <summary>
        /// Define type ID of immediatly automatic Mode Selection Master function block.
        /// </summary>
        public const byte ImmediatelyAutomaticTypeId = 2;

        /// <summary>
        /// Define type ID of On delay manual Mode Selection Master function block.
        /// </summary>
        public const byte OnDelayManualTypeId = 3;

        /// <summary>
        /// Define type ID of On dalay automatic Mode Selection Master function block.
        /// </summary>
        public const byte OnDelayAutomaticTypeId = 4;

        /// <summary>
        /// Define type ID of Off delay manual Mode Selection Master function block.
        /// </summary>
        public const byte OffDelayNotRetriggerableManualTypeId = 5;

        /// <summary>
        /// Define type ID of Off dalay automatic Mode Selection Master function block.
        /// </summary>
        public const byte OffDelayNotRetriggerableAutomaticTypeId = 6;

        /// <summary>
        /// Define type ID of Off delay retriggerable manual Mode Selection Master function block.
        /// </summary>
        public const byte OffDelayRetriggerableManualTypeId = 7;

        /// <summary>
        /// Define type ID of Off delay retriggerable automatic Mode Selection Master function block.
        /// </summary>
        public const byte OffDelayRetriggerableAutomaticTypeId = 8;

        /// <summary>
        /// Define type ID of Jogging manual Mode Selection Master function block.
        /// </summary>
        public const byte JoggingManualTypeId = 9;

        /// <summary>
        /// Define type ID of Jogging automatic Mode Selection Master function block.
        /// </summary>
        public const byte JoggingAutomaticTypeId = 10;

        /// <summary>
        /// Define type ID of mute lamp function block;
        /// </summary>
        public const byte MuteLampTypeId = 16;

        /// <summary>
        /// Define type ID of Not used function block;
        /// </summary>
        public const byte NotUsedTypeId = 0;

        /// <summary>
        /// Define unique ID of Three N.C. function block.
        /// </summary>
        public const byte ThreeNCUniqueId = 23;

        /// <summary>
        /// Define the unused byte value. It is used for SMF's Parameter0- Parameter2
        /// if there are no pairs of light curtains.
        /// </summary>
        public const byte NonConnectionFlag = 0xFE;

        /// <summary>
        /// Define Data Block Seperator;
        /// </summary>
        public const byte DataBlockSeperator = 0xFF;

        /// <summary>
        /// Define one channel Source type value; 
        /// </summary>
        public const byte OneChannelBlockTypeId = 1;

        /// <summary>
        /// Define two channel Source type value; 
        /// </summary>
        public const byte TwoChannelsBlockTypeId = 2;

        /// <summary>
        /// Define three channel Source type value;
        /// </summary>
        public const byte ThreeChannelsBlockTypeId = 3;

        #endregion

        #region FW2 Common Output Configuration
        /// <summary>
        /// Define default common output config maximum count. 
        /// </summary>
        public const int CommonSOFOutputConfigDefaultCount = 2;

        /// <summary>
        /// Define default mute Lamp output config maximum count.
        /// </summary>
        public const int MuteLampOutputConfigDefaultCount = 1;

        /// <summary>
        /// Define default status out output config maximum count.
        /// </summary>
        public const int StatusOutOutputConfigDefaultCount = 1;
        #endregion

        /// <summary>
        /// Define the instance id is invalid value, used for FW2 types. 
        /// </summary>
        public const int InvalidInstanceID = -1;

        /// <summary>
        /// Define SMF parameter byte value used for functionblocks which always have a fixed SMFParam0.
        /// </summary>
        public const byte SMFParamDummyByte = 0xFF;

        /// <summary>
        /// Define the master fw type of mode selections.
        /// </summary>
        public const byte ModeSelectionMasterFwType = 23;

        /// <summary>
        /// Define the slave fw type of mode selections. 
        /// </summary>
        public const byte ModeSelectionSlaveFwType = 24;

        /// <summary>
        /// Define the two position fw related unique ids.
        /// </summary>
        public const byte ModeSelectionTwoPositionUniqueId = 40;

        /// <summary>
        /// Define the three position fw related unique ids.
        /// </summary>
        public const byte ModeSelectionThreePositionUniqueId = 41;

        /// <summary>
        /// Define the min precision for float compare.
        /// </summary>
        public const double MinCompareFloatPrecision = 0.000001;

        /// <summary>
        /// Define the subitem count of mode selections;
        /// </summary>
        public const int ModeSelectionSubItemCount = 3;

        #region Firmware type IDs and markers of the version 9 and 10 validators
        /// <summary>
        /// Count of SMF instances the validators scan (instances 0 to 23).
        /// </summary>
        public const byte SMF_Inst_Max_ID = SMFTargetsCount;

        /// <summary>
        /// Type ID of the output loop SMF.
        /// </summary>
        public const byte SMF_OUTPUT_LOOP_ID = OutputLoopTypeId;

        /// <summary>
        /// Type ID of the reuse feedback SMF; 16, the standard feedback, is SMFTypes.FT and
        /// INFB_STAGE_ID.
        /// </summary>
        public const byte INFB_FEEDBACK_ID = FeedbackReuseTypeId;

        /// <summary>
        /// Type ID of the standard feedback SMF, whose terminals also come from the extra data.
        /// </summary>
        public const byte INFB_STAGE_ID = FeedbackTypeId;

        /// <summary>
        /// Type IDs of the two lock control SMFs (see IsLockControl). No file tells which name
        /// takes which; latch on is taken for lock control, latch off for lock request.
        /// </summary>
        public const byte SMF_LOCK_CONTROL_ID = LockControlWithLatchTypeId;
        public const byte SMF_LOCK_REQUEST_ID = LockControlWithoutLatchTypeId;

        /// <summary>
        /// Type IDs of the two Status In SMFs (FunctionBlockCategory.StatusIn), whose inputs are
        /// SMF and SOF status bits: the two types SafetyParamsCreator makes StatusInSMFParams
        /// for. No file tells which name takes which; they are taken in order.
        /// </summary>
        public const byte SMF_WINDOW_MONITOR_ID = SmfSofFaultsPresetStatusInTypeId;
        public const byte SMF_PERMISSIVE_INTERLOCK_ID = SofResetRequiredStatusInTypeId;

        /// <summary>
        /// An input parameter byte that holds no terminal: SMFParams writes 0 (TerminalNotUsed)
        /// for an unused input, and a reuse feedback with no SOF has 0 in both bit masks.
        /// </summary>
        public const byte START_DWELL_DEF = 0;

        /// <summary>
        /// No feedback block selected in a lock control's Param2 (113's LockControlConfigVM
        /// writes 255).
        /// </summary>
        public const byte INVALID_BLOCK = 0xFF;
        #endregion

        /// <summary>
        /// Check whether the fw type is Lock Control FW type or not.
        /// </summary>
        /// <param name="fwType"> The FW type value.</param>
        public static bool IsLockControl(byte fwType)
        {
            // Lock Control is recognised by exactly two type bytes, 80 and 81; any other value,
            // including the Mode Selection types 23 and 24, returns false.
            return fwType == LockControlWithLatchTypeId || fwType == LockControlWithoutLatchTypeId;
        }
    }
}
